using System;
using System.Collections.Generic;

/// <summary>
/// One campaign chapter, saved as "ChapterInfo_{number}". Its levels are filled in again at each
/// load. Every 10 stars earned in the chapter open one of its 3 star chests, in order.
/// </summary>
public class CampainChapter
{
    private const int starPerContainer = 10;
    private const int numberOfContainer = 3;

    public LevelStateData state;
    public string name;
    [NonSerialized]
    public List<CampainLevel> listLevelInChapter = new List<CampainLevel>();
    private int numberOfBoxOpened;

    public CampainChapter()
    {
    }

    public void Init(int numberOfChapter)
    {
        name = ChapterInitSheet.Get(numberOfChapter).name;
        state = LevelStateData.Locking;
        numberOfBoxOpened = 0;
        listLevelInChapter = new List<CampainLevel>();
    }

    public void UnlockChapter()
    {
        if (state == LevelStateData.Locking)
        {
            state = LevelStateData.Unlocked;
        }
    }

    public void CompleteChapter()
    {
        state = LevelStateData.Passed;
    }

    public int GetNumberOfBoxOpened()
    {
        return numberOfBoxOpened;
    }

    public int GetNumberOfLevel(int numberOfChapter)
    {
        return ChapterInitSheet.Get(numberOfChapter).numberOfLevelInChapter;
    }

    public void ResetListLevel()
    {
        listLevelInChapter = new List<CampainLevel>();
    }

    public void AddLevelToChapter(CampainLevel level)
    {
        listLevelInChapter.Add(level);
    }

    /// <summary>
    /// Counts the levels that can be played: unlocked or passed.
    /// </summary>
    public int NumberOfUnlockedLevel()
    {
        int count = 0;
        for (int i = 0; i < listLevelInChapter.Count; i++)
        {
            if (listLevelInChapter[i].state != LevelStateData.Locking)
            {
                count++;
            }
        }
        return count;
    }

    private int GetTotalStar()
    {
        int total = 0;
        for (int i = 0; i < listLevelInChapter.Count; i++)
        {
            total += listLevelInChapter[i].numberOfStar;
        }
        return total;
    }

    /// <summary>
    /// The chest on show, 0..2: the next one to open, or the last once all are opened.
    /// </summary>
    public int GetCurrentContainerBox()
    {
        return Math.Min(numberOfBoxOpened, numberOfContainer - 1);
    }

    /// <summary>
    /// True when the chest on show has enough stars, opened or not.
    /// </summary>
    public bool IsReadyOpenContainerSupply()
    {
        return GetTotalStar() >= (GetCurrentContainerBox() + 1) * starPerContainer;
    }

    /// <summary>
    /// True when the chest on show is already opened, which happens only once all are opened.
    /// </summary>
    public bool IsClaimContainerSupply()
    {
        return numberOfBoxOpened > GetCurrentContainerBox();
    }

    public void ClaimContainerSupply()
    {
        if (IsReadyOpenContainerSupply() && !IsClaimContainerSupply())
        {
            numberOfBoxOpened++;
        }
    }

    /// <summary>
    /// Stars earned toward the chest on show, out of 10.
    /// </summary>
    public int GetStarToOpenNextContainer()
    {
        int star = GetTotalStar() - GetCurrentContainerBox() * starPerContainer;
        return Math.Max(0, Math.Min(star, starPerContainer));
    }
}

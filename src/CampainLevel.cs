using System;

/// <summary>
/// One campaign level, saved as "LevelInfo_{number}". Stars follow the hardest difficulty passed
/// (Easy 1, Medium 2, Hard 3), and each star opens the next difficulty.
/// </summary>
public class CampainLevel
{
    public int number;
    public int numberOfStar;
    public int chapterNumber;
    public int numberInChapter;
    public LevelStateData state;

    public CampainLevel()
    {
    }

    public void Init(int levelNumber)
    {
        number = levelNumber;
        numberOfStar = 0;
        state = LevelStateData.Locking;
    }

    public void SetNumber(int levelNumber)
    {
        number = levelNumber;
    }

    public void SetState(LevelStateData levelState)
    {
        state = levelState;
    }

    /// <summary>
    /// Only a locked level is unlocked, so a passed level keeps its state.
    /// </summary>
    public void UnlockLevel()
    {
        if (state == LevelStateData.Locking)
        {
            state = LevelStateData.Unlocked;
        }
    }

    /// <summary>
    /// Stars only rise: passing Easy on a 2-star level leaves 2 stars.
    /// </summary>
    public void CompleteLevel(DifficultKind difficult)
    {
        state = LevelStateData.Passed;
        int star = Math.Min((int)difficult + 1, 3);
        if (numberOfStar < star)
        {
            numberOfStar = star;
        }
    }

    /// <summary>
    /// The hardest difficulty that may be played: the one after the hardest passed, Hard at most.
    /// </summary>
    public DifficultKind HighestDifficult()
    {
        return (DifficultKind)Math.Min(numberOfStar, (int)DifficultKind.Hard);
    }
}

/*
 * Keeps the bombarding mode's meta state: the chosen difficulty with its rolled level info, the
 * current run's destroyed-base count, and a daily free-turn count saved under one key. The turn
 * count is saved as a dictionary pairing a date with the count. CheckBombarding loads it and
 * resets to five turns when the stored date is earlier than the date from DateTime1945.Now. After
 * a run, GetDatumPoint turns the base count into a threshold tier that sets how many rewards
 * ClaimReward pays, and UpdateScore weights the count by difficulty.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;

public class BombardingLevelManager : Singleton<BombardingLevelManager>
{
    public Action<int> OnChangeNumberOfBase = (a) => { };

    int difficult;
    private BombardingLevelInfo currentBombardingLevelInfo;
    private int numberOfBase;
    private int numberOfTurn;
    /// <summary>
    /// Save clears this and stores a single entry, so CheckBombarding or GetTurnRemain must create
    /// it before any method that saves.
    /// </summary>
    private Dictionary<DateTime, int> current;

    public void CheckBombarding()
    {
        if (current == null)
        {
            if (SaveLoadHandler.Exist("BombardingTurnNumber"))
            {
                current = new Dictionary<DateTime, int>(SaveLoadHandler.Load<Dictionary<DateTime, int>>("BombardingTurnNumber"));
                // Takes the stored count, then replaces it with five when the stored date is
                // earlier than the current one.
                foreach (KeyValuePair<DateTime, int> items in current)
                {
                    numberOfTurn = items.Value;
                    if (items.Key.Date < DateTime1945.Now.Date)
                    {
                        ResetBombarding();
                        break;
                    }
                }
            }
            else
            {
                current = new Dictionary<DateTime, int>();
                ResetBombarding();
            }
        }
        else
        {
            foreach (KeyValuePair<DateTime, int> items in current)
            {
                numberOfTurn = items.Value;
                if (items.Key.Date < DateTime1945.Now.Date)
                {
                    ResetBombarding();
                    break;
                }
            }
        }
    }

    public int GetCurrentDifficult()
    {
        return difficult;
    }

    public PrePlayBombardingLevelInfo SetDifficult(int difficult)
    {
        this.difficult = difficult;
        currentBombardingLevelInfo = BombardingLevelInfoWrapper.GetBombardingLevelInfo(difficult);
        return BombardingLevelInfoWrapper.GetPreBombardingLevelInfo(difficult);
    }

    public void ResetBombarding()
    {
        numberOfTurn = 5;
        Save();
    }

    public BombardingLevelInfo GetBombardingLevelInfo()
    {
        return currentBombardingLevelInfo;
    }

    public bool CheckCanPlayFree()
    {
        return numberOfTurn > 0;
    }

    public bool CheckCanPlayByGem()
    {
        return Singleton<GameUnitWrapper>.Instance.Gem >= GetGemToPlay();
    }

    public void PlayBombarding()
    {
        numberOfBase = 0;
        // Decrements only while free turns remain, so a gem-paid run at zero stays at zero.
        if (numberOfTurn > 0)
        {
            numberOfTurn--;
        }
        Singleton<CampainLevelManager>.Instance.SetChapter(BombardingLevelInfoWrapper.GetEnemyInfoChapterDifficult(difficult) - 1);
        Singleton<CampainLevelManager>.Instance.ChooseDifficult(DifficultKind.Hard);
        Save();
    }

    public int GetNumberOfBaseDestroyed()
    {
        return numberOfBase;
    }

    public int GetTurnRemain()
    {
        if (current == null)
        {
            CheckBombarding();
        }

        return numberOfTurn;
    }

    public void SetTurnRemain(DateTime currentDate, int numberOfTurn)
    {
        if (current == null)
        {
            CheckBombarding();
        }
        // A date other than DateTime1945.Now's date resets to five turns instead of applying the
        // given count.
        if (currentDate.Date != DateTime1945.Now.Date)
        {
            ResetBombarding();
        }
        else
        {
            this.numberOfTurn = numberOfTurn;
            Save();
        }
    }

    public int GetGemToPlay()
    {
        return BombardingLevelInfoSheet.Get(difficult).gemToPlay;
    }

    /// <summary>
    /// Returns the last tier whose threshold the count has reached: with thresholds {0, 3, 6} and 4
    /// bases it returns 1; below the first threshold it gives -1.
    /// </summary>
    public int GetDatumPoint()
    {
        for (int i = 0; i < currentBombardingLevelInfo.numberOfBase.Length; i++)
        {
            if (currentBombardingLevelInfo.numberOfBase[i] > numberOfBase)
                return i - 1;
        }

        return currentBombardingLevelInfo.numberOfBase.Length - 1;
    }

    public void PlusDestroyedBaseNumber(int amount)
    {
        numberOfBase += amount;
        OnChangeNumberOfBase(numberOfBase);
    }

    public void ClaimReward()
    {
        // Pays rewards 0 through datum - 1, so tier 1 pays the first two entries of the reward
        // list.
        int datum = GetDatumPoint() + 1;
        if (datum < 1)
        {
            return;
        }

        for (int i = 0; i < datum; i++)
        {
            RewardConverter.ClaimReward(currentBombardingLevelInfo.reward[i].kind, currentBombardingLevelInfo.reward[i].kindOfModule, currentBombardingLevelInfo.reward[i].amount);
        }
    }

    public int UpdateScore()
    {
        // For example, 7 bases at difficulty 2 scores 21.
        int score = numberOfBase * (difficult + 1);
        Singleton<FakeLeaderboardHandler>.Instance.UpdateBombardingUserScore(score);
        return score;
    }

    private void Save()
    {
        current.Clear();
        current.Add(DateTime1945.Now.Date, numberOfTurn);
        SaveLoadHandler.Save("BombardingTurnNumber", current);
    }
}

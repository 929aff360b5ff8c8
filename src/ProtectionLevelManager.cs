/*
 * Keeps the protection mode's meta state: the chosen difficulty with its rolled level info, the
 * host HP left at the end of a run, and a daily free-turn count saved under its own key. Turns are
 * stored as a one-entry dictionary of date and count. CheckProtect loads it and resets to five
 * once the stored date is earlier than the date from DateTime1945.Now. After a run, the remaining
 * HP as a percentage of starting HP picks the reward tier in GetDatumPoint, and UpdateScore
 * weights that percentage by difficulty.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;
using UniRx;
using UnityEngine;

public class ProtectionLevelManager : Singleton<ProtectionLevelManager>
{
    int difficult;
    private ProtectionLevelInfo currentProtectionLevelInfo;
    private int remainHP;
    private int numberOfTurn;
    /// <summary>
    /// Save clears and refills this, so CheckProtect or GetTurnRemain must create it before
    /// anything saves.
    /// </summary>
    private Dictionary<DateTime, int> current;

    public void CheckProtect()
    {
        if (current == null)
        {
            if (SaveLoadHandler.Exist("ProtectionTurnNumber"))
            {
                current = new Dictionary<DateTime, int>(SaveLoadHandler.Load<Dictionary<DateTime, int>>("ProtectionTurnNumber"));
                foreach (KeyValuePair<DateTime, int> items in current)
                {
                    numberOfTurn = items.Value;
                    if (items.Key.Date < DateTime1945.Now.Date)
                    {
                        ResetProtect();
                        break;
                    }
                }
            }
            else
            {
                current = new Dictionary<DateTime, int>();
                ResetProtect();
            }
        }
        else
        {
            foreach (KeyValuePair<DateTime, int> items in current)
            {
                numberOfTurn = items.Value;
                if (items.Key.Date < DateTime1945.Now.Date)
                {
                    ResetProtect();
                    break;
                }
            }
        }
    }

    public int GetCurrentDifficult()
    {
        return difficult;
    }

    public PreProtectionLevelInfo SetDifficult(int difficult)
    {
        this.difficult = difficult;
        currentProtectionLevelInfo = ProtectionLevelInfoWrapper.GetProtectionLevelInfo(difficult);
        return ProtectionLevelInfoWrapper.GetPreProtectionLevelInfo(difficult);
    }

    public void ResetProtect()
    {
        numberOfTurn = 5;
        Save();
    }

    public ProtectionLevelInfo GetProtectionLevelInfo()
    {
        return currentProtectionLevelInfo;
    }

    public bool CheckCanPlayFree()
    {
        return numberOfTurn > 0;
    }

    public bool CheckCanPlayByGem()
    {
        return Singleton<GameUnitWrapper>.Instance.Gem >= GetGemToPlay();
    }

    public int GetGemToPlay()
    {
        return ProtectionLevelInfoSheet.Get(difficult).gemToPlay;
    }

    /// <summary>
    /// Spends one free turn if any remain, points the campaign at the difficulty's enemy chapter
    /// minus one on Hard, and saves.
    /// </summary>
    public void PlayBombarding()
    {
        if (numberOfTurn > 0)
        {
            numberOfTurn--;
        }
        Singleton<CampainLevelManager>.Instance.SetChapter(ProtectionLevelInfoWrapper.GetEnemyInfoChapterDifficult(difficult) - 1);
        Singleton<CampainLevelManager>.Instance.ChooseDifficult(DifficultKind.Hard);
        Save();
    }

    public int GetTurnRemain()
    {
        if (current == null)
        {
            CheckProtect();
        }

        return numberOfTurn;
    }

    public void SetTurnRemain(DateTime currentDate, int numberOfTurn)
    {
        if (current == null)
        {
            CheckProtect();
        }
        // Any date other than DateTime1945.Now's date restores five turns and ignores
        // numberOfTurn.
        if (currentDate.Date != DateTime1945.Now.Date)
        {
            ResetProtect();
        }
        else
        {
            this.numberOfTurn = numberOfTurn;
            Save();
        }
    }

    public void SetRemainHp(int remain)
    {
        remainHP = remain;
    }

    public int GetRemainHp()
    {
        return remainHP;
    }

    public int GetDatumPoint()
    {
        // Truncated percentage: 45 HP left of 60 gives 75.
        int remainHpPercent = (int)((float)remainHP / (float)currentProtectionLevelInfo.hostStartHp * 100);

        for (int i = 0; i < currentProtectionLevelInfo.rationHpRemain.Length; i++)
        {
            // With thresholds {0, 50, 80} and 75 percent this returns 1; at 85 percent every
            // threshold is reached and it returns 2.
            if (currentProtectionLevelInfo.rationHpRemain[i] > remainHpPercent)
                return i - 1;
        }

        return currentProtectionLevelInfo.rationHpRemain.Length - 1;
    }

    public int GetStartHp()
    {
        return currentProtectionLevelInfo.hostStartHp;
    }

    public void ClaimReward()
    {
        // Tier 1 becomes 2 and pays reward entries 0 and 1; tier -1 becomes 0 and the loop pays
        // nothing.
        int datum = GetDatumPoint() + 1;
        if (datum < 0)
        {
            return;
        }

        for (int i = 0; i < datum; i++)
        {
            RewardConverter.ClaimReward(currentProtectionLevelInfo.reward[i].kind, currentProtectionLevelInfo.reward[i].kindOfModule, currentProtectionLevelInfo.reward[i].amount);
        }
    }

    public int UpdateScore()
    {
        // For example, 75 percent at difficulty 1 scores 150.
        int score = (int)((float)remainHP / (float)currentProtectionLevelInfo.hostStartHp * 100) * (difficult + 1);
        Singleton<FakeLeaderboardHandler>.Instance.UpdateProtectUserScore(score);
        return score;
    }

    private void Save()
    {
        current.Clear();
        current.Add(DateTime1945.Now.Date, numberOfTurn);
        SaveLoadHandler.Save("ProtectionTurnNumber", current);
    }
}

/*
 * Keeps the daily quest reset time, saved under "TheNextDay". Start loads or renews it and then
 * polls every real-time second. Each renewal takes the next local midnight from DateTime1945.Now,
 * raises OnStartNewDay and saves the new time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;

public class Clock : Singleton<Clock>
{
    public DateTime targetQuestTime;
    private const string FMT = "O";
    public static Action<DateTime> OnStartNewDay = (a) => { };
    private void Start()
    {
        targetQuestTime = GetTargetTime();
        StartCoroutine(CoroutineCountDownToTargetQuestTime());
    }

    public DateTime GetTargetTime()
    {
        DateTime targetTime;
        if (SaveLoadHandler.Exist("TheNextDay"))
        {
            targetTime = SaveLoadHandler.Load<DateTime>("TheNextDay");
        }
        else
        {
            targetTime = DateTime1945.Now;
        }

        if (CheckResetQuest())
        {
            targetTime = ResetTimeQuest();
        }
        return targetTime;
    }
    /// <summary>
    /// True when no reset time is saved yet or the current time has reached it; it is static so
    /// callers can check without the instance.
    /// </summary>
    public static bool CheckResetQuest()
    {
        if (!SaveLoadHandler.Exist("TheNextDay"))
        {
            return true;
        }
        DateTime nextDay = SaveLoadHandler.Load<DateTime>("TheNextDay");
        if (DateTime.Compare(DateTime1945.Now, nextDay) >= 0)
        {
            return true;
        }
        return false;
    }

    private void SaveTheCurrentQuestDate(DateTime targetDate)
    {
        SaveLoadHandler.Save<DateTime>("TheNextDay", targetDate);
    }

    private DateTime ResetTimeQuest()
    {
        DateTime targetDate = GetTheNextDay();
        targetQuestTime = targetDate;
        OnStartNewDay(targetDate);
        SaveTheCurrentQuestDate(targetDate);
        return targetDate;
    }

    public static DateTime GetTheNextDay()
    {
        DateTime nextDay = DateTime1945.Now.AddDays(1);
        // Drops the time of day, so any moment today yields 00:00 tomorrow.
        DateTime nextDate = new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, 0, 0, 0);
        return nextDate;
    }

    IEnumerator CoroutineCountDownToTargetQuestTime()
    {
        while (true)
        {
            TimeSpan dayleft = targetQuestTime - DateTime1945.Now;
            // Tests the Seconds component of the remaining span; WaitForSecondsRealtime ignores
            // Time.timeScale.
            if (dayleft.Seconds < 0)
            {
                ResetTimeQuest();
            }
            yield return new WaitForSecondsRealtime(1);
        }
    }
}

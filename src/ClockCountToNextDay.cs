/*
 * Counts down to the next local midnight with the inherited ClockSystem countdown, sharing the
 * "TheNextDay" save key with the daily quest clock. On enable it loads or creates the target and
 * starts the countdown only if it is not already complete; disabling stops the coroutine.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;

public class ClockCountToNextDay : ClockSystem
{
    private void Awake()
    {
        // Set in Awake, which Unity runs before OnEnable reads the key.
        keyLocalTime = "TheNextDay";
    }

    private void OnEnable()
    {
        GetTargetTime();
        if (!IsCompleteCountDownTime())
        {
            StartCountDown();
        }
    }


    private void GetTargetTime()
    {
        if (!SaveLoadHandler.Exist(keyLocalTime))
        {
            DateTime nextDay = DateTime1945.Now.AddDays(1);
            targetTime = new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, 0, 0, 0);
            SaveLoadHandler.Save<DateTime>(keyLocalTime, targetTime);
        }
        else
        {
            targetTime = SaveLoadHandler.Load<DateTime>(keyLocalTime);
        }
    }

    public override void ResetTime()
    {
        DateTime nextDay = DateTime1945.Now.AddDays(1);
        targetTime = new DateTime(nextDay.Year, nextDay.Month, nextDay.Day, 0, 0, 0);
        if (gameObject.activeInHierarchy)
        {
            StartCountDown();
        }

        // Guards against a call made before Awake has set the key.
        if (keyLocalTime == null)
        {
            keyLocalTime = "TheNextDay";
        }
        SaveLoadHandler.Save<DateTime>(keyLocalTime, targetTime);
    }

    protected void OnDisable()
    {
        if (coroutineCountDown != null)
        {
            StopCoroutine(coroutineCountDown);
        }
    }
}

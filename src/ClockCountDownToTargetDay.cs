/*
 * Shows, in a text field, a countdown to a target local time measured from DateTime1945.Now. While
 * more than maxDayToShowHour whole days remain, it shows the localized days-left text; otherwise
 * it shows hours:minutes:seconds, with the hours counted in total. When the target passes,
 * OnCountDownComplete is raised once, until a SetTargetDate call rearms it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;
using I2.Loc;

public class ClockCountDownToTargetDay : MonoBehaviour
{
    /// <summary>
    /// Inspector fields that the parameterless SetTargetDate reads in Awake; targetYear 0 means no
    /// target.
    /// </summary>
    public int targetYear;

    public int targetMonth;

    public int targetDay;

    public int targetHour;

    public int targetMinute;

    public int targetSecond;

    [SerializeField] private int maxDayToShowHour;
    [SerializeField] private TextMeshProUGUI txtTimer;

    private string strFormatCountDownByDay = "{0} Days left";
    private string strFormatCountDownByHours = "{0:00}:{1:00}:{2:00}";

    private int hours;
    private int minutes;
    private int seconds;
    private double totalSeconds;
    private DateTime targetDate;
    private TimeSpan TimeToTarget
    {
        get
        {
            return targetDate.Subtract(DateTime1945.Now);
        }
    }

    private bool isPushEventCountDownComplete;

    public Action OnCountDownComplete = () => { };

    private void Awake()
    {
        SetTargetDate();
        GetLocalizeStringFormatDay();
        LocalizationManager.OnLocalizeEvent += GetLocalizeStringFormatDay;
    }

    void OnDestroy()
    {
        LocalizationManager.OnLocalizeEvent -= GetLocalizeStringFormatDay;
    }

    private void GetLocalizeStringFormatDay()
    {
        // Turns the localized placeholder into a string.Format slot; it runs again on each
        // language change through OnLocalizeEvent.
        strFormatCountDownByDay = ScriptLocalization.key_days_left.Replace("%{number}", "{0}");
    }

    public void SetTargetDate()
    {
        // With no year, targetDate stays DateTime.MinValue and Update does nothing.
        if (targetYear == 0)
        {
            return;
        }
        targetDate = new DateTime(targetYear, targetMonth, targetDay, targetHour, targetMinute, targetSecond);
        isPushEventCountDownComplete = false;
    }

    public void SetTargetDate(int year, int month, int day, int hour, int minute, int second)
    {
        targetYear = year;
        targetMonth = month;
        targetDay = day;
        targetHour = hour;
        targetMinute = minute;
        targetSecond = second;
        targetDate = new DateTime(targetYear, targetMonth, targetDay, targetHour, targetMinute, targetSecond);
        isPushEventCountDownComplete = false;
    }

    public void SetTargetDate(DateTime date)
    {
        targetYear = date.Year;
        targetMonth = date.Month;
        targetDay = date.Day;
        targetHour = date.Hour;
        targetMinute = date.Minute;
        targetSecond = date.Second;
        // Rebuilding from the fields drops milliseconds and the DateTime Kind.
        targetDate = new DateTime(targetYear, targetMonth, targetDay, targetHour, targetMinute, targetSecond);
        isPushEventCountDownComplete = false;
    }
    private void Update()
    {
        if (targetDate == DateTime.MinValue)
        {
            return;
        }
        // TimeToTarget is recomputed on every read.
        if (TimeToTarget > TimeSpan.Zero)
        {
            // Days counts whole days; with maxDayToShowHour 1, a span of 1 day 23 hours shows as
            // hours.
            if (TimeToTarget.Days > maxDayToShowHour)
            {
                if (this.txtTimer != null)
                {
                    txtTimer.SetText(string.Format(strFormatCountDownByDay, TimeToTarget.Days));
                }
            }
            else
            {
                if (txtTimer != null)
                {
                    totalSeconds = TimeToTarget.TotalSeconds;
                    // Hours can exceed 23: 90061 seconds gives 25 h, 1 min, 1 s, shown as
                    // "25:01:01".
                    hours = (int)totalSeconds / 3600;
                    minutes = ((int)totalSeconds - hours * 3600) / 60;
                    seconds = (int)totalSeconds - (hours * 3600) - (minutes * 60);
                    txtTimer.SetText(string.Format(strFormatCountDownByHours, hours, minutes, seconds));
                }
            }

        }
        else
        {
            if (!isPushEventCountDownComplete)
            {
                OnCountDownComplete();
                isPushEventCountDownComplete = true;
            }
        }
    }
}

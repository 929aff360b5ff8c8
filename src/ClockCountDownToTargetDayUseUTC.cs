/*
 * Gives the same countdown display as the local-time variant, but measured against
 * DateTime1945.UTCNow, so the target fields are compared as UTC times. It shows the localized
 * days-left text beyond maxDayToShowHour days and hours:minutes:seconds below that. It raises
 * OnEventClosed once when the target passes, until SetTargetDate rearms it.
 */
using System;
using UnityEngine;
using TMPro;
using I2.Loc;

public class ClockCountDownToTargetDayUseUTC : MonoBehaviour
{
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

    private DateTime targetDate;
    private TimeSpan TimeToTarget
    {
        get
        {
            return targetDate - DateTime1945.UTCNow;
        }
    }

    private bool isPushCloseEventNotification;

    public Action OnEventClosed = () => { };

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
        // Swaps the localized placeholder for a string.Format slot; it runs again whenever the
        // language changes.
        strFormatCountDownByDay = ScriptLocalization.key_days_left.Replace("%{number}", "{0}");
    }

    public void SetTargetDate()
    {
        // targetYear 0 leaves targetDate at DateTime.MinValue, which Update treats as no target.
        if (targetYear == 0)
        {
            return;
        }
        targetDate = new DateTime(targetYear, targetMonth, targetDay, targetHour, targetMinute, targetSecond);
        isPushCloseEventNotification = false;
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
        isPushCloseEventNotification = false;
    }

    public void SetTargetDate(DateTime date)
    {
        targetYear = date.Year;
        targetMonth = date.Month;
        targetDay = date.Day;
        targetHour = date.Hour;
        targetMinute = date.Minute;
        targetSecond = date.Second;
        // Rebuilt from the fields, so milliseconds are dropped and Kind is Unspecified.
        targetDate = new DateTime(targetYear, targetMonth, targetDay, targetHour, targetMinute, targetSecond);
        isPushCloseEventNotification = false;
    }
    private void Update()
    {
        if (targetDate == DateTime.MinValue)
        {
            return;
        }
        if (TimeToTarget > TimeSpan.Zero)
        {
            if (TimeToTarget.Days > maxDayToShowHour)
            {
                if (this.txtTimer != null)
                {
                    txtTimer.SetText(string.Format(strFormatCountDownByDay, TimeToTarget.Days));
                }
            }
            else
            {
                if (this.txtTimer != null)
                {
                    // Uses TimeSpan components, so hours run 0–23 and whole days are left out of
                    // this text; 1 day 2 hours with maxDayToShowHour 1 shows "02:00:00".
                    txtTimer.SetText(string.Format(strFormatCountDownByHours, TimeToTarget.Hours, TimeToTarget.Minutes, TimeToTarget.Seconds));
                }
            }

        }
        else
        {
            // The flag stops OnEventClosed from firing again on later frames.
            if (!isPushCloseEventNotification)
            {
                OnEventClosed();
                isPushCloseEventNotification = true;
            }
        }
    }
}

using System;
using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// Counts down to targetTime, writing the time left to its label each second in textTimeFormat
/// (hours, minutes, seconds), and calls OnCompleteCountDownTime when the target is reached.
/// Subclasses set the save key and the target.
/// </summary>
public class ClockSystem : MonoBehaviour
{
    public TextMeshProUGUI txtTime;
    public string textTimeFormat = "{0:00}:{1:00}:{2:00}";
    public Action OnCompleteCountDownTime;

    protected string keyLocalTime;
    protected DateTime targetTime;
    protected Coroutine coroutineCountDown;

    public bool IsCompleteCountDownTime()
    {
        return DateTime1945.Now >= targetTime;
    }

    public void StartCountDown()
    {
        if (coroutineCountDown != null)
        {
            StopCoroutine(coroutineCountDown);
        }
        coroutineCountDown = StartCoroutine(CountDown());
    }

    public virtual void ResetTime()
    {
    }

    /// <summary>
    /// Writes the time left to the label: hours, minutes and seconds into textTimeFormat.
    /// </summary>
    protected virtual void ShowTimeLeft(TimeSpan left)
    {
        txtTime.SetText(string.Format(textTimeFormat, (int)left.TotalHours, left.Minutes, left.Seconds));
    }

    private IEnumerator CountDown()
    {
        while (!IsCompleteCountDownTime())
        {
            TimeSpan left = targetTime - DateTime1945.Now;
            if (txtTime != null)
            {
                ShowTimeLeft(left);
            }
            yield return new WaitForSeconds(1f);
        }
        coroutineCountDown = null;
        if (OnCompleteCountDownTime != null)
        {
            OnCompleteCountDownTime();
        }
    }
}

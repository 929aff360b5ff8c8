using System;

/// <summary>
/// Cooldown of an ad container in the shop: ResetTime starts a wait of the given hours, saved under
/// the clock's object name. A clock that was never reset is already complete.
/// </summary>
public class ClockCountToNextHours : ClockSystem
{
    public int hours = 1;

    private void Awake()
    {
        keyLocalTime = "TheNextHours_" + gameObject.name;
    }

    private void OnEnable()
    {
        if (SaveLoadHandler.Exist(keyLocalTime))
        {
            targetTime = SaveLoadHandler.Load<DateTime>(keyLocalTime);
        }
        StartCountDown();
    }

    public override void ResetTime()
    {
        targetTime = DateTime1945.Now.AddHours(hours);
        SaveLoadHandler.Save<DateTime>(keyLocalTime, targetTime);
        if (gameObject.activeInHierarchy)
        {
            StartCountDown();
        }
    }

    private void OnDisable()
    {
        if (coroutineCountDown != null)
        {
            StopCoroutine(coroutineCountDown);
        }
    }
}

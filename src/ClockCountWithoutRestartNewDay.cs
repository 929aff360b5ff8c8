using System;
using MoreMountains.Tools;

/// <summary>
/// Energy recovery: while energy is below maxEnergy, one point comes back every minutesPerEnergy
/// minutes. The time of the next point is saved, so the count goes on while the game is closed
/// and is not restarted at a new day; on enable the points due since then are given at once. The
/// label shows the time to the next point in textTimeFormat (minutes, seconds), or
/// textWhenFullEnergy while energy is full.
/// </summary>
public class ClockCountWithoutRestartNewDay : ClockSystem
{
    public int maxEnergy = 100;
    public int minutesPerEnergy = 5;
    public string textWhenFullEnergy;

    // The base class defaults to three slots; this clock fills two. A screen may still set its own.
    public ClockCountWithoutRestartNewDay()
    {
        textTimeFormat = "{0:00}:{1:00}";
    }

    private void Awake()
    {
        keyLocalTime = "TheNextEnergy";
        OnCompleteCountDownTime = Recover;
    }

    private void OnEnable()
    {
        GameUnitWrapper.OnEnergyChanged += OnEnergyChanged;
        Recover();
    }

    private void OnDisable()
    {
        GameUnitWrapper.OnEnergyChanged -= OnEnergyChanged;
        if (coroutineCountDown != null)
        {
            StopCoroutine(coroutineCountDown);
            coroutineCountDown = null;
        }
    }

    /// <summary>
    /// Gives the points due up to now, never above maxEnergy. DateTime.MinValue saved as the
    /// target means energy was full and no point is being counted.
    /// </summary>
    private void Recover()
    {
        targetTime = SaveLoadHandler.Exist(keyLocalTime) ? SaveLoadHandler.Load<DateTime>(keyLocalTime) : DateTime.MinValue;
        int energy = Singleton<GameUnitWrapper>.Instance.Energy;
        int points = 0;
        while (targetTime != DateTime.MinValue && IsCompleteCountDownTime() && energy + points < maxEnergy)
        {
            points++;
            targetTime = targetTime.AddMinutes(minutesPerEnergy);
        }
        SaveLoadHandler.Save<DateTime>(keyLocalTime, targetTime);
        if (points > 0)
        {
            Singleton<GameUnitWrapper>.Instance.AddEnergy(points);
        }
        OnEnergyChanged(Singleton<GameUnitWrapper>.Instance.Energy);
    }

    /// <summary>
    /// Full energy stops the count; energy below full starts one from now when none is running.
    /// </summary>
    private void OnEnergyChanged(int energy)
    {
        if (energy >= maxEnergy)
        {
            targetTime = DateTime.MinValue;
            SaveLoadHandler.Save<DateTime>(keyLocalTime, targetTime);
            if (coroutineCountDown != null)
            {
                StopCoroutine(coroutineCountDown);
                coroutineCountDown = null;
            }
            if (txtTime != null)
            {
                txtTime.SetText(textWhenFullEnergy);
            }
        }
        else if (coroutineCountDown == null)
        {
            if (targetTime == DateTime.MinValue)
            {
                targetTime = DateTime1945.Now.AddMinutes(minutesPerEnergy);
                SaveLoadHandler.Save<DateTime>(keyLocalTime, targetTime);
            }
            StartCountDown();
        }
    }

    protected override void ShowTimeLeft(TimeSpan left)
    {
        txtTime.SetText(string.Format(textTimeFormat, (int)left.TotalMinutes, left.Seconds));
    }
}

using Firebase.Analytics;

/// <summary>
/// Analytics events of the campaign: level start, complete and fail, player deaths, and free-form
/// events. Difficulties are the strings from GameDataInfo.ConvertToFireBaseDifficult.
/// </summary>
public static class FalconFirebaseLogger
{
    private static int maxLevel;

    /// <summary>
    /// The highest campaign level reached, one-based; callers also save it as "FirebaseMaxLevel".
    /// Setting it updates the analytics user property.
    /// </summary>
    public static int MaxLevel
    {
        get { return maxLevel; }
        set
        {
            maxLevel = value;
            FirebaseAnalytics.SetUserProperty("MaxLevel", value.ToString());
        }
    }

    public static void LevelStart(string difficult, int level)
    {
        LogEvent("LevelStart", new Parameter("Difficult", difficult), new Parameter("Level", level));
    }

    public static void LevelComplete(string difficult, int level)
    {
        LogEvent("LevelComplete", new Parameter("Difficult", difficult), new Parameter("Level", level));
    }

    public static void LevelFail(string difficult, int level)
    {
        LogEvent("LevelFail", new Parameter("Difficult", difficult), new Parameter("Level", level));
    }

    public static void PlayerDied(string difficult, int level, string wave)
    {
        LogEvent("PlayerDied", new Parameter("Difficult", difficult), new Parameter("Level", level), new Parameter("Wave", wave));
    }

    public static void LogEvent(string name, params Parameter[] parameters)
    {
        FirebaseAnalytics.LogEvent(name, parameters);
    }
}

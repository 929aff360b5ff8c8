using System;

/// <summary>
/// The game clock that every daily, weekly, event and subscription gate reads.
/// </summary>
public static class DateTime1945
{
    public static DateTime Now
    {
        get { return DateTime.Now; }
    }

    public static DateTime UTCNow
    {
        get { return DateTime.UtcNow; }
    }

    /// <summary>
    /// True when both dates fall in the same Monday-to-Sunday week.
    /// </summary>
    public static bool IsDatesInSameWeek(DateTime first, DateTime second)
    {
        return first.Date.AddDays(-(((int)first.DayOfWeek + 6) % 7)) == second.Date.AddDays(-(((int)second.DayOfWeek + 6) % 7));
    }
}

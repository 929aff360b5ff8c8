using System;

public static class DateTimeExtensions
{
    /// <summary>
    /// The given weekday at 00:00, on or before this date: Wednesday the 10th with Monday gives
    /// Monday the 8th, and a Monday gives itself.
    /// </summary>
    public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)
    {
        int diff = (7 + (dt.DayOfWeek - startOfWeek)) % 7;
        return dt.Date.AddDays(-diff);
    }
}

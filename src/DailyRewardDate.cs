using System;

public class DailyRewardDate
{
    public int month;         // Có thể biết được month là số thứ tự của mảng daily reward
    public int currentDate;   // day thứ mấy trong month
    public DateTime lastDateTime;       //là lần gần nhất mà claim daily reward

    public DailyRewardDate()
    {
        month = 0;
        currentDate = 0;
        lastDateTime = DateTime1945.Now.AddDays(-1);
    }

    // Claim thưởng
    public void Claim()
    {
        // Moves one day forward. After the last day of a month's sheet it wraps to day 0 of the
        // next month, and stays on the final month once the sheet runs out.
        int numberOfDayInMonth = DailyRewardSheet.Get(month).items.Length;
        if (currentDate >= numberOfDayInMonth - 1)
        {
            currentDate = 0;
            month++;
            if(month >= DailyRewardSheet.GetDictionary().Count)
            {
                month = DailyRewardSheet.GetDictionary().Count - 1;
            }
        }
        else
        {
            currentDate++;
        }
        // Only the date part is kept, so the same-day check depends on the calendar day and not
        // the time of claim.
        lastDateTime = DateTime1945.Now.Date;
    }
}

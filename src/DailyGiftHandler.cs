/*
 * Tracks the daily gift. It loads or creates a DailyRewardDate under the "DailyRewardDate" save
 * key, mirrors it into UserInfoHandler.Instance.dailyRewardServer, and caches in GameStatistic
 * whether today's gift can still be claimed. Public getters call InitData lazily when nothing is
 * loaded. ClaimReward grants the item, advances and saves the date, then pushes a log line to the
 * server.
 */
using MoreMountains.Tools;
using System.Collections.Generic;
using UnityEngine;

public class DailyGiftHandler : MonoBehaviour
{
    /// <summary>
    /// Stays null until InitData runs. Every public accessor checks it for that reason.
    /// </summary>
    DailyRewardDate dailyRewardDate;

    public void InitData()
    {
        if (!SaveLoadHandler.Exist("DailyRewardDate"))
        {
            dailyRewardDate = new DailyRewardDate();
            SaveLoadHandler.Save("DailyRewardDate", dailyRewardDate);
        }
        else
        {
            dailyRewardDate = new DailyRewardDate();
            dailyRewardDate = SaveLoadHandler.Load<DailyRewardDate>("DailyRewardDate");
        }
        SetDataForServer();
        // IsCanClaim reads this cached flag and recomputes it only when no data has been loaded
        // yet.
        PersistentSingleton<GameStatistic>.Instance.isCanClaim = !(IsClaimedThisDay());
    }

    void SetDataForServer()
    {
        UserInfoHandler.Instance.dailyRewardServer = new DailyRewardDateServer();
        UserInfoHandler.Instance.dailyRewardServer.currentDate = dailyRewardDate.currentDate;
        UserInfoHandler.Instance.dailyRewardServer.month = dailyRewardDate.month;
        UserInfoHandler.Instance.dailyRewardServer.lastDateTime = dailyRewardDate.lastDateTime.ToFileTime();
    }

    public bool IsCanClaim()
    {
        if (dailyRewardDate == null)
        {
            InitData();
        }
        return PersistentSingleton<GameStatistic>.Instance.isCanClaim;
    }

    // Kiểm tra xem trong ngày này đã claim quà chưa 
    bool IsClaimedThisDay()
    {
        // Returns false (claimable) when the current date is later by year or month, or by day
        // within the same month and year. For example, last claim 31 Jan and now 1 Feb gives
        // false. A fresh DailyRewardDate sets lastDateTime to yesterday, so new data starts
        // claimable.
        if(DateTime1945.Now.Year > dailyRewardDate.lastDateTime.Year)
        {
            return false;
        }
        if (DateTime1945.Now.Month > dailyRewardDate.lastDateTime.Month)
        {
            return false;
        }

        if (DateTime1945.Now.Day > dailyRewardDate.lastDateTime.Day)
        {
            if (DateTime1945.Now.Month == dailyRewardDate.lastDateTime.Month)
            {
                if (DateTime1945.Now.Year == dailyRewardDate.lastDateTime.Year)
                {
                    return false;
                }
            }
        }
        return true;
    }

    int GetCurrentMonth()
    {
        if (dailyRewardDate == null)
        {
            InitData();
        }
        return dailyRewardDate.month;
    }

    public int GetCurrentDate()
    {
        if (dailyRewardDate == null)
        {
            InitData();
        }
        return dailyRewardDate.currentDate;
    }

    public void ClaimReward(ItemRewardData item)
    {
        // The reward is granted before Claim advances the day, so the item belongs to the current
        // day.
        RewardConverter.ClaimReward(item.kind, item.kindOfModule, item.amount);

        // Save ddaily reward data
        dailyRewardDate.Claim();
        // Mirroring after Claim lets the server copy see the advanced day and the new
        // lastDateTime.
        SetDataForServer();
        SaveLoadHandler.Save("DailyRewardDate", dailyRewardDate);
        PersistentSingleton<GameStatistic>.Instance.isCanClaim = false;
        // Uses the values after Claim, so claiming day 0 of month 0 usually logs "Daily Gift 1-0".
        PersistentSingleton<GameStatistic>.Instance.logForServer += "Daily Gift " + dailyRewardDate.currentDate + "-" + dailyRewardDate.month;
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
    }

    public List<ItemRewardData> GetListDailyReward()
    {
        if (dailyRewardDate == null)
        {
            InitData();
        }
        // The list is taken for the current month index, not a calendar month.
        return DailyRewardWrapper.GetListDailyReward(dailyRewardDate.month);
    }
}

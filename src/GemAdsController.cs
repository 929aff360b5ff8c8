using System;
using System.Collections.Generic;
using System.Linq;
using MoreMountains.Tools;
using UnityEngine;

/// <summary>
/// Watch-a-video-for-gems: a watched video spins the gem wheel, up to three more videos respin it,
/// and the last spin's gems are claimed on close. A claim starts a wait before the next video, and
/// only so many claims are allowed each day.
/// </summary>
public class GemAdsController : MonoBehaviour
{
    private const int max_retry = 3;
    private const int seconds_wait_to_watch_again = 300;
    private const int max_claim_each_day = 5;

    public event Action OnWatchVideoCompleted;
    public event Action OnUserCanWatchVideo;
    /// <summary>
    /// Called once when watching becomes possible again or a video becomes available.
    /// </summary>
    public Action OnAdsAvail;

    public class GemAdsReward
    {
        public int gem;
        public int ratio;
    }

    private GemAdsImp gemAds;
    private int remainRetry;
    private bool wasCanWatch;
    private bool wasVideoAvail;

    /// <summary>
    /// The saved record, replaced by a fresh one when its date is not today.
    /// </summary>
    private GemAdsImp GemAds
    {
        get
        {
            if (gemAds == null && SaveLoadHandler.Exist("GemAds"))
                gemAds = SaveLoadHandler.Load<GemAdsImp>("GemAds");
            if (gemAds == null || gemAds.currentDate.Date != DateTime1945.Now.Date)
            {
                gemAds = new GemAdsImp();
                SaveLoadHandler.Save("GemAds", gemAds);
            }
            return gemAds;
        }
    }

    private void OnEnable()
    {
        wasCanWatch = IsCanWatchVideo();
        wasVideoAvail = IsVideoAvail();
    }

    private void Update()
    {
        bool canWatch = IsCanWatchVideo();
        bool videoAvail = IsVideoAvail();
        if (canWatch && !wasCanWatch)
        {
            if (OnUserCanWatchVideo != null) OnUserCanWatchVideo();
            if (OnAdsAvail != null) OnAdsAvail();
        }
        else if (videoAvail && !wasVideoAvail && (canWatch || IsCanRetry()))
        {
            if (OnAdsAvail != null) OnAdsAvail();
        }
        wasCanWatch = canWatch;
        wasVideoAvail = videoAvail;
    }

    /// <summary>
    /// One entry per wheel slot, in numberOrder: each row fills numberOfSlot slots.
    /// </summary>
    public List<GemAdsReward> GetListReward()
    {
        List<GemAdsReward> rewards = new List<GemAdsReward>();
        foreach (GemAdsDataSheet row in GemAdsDataSheet.GetDictionary().Values.OrderBy(r => r.numberOrder))
        {
            for (int i = 0; i < row.numberOfSlot; i++)
                rewards.Add(new GemAdsReward { gem = row.gem, ratio = row.ratio });
        }
        return rewards;
    }

    /// <summary>
    /// True under the daily limit once the wait after the last claim is over.
    /// </summary>
    public bool IsCanWatchVideo()
    {
        return GemAds.numberClaimed < max_claim_each_day
            && DateTime1945.Now >= GemAds.lastClaimTime.AddSeconds(seconds_wait_to_watch_again);
    }

    public bool IsCanRetry()
    {
        return remainRetry > 0;
    }

    public bool IsVideoAvail()
    {
        return Singleton<IronSourceManager>.Instance.IsVideoAdsAvailable();
    }

    public void WatchVideo()
    {
        if (!IsCanWatchVideo())
            return;

        Singleton<IronSourceManager>.Instance.ShowRewardedAds(() =>
        {
            // Each watched video gives a fresh set of retries for its spin.
            remainRetry = max_retry;
            if (OnWatchVideoCompleted != null) OnWatchVideoCompleted();
        });
    }

    /// <summary>
    /// A retry is spent when asked for, so the label shows the count left at once.
    /// </summary>
    public void Retry()
    {
        if (!IsCanRetry())
            return;

        remainRetry--;
        Singleton<IronSourceManager>.Instance.ShowRewardedAds(() =>
        {
            if (OnWatchVideoCompleted != null) OnWatchVideoCompleted();
        });
    }

    /// <summary>
    /// Pays only when watching is allowed, so one claim per wait and no more than the daily limit.
    /// </summary>
    public void Claim(int gem)
    {
        if (!IsCanWatchVideo())
            return;

        GemAds.numberClaimed++;
        GemAds.lastClaimTime = DateTime1945.Now;
        SaveLoadHandler.Save("GemAds", gemAds);
        remainRetry = 0;
        // The claim starts the wait, so its end is announced even if no frame ran in between.
        wasCanWatch = false;

        GameUnitWrapper.Instance.AddGem(gem);
        PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem +" + gem + " ads wheel,";
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
    }

    public int GetRemainTimeToRetry()
    {
        return remainRetry;
    }

    public class GemAdsImp
    {
        public DateTime currentDate;
        public int numberClaimed;
        public DateTime lastClaimTime;

        public GemAdsImp()
        {
            currentDate = DateTime1945.Now;
            numberClaimed = 0;
            lastClaimTime = DateTime.MinValue;
        }
    }
}

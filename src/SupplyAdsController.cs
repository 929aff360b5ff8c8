/*
 * Decides whether a rewarded supply ad popup may appear and pays its gem and money reward. Daily
 * counts of watched ads and closed popups live in a SupplyAdsImp saved under "SupplyAds". The
 * SupplyAds property loads that record on first use and replaces it with a zeroed one when its
 * stored date differs from the date of DateTime1945.Now. Limits, show chance and rewards all come
 * from SupplyAdsMechanimSheet for the current campaign chapter.
 */
using System;
using MoreMountains.Tools;
using UnityEngine;
using Random = UnityEngine.Random;

public class SupplyAdsController : Singleton<SupplyAdsController>
{
    private SupplyAdsImp supplyAds;

    private SupplyAdsImp SupplyAds
    {
        get
        {
            if (supplyAds == null)
                Init();
            return supplyAds;
        }
    }

    void Init()
    {
        if (SaveLoadHandler.Exist("SupplyAds"))
        {
            supplyAds = SaveLoadHandler.Load<SupplyAdsImp>("SupplyAds");
            // Any other date, earlier or later, resets both counters.
            if (supplyAds.currentDate.Date != DateTime1945.Now.Date)
            {
                supplyAds = new SupplyAdsImp();
                SaveLoadHandler.Save("SupplyAds", supplyAds);
            }
        }
        else
        {
            supplyAds = new SupplyAdsImp();
            SaveLoadHandler.Save("SupplyAds", supplyAds);
        }
    }

    public bool IsShowSupplyAds()
    {
        // No popup in the first 120 seconds after a level loads, nor before the highest level
        // reaches 8.
        if (Time.timeSinceLevelLoad < 120f)
            return false;
        
        if (CampainLevelManager.Instance.HighestLevel < 8)
        {
            return false;
        }

        if (SupplyAds.numberAdsWatched >= SupplyAdsMechanimSheet.Get(CampainLevelManager.Instance.CurrentChapter).maxTimeEachDay
            || SupplyAds.numberPopupClosed >= SupplyAdsMechanimSheet.Get(CampainLevelManager.Instance.CurrentChapter).maxTimeClose)
        {
            return false;
        }

        // The roll is 1 to 100 inclusive, so a ratio of 30 shows the popup on 1 to 30, a 30
        // percent chance. A ratio of 0 never shows it and 100 always does.
        int rng = Random.Range(1, 101);

        if (rng > SupplyAdsMechanimSheet.Get(CampainLevelManager.Instance.CurrentChapter).ratio)
        {
            return false;
        }

        return true;
    }

    public void WatchedAds()
    {
        SupplyAds.numberAdsWatched++;
        GameUnitWrapper.Instance.AddGem(GetGemReward());
        GameUnitWrapper.Instance.AddMoney(GetMoneyReward());
        
        PersistentSingleton<GameStatistic>.Instance.logForServer +=
            "Gem +" + GetGemReward() + ", Gold +" + GetMoneyReward() + " community";
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
        
        // Saves the backing field, which the SupplyAds access above has already loaded.
        SaveLoadHandler.Save("SupplyAds", supplyAds);
    }

    public void ClosePopup()
    {
        SupplyAds.numberPopupClosed++;
        SaveLoadHandler.Save("SupplyAds", supplyAds);
    }

    public int GetMoneyReward()
    {
        return SupplyAdsMechanimSheet.Get(CampainLevelManager.Instance.CurrentChapter).money;
    }

    public int GetGemReward()
    {
        return SupplyAdsMechanimSheet.Get(CampainLevelManager.Instance.CurrentChapter).gem;
    }

    public class SupplyAdsImp
    {
        public DateTime currentDate;
        public int numberAdsWatched;
        public int numberPopupClosed;

        public SupplyAdsImp()
        {
            currentDate = DateTime1945.Now;
            numberAdsWatched = 0;
            numberPopupClosed = 0;
        }
    }
}

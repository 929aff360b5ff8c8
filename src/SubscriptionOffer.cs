/*
 * Models a 30-day premium subscription with three once-per-day perks: gems, two boosters and a
 * free emergency. Each perk is checked by an IsCan method and then taken by a matching method that
 * records now and saves under key. The taking methods do not check eligibility themselves.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using MoreMountains.Tools;

public class SubscriptionOffer
{
    public string key;
    public OfferKind id;
    public DateTime endDate { get; private set; }
    public DateTime plusGemDate;
    public DateTime plusAdvancedTechDate;
    public DateTime freeEmergencyDate;

    public SubscriptionOffer() { }
    public SubscriptionOffer(string key)
    {
        this.key = key;
        this.id = OfferKind.PremiumStatus;
        // Backdating the three perk dates by a week makes every perk claimable on the day of
        // purchase.
        this.endDate = DateTime1945.Now.AddDays(30);
        this.plusGemDate = DateTime1945.Now.AddDays(-7);
        this.plusAdvancedTechDate = DateTime1945.Now.AddDays(-7);
        this.freeEmergencyDate = DateTime1945.Now.AddDays(-7);
        // Grants 300 gems on every construction with a key, whether or not the offer is then
        // saved.
        Singleton<GameUnitWrapper>.Instance.AddGem(300);
    }

    public bool IsCanClaimGem()
    {
        if (IsOutOfDateSubscription())
        {
            return false;
        }
        // Compares dates only, so a claim at 23:59 allows the next one at 00:00.
        return this.plusGemDate.Date < DateTime1945.Now.Date;
    }

    public bool IsCanClaimAdvancedTech()
    {
        if (IsOutOfDateSubscription())
        {
            return false;
        }
        return this.plusAdvancedTechDate.Date < DateTime1945.Now.Date;
    }

    public bool IsCanUseFreeEmergency()
    {
        if (IsOutOfDateSubscription())
        {
            return false;
        }
        return this.freeEmergencyDate.Date < DateTime1945.Now.Date;
    }
    public int PlusGemPerDay()
    {
        Singleton<GameUnitWrapper>.Instance.AddGem(30);
        this.plusGemDate = DateTime1945.Now;
        this.Save();
        return 30;
    }

    public void SetEndDate(DateTime end)
    {
        endDate = end;
    }



    public List<BoosterKind> PlusAdvancedTechPerDay()
    {
        List<BoosterKind> result = new List<BoosterKind>();
        int numberOfBoostKind = System.Enum.GetNames(typeof(BoosterKind)).Length;
        // The int Range excludes its upper bound, so with 5 kinds addRandom is 0 to 3 and the pair
        // granted is one of (0,1) through (3,4). The casts rely on kinds numbered 0 to count minus
        // 1.
        int addRandom = UnityEngine.Random.Range(0, numberOfBoostKind - 1);
        Singleton<BoostHandler>.Instance.GetBoost((BoosterKind)addRandom).AddBoostNumber(1);
        Singleton<BoostHandler>.Instance.GetBoost((BoosterKind)(addRandom+1)).AddBoostNumber(1);
        this.plusAdvancedTechDate = DateTime1945.Now;
        this.Save();
        result.Add((BoosterKind)addRandom);
        result.Add((BoosterKind)(addRandom + 1));
        return result;
    }

    public void UseFreeEmergencyPerDay()
    {
        this.freeEmergencyDate = DateTime1945.Now;
        this.Save();
    }

    public float GetRatioBonusGemAndMoney()
    {
        return 0.3f;
    }

    public bool IsOutOfDateSubscription()
    {
        // Compares dates only, so the subscription stays active through its whole end day.
        return (this.endDate.Date < DateTime1945.Now.Date);
    }

    public void Save()
    {
        SaveLoadHandler.Save<SubscriptionOffer>(key, this);
    }


}

/*
 * Decides which supply pack is offered and whether to show it. The pack lives in one save slot and
 * is regenerated on the first GetSupplyOffer call of a new calendar day. It is shown only on
 * Monday, Wednesday and Friday while not yet bought.
 */
using UnityEngine;
using MoreMountains.Tools;
using System;


public class SupplyOfferMechanim 
{
    private static bool IsInCanSoldDays()
    {
        return (DateTime1945.Now.DayOfWeek == DayOfWeek.Monday || DateTime1945.Now.DayOfWeek == DayOfWeek.Wednesday || DateTime1945.Now.DayOfWeek == DayOfWeek.Friday);
    }
    public static bool IsShowSupplyPack()
    {
        if (!IsInCanSoldDays())
        {
            return false;
        }
        // GetSupplyOffer may create and save a new pack here, so just checking visibility can
        // advance the offer.
        SupplyOfferImp supplyPack = GetSupplyOffer();
        if (supplyPack.boughtOnCurrentDate)
        {
            return false;
        }
        return true;
    }

    public static SupplyOfferImp GetSupplyOffer()
    {
        SupplyOfferImp resultSupply = null;
        int startIndex = 4;
        int endIndex = 6;
        if (!SaveLoadHandler.Exist("CurrentSupplyPackOffer"))
        {
            resultSupply = new SupplyOfferImp(DateTime1945.Now, startIndex);
            SaveLoadHandler.Save<SupplyOfferImp>("CurrentSupplyPackOffer", resultSupply);
        }
        else
        {
            resultSupply = SaveLoadHandler.Load<SupplyOfferImp>("CurrentSupplyPackOffer");
            /// If the date has changed -> Get New Offer
            if (resultSupply.currentDate.Date != DateTime1945.Now.Date)
            {
                /// 80% chance go to the next
                int random = UnityEngine.Random.Range(1, 101);
                bool goToNext = random > 20;

                // Only a pack bought on its day can step up, and then only for random values 21 to
                // 100; otherwise the index steps down. Example: index 5 bought with random 50
                // gives 6, and index 4 not bought gives 3, which the check below raises back to 4.
                int newIndex = (resultSupply.boughtOnCurrentDate && goToNext)? resultSupply.currentIndexOfGem + 1 : resultSupply.currentIndexOfGem - 1;
                if (newIndex < startIndex)
                {
                    // Each step is plus or minus one from an index already in 4 to 6, so a single
                    // correction returns it to range.
                    newIndex += 1;
                }
                if (newIndex > endIndex)
                {
                    newIndex -= 1;
                }
                resultSupply = new SupplyOfferImp(DateTime1945.Now, newIndex);
                SaveLoadHandler.Save<SupplyOfferImp>("CurrentSupplyPackOffer", resultSupply);
            }
        }
        return resultSupply;
        
    }

    public static void BoughtSupplyPack()
    {
        // Loads without checking existence, so GetSupplyOffer must have created the save first.
        SupplyOfferImp resultSupply = SaveLoadHandler.Load<SupplyOfferImp>("CurrentSupplyPackOffer");
        if (!resultSupply.boughtOnCurrentDate)
        {
            resultSupply.boughtOnCurrentDate = true;
            SaveLoadHandler.Save<SupplyOfferImp>("CurrentSupplyPackOffer", resultSupply);
        }
    }


}

/*
 * Static access to saved subscription offers by save key. It checks whether an offer exists and is
 * unexpired, loads it, creates one on purchase, and looks up store prices for an OfferKind from
 * ShopOfferInitInfoSheet.
 */
using UnityEngine;
using MoreMountains.Tools;
using System;


public class SubscriptionOfferWrapper
{
    public static bool IsInSubscription(string key)
    {
        if (!SaveLoadHandler.Exist(key))
        {
            return false;
        }
        SubscriptionOffer offerInfo = SaveLoadHandler.Load<SubscriptionOffer>(key);
        // Compares the full date and time, unlike IsOutOfDateSubscription, which compares dates
        // only. Late on the end day this can report false while that method still reports active.
        if (offerInfo.endDate < DateTime1945.Now)
        {
            return false;
        }
        return true;
    }

    public static SubscriptionOffer GetSubscriptionOfferInfo(string key)
    {
        if (!SaveLoadHandler.Exist(key))
        {
            return null;
        }
        SubscriptionOffer offerInfo = SaveLoadHandler.Load<SubscriptionOffer>(key);
        return offerInfo;
    }

    public static void BuySubscriptionOffer(string key)
    {
        // The constructor grants 300 gems and sets the end 30 days from now, not from any earlier
        // end date.
        SubscriptionOffer subscriptionOffer = new SubscriptionOffer(key);
        subscriptionOffer.Save();
        /// update log for server
        GameStatistic gameStat = PersistentSingleton<GameStatistic>.Instance;
        gameStat.logForServer += "Gem +" + 300 + "buy premium, ";
    }

    public static string GetPrice(OfferKind id)
    {
        ShopOfferInitInfoSheet info = ShopOfferInitInfoSheet.Get(id.ToString());
        // A productID of "not" marks an offer with no store product, which is reported as null.
        if (info.productID.Equals("not"))
        {
            return null;
        }
        else
        {
            string price = Singleton<IAPController>.Instance.GetLocalizePrice(info.productID);
            return price;
        }
    }
    public static string GetSalePrice(OfferKind id)
    {
        ShopOfferInitInfoSheet info = ShopOfferInitInfoSheet.Get(id.ToString());
        if (info.productIDSale.Equals("not"))
        {
            return null;
        }
        else
        {
            string price = Singleton<IAPController>.Instance.GetLocalizePrice(info.productIDSale);
            return price;
        }
    }

}

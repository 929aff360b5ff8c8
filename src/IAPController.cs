/*
 * Buys a product through Store.Purchase, then finds it in the shop sheets and grants its contents.
 * Only after a successful grant does it report the purchase to the game server and call back. The
 * sheets are searched in a fixed order: gem packs, offers, five-star packs, Xmas, then combat
 * event. The first row whose product id matches wins. Grants record what they gave in
 * GameStatistic.logForServer and push it with UpdateToServer. An unpaid product, or a paid one
 * that matches no row, grants nothing and runs no callback.
 */
using System;
using Billing;
using LanleFen;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Buys store products through the billing service and grants what each product gives. The
/// callback gets the product id and runs only after a paid purchase has been granted. The product
/// id "not" means there is no product.
/// </summary>
public class IAPController : Singleton<IAPController>
{
    #region Starter pack

    // The starter pack's contents; the complete screen in UIOfferManager shows the same ones.
    public static readonly AircraftKind starterPackAircraft = AircraftKind.GrummanF3F;
    public static readonly WingmanKind starterPackWingman = WingmanKind.F4UCorsair;
    public static readonly DeviceKind starterPackDevice = DeviceKind.B52;
    /// <summary>
    /// The gem and gold amounts GrantOffer adds for the starter pack and writes into its log line.
    /// </summary>
    public const int starterPackGem = 100;
    public const int starterPackMoney = 10000;

    #endregion

    /// <summary>
    /// The store's price text for the product; empty when the store has none.
    /// </summary>
    public string GetLocalizePrice(string productId)
    {
        if (string.IsNullOrEmpty(productId) || productId.Equals("not"))
        {
            return string.Empty;
        }

        // The ?? turns a missing store price into an empty string, so this method never returns
        // null.
        return Store.GetLocalizedPrice(productId) ?? string.Empty;
    }

    public void Purchase(string productId, UnityAction<string> onSuccess)
    {
        // Without a position callback, pos is Vector3.zero and goes nowhere.
        Purchase(productId, onSuccess, Vector3.zero, null);
    }

    /// <summary>
    /// onSuccessPosition gets back pos (where the buy button was) after onSuccess.
    /// </summary>
    public void Purchase(string productId, UnityAction<string> onSuccess, Vector3 pos, UnityAction<Vector3> onSuccessPosition)
    {
        if (string.IsNullOrEmpty(productId) || productId.Equals("not"))
        {
            Debug.LogWarning("IAP: no product to buy");
            return;
        }

        string transactionId;
        // Store.Purchase reports whether the product was paid and hands back the transaction id
        // that the server report carries.
        if (!Store.Purchase(productId, out transactionId))
        {
            Debug.Log("IAP: purchase of " + productId + " not paid");
            return;
        }

        // Granting comes before reporting, so a product that matches no sheet row is never sent to
        // the server and neither callback runs.
        if (!GrantProduct(productId))
        {
            return;
        }

        // When the link is down, the server report is skipped, but the grant above has already
        // been applied locally.
        if (LanleFenClient.IsConnected)
        {
            LanleFenClient.Instance.Send(new CSBuyInApp { itemID = productId, transactionID = transactionId });
        }

        // onSuccess runs before onSuccessPosition; either may be null.
        if (onSuccess != null)
        {
            onSuccess(productId);
        }

        if (onSuccessPosition != null)
        {
            onSuccessPosition(pos);
        }
    }

    private bool GrantProduct(string productId)
    {
        // Gem packs, normal and sale-off.
        foreach (var item in ShopGemSheet.GetDictionary())
        {
            // The normal and sale-off product ids of a row grant the same amount, e.g. a row with
            // gems 500 adds 500 for either id.
            if (productId.Equals(item.Value.packageName) || productId.Equals(item.Value.packageNameSaleOff))
            {
                GameUnitWrapper.Instance.AddGem(item.Value.gems);
                LogForServer("Gem +" + item.Value.gems + " buy " + productId);
                return true;
            }
        }

        // Offers sold through ShopHandler.BuyOffer.
        foreach (var item in ShopOfferInitInfoSheet.GetDictionary())
        {
            if (productId.Equals(item.Value.productID) || productId.Equals(item.Value.productIDSale))
            {
                // The row's id must be an OfferKind name; Enum.Parse throws on any other string,
                // and nothing has been granted at that point.
                GrantOffer((OfferKind)Enum.Parse(typeof(OfferKind), item.Value.id));
                return true;
            }
        }

        // Five-star packs by their own product ids.
        foreach (var item in ShopEquipmentOfferInitInfoSheet.GetDictionary())
        {
            // Five-star rows match on their own product ids; the same rows are also reached by
            // enum name from GrantOffer.
            if (productId.Equals(item.Value.packageOriginalID) || productId.Equals(item.Value.packageSaleID))
            {
                GrantFiveStarOffer(item.Value);
                return true;
            }
        }

        foreach (var item in ShopXmasEventSheet.GetDictionary())
        {
            if (productId.Equals(item.Value.productID))
            {
                // Xmas and combat rows pass their number along; only the bell and energy kinds use
                // it.
                GrantXmasOffer((XmasIAPKind)Enum.Parse(typeof(XmasIAPKind), item.Value.ID), item.Value.number);
                return true;
            }
        }

        foreach (var item in CombatEventShopIAPSheet.GetDictionary())
        {
            if (productId.Equals(item.Value.productID))
            {
                GrantCombatEventOffer((CombatEventIAPKind)Enum.Parse(typeof(CombatEventIAPKind), item.Value.ID), item.Value.number);
                return true;
            }
        }

        // Reached only when no sheet matched; returning false stops Purchase before the server
        // report and callbacks.
        Debug.LogError("IAP: paid product " + productId + " is in no shop sheet");
        return false;
    }

    private void GrantOffer(OfferKind kind)
    {
        switch (kind)
        {
            case OfferKind.StarterPack:
                // Calls Buy on the starter pack's offer info, then grants the items and the
                // amounts declared at the top of the class.
                Singleton<ShopHandler>.Instance.GetOfferInfo(OfferKind.StarterPack).Buy();
                AircraftHandler.Instance.Buy(starterPackAircraft);
                WingmanHandler.Instance.Buy(starterPackWingman);
                DeviceHandler.Instance.Buy(starterPackDevice);
                GameUnitWrapper.Instance.AddGem(starterPackGem);
                GameUnitWrapper.Instance.AddMoney(starterPackMoney);
                LogForServer("Gem +" + starterPackGem + ", Gold +" + starterPackMoney + " buy starter pack");
                break;
            case OfferKind.PremiumStatus:
                // The subscription grants its own gems and writes its own log.
                SubscriptionOfferWrapper.BuySubscriptionOffer(SubscriptionKind.PremiumStatusSubscription.ToString());
                PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
                break;
            case OfferKind.SupplyPack_1:
            case OfferKind.SupplyPack_2:
            case OfferKind.SupplyPack_3:
                // The chests are opened by the purchase-complete screen.
                SupplyOfferImp supply = new SupplyOfferImp(DateTime1945.Now, (int)kind);
                GameUnitWrapper.Instance.AddGem(supply.gems);
                GameUnitWrapper.Instance.AddMoney(supply.gold);
                foreach (var item in supply.listAdvanceTech)
                {
                    // Each entry's key is cast to int and passed with its value to
                    // RewardConverter.ClaimReward as a Boost reward.
                    RewardConverter.ClaimReward(GameUnit.Boost, (int)item.Key, item.Value);
                }
                LogForServer("Gem +" + supply.gems + ", Gold +" + supply.gold + " buy " + kind);
                break;
            case OfferKind.FiveStarOffer_1:
            case OfferKind.FiveStarOffer_2:
            case OfferKind.FiveStarOffer_3:
            case OfferKind.FiveStarOffer_4:
                foreach (var item in ShopEquipmentOfferInitInfoSheet.GetDictionary())
                {
                    // The sheet row is found by its id text equalling the enum name, e.g.
                    // "FiveStarOffer_2".
                    if (item.Value.id == kind.ToString())
                    {
                        GrantFiveStarOffer(item.Value);
                        // This is a return rather than a break, so the error below is logged only
                        // when no row matched.
                        return;
                    }
                }
                Debug.LogError("IAP: no five-star pack " + kind);
                break;
            // Any other kind only logs an error; GrantOffer returns nothing, so GrantProduct still
            // returns true for it.
            default:
                // Xmas and combat event offers are sold by their own products.
                Debug.LogError("IAP: offer " + kind + " is not sold by BuyOffer");
                break;
        }
    }

    private void GrantFiveStarOffer(ShopEquipmentOfferInitInfoSheet offer)
    {
        // Chests in the row are not granted here; like every chest they are opened on screen.
        AircraftHandler.Instance.Buy((AircraftKind)Enum.Parse(typeof(AircraftKind), offer.aircraftKind));
        // The item kinds are parsed from the row's strings by name, so each must match an enum
        // member or Enum.Parse throws partway through the grant.
        WingmanHandler.Instance.Buy((WingmanKind)Enum.Parse(typeof(WingmanKind), offer.wingmanKind));
        DeviceHandler.Instance.Buy((DeviceKind)Enum.Parse(typeof(DeviceKind), offer.deviceKind));
        GameUnitWrapper.Instance.AddGem(offer.gem);
        GameUnitWrapper.Instance.AddMoney(offer.gold);
        LogForServer("Gem +" + offer.gem + ", Gold +" + offer.gold + " buy " + offer.id);
    }

    private void GrantXmasOffer(XmasIAPKind kind, int number)
    {
        switch (kind)
        {
            case XmasIAPKind.Bell_1:
            case XmasIAPKind.Bell_2:
            case XmasIAPKind.Bell_3:
                // Bell packs add the row's number of bells; the item kinds ignore number and grant
                // whatever the event manager currently offers.
                Singleton<XmasEventManager>.Instance.PlusBell(number);
                break;
            case XmasIAPKind.Aircraft:
                AircraftHandler.Instance.Buy(Singleton<XmasEventManager>.Instance.GetAircraftSellInOffer());
                break;
            case XmasIAPKind.Wingman:
                WingmanHandler.Instance.Buy(Singleton<XmasEventManager>.Instance.GetWingmanSellInOffer());
                break;
            case XmasIAPKind.Device:
                DeviceHandler.Instance.Buy(Singleton<XmasEventManager>.Instance.GetDeviceSellInOffer());
                break;
        }
        // This is logged after the switch, so a kind with no case still writes a log line.
        LogForServer("buy xmas " + kind);
    }

    private void GrantCombatEventOffer(CombatEventIAPKind kind, int number)
    {
        switch (kind)
        {
            case CombatEventIAPKind.Energy_1:
            case CombatEventIAPKind.Energy_2:
            case CombatEventIAPKind.Energy_3:
                // Energy packs add the row's number to the event energy; the item cases mirror the
                // Xmas ones, using CombatEventManager.
                Singleton<CombatEventManager>.Instance.PlusEventEnergy(number);
                break;
            case CombatEventIAPKind.Aircraft:
                AircraftHandler.Instance.Buy(Singleton<CombatEventManager>.Instance.GetAircraftSellInOffer());
                break;
            case CombatEventIAPKind.Wingman:
                WingmanHandler.Instance.Buy(Singleton<CombatEventManager>.Instance.GetWingmanSellInOffer());
                break;
            case CombatEventIAPKind.Device:
                DeviceHandler.Instance.Buy(Singleton<CombatEventManager>.Instance.GetDeviceSellInOffer());
                break;
        }
        LogForServer("buy combat event " + kind);
    }

    private void LogForServer(string log)
    {
        // The text is appended as is, with no separator added, and the whole accumulated log is
        // then pushed.
        PersistentSingleton<GameStatistic>.Instance.logForServer += log;
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
    }
}

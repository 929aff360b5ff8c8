/*
 * Tests of what the shop sells and what each purchase grants. Each test boots a fresh game first.
 * Store-backed purchases succeed only after Store.AllowNextPurchase names the product, so every
 * pack is tried once unpaid and once paid. Restart followed by Boot reloads the game, which shows
 * what a purchase wrote to the save. Balance checks such as an exact gem count assume the player
 * starts with zero gems and zero money.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Billing;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void DailyModuleIsBoughtWithGoldOnceAndANewDayRollsFreshStock()
    {
        Boot();
        var shop = ShopHandler.Instance;
        // The shop stocks three daily modules, and the first key is used as the one bought.
        Assert.Equal(3, shop.listItemModuleAircraftInShop.Count);
        var kind = shop.listItemModuleAircraftInShop.Keys.First();
        var item = shop.listItemModuleAircraftInShop[kind];

        // With no gold the buy fails and leaves the item unbought. After adding exactly GoldToBuy
        // the buy succeeds and the balance ends at zero.
        Assert.False(shop.BuyModuleAircraft(kind));
        Assert.False(item.IsBought);
        GameUnitWrapper.Instance.AddMoney(item.GoldToBuy);
        Assert.True(shop.BuyModuleAircraft(kind));
        Assert.Equal(0, GameUnitWrapper.Instance.Money);
        // The aircraft of that kind gains the item's NumberOfModule modules.
        Assert.Equal(item.NumberOfModule, AircraftHandler.Instance.GetAircraftInfo(kind).moduleNumber);

        // The bought flag is still set after a restart, so the purchase was saved.
        Restart();
        Boot();
        Assert.True(ShopHandler.Instance.listItemModuleAircraftInShop[kind].IsBought);

        // The clock's new-day call rolls a new stock and resets the ad containers.
        ShopHandler.Instance.WhenBuyComboSuccess(3);
        // The new day is the clock's next-day date. The combo success recorded just above comes
        // before the new day, so the zero ad index is read after the reset.
        Clock.OnStartNewDay(Clock.GetTheNextDay());
        Assert.All(ShopHandler.Instance.listItemModuleAircraftInShop.Values, m => Assert.False(m.IsBought));
        Assert.Equal(0, ShopHandler.Instance.GetCurrentShopAdsIndex());
    }

    [Fact]
    public void ContainerCostsGemsAndGrantsWhatItRolls()
    {
        Boot();
        var shop = ShopHandler.Instance;
        // The combo list is indexed by chest kind, so the Iron entry sits at the IronChest value.
        var combo = shop.GetListComboInShop()[(int)ChestKind.IronChest];
        // As the container popup's open button: gems first, then the chest.
        Assert.False(GameUnitWrapper.Instance.MinusGem(combo.GemToBuy));
        // MinusGem returns false and spends nothing when the balance is short. After adding the
        // price it succeeds, and the gem balance is back at zero by the end.
        GameUnitWrapper.Instance.AddGem(combo.GemToBuy);
        Assert.True(GameUnitWrapper.Instance.MinusGem(combo.GemToBuy));
        // BuyCombo grants the rewards it rolls and also returns them, so the balances below match
        // the returned amounts.
        var reward = shop.BuyCombo((int)ChestKind.IronChest);

        // Single requires exactly one money reward. The Iron money roll lies between 500 and 1000
        // inclusive.
        var money = reward.Single(r => r.kind == GameUnit.Money).amount;
        Assert.InRange(money, 500, 1000);
        Assert.Equal(money, GameUnitWrapper.Instance.Money);
        var module = reward.Single(r => r.kind == GameUnit.ModuleWingman);
        Assert.Equal(module.amount, WingmanHandler.Instance.GetWingmanInfo((WingmanKind)module.kindOfModule).moduleNumber);
        Assert.Equal(0, GameUnitWrapper.Instance.Gem);

        // Only the free (ad) container moves the ad-container counter on.
        Assert.Equal(0, shop.GetCurrentShopAdsIndex());
        // The Iron purchase left the counter at zero, and buying the FreeChest combo moves it to
        // one.
        shop.BuyCombo((int)ChestKind.FreeChest);
        Assert.Equal(1, shop.GetCurrentShopAdsIndex());
    }

    [Fact]
    public void GemPackGrantsGemsOnlyWhenTheStoreSaysPaid()
    {
        Boot();
        var positions = new List<Vector3>();
        // Without an allowed purchase nothing is granted and the position callback never runs.
        ShopHandler.Instance.BuyGem(2, Vector3.one, positions.Add);
        Assert.Equal(0, GameUnitWrapper.Instance.Gem);
        Assert.Empty(positions);

        // Pack index 2 uses the product package_gem_3. The second purchase names a product with no
        // sheet row.
        Store.AllowNextPurchase("package_gem_3");
        ShopHandler.Instance.BuyGem(2, Vector3.one, positions.Add);
        Store.AllowNextPurchase("package_gem_in_no_sheet");
        IAPController.Instance.Purchase("package_gem_in_no_sheet", null, Vector3.zero, positions.Add);
        Assert.Equal(1200, GameUnitWrapper.Instance.Gem);
        // The callback ran once, with the first call's Vector3.one, so the product with no sheet
        // row reported no position.
        Assert.Equal(new[] { Vector3.one }, positions);
        // No localized price is known for the product, so an empty string comes back.
        Assert.Equal(string.Empty, IAPController.Instance.GetLocalizePrice("package_gem_3"));
    }

    [Fact]
    public void GemSaleIsSoldOnceADayAndMovesDownAfterADayUnsold()
    {
        Boot();
        var sale = ShopGemSaleOffMechanim.GetCurrentGemSaleOff();
        // A fresh save starts the gem sale at index 1.
        Assert.Equal(1, sale.currentIndexOfGem);
        int bought = 0;
        ShopHandler.Instance.OnBuyShopGemSaleOff += () => bought++;

        // An unpaid attempt grants no gems and leaves the day unsold.
        ShopHandler.Instance.BuyGemSale(1, Vector3.zero, null);
        Assert.Equal(0, GameUnitWrapper.Instance.Gem);
        Assert.False(ShopGemSaleOffMechanim.GetCurrentGemSaleOff().boughtOnCurrentDate);

        // At index 1 the sale product is package_gem_2_sale_off. Paying for it grants 500 gems,
        // marks today sold and raises OnBuyShopGemSaleOff once.
        Store.AllowNextPurchase("package_gem_2_sale_off");
        ShopHandler.Instance.BuyGemSale(1, Vector3.zero, null);
        Assert.Equal(500, GameUnitWrapper.Instance.Gem);
        Assert.True(ShopGemSaleOffMechanim.GetCurrentGemSaleOff().boughtOnCurrentDate);
        Assert.Equal(1, bought);

        // A sale left unsold yesterday comes back one pack lower today, not sold.
        SaveLoadHandler.Save("CurrentGemSaleOff", new ShopGemSaleOffMechanim.GemSaleOffInfo(DateTime1945.Now.AddDays(-1), 3));
        // The save was set to yesterday at index 3 and left unsold. Reading it today steps the
        // index down by one, from 3 to 2, and clears the sold flag.
        sale = ShopGemSaleOffMechanim.GetCurrentGemSaleOff();
        Assert.Equal(2, sale.currentIndexOfGem);
        Assert.False(sale.boughtOnCurrentDate);
    }

    [Fact]
    public void StarterPackIsGrantedOnceWhenPaidThenNoLongerOffered()
    {
        Boot();
        // Until paid the pack stays Unlock, and the paid callback is not called.
        Assert.Equal(OfferPackageState.Unlock, ShopHandler.Instance.GetOfferInfo(OfferKind.StarterPack).state);
        var paid = new List<string>();
        ShopHandler.Instance.BuyOffer(OfferKind.StarterPack, paid.Add);
        Assert.Empty(paid);
        Assert.Equal(OfferPackageState.Unlock, ShopHandler.Instance.GetOfferInfo(OfferKind.StarterPack).state);

        // The callback receives the sale product ID. Gems and money equal the IAPController
        // starter constants because both balances start at zero.
        Store.AllowNextPurchase("package_starter_pack_sale");
        ShopHandler.Instance.BuyOffer(OfferKind.StarterPack, paid.Add);
        Assert.Equal(new[] { "package_starter_pack_sale" }, paid);
        Assert.Equal(IAPController.starterPackGem, GameUnitWrapper.Instance.Gem);
        Assert.Equal(IAPController.starterPackMoney, GameUnitWrapper.Instance.Money);

        // After a restart the pack reads Bought, and its aircraft, wingman and device are owned,
        // so both the state and the grant were saved.
        Restart();
        Boot();
        Assert.Equal(OfferPackageState.Bought, ShopHandler.Instance.GetOfferInfo(OfferKind.StarterPack).state);
        Assert.Equal(EquipmentState.Bought, AircraftHandler.Instance.GetAircraftInfo(IAPController.starterPackAircraft).state);
        Assert.Equal(EquipmentState.Bought, WingmanHandler.Instance.GetWingmanInfo(IAPController.starterPackWingman).state);
        Assert.Equal(EquipmentState.Bought, DeviceHandler.Instance.GetDeviceInfo(IAPController.starterPackDevice).state);
    }

    [Fact]
    public void PremiumSubscriptionIsActiveUntilItsEndDate()
    {
        Boot();
        // Subscriptions are looked up by the enum name as a string.
        string key = SubscriptionKind.PremiumStatusSubscription.ToString();
        ShopHandler.Instance.BuyOffer(OfferKind.PremiumStatus, null);
        Assert.False(SubscriptionOfferWrapper.IsInSubscription(key));

        Store.AllowNextPurchase("package_premium_status_sale");
        // Paying starts a subscription ending 30 days from now, compared by date only, and grants
        // 300 gems at once.
        ShopHandler.Instance.BuyOffer(OfferKind.PremiumStatus, null);
        Assert.True(SubscriptionOfferWrapper.IsInSubscription(key));
        Assert.Equal(300, GameUnitWrapper.Instance.Gem);
        var offer = SubscriptionOfferWrapper.GetSubscriptionOfferInfo(key);
        Assert.Equal(DateTime1945.Now.AddDays(30).Date, offer.endDate.Date);
        // One daily gem claim is open. After PlusGemPerDay, the info read again shows the claim
        // taken, so the claim is saved.
        Assert.True(offer.IsCanClaimGem());
        offer.PlusGemPerDay();
        Assert.False(SubscriptionOfferWrapper.GetSubscriptionOfferInfo(key).IsCanClaimGem());

        // Moving the end date to yesterday and saving it ends the subscription and closes the
        // daily claim.
        offer.SetEndDate(DateTime1945.Now.AddDays(-1));
        offer.Save();
        Assert.False(SubscriptionOfferWrapper.IsInSubscription(key));
        Assert.False(SubscriptionOfferWrapper.GetSubscriptionOfferInfo(key).IsCanClaimGem());
    }

    [Fact]
    public void FiveStarPackGrantsItsEquipmentAndIsNotPickedAgain()
    {
        Boot();
        var kind = ShopHandler.Instance.FiveStarOffer.kind;
        // The offer's index is its kind minus FiveStarOffer_1, and that index picks the aircraft,
        // wingmen and devices the pack holds.
        int index = kind - OfferKind.FiveStarOffer_1;
        ShopHandler.Instance.BuyOffer(kind, null);
        // Unpaid, the pack's aircraft stays Locking.
        Assert.Equal(EquipmentState.Locking, AircraftHandler.Instance.GetAircraftInfo(EquipmentOfferMechanim.GetAircraftKind(index)).state);

        // The product ID comes from the sheet row named after the kind. The callback records the
        // offer as bought, after which the pack is no longer shown.
        Store.AllowNextPurchase(ShopOfferInitInfoSheet.Get(kind.ToString()).productIDSale);
        ShopHandler.Instance.BuyOffer(kind, x => ShopHandler.Instance.BoughtFiveStarOffer());
        Assert.Equal(EquipmentState.Bought, AircraftHandler.Instance.GetAircraftInfo(EquipmentOfferMechanim.GetAircraftKind(index)).state);
        Assert.Equal(EquipmentState.Bought, WingmanHandler.Instance.GetWingmanInfo(EquipmentOfferMechanim.GetListWingmanKind(index)).state);
        Assert.Equal(EquipmentState.Bought, DeviceHandler.Instance.GetDeviceInfo(EquipmentOfferMechanim.GetListDeviceKind(index)).state);
        // The pack grants 200 gems and 10000 money on top of zero start balances.
        Assert.Equal(200, GameUnitWrapper.Instance.Gem);
        Assert.Equal(10000, GameUnitWrapper.Instance.Money);
        Assert.False(ShopHandler.Instance.IsShowFiveStarPack());

        // Tomorrow's pack holds no equipment the player already owns.
        var saved = SaveLoadHandler.Load<EquipmentOfferImpl>("FiveStarOffer");
        // Dating the saved offer to yesterday makes the next boot pick a new pack. A different
        // kind shows that the owned pack is not picked again.
        saved.currentDate = DateTime1945.Now.Date.AddDays(-1);
        SaveLoadHandler.Save("FiveStarOffer", saved);
        Restart();
        Boot();
        Assert.NotEqual(kind, ShopHandler.Instance.FiveStarOffer.kind);
        Assert.False(ShopHandler.Instance.FiveStarOffer.isBought);
    }

    [Fact]
    public void SupplyPackGrantsGemsGoldAndBoostersWhenPaid()
    {
        Boot();
        var supply = SupplyOfferMechanim.GetSupplyOffer();
        // The supply offer's currentIndexOfGem is cast straight to OfferKind, and on a fresh save
        // it is SupplyPack_1.
        var kind = (OfferKind)supply.currentIndexOfGem;
        Assert.Equal(OfferKind.SupplyPack_1, kind);
        // Ammo is read before buying so the grant is checked as a difference.
        int ammo = BoostHandler.Instance.GetBoost(BoosterKind.RefinedAmmo).numberOfBoost;
        ShopHandler.Instance.BuyOffer(kind, null);
        Assert.Equal(0, GameUnitWrapper.Instance.Gem);

        Store.AllowNextPurchase("package_supply_1_sale");
        // The callback marks the pack bought for today, and the pack is then no longer shown.
        ShopHandler.Instance.BuyOffer(kind, x => SupplyOfferMechanim.BoughtSupplyPack());
        Assert.Equal(supply.gems, GameUnitWrapper.Instance.Gem);
        Assert.Equal(supply.gold, GameUnitWrapper.Instance.Money);
        Assert.Equal(ammo + supply.listAdvanceTech[BoosterKind.RefinedAmmo], BoostHandler.Instance.GetBoost(BoosterKind.RefinedAmmo).numberOfBoost);
        Assert.True(SupplyOfferMechanim.GetSupplyOffer().boughtOnCurrentDate);
        Assert.False(SupplyOfferMechanim.IsShowSupplyPack());
    }

    [Fact]
    public void AirmanOfferOfTheNewRankIsPaidWithGemsOnce()
    {
        Boot();
        Assert.False(ShopHandler.Instance.IsSellingRankOffer());
        // Claiming 10 honor points reaches rank 1, and that rank's offer goes on sale.
        RewardConverter.ClaimReward(GameUnit.HonorPoint, 0, 10);
        Assert.True(UserInfoHandler.Instance.IsGetNewRank());
        Assert.True(ShopHandler.Instance.IsSellingRankOffer());
        int rank = ShopHandler.Instance.ShopRankOffer.currentRankSellInShop;
        Assert.Equal(1, rank);

        // As the Airman popup's buy button: gems, then the offer is recorded.
        int price = UserRankOfferWrapper.GetGemSaleOff(rank);
        // The price is the rank's gem sale price. It is spent by hand before the parameterless
        // BuyOffer records the rank.
        Assert.False(GameUnitWrapper.Instance.MinusGem(price));
        GameUnitWrapper.Instance.AddGem(price);
        Assert.True(GameUnitWrapper.Instance.MinusGem(price));
        ShopHandler.Instance.BuyOffer();

        // After a restart, rank 1 is in the bought list and no longer on sale.
        Restart();
        Boot();
        Assert.False(ShopHandler.Instance.IsSellingRankOffer());
        Assert.Contains(1, ShopHandler.Instance.ShopRankOffer.listRankBought);
    }

    [Fact]
    public void SupplyAdsStopAtTheDailyCaps()
    {
        Boot();
        // Eight campaign levels are completed and 120 seconds stepped before the ads are checked.
        // The sheet for the current chapter sets the daily cap and the gems paid per watch.
        for (int level = 0; level < 8; level++) CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Easy, level);
        EngineLoop.Step(120f);
        var ads = SupplyAdsController.Instance;
        var sheet = SupplyAdsMechanimSheet.Get(CampainLevelManager.Instance.CurrentChapter);
        int gem = GameUnitWrapper.Instance.Gem;
        // Each watch up to the cap must be offered and pays sheet.gem. For example, a cap of 3 at
        // 10 gems adds 30, and the offer then stops.
        for (int i = 0; i < sheet.maxTimeEachDay; i++)
        {
            Assert.True(ads.IsShowSupplyAds());
            ads.WatchedAds();
        }
        Assert.False(ads.IsShowSupplyAds());
        Assert.Equal(gem + sheet.maxTimeEachDay * sheet.gem, GameUnitWrapper.Instance.Gem);
    }

    [Fact]
    public void EnergyClockCountsInMinutesAndSecondsWhenNoScreenSetsItsFormat()
    {
        Boot();
        Assert.True(GameUnitWrapper.Instance.MinusEnergy(5));
        var clock = new GameObject("Timer");
        // The object stays inactive until its text is attached, so the timer finds txtTime set
        // when it is activated.
        clock.SetActive(false);
        var timer = clock.AddComponent<ClockCountWithoutRestartNewDay>();
        timer.txtTime = new GameObject("TimerText").AddComponent<TMPro.TextMeshProUGUI>();
        clock.SetActive(true);
        // No screen sets a format, so the text is in minutes and seconds and reads just under five
        // minutes.
        Assert.StartsWith("04:5", timer.txtTime.text);
    }

    [Fact]
    public void FiveStarPackCompleteScreenOpensItsGoldenChestOnClose()
    {
        Boot();
        var container = ContainerPopup();
        // The five-star popup as its prefab lays it out: prices, the five content children from
        // child 2, the buy button; the complete screen's reward boxes, each icon in its own box.
        var offers = Screen<UIOfferManager>("UIOfferManager");
        var pack = offers.popupOfferFiveStarPack;
        Child<TMPro.TextMeshProUGUI>(pack, "txtPriceOriginal");
        Child<TMPro.TextMeshProUGUI>(pack, "txtPriceSale");
        for (int i = 2; i < 7; i++) Child<RectTransform>(pack, "Content" + i);
        var buy = Child<UnityEngine.UI.Button>(pack, "btnBuyOffer");
        // The complete screen gets three reward boxes, each with its icon.
        PurchaseCompleteBoxes(offers, 3);
        offers.gameObject.SetActive(true);

        // As the shop's five-star button, then the popup's buy button and the complete screen's close.
        offers.ShowPopupFiveStarPack("", "", false, () => { });
        // Today's five-star kind names the sale product to allow.
        Store.AllowNextPurchase(ShopOfferInitInfoSheet.Get(ShopHandler.Instance.FiveStarOffer.kind.ToString()).productIDSale);
        buy.onClick.Invoke();
        // Closing the complete screen opens the container with the gold "open5" box.
        offers.btnClosePopupShowPurchaseComplete.onClick.Invoke();
        Assert.True(container.gameObject.activeSelf);
        Assert.Equal("open5", container.skeBoxSpine.AnimationState.GetCurrent(0).Animation);
    }
}

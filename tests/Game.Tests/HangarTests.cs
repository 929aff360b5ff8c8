/*
 * Tests of the hangar economy: the wallet, upgrades of aircraft, wingmen and devices, buying and
 * crafting, honor ranks, slots and booster packs. Each test boots, changes state through the
 * handler singletons, GameUnitWrapper and RewardConverter, and checks balances and levels. Several
 * tests then call Restart and Boot again: that clears the engine and the sheet tables but keeps
 * the test's save folder, so the second boot shows what was saved.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HangarTests : GameTest
{
    [Fact]
    public void WalletStartsWithFullEnergyChargesOnlyWhatItHoldsAndKeepsItAcrossRuns()
    {
        Boot();
        var changes = new List<int>();
        // Assigned, not added, so the list records each new balance and nothing else.
        GameUnitWrapper.OnMoneyChanged = changes.Add;
        GameUnitWrapper.Instance.AddMoney(100);

        // A charge above the balance fails, leaves the 100 in place and adds no entry; neither
        // does the failed golden-device charge, so the list holds only 100 and then 60.
        Assert.False(GameUnitWrapper.Instance.MinusMoney(150));
        Assert.Equal(100, GameUnitWrapper.Instance.Money);
        Assert.True(GameUnitWrapper.Instance.MinusMoney(40));
        // No golden device modules are held, so charging even one fails.
        Assert.False(GameUnitWrapper.Instance.MinusModuleGoldenDevice(1));
        Assert.Equal(new[] { 100, 60 }, changes);

        Restart();
        Boot();
        Assert.Equal(60, GameUnitWrapper.Instance.Money);
        // Energy was never touched and reads 100 after the reload.
        Assert.Equal(100, GameUnitWrapper.Instance.Energy);
    }

    [Fact]
    public void AircraftUpgradesWithGoldThenWithOwnAndGoldenModules()
    {
        Boot();
        var kind = AircraftKind.BoeingP26Peashooter;
        var fails = new List<int>();
        System.Action<AircraftKind, GameUnit, int> onFail = (k, unit, missing) => fails.Add(missing);
        AircraftHandler.OnUpgradedFail += onFail;

        GameUnitWrapper.Instance.AddMoney(150);
        // The first upgrade costs 200 gold: with 150 held it fails, reports 50 missing and charges
        // nothing.
        Assert.False(AircraftHandler.Instance.Upgrade(kind));
        Assert.Equal(new[] { 50 }, fails);
        Assert.Equal(150, GameUnitWrapper.Instance.Money);

        GameUnitWrapper.Instance.AddMoney(10000);
        for (int level = 1; level <= 10; level++) Assert.True(AircraftHandler.Instance.Upgrade(kind));
        // Levels 1 to 10 cost 6500 gold in all.
        Assert.Equal(10150 - 6500, GameUnitWrapper.Instance.Money);

        // Level 11 costs 20 modules: 4 of the aircraft's own, the rest golden.
        RewardConverter.ClaimReward(GameUnit.ModuleAircraft, (int)kind, 4);
        // 4 own and 15 golden modules make 19 of the 20 needed, so the failure reports 1 missing.
        RewardConverter.ClaimReward(GameUnit.ModuleGoldenAircraft, 0, 15);
        Assert.False(AircraftHandler.Instance.Upgrade(kind));
        Assert.Equal(1, fails[1]);
        // With 18 golden held, the upgrade takes all 4 own modules and 16 golden, leaving 0 and 2
        // as asserted below.
        GameUnitWrapper.Instance.AddModuleGoldenAircraft(3);
        Assert.True(AircraftHandler.Instance.Upgrade(kind));
        AircraftHandler.OnUpgradedFail -= onFail;

        var aircraft = AircraftHandler.Instance.GetAircraftInfo(kind);
        Assert.Equal(0, aircraft.moduleNumber);
        Assert.Equal(2, GameUnitWrapper.Instance.ModuleGoldenAircraft);
        Assert.Equal(11, aircraft.GetLevel());
        // After the upgrade, the aircraft's HP is the sheet's value for level 11.
        Assert.Equal(AircraftUpgradeInfoWrapper.GetAircraftUpgradeInfo(kind, 11).hp, aircraft.stats.hp);

        Restart();
        Boot();
        Assert.Equal(11, AircraftHandler.Instance.GetAircraftInfo(kind).GetLevel());
    }

    [Fact]
    public void WingmanUpgradesWithGoldThenModules()
    {
        Boot();
        var kind = WingmanKind.P47Thunderbolt;
        // Nothing is held yet, so even the first upgrade fails.
        Assert.False(WingmanHandler.Instance.Upgrade(kind));

        GameUnitWrapper.Instance.AddMoney(2000);
        // 2000 gold pays exactly five levels and leaves 0.
        for (int level = 1; level <= 5; level++) Assert.True(WingmanHandler.Instance.Upgrade(kind));
        Assert.Equal(0, GameUnitWrapper.Instance.Money);
        // Level 6 needs modules, which are not held yet.
        Assert.False(WingmanHandler.Instance.Upgrade(kind));

        // 22 modules are claimed and 2 remain after the upgrade, so level 6 costs 20 of them.
        RewardConverter.ClaimReward(GameUnit.ModuleWingman, (int)kind, 22);
        Assert.True(WingmanHandler.Instance.Upgrade(kind));
        var wingman = WingmanHandler.Instance.GetWingmanInfo(kind);
        Assert.Equal(6, wingman.GetLevel());
        Assert.Equal(2, wingman.moduleNumber);
        Assert.Equal(WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfo(kind, 6), wingman.damagePerHit);
    }

    [Fact]
    public void WingmanTabShowsTheThreeStatsOfTheLevelReached()
    {
        Boot();
        // The centred card of the wingman tab and the tab's stat widgets, as the tab lays them out.
        var tab = new GameObject("UI-SelectWingman");
        tab.SetActive(false);
        var manager = tab.AddComponent<UISelectWingmanManager>();
        // These are the stat and upgrade widgets that the tab writes to when an upgrade succeeds.
        manager.txtValueInfo1 = Widget<TMPro.TextMeshProUGUI>();
        manager.txtValueInfo2 = Widget<TMPro.TextMeshProUGUI>();
        manager.txtValueInfo3 = Widget<TMPro.TextMeshProUGUI>();
        manager.txtValueUpgrade = Widget<TMPro.TextMeshProUGUI>();
        manager.sliderBarStar = Widget<UnityEngine.UI.Slider>();
        manager.sliderBarLevel = Widget<UnityEngine.UI.Slider>();
        manager.uiSlotUpgrade = tab.AddComponent<UISlotUpgrade>();
        manager.uiSlotUpgrade.particleUpgrade = Widget<ParticleSystem>();
        var card = new GameObject("Item Wrap", typeof(RectTransform));
        card.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(750, 0, 0);
        card.AddComponent<ItemWingmanWrap>().uiSelectWingmanManager = manager;

        // 200 gold pays exactly one upgrade of this wingman.
        GameUnitWrapper.Instance.AddMoney(200);
        Assert.True(WingmanHandler.Instance.Upgrade(WingmanKind.P47Thunderbolt));
        var stats = WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfoFake(WingmanKind.P47Thunderbolt, 1);
        // The second stat text must begin with the third value from the fake table, followed
        // directly by a markup tag.
        Assert.StartsWith(stats[2] + "<", manager.txtValueInfo2.text);
    }

    [Fact]
    public void DeviceUpgradesWithGoldThenGoldenModulesAndReportsWhatIsMissing()
    {
        Boot();
        var kind = DeviceKind.Missile;
        var missing = new List<int>();
        System.Action<DeviceKind, GameUnit, int> onFail = (k, unit, amount) => missing.Add(amount);
        DeviceHandler.OnUpgradedFail += onFail;

        // Three levels take 900 of the 950 gold, leaving 50, which is too little for the fourth.
        GameUnitWrapper.Instance.AddMoney(950);
        for (int level = 1; level <= 3; level++) Assert.True(DeviceHandler.Instance.Upgrade(kind));
        Assert.Equal(50, GameUnitWrapper.Instance.Money);
        // The fourth level is paid in golden modules; none are held, so 20 is reported missing.
        Assert.False(DeviceHandler.Instance.Upgrade(kind));
        GameUnitWrapper.Instance.AddModuleGoldenDevice(20);
        Assert.True(DeviceHandler.Instance.Upgrade(kind));
        DeviceHandler.OnUpgradedFail -= onFail;

        Assert.Equal(new[] { 20 }, missing);
        Assert.Equal(0, GameUnitWrapper.Instance.ModuleGoldenDevice);
        Assert.Equal(4, DeviceHandler.Instance.GetDeviceInfo(kind).GetLevel());
        // The sheet's damage entry at index 4 must equal the wrapper's value for level 4.
        Assert.Equal(DeviceUpgradeInfoSheet.Get(kind.ToString()).damage[4], DeviceUpgradeInfoWrapper.GetUpgradeInfo(kind, DeviceHandler.Instance.GetDeviceInfo(kind).GetLevel()).damage);
    }

    [Fact]
    public void EquipmentIsBoughtWithGemsOrGoldOrCraftedFromCrafts()
    {
        Boot();
        // As the hangar card's buy buttons do: pay first, then buy.
        var wingman = WingmanHandler.Instance.GetWingmanInfo(WingmanKind.P47Thunderbolt);
        // No gems are held, so paying the price fails.
        Assert.False(GameUnitWrapper.Instance.MinusGem(wingman.GetGemToBuy()));
        GameUnitWrapper.Instance.AddGem(wingman.GetGemToBuy());
        Assert.True(GameUnitWrapper.Instance.MinusGem(wingman.GetGemToBuy()));
        WingmanHandler.Instance.Buy(WingmanKind.P47Thunderbolt);

        var device = DeviceHandler.Instance.GetDeviceInfo(DeviceKind.Missile);
        GameUnitWrapper.Instance.AddMoney(device.GetMoneyToBuy());
        Assert.True(GameUnitWrapper.Instance.MinusMoney(device.GetMoneyToBuy()));
        DeviceHandler.Instance.Buy(DeviceKind.Missile);

        // Takes the first aircraft the handler lists as craftable, and checks below that it is in
        // the Craft build state.
        var craft = AircraftHandler.Instance.GetAircraftIndexThatCraft()[0];
        var aircraft = AircraftHandler.Instance.GetAircraftInfo(craft);
        Assert.Equal(EquipmentBuildState.Craft, aircraft.GetBuildState());
        // Claims exactly the crafts needed to combine it.
        RewardConverter.ClaimReward(GameUnit.CraftAircraft, (int)craft, aircraft.GetCraftToCombine());
        Assert.True(aircraft.craftNumber >= aircraft.GetCraftToCombine());
        AircraftHandler.Instance.Buy(craft);

        Restart();
        Boot();
        Assert.Equal(EquipmentState.Bought, WingmanHandler.Instance.GetWingmanInfo(WingmanKind.P47Thunderbolt).state);
        Assert.Equal(EquipmentState.Bought, DeviceHandler.Instance.GetDeviceInfo(DeviceKind.Missile).state);
        Assert.Equal(EquipmentState.Bought, AircraftHandler.Instance.GetAircraftInfo(craft).state);
        // Every gem and all gold granted was spent, and the reload keeps that zero balance.
        Assert.Equal(0, GameUnitWrapper.Instance.Gem + GameUnitWrapper.Instance.Money);
    }

    [Fact]
    public void HonorRanksThePilotUpWhichUnlocksEquipmentAndSlots()
    {
        Boot();
        var user = UserInfoHandler.Instance.UserInfo;
        Assert.Equal(0, user.pilotRank);
        Assert.Equal(EquipmentState.Locking, AircraftHandler.Instance.GetAircraftInfo(AircraftKind.GrummanF4FWildcat).state);
        Assert.False(SlotHandler.Instance.GetSlot(1).isUnlocked);

        // Nine points are not enough for rank 1.
        RewardConverter.ClaimReward(GameUnit.HonorPoint, 0, 9);
        Assert.Equal(0, user.pilotRank);
        RewardConverter.ClaimReward(GameUnit.HonorPoint, 0, 3);

        // 12 points give rank 1 with 2 left, so rank 1 costs 10; the same step unlocks an
        // aircraft, a wingman, a device and slot 1.
        Assert.Equal(1, user.pilotRank);
        Assert.Equal(2, user.honorPoint);
        Assert.Equal(EquipmentState.Unlocked, AircraftHandler.Instance.GetAircraftInfo(AircraftKind.GrummanF4FWildcat).state);
        Assert.Equal(EquipmentState.Unlocked, WingmanHandler.Instance.GetWingmanInfo(WingmanKind.F4UCorsair).state);
        Assert.Equal(EquipmentState.Unlocked, DeviceHandler.Instance.GetDeviceInfo(DeviceKind.Shield).state);
        Assert.True(SlotHandler.Instance.GetSlot(1).isUnlocked);

        // Rank 2 unlocks an aircraft that is in the game, so the server copy gets it too.
        RewardConverter.ClaimReward(GameUnit.HonorPoint, 0, 18);
        // The 2 points left plus 18 make 20, which reaches rank 2.
        Assert.Equal(2, user.pilotRank);
        Assert.Contains(AircraftHandler.Instance.listAircraftsInfoServer, a => a.id == (int)AircraftKind.GrummanF3F);

        // The start check rebuilds the rank from campaign stars only when the stars exceed all the
        // honor earned (held plus spent on ranks 1..rank).
        for (int level = 0; level < 5; level++) CampainLevelManager.Instance.totalNormalLevel[level].numberOfStar = 3;
        // Five levels with three stars each make 15 stars, well under the 30 honor spent on ranks
        // 1 and 2, so the rank is kept.
        UserInfoHandler.Instance.CheckUserData();
        Assert.Equal(2, user.pilotRank);

        Restart();
        Boot();
        Assert.Equal(2, UserInfoHandler.Instance.UserInfo.pilotRank);
        // Slot 2 is unlocked after the reload, so reaching rank 2 also unlocked that slot and it
        // was saved.
        Assert.True(SlotHandler.Instance.GetSlot(2).isUnlocked);
    }

    [Fact]
    public void SlotIsBoughtWithGemsAndHoldsEachEquipmentOnce()
    {
        Boot();
        var slots = SlotHandler.Instance;
        // No gems are held, so buying slot 1 fails.
        Assert.False(slots.BuySlot(1));
        GameUnitWrapper.Instance.AddGem(slots.GetSlot(1).GemToBuy);
        Assert.True(slots.BuySlot(1));
        Assert.Equal(0, GameUnitWrapper.Instance.Gem);

        slots.EquipAircraft(0, AircraftKind.BoeingP26Peashooter);
        // Equipping what slot 0 holds into slot 1 takes it out of slot 0, which is left empty
        // (null).
        slots.EquipAircraft(1, AircraftKind.BoeingP26Peashooter);
        slots.EquipWingman(0, WingmanKind.P47Thunderbolt);
        slots.EquipWingman(1, WingmanKind.P47Thunderbolt);
        slots.EquipDevice(1, DeviceKind.Missile);
        Assert.Null(slots.GetSlot(0).aircraftHolding);
        Assert.Null(slots.GetSlot(0).wingmanHolding);
        Assert.Equal(AircraftKind.BoeingP26Peashooter, slots.GetSlot(1).aircraftHolding);
        Assert.Equal(WingmanKind.P47Thunderbolt, slots.GetSlot(1).wingmanHolding);
        Assert.Equal(DeviceKind.Missile, slots.GetSlot(1).deviceHolding);
        // The int copy mirrors the held wingman's kind, with -1 for an empty slot.
        Assert.Equal((int)WingmanKind.P47Thunderbolt, slots.listSlot[1].wingmanHoldingByInt);
        Assert.Equal(-1, slots.listSlot[0].wingmanHoldingByInt);

        // The upgrade badge marks the slot whose aircraft the player can now afford to upgrade.
        var badges = new List<int>();
        System.Action<List<int>> onBadge = list => badges = list;
        SlotHandler.OnSlotHasNotification += onBadge;
        // 200 gold covers the first upgrade of the aircraft in slot 1, so the badge list is just
        // slot 1.
        GameUnitWrapper.Instance.AddMoney(200);
        slots.CheckCanUpgrade();
        SlotHandler.OnSlotHasNotification -= onBadge;
        Assert.Equal(new[] { 1 }, badges);
    }

    [Fact]
    public void BoosterPacksAreBoughtWithGemsArmedAndUsedUpAtTheRunStart()
    {
        Boot();
        // The popup manager is built first because the booster screen shows its not-enough-gems
        // popup through ZUIManager.Instance.
        new GameObject("ZUIManager").AddComponent<ZUIManager>();
        var screen = new GameObject("AdvancedTech");
        screen.SetActive(false);
        var tech = screen.AddComponent<AdvancedTechManager>();
        tech.iconBuyAdvancedTechs = new[] { Widget<UnityEngine.UI.Image>(), Widget<UnityEngine.UI.Image>(), Widget<UnityEngine.UI.Image>(), Widget<UnityEngine.UI.Image>() };
        tech.popupEnoughGemAdTech = Widget<Popup>();

        var kind = BoosterKind.RefinedAmmo;
        var booster = BoostHandler.Instance.GetBoost(kind);
        // The gems cover the second pack with exactly 10 to spare.
        GameUnitWrapper.Instance.AddGem(booster.gemToBuy[1] + 10);
        tech.BuyAdTechPackTwo((int)kind);
        Assert.Equal(booster.numberOfBoostCanBuy[1], booster.numberOfBoost);
        // The first pack cannot be paid with 10 gems: the gems stay and the not-enough-gems popup
        // becomes the active popup.
        tech.BuyAdTechPackOne((int)kind);
        Assert.Equal(10, GameUnitWrapper.Instance.Gem);
        Assert.Same(tech.popupEnoughGemAdTech, ZUIManager.Instance.CurActivePopup);

        // CheckUse is true only once after ChooseBoost and takes one booster from the count.
        Assert.False(booster.CheckUse());
        Assert.True(BoostHandler.Instance.ChooseBoost(kind));
        Assert.True(booster.CheckUse());
        Assert.False(booster.CheckUse());
        Assert.Equal(booster.numberOfBoostCanBuy[1] - 1, booster.numberOfBoost);
        // The booster from GetBoost and the handler's list entry must show the same count.
        Assert.Equal(booster.numberOfBoost, BoostHandler.Instance.listBoosters[(int)kind].numberOfBoost);
    }

    /// <summary>
    /// Unlike the base Widget, the object gets no RectTransform, is named after the type and stays
    /// at the root.
    /// </summary>
    private static T Widget<T>() where T : Component
    {
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }
}

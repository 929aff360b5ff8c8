/*
 * Tests of daily quests, the Christmas bell event, the combat event and its offers, run against
 * the game's singletons after Boot(). A day change is made by back-dating the last quest hand-out
 * and letting the Clock's countdown expire, and DoAndClaimAll completes and claims every quest
 * held. Persistence is checked with Restart() and Boot(). Fixed event windows are moved through
 * reflection, and Store.AllowNextPurchase is called with a product id before each purchase.
 */
using System;
using System.Linq;
using System.Reflection;
using Billing;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class EventsTests : GameTest
{
    // The last hand-out was yesterday and the game runs past midnight: the clock's countdown ends
    // and starts the new day.
    void NextDay()
    {
        // Back-dating the last hand-out makes the next check treat today as a new day.
        typeof(QuestRework).GetProperty("lastUpdateNewQuest").SetValue(QuestHandlerRework.Instance.QuestRework, DateTime1945.Now.AddDays(-1));
        // A target five seconds in the past makes the countdown end on the next frame.
        Clock.Instance.targetQuestTime = DateTime1945.Now.AddSeconds(-5);
        // The clock sets a new target in the future once it has handled the day change; this is
        // the signal that the new day has been handed out.
        Assert.True(EngineLoop.StepUntil(() => Clock.Instance.targetQuestTime > DateTime1945.Now));
    }

    void DoAndClaimAll()
    {
        var quests = QuestHandlerRework.Instance.QuestRework.listQuest;
        // A snapshot, so that completing quests cannot upset the loop; each quest is driven
        // straight to its target amount.
        foreach (var quest in quests.ToList()) QuestHandlerRework.Instance.DoTheQuest(quest.id, quest.TargetQuestAmount);
        Assert.Equal(quests.Count, QuestHandlerRework.Instance.GetNumberOfCompletedQuest());
        while (quests.Count > 0) QuestHandlerRework.Instance.ClaimReward(0);
    }

    [Fact]
    public void DailyQuestsPayTheirRewardsFillTheChestAndStartTheNextRound()
    {
        Boot();
        var handler = QuestHandlerRework.Instance;
        // A fresh round starts on the iron chest with two quests.
        Assert.Equal(ChestKind.IronChest, handler.QuestRework.chestRewardKind);
        Assert.Equal(2, handler.QuestRework.listQuest.Count);
        Assert.False(handler.HasCompletedQuest());
        int money = GameUnitWrapper.Instance.Money, gem = GameUnitWrapper.Instance.Gem;

        DoAndClaimAll();
        // The two quests together pay 400 gold, 4 gems and 80 quest points, which is not yet the
        // chest's target.
        Assert.Equal(money + 400, GameUnitWrapper.Instance.Money);
        Assert.Equal(gem + 4, GameUnitWrapper.Instance.Gem);
        Assert.Equal(80, handler.QuestRework.QuestPointProgess);
        Assert.False(handler.IsCompleteTotalQuest());

        NextDay();
        // The new day hands out one more quest, the third of the round, and claiming it completes
        // the chest.
        Assert.Single(QuestHandlerRework.Instance.QuestRework.listQuest);
        DoAndClaimAll();
        Assert.True(QuestHandlerRework.Instance.IsCompleteTotalQuest());

        // Each chest starts the next round with the next chest kind and target, kept across runs.
        QuestHandlerRework.Instance.ClaimLegendaryChest();
        // The chest's round and its quests are checked after a reload.
        Restart();
        Boot();
        Assert.Equal(ChestKind.SteelChest, QuestHandlerRework.Instance.QuestRework.chestRewardKind);
        // The steel round needs 300 points; each claim moves the chest on: iron, steel, golden,
        // then iron again.
        Assert.Equal(300, QuestHandlerRework.Instance.QuestRework.TargetQuestPoint);
        Assert.Equal(2, QuestHandlerRework.Instance.QuestRework.listQuest.Count);
        QuestHandlerRework.Instance.ClaimLegendaryChest();
        Assert.Equal(ChestKind.GoldenChest, QuestHandlerRework.Instance.QuestRework.chestRewardKind);
        QuestHandlerRework.Instance.ClaimLegendaryChest();
        Assert.Equal(ChestKind.IronChest, QuestHandlerRework.Instance.QuestRework.chestRewardKind);
    }

    [Fact]
    public void EachChestIsFilledByTheThreeQuestsOfItsRoundThatTheGameAdvances()
    {
        // The quests the game's DoTheQuest calls advance: hangar upgrades, modes, levels and the
        // veteran quests of the planes flown.
        var advanced = new[] { QuestName.PrepareForBattle, QuestName.MoreGunsMoreFun, QuestName.EngineeringSideJob, QuestName.CountOnMe, QuestName.GiftsFromTheSky, QuestName.ForFreedom };
        // A held quest passes if the game advances it: one of the listed quests or any quest whose
        // name ends in "Veteran".
        Action heldAreAdvanced = () => Assert.All(QuestHandlerRework.Instance.QuestRework.listQuest, q => Assert.True(advanced.Contains(q.id) || q.id.ToString().EndsWith("Veteran")));
        Boot();
        var handler = QuestHandlerRework.Instance;
        for (int round = 0; round < 3; round++)
        {
            heldAreAdvanced();
            DoAndClaimAll();
            Assert.False(handler.IsCompleteTotalQuest());
            NextDay();
            heldAreAdvanced();
            DoAndClaimAll();
            // The three quests of a round reach the chest target; the two of the first day alone
            // do not.
            Assert.True(handler.QuestRework.QuestPointProgess >= handler.QuestRework.TargetQuestPoint);
            Assert.True(handler.IsCompleteTotalQuest());
            handler.ClaimLegendaryChest();
        }
    }

    [Fact]
    public void ReplacingAQuestIsFreeOnceADayThenCostsGemsLoggedOnlyWhenPaid()
    {
        Boot();
        var handler = QuestHandlerRework.Instance;
        var logs = AccountManager.Instance.DictWhatChanged;
        // Leaves exactly 15 gems, whatever the boot granted.
        GameUnitWrapper.Instance.MinusGem(GameUnitWrapper.Instance.Gem - 15);

        // The first replacement of the day is free and writes no log entry.
        Assert.True(handler.ClickReplaceQuest(0));
        Assert.Equal(15, GameUnitWrapper.Instance.Gem);
        Assert.DoesNotContain(logs.Values, log => log.Contains("reset quest"));

        // The second costs 10 gems and is logged once.
        Assert.True(handler.ClickReplaceQuest(0));
        Assert.Equal(5, GameUnitWrapper.Instance.Gem);
        Assert.Single(logs.Values, log => log.Contains("Gem -10 reset quest"));

        var kept = handler.QuestRework.listQuest[1];
        // With 5 gems left the 10-gem price cannot be paid: the call fails, the quest stays, and
        // the count stays at the two paid-for or free replacements.
        Assert.False(handler.ClickReplaceQuest(1));
        Assert.Same(kept, handler.QuestRework.listQuest[1]);
        Assert.Equal(2, handler.QuestRework.numberOfReplaceTime);
    }

    [Fact]
    public void XmasBellsReachTiersWhoseRewardsAreClaimedInOrderAndOwnedItemsPayModules()
    {
        Boot();
        var xmas = XmasEventManager.Instance;
        // Owning RyanST beforehand turns its tier into 5 RyanST modules instead of the wingman.
        WingmanHandler.Instance.Buy(WingmanKind.RyanST);
        xmas.PlusBell(800);
        // 800 bells reach tier index 7, so tiers 0 to 7 are all claimable.
        Assert.Equal(7, xmas.GetCurrentDatum());
        Assert.Equal(Enumerable.Range(0, 8), xmas.GetRewardIdCanGet());

        // Module tiers go to randomly drawn wingmen, which may include RyanST.
        int drawnForRyan = xmas.GetRewardIdCanGet().SelectMany(id => xmas.ClaimReward(id))
            .Where(r => r.kind == GameUnit.ModuleWingman && r.kindOfModule == (int)WingmanKind.RyanST).Sum(r => r.amount);
        Assert.Equal(5, GameUnitWrapper.Instance.ModuleGoldenAircraft);
        Assert.Equal(EquipmentState.Bought, DeviceHandler.Instance.GetDeviceInfo(DeviceKind.Snowball).state);
        Assert.Equal(5 + drawnForRyan, WingmanHandler.Instance.GetWingmanInfo(WingmanKind.RyanST).moduleNumber);
        Assert.False(xmas.IsGetNewDatum());
        // The claimed tier is saved under this key.
        Assert.Equal(7, SaveLoadHandler.Load<int>("CollectEventRewardDatumPoint"));
    }

    [Fact]
    public void XmasStartRegrantsOnlyMissingTierItemsAndClosingLetsTheNextEventStartClean()
    {
        Boot();
        DeviceHandler.Instance.Buy(DeviceKind.Snowball);
        XmasEventManager.Instance.PlusBell(400);
        Restart();
        Boot();
        // An item of a tier that was never claimed is not handed out when the event starts again.
        Assert.NotEqual(EquipmentState.Bought, DeviceHandler.Instance.GetDeviceInfo(DeviceKind.Flamethrower).state);

        // The 2019 window is over: the progress is wiped and the next event counts from zero.
        Assert.False(XmasEventManager.Instance.IsInEvent());
        Restart();
        Boot();
        XmasEventManager.Instance.PlusBell(100);
        // Counting starts from zero again: 100 bells reach only tier 0, which pays 5 golden plane
        // modules.
        Assert.Equal(100, XmasEventManager.Instance.NumberOfBell);
        Assert.Equal(new[] { 0 }, XmasEventManager.Instance.GetRewardIdCanGet());
        XmasEventManager.Instance.ClaimReward(0);
        Assert.Equal(5, GameUnitWrapper.Instance.ModuleGoldenAircraft);
    }

    [Fact]
    public void CombatEnergyPaysForFightsAndDeadPartsOpenRewardsAndTheNextCompartment()
    {
        Boot();
        var combat = CombatEventManager.Instance;
        // 1500 energy covers one fight but not a second; 500 is saved as left over, so a fight
        // costs 1000.
        combat.PlusEventEnergy(1500);
        Assert.True(combat.FightBoss());
        Assert.False(combat.FightBoss());
        Assert.Equal(500, SaveLoadHandler.Load<int>("NumberOfBowlGot"));

        // Three of the first four parts die (the fight writes back each part it finds in the boss
        // state): the compartment stays.
        Assert.Equal(12, combat.CombatEventBoss.listEnemies.Count);
        // HP 0 marks a part dead; three dead parts out of the first four do not open the next
        // compartment.
        for (int i = 0; i < 3; i++) combat.ChangeHpGunStock(i, 0);
        combat.EndFight();
        Assert.Equal(0, combat.CombatEventBoss.currentCompartment);
        Assert.False(combat.CombatEventBoss.isFistTimeFighting);

        // HP below zero also counts as dead; part 4 keeps the 400 written here.
        combat.ChangeHpGunStock(3, -20);
        combat.ChangeHpGunStock(4, 400);
        combat.EndFight();
        // Four dead parts open rewards 0 to 3 and move the boss on to compartment 1.
        Assert.Equal(new[] { 0, 1, 2, 3 }, combat.GetListRewardIDCanClaim());
        combat.ClaimReward(3);
        combat.ClaimReward(0);

        Restart();
        Boot();
        combat = CombatEventManager.Instance;
        Assert.Equal(1, combat.CombatEventBoss.currentCompartment);
        Assert.Equal(400, combat.CombatEventBoss.listEnemies[4].currentHp);
        // Rewards 0 and 3 were claimed, so 1 and 2 remain; both claims and the 500 energy survive
        // the reload.
        Assert.Equal(new[] { 1, 2 }, combat.GetListRewardIDCanClaim());
        Assert.Equal(EquipmentState.Bought, AircraftHandler.Instance.GetAircraftInfo(AircraftKind.XP55Ascender).state);
        Assert.Equal(5, GameUnitWrapper.Instance.ModuleGoldenAircraft);
        Assert.Equal(500, combat.NumberOfEventEnergy);
    }

    // An offer popup as its prefab lays it out: three packs with their amount and icon, three buy
    // buttons with their price.
    static Popup OfferPopup(string name)
    {
        var popup = new GameObject(name, typeof(RectTransform)).AddComponent<Popup>();
        for (int i = 1; i <= 3; i++)
        {
            // Names match what the popup code looks up: PackBell1..3 with txtAmount and IconItem,
            // and btnBuyBell1..3 with txtPrice.
            var pack = new GameObject("PackBell" + i, typeof(RectTransform));
            pack.transform.SetParent(popup.transform);
            new GameObject("txtAmount", typeof(RectTransform)).AddComponent<TextMeshProUGUI>().transform.SetParent(pack.transform);
            new GameObject("IconItem", typeof(RectTransform)).AddComponent<Image>().transform.SetParent(pack.transform);
            var buy = new GameObject("btnBuyBell" + i, typeof(RectTransform)).AddComponent<Button>();
            buy.transform.SetParent(popup.transform);
            new GameObject("txtPrice", typeof(RectTransform)).AddComponent<TextMeshProUGUI>().transform.SetParent(buy.transform);
        }
        // Inactive at first, so activeSelf shows whether showing the offer opened the popup.
        popup.gameObject.SetActive(false);
        return popup;
    }

    [Fact]
    public void EventOffersShowTheirPacksAndAPaidPackGrantsIt()
    {
        Boot();
        var combat = CombatEventManager.Instance;
        // The event window is a code constant (2019); it is moved to start today.
        typeof(CombatEventManager).GetMethod("SetStartDate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(combat, new object[] { DateTime1945.Now.Date });
        typeof(CombatEventManager).GetField("endDate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(combat, DateTime1945.Now.Date.AddDays(14));
        var spawnItems = new GameObject("SpawnItems").AddComponent<AnimationSpawnItemUI>();
        // Four item pools, with sound names in the same order.
        spawnItems.itemPools = new Transform[4];
        for (int i = 0; i < 4; i++) spawnItems.itemPools[i] = new GameObject("Item" + i).transform;
        spawnItems.nameSoundItemPools = new[] { "gold", "gem", "bell", "energy" };
        // Its Awake sets Instance and a new popup stack, and AllPopups lets the popup be found by
        // name.
        var ui = new GameObject("ZUI").AddComponent<ZUIManager>();
        var offersObject = new GameObject("UIOfferManager");
        // The offer manager's object is never activated in this test, so its Awake never runs and
        // the popup is shown only by the direct call below.
        offersObject.SetActive(false);
        var offers = offersObject.AddComponent<UIOfferManager>();
        offers.popupHoliFestival = OfferPopup("PopupHoliFestival");
        ui.AllPopups = new[] { offers.popupHoliFestival };

        offers.ShowPopupOfferEventHoliFestival();
        Assert.True(offers.popupHoliFestival.gameObject.activeSelf);
        // The second pack offers 3000 event energy.
        Assert.Equal("3000", offers.popupHoliFestival.transform.FindInChildren("PackBell2").FindInChildren("txtAmount").GetComponent<TextMeshProUGUI>().text);
        int energy = combat.NumberOfEventEnergy;
        Store.AllowNextPurchase("package_combat_energy_2");
        // Clicking the second buy button pays for that pack and adds its 3000 energy.
        offers.popupHoliFestival.transform.FindInChildren("btnBuyBell2").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(energy + 3000, combat.NumberOfEventEnergy);

        // The Christmas shop sells its bells and the event's plane by their own products.
        Store.AllowNextPurchase("package_xmas_bell_3");
        ShopHandler.Instance.BuyXmasEventOffer(XmasIAPKind.Bell_3, null);
        // Bell pack 3 gives 600 bells, starting from none.
        Assert.Equal(600, XmasEventManager.Instance.NumberOfBell);
        Store.AllowNextPurchase("package_xmas_aircraft");
        ShopHandler.Instance.BuyXmasEventOffer(XmasIAPKind.Aircraft, null);
        Assert.Equal(EquipmentState.Bought, AircraftHandler.Instance.GetAircraftInfo(XmasEventManager.Instance.GetAircraftSellInOffer()).state);
    }

    [Fact]
    public void CombatEventFightFliesTheEventPlaneWingmanAndDeviceWithTheEventStats()
    {
        Boot();
        SceneManager.LoadScene("CombatBossEventA");
        // Waits at most 10 frames for the scene to become active.
        Assert.True(EngineLoop.StepUntil(() => SceneManager.GetActiveScene().name == "CombatBossEventA", 10));
        var enemy = new GameObject("Enemy").AddComponent<EnemyBehavior>();
        enemy.gameObject.SetActive(false);
        LevelWithTurn(enemy, 1);
        new GameObject("ZUIManager").AddComponent<ZUIManager>();
        new GameObject("UIStatePlayInGame").AddComponent<UIStatePlayInGame>().device = new GameObject("DeviceButton");
        // The scene's spawner with a prefab per plane, wingman and device kind.
        var spawnObject = new GameObject("SpawnPlayer");
        spawnObject.SetActive(false);
        var spawn = spawnObject.AddComponent<SpawnPlayer>();
        spawn.pointSpawn = new[] { new GameObject("Point").transform };
        // One prefab per kind value 0 to 39, each named with its index, so a clone's name tells
        // which kind was spawned.
        spawn.playerSpawn = new GameObject[40];
        spawn.wingmanSpawn = new GameObject[40];
        spawn.deviceSpawn = new GameObject[40];
        for (int i = 0; i < 40; i++)
        {
            spawn.playerSpawn[i] = new GameObject("Plane" + i);
            spawn.playerSpawn[i].SetActive(false);
            spawn.playerSpawn[i].AddComponent<PlayerStats>().kind = (AircraftKind)i;
            spawn.playerSpawn[i].AddComponent<PlayerState>();
            spawn.wingmanSpawn[i] = new GameObject("Wingman" + i);
            spawn.wingmanSpawn[i].SetActive(false);
            spawn.wingmanSpawn[i].AddComponent<WingmanController>();
            spawn.wingmanSpawn[i].AddComponent<WingmanShotControl>();
            spawn.deviceSpawn[i] = new GameObject("Device" + i);
            spawn.deviceSpawn[i].AddComponent<BouncingShotController>().deviceKind = (DeviceKind)i;
        }
        spawnObject.SetActive(true);
        // The wingman joins the plane two seconds into the fight.
        Assert.True(EngineLoop.StepUntil(() => spawn.listWingmanUser[0].activeSelf, 200));
        EngineLoop.Step();

        var plane = spawn.listPlayerUser[0].GetComponent<PlayerStats>();
        var row = CombatEventPlayerInfoSheet.Get(0);
        // The fight ignores the hangar choice and flies the event plane with the stats of row 0 of
        // the event sheet.
        Assert.Equal(AircraftKind.XP55Ascender, plane.kind);
        Assert.Equal(row.HP, plane.GetHp());
        Assert.Equal(row.hitDamage, plane.GetHittingDamage());
        Assert.Equal(row.hpLostPerSecond, plane.GetRatioLostHpPerSecond());
        float bonus = PilotRankSheet.Get(UserInfoDataWrapper.GetUserInfo().pilotRank).bonusDamageRatio;
        int wingmanDamage = CombatEventWingmanInfoSheet.Get(0).damage;
        // Wingman damage gains the pilot rank bonus, truncated to an int: with damage 100 and
        // bonus 0.25, 100 + 25 = 125.
        Assert.Equal(wingmanDamage + (int)(wingmanDamage * bonus), spawn.listWingmanUser[0].GetComponent<WingmanShotControl>().damageWingman);
        // A clone's name starts with the prefab name followed by "(", which shows that the
        // A10Warthog and BouncingShot prefabs were used.
        Assert.StartsWith("Wingman" + (int)WingmanKind.A10Warthog + "(", spawn.listWingmanUser[0].name);
        Assert.StartsWith("Device" + (int)DeviceKind.BouncingShot + "(", spawn.listDeviceUser[0].name);
        Assert.Equal(CombatEventDeviceInfoSheet.Get(0).damage, spawn.listDeviceUser[0].GetComponent<BouncingShotController>().power);
    }

    [Fact]
    public void CombatEnergyOfferCountsDownToItsOwnEndOnTheEventsFirstDay()
    {
        Boot();
        var combat = CombatEventManager.Instance;
        // The event window is a code constant (2019); it is moved to start today.
        typeof(CombatEventManager).GetMethod("SetStartDate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(combat, new object[] { DateTime1945.Now.Date });
        typeof(CombatEventManager).GetField("endDate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(combat, DateTime1945.Now.Date.AddDays(14));

        // On the event's first day the offer is combat energy with its own end time in the future,
        // and GetEndOfOffer gives that same end.
        var offer = combat.GetOffer();
        Assert.Equal(OfferKind.CombatEnergy, offer.kind);
        Assert.True(offer.endDate > DateTime1945.Now);
        Assert.Equal(offer.endDate, combat.GetEndOfOffer());
    }
}

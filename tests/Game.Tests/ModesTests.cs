/*
 * Plays the Bombarding and Protect modes from the menu's mode panel to their result screens. It
 * checks free daily turns, then the gem price once they run out, and how the chosen difficulty
 * sets rewards, price and the campaign level used. Runs are ended by setting destroyed bases or
 * remaining health directly, and the result screen, built by reflection and activated, pays the
 * reached reward tiers and raises the league score. Helpers build each screen in its inactive
 * state, fill it, then activate and step it, so its start-up code sees complete wiring.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ModesTests : GameTest
{
    [Fact]
    public void BothModesPlayOnFreeTurnsThenForGemsAndRefuseWithoutEither()
    {
        Boot();
        // Parallel arrays: each mode paired with the scene its play button loads.
        var modes = new[] { UIModeGame.GameModeKind.Bombarding, UIModeGame.GameModeKind.Protect };
        var scenes = new[] { "Bombarding", "Protect" };
        for (int m = 0; m < 2; m++)
        {
            var screen = ModeScreen();
            screen.SetupUIGameMode(modes[m]);
            // A fresh day offers five free turns, and playing one leaves four.
            Assert.Equal("key_play(5)", screen.txtCountTurnPlayGame.text);
            Assert.True(Play(screen, scenes[m]));
            // Selects the turn counter that belongs to the mode under test.
            Func<int> turns = m == 0 ? (Func<int>)BombardingLevelManager.Instance.GetTurnRemain : ProtectionLevelManager.Instance.GetTurnRemain;
            Assert.Equal(4, turns());

            // The last free turns are spent; then a play costs the difficulty's gems, and without
            // them the button only shakes.
            if (m == 0) BombardingLevelManager.Instance.SetTurnRemain(DateTime1945.Now, 0);
            else ProtectionLevelManager.Instance.SetTurnRemain(DateTime1945.Now, 0);
            screen = BackToModePanel(modes[m]);
            // With no turns left the button shows a price of 10 gems.
            Assert.Equal("key_play <sprite=3>10", screen.txtCountTurnPlayGame.text);
            GameUnitWrapper.Instance.AddGem(15);
            Assert.True(Play(screen, scenes[m]));
            // 15 - 10 = 5 gems remain, and the turn count stays at zero.
            Assert.Equal(5, GameUnitWrapper.Instance.Gem);
            Assert.Equal(0, turns());

            screen = BackToModePanel(modes[m]);
            // 5 gems are short of 10, so play is refused, the scene doesn't load and nothing is
            // charged.
            Assert.False(Play(screen, scenes[m]));
            Assert.Equal(5, GameUnitWrapper.Instance.Gem);
            // Gems return to zero so the second mode starts from the same balance.
            GameUnitWrapper.Instance.MinusGem(5);
        }
    }

    [Fact]
    public void FreeTurnsStayWithinTheDayAndComeBackTheNextDay()
    {
        Boot();
        // As the mode panel does: the turns are checked when it opens, one is spent on play.
        BombardingLevelManager.Instance.CheckBombarding();
        BombardingLevelManager.Instance.PlayBombarding();
        ProtectionLevelManager.Instance.CheckProtect();
        ProtectionLevelManager.Instance.PlayBombarding();
        Restart();
        Boot();
        // The spent turn is saved: four remain after a restart on the same day.
        Assert.Equal(4, BombardingLevelManager.Instance.GetTurnRemain());
        Assert.Equal(4, ProtectionLevelManager.Instance.GetTurnRemain());

        // A count saved under yesterday's date is ignored, and today restarts at five.
        var yesterday = new Dictionary<DateTime, int> { { DateTime1945.Now.Date.AddDays(-1), 0 } };
        SaveLoadHandler.Save("BombardingTurnNumber", yesterday);
        SaveLoadHandler.Save("ProtectionTurnNumber", yesterday);
        Restart();
        Boot();
        Assert.Equal(5, BombardingLevelManager.Instance.GetTurnRemain());
        Assert.Equal(5, ProtectionLevelManager.Instance.GetTurnRemain());
        // An account restored from another day gets the day's turns, not its old count.
        BombardingLevelManager.Instance.SetTurnRemain(DateTime1945.Now.AddDays(-1), 1);
        Assert.Equal(5, BombardingLevelManager.Instance.GetTurnRemain());
    }

    [Fact]
    public void TheChosenDifficultySetsTheRewardsThePriceAndTheEnemies()
    {
        Boot();
        BombardingLevelManager.Instance.SetTurnRemain(DateTime1945.Now, 0);
        var screen = ModeScreen();
        screen.SetupUIGameMode(UIModeGame.GameModeKind.Bombarding);
        // The third toggle, index 2, is selected.
        ChooseDifficulty(screen, 2);
        Assert.Equal(2, BombardingLevelManager.Instance.GetCurrentDifficult());
        // That difficulty shows 300-600 on the first reward and 15 as the last tier's target.
        Assert.Equal("300-600", screen.itemRewardGameModes[0].txtAmount.text);
        Assert.Equal("15", screen.itemRewardGameModes[5].txtProgress.text);

        GameUnitWrapper.Instance.AddGem(30);
        Assert.True(Play(screen, "Bombarding"));
        // The play costs 30 gems here, against 10 at the panel's default.
        Assert.Equal(0, GameUnitWrapper.Instance.Gem);
        // Playing hands the chosen difficulty to the campaign manager as chapter 4 on Hard.
        Assert.Equal(4, CampainLevelManager.Instance.CurrentChapter);
        Assert.Equal(DifficultKind.Hard, CampainLevelManager.Instance.CurrentDifficult);
    }

    [Fact]
    public void ABombardingRunPaysTheRewardsOfTheTiersReachedAndRaisesTheLeague()
    {
        Boot();
        StartRun(UIModeGame.GameModeKind.Bombarding, "Bombarding");

        // Two bases of the third kind and one of the first: 7 points, past the thresholds 2, 4, 6.
        BombardingLevelManager.Instance.PlusDestroyedBaseNumber(3);
        BombardingLevelManager.Instance.PlusDestroyedBaseNumber(3);
        BombardingLevelManager.Instance.PlusDestroyedBaseNumber(1);
        // The level's reward list runs in tier order: index 0 money, 1 a booster, 2 aircraft
        // modules and 3 wingman modules.
        var reward = BombardingLevelManager.Instance.GetBombardingLevelInfo().reward;
        var boost = BoostHandler.Instance.GetBoost((BoosterKind)reward[1].kindOfModule);
        var aircraft = AircraftHandler.Instance.GetAircraftInfo((AircraftKind)reward[2].kindOfModule);
        var wingman = WingmanHandler.Instance.GetWingmanInfo((WingmanKind)reward[3].kindOfModule);
        int boosts = boost.numberOfBoost, aircraftModules = aircraft.moduleNumber, wingmanModules = wingman.moduleNumber;
        // Counts are read before the result screen, because activating it is what pays.
        var end = EndScreen<EndBombarding>(BombardingSlots);

        // Money started at zero, so it equals the first tier's amount.
        Assert.Equal(reward[0].amount, GameUnitWrapper.Instance.Money);
        Assert.Equal(boosts + reward[1].amount, boost.numberOfBoost);
        Assert.Equal(aircraftModules + reward[2].amount, aircraft.moduleNumber);
        // The fourth tier wasn't reached: wingman modules are unchanged and its tick stays hidden.
        Assert.Equal(wingmanModules, wingman.moduleNumber);
        Assert.Equal(0, GameUnitWrapper.Instance.Gem);
        Assert.True(end.tick[2].gameObject.activeSelf);
        Assert.False(end.tick[3].gameObject.activeSelf);
        Assert.Equal("Building Destroyed: 7", end.txtTotalDestroy.text);
        // The run's 7 points add 14 to the Bombarding league.
        Assert.Equal(14, FakeLeaderboardHandler.Instance.GetUserLeaderboardScore(LeaderboardKind.Bombarding).score);
    }

    [Fact]
    public void AProtectionRunPaysByHealthLeftAndAFailPaysNothing()
    {
        Boot();
        var screen = StartRun(UIModeGame.GameModeKind.Protect, "Protect");

        // 60 of 200 HP left at victory: 30 percent, the first two tiers (10 and 30).
        ProtectionLevelManager.Instance.SetRemainHp(60);
        var reward = ProtectionLevelManager.Instance.GetProtectionLevelInfo().reward;
        var boost = BoostHandler.Instance.GetBoost((BoosterKind)reward[1].kindOfModule);
        int boosts = boost.numberOfBoost;
        // Only the first two tiers pay: money and the booster, and no golden aircraft module.
        var end = EndScreen<EndProtect>(ProtectSlots);
        Assert.Equal(reward[0].amount, GameUnitWrapper.Instance.Money);
        Assert.Equal(boosts + reward[1].amount, boost.numberOfBoost);
        Assert.Equal(0, GameUnitWrapper.Instance.ModuleGoldenAircraft);
        Assert.Equal("Supply Aircraft Health: 30%", end.txtTotalDestroy.text);
        Assert.Equal("key_mission_complete", end.txtTitle.text);
        // The league gains the 60 HP left.
        Assert.Equal(60, FakeLeaderboardHandler.Instance.GetUserLeaderboardScore(LeaderboardKind.Protect).score);

        // The escorted plane is lost: no tier, nothing paid, no league points.
        screen = BackToModePanel(UIModeGame.GameModeKind.Protect);
        // A second run on the same day still uses a free turn, since four remain.
        ChooseDifficulty(screen, 1);
        Assert.True(Play(screen, "Protect"));
        ProtectionLevelManager.Instance.SetRemainHp(0);
        int money = GameUnitWrapper.Instance.Money;
        end = EndScreen<EndProtect>(ProtectSlots);
        Assert.Equal(money, GameUnitWrapper.Instance.Money);
        Assert.Equal("key_mission_fail", end.txtTitle.text);
        // A lost run leaves money unchanged and the league score still at 60.
        Assert.Equal(60, FakeLeaderboardHandler.Instance.GetUserLeaderboardScore(LeaderboardKind.Protect).score);
    }

    // The menu's mode panel and the loading screen, wired as the Menu scene wires them.
    private static UIModeGame ModeScreen()
    {
        // Supplies the menu manager and loading screen that the play button relies on to change
        // scene.
        Widget<ZUIManager>("ZUI");
        var loading = Widget<LoadingManager>("LoadingManager");
        loading.rootLoading = new GameObject("Root");
        loading.sliderLoading = Widget<Slider>("Slider");
        loading.txtProgressLoading = Widget<TextMeshProUGUI>("Progress");
        // Six empty rank icons cover the slots the panel reads.
        ResourceChapter.Instance.sprIconRankUnlockAircraft = new Sprite[6];

        var screen = Widget<UIModeGame>("UIModeGame");
        screen.scrollUIGameMode = Widget<ScrollRect>("Scroll", screen.transform);
        screen.scrollUIGameMode.content = Widget<GridLayoutGroup>("Content", screen.transform).GetComponent<RectTransform>();
        screen.btnPlayGame = Widget<Button>("Play", screen.transform);
        screen.imgArtwork = Widget<Image>("Artwork", screen.transform);
        screen.sprArtWorks = new Sprite[4];
        screen.txtTitleModeGame = Widget<TextMeshProUGUI>("Title", screen.transform);
        screen.txtDescriptionReward = Widget<TextMeshProUGUI>("Description", screen.transform);
        screen.txtCountTurnPlayGame = Widget<TextMeshProUGUI>("Turns", screen.transform);
        screen.cacheRootParentGroupReward = new GameObject("Rewards").transform;
        screen.toggleDifficultys = new Toggle[3];
        screen.iconRankDifficultys = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            screen.toggleDifficultys[i] = Widget<Toggle>("Difficulty" + i, screen.transform);
            // Attached by hand, as the scene's toggles would call it on change.
            screen.toggleDifficultys[i].onValueChanged.AddListener(screen.OnSelectedDifficulty);
            screen.iconRankDifficultys[i] = Widget<Image>("Rank" + i, screen.transform);
        }
        screen.itemRewardGameModes = new UIModeGame.ItemReward[6];
        for (int i = 0; i < 6; i++)
        {
            var icon = Widget<Image>("Reward" + i, screen.cacheRootParentGroupReward);
            icon.gameObject.AddComponent<Button>();
            screen.itemRewardGameModes[i] = new UIModeGame.ItemReward { imgIcon = icon, txtProgress = Widget<TextMeshProUGUI>("Progress" + i), txtAmount = Widget<TextMeshProUGUI>("Amount" + i) };
        }
        // One step lets the panel's start-up code run with every field in place.
        EngineLoop.Step();
        return screen;
    }

    // Back in the menu after a run, the mode panel opened again.
    private static UIModeGame BackToModePanel(UIModeGame.GameModeKind mode)
    {
        // The load completes on the next step, so the new panel is built inside the menu scene.
        SceneManager.LoadScene("Menu");
        EngineLoop.Step();
        var screen = ModeScreen();
        screen.SetupUIGameMode(mode);
        return screen;
    }

    // The mode panel opened on the mode, the middle difficulty picked and played: the run starts.
    private static UIModeGame StartRun(UIModeGame.GameModeKind mode, string scene)
    {
        var screen = ModeScreen();
        screen.SetupUIGameMode(mode);
        ChooseDifficulty(screen, 1);
        Assert.True(Play(screen, scene));
        return screen;
    }

    // The player picks a difficulty toggle, as the toggle group leaves only that one on.
    private static void ChooseDifficulty(UIModeGame screen, int difficulty)
    {
        // Others are switched off first so the chosen toggle's change arrives last.
        for (int i = 0; i < 3; i++) if (i != difficulty) screen.toggleDifficultys[i].isOn = false;
        screen.toggleDifficultys[difficulty].isOn = true;
    }

    // Play pressed: true when the mode's scene loads.
    private static bool Play(UIModeGame screen, string scene)
    {
        screen.btnPlayGame.onClick.Invoke();
        // Gives up after 600 steps; false means the scene never loaded, as when play is refused.
        return EngineLoop.StepUntil(() => SceneManager.GetActiveScene().name == scene, 600);
    }

    // The mode's result screen, as the scene holds it: six reward slots and six ticks.
    private static T EndScreen<T>(Action<T> slots) where T : MonoBehaviour
    {
        var resources = ResourceChapter.Instance;
        // Icon arrays sized to each enum's name count, so lookups by kind stay in range.
        resources.iconAircraftKinds = new Sprite[Enum.GetNames(typeof(AircraftKind)).Length];
        resources.iconWingManKinds = new Sprite[Enum.GetNames(typeof(WingmanKind)).Length];
        resources.iconDeviceKinds = new Sprite[Enum.GetNames(typeof(DeviceKind)).Length];
        resources.iconBoostKinds = new Sprite[Enum.GetNames(typeof(BoosterKind)).Length];
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        var end = go.AddComponent<T>();
        // Public fields are filled by type: texts, images, plain objects, and any Transform array
        // as six ticks. Fields of other types are left to the slots callback.
        foreach (var field in typeof(T).GetFields())
        {
            if (field.FieldType == typeof(TextMeshProUGUI)) field.SetValue(end, Widget<TextMeshProUGUI>(field.Name));
            else if (field.FieldType == typeof(Image)) field.SetValue(end, Widget<Image>(field.Name));
            else if (field.FieldType == typeof(GameObject)) field.SetValue(end, new GameObject(field.Name));
            else if (field.FieldType == typeof(Transform[]))
            {
                var ticks = new Transform[6];
                for (int i = 0; i < 6; i++) ticks[i] = new GameObject("Tick" + i).transform;
                field.SetValue(end, ticks);
            }
        }
        slots(end);
        // Activating and stepping once is what settles the run. The tests read money, ticks and
        // league score only after this.
        go.SetActive(true);
        EngineLoop.Step();
        return end;
    }

    private static void BombardingSlots(EndBombarding end)
    {
        end.uiGruopSlotRewards = new EndBombarding.UIGroupSlotReward[6];
        // Six slots, each with its own icon, progress and amount widgets.
        for (int i = 0; i < 6; i++) end.uiGruopSlotRewards[i] = new EndBombarding.UIGroupSlotReward { iconSlotItemObject = Widget<Image>("Icon"), txtProgess = Widget<TextMeshProUGUI>("Progress"), txtAmountItem = Widget<TextMeshProUGUI>("Amount") };
    }

    private static void ProtectSlots(EndProtect end)
    {
        end.uiGruopSlotRewards = new EndProtect.UIGroupSlotReward[6];
        // Same six-slot layout for the protection result screen.
        for (int i = 0; i < 6; i++) end.uiGruopSlotRewards[i] = new EndProtect.UIGroupSlotReward { iconSlotItemObject = Widget<Image>("Icon"), txtProgess = Widget<TextMeshProUGUI>("Progress"), txtAmountItem = Widget<TextMeshProUGUI>("Amount") };
    }
}

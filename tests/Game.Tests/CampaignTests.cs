/*
 * Tests of campaign progress, daily gift and settings, each run against the singletons that Boot()
 * creates. Persistence is checked by calling Restart() and then Boot() again, so that the managers
 * reload what was saved. PlayAndWin is the shared step that unlocks, pays for and completes one
 * level. Static events of CampainLevelManager are subscribed just around the calls under test and
 * are removed again afterwards.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CampaignTests : GameTest
{
    /// <summary>
    /// Reads Instance on every access, so after Restart() and Boot() the tests reach the new
    /// manager and not the one that was discarded.
    /// </summary>
    private static CampainLevelManager Campaign
    {
        get { return CampainLevelManager.Instance; }
    }

    // As the play popup does: open the level, take its energy, load "Level{n}"; then, as the
    // victory screen does, complete the current level at the current difficulty.
    private static void PlayAndWin(int chapter, int levelInChapter, DifficultKind difficult)
    {
        Campaign.OpenLevel(levelInChapter, chapter);
        Campaign.ChooseDifficult(difficult);
        // Fails the test early if the level or difficulty is locked, before any energy is spent.
        Assert.True(Campaign.CheckCanPlayLevel(Campaign.CurrentLevel, Campaign.CurrentDifficult));
        // The energy cost depends on level and difficulty; callers add energy first so that this
        // spend succeeds even over several runs.
        Assert.True(GameUnitWrapper.Instance.MinusEnergy(EnergyWrapper.GetEnergyToPlay(Campaign.CurrentLevel, Campaign.CurrentDifficult)));
        // Level indices are zero-based but scene names are not: index 0 loads "Level1".
        SceneManager.LoadScene("Level" + (Campaign.CurrentLevel + 1));
        // One engine step lets the loaded scene start before the win is recorded.
        EngineLoop.Step();
        Campaign.CompleteLevel(LevelKind.CampainNormal, Campaign.CurrentDifficult, Campaign.CurrentLevel);
    }

    [Fact]
    public void WinningALevelPaysItsRewardGivesStarsAndUnlocksTheNext()
    {
        Boot();
        // A fresh boot may not hold enough energy for a run, so some is added before playing.
        GameUnitWrapper.Instance.AddEnergy(100);
        PlayAndWin(0, 0, DifficultKind.Easy);

        // The reward table is looked up with the level number 1 for index 0.
        var reward = LevelRewardWrapper.GetCampainLevelReward(1, DifficultKind.Easy);
        // The balances must equal this one reward, so the boot starts from zero money and zero
        // gems.
        Assert.Equal(reward.money, GameUnitWrapper.Instance.Money);
        Assert.Equal(reward.gem, GameUnitWrapper.Instance.Gem);
        Assert.Equal(GameUnit.Money, Campaign.rewardToShow.GetListReward()[0].Item1);
        // Completing level 0 moves the current level on to 1.
        Assert.Equal(1, Campaign.CurrentLevel);

        Restart();
        Boot();
        Assert.Equal(LevelStateData.Passed, Campaign.totalNormalLevel[0].state);
        Assert.Equal(1, Campaign.totalNormalLevel[0].numberOfStar);
        // One star from an Easy win opens the next difficulty, so Medium becomes the highest
        // playable.
        Assert.Equal(DifficultKind.Medium, Campaign.totalNormalLevel[0].HighestDifficult());
        Assert.Equal(LevelStateData.Unlocked, Campaign.totalNormalLevel[1].state);
        Assert.Equal(1, Campaign.HighestLevel);
    }

    [Fact]
    public void DifficultyOpensOneStepPerStarAndALevelPaysOncePerDifficulty()
    {
        Boot();
        GameUnitWrapper.Instance.AddEnergy(100);
        var fails = new List<string>();
        System.Action<string> onFail = fails.Add;
        CampainLevelManager.OnPlayGameFailed += onFail;
        // Each refused check raises OnPlayGameFailed with its reason, in call order: level 1 is
        // still locked, and level 0 has no Medium yet.
        Assert.False(Campaign.CheckCanPlayLevel(1, DifficultKind.Easy));
        Assert.False(Campaign.CheckCanPlayLevel(0, DifficultKind.Medium));
        // Removed again because the event is static and would otherwise keep this list alive into
        // later tests.
        CampainLevelManager.OnPlayGameFailed -= onFail;
        Assert.Equal(new[] { "NotUnlockLevel", "NotUnlockDifficult" }, fails);

        PlayAndWin(0, 0, DifficultKind.Easy);
        int money = GameUnitWrapper.Instance.Money;
        // A second Easy win on the same level pays nothing more.
        PlayAndWin(0, 0, DifficultKind.Easy);
        Assert.Equal(money, GameUnitWrapper.Instance.Money);

        // The first Medium win pays the Medium reward, adds a second star and opens Hard.
        PlayAndWin(0, 0, DifficultKind.Medium);
        Assert.Equal(money + LevelRewardWrapper.GetCampainLevelReward(1, DifficultKind.Medium).money, GameUnitWrapper.Instance.Money);
        Assert.Equal(2, Campaign.totalNormalLevel[0].numberOfStar);
        Assert.Equal(DifficultKind.Hard, Campaign.totalNormalLevel[0].HighestDifficult());
    }

    [Fact]
    public void RunMoneyFollowsTheChosenDifficulty()
    {
        Boot();
        Campaign.OpenLevel(0, 0);
        Campaign.ChooseDifficult(DifficultKind.Medium);
        SceneManager.LoadScene("Level1");
        EngineLoop.Step();
        var statistic = PersistentSingleton<GameStatistic>.Instance;
        // One coin and 180 km flown stand for a completed run.
        statistic.money = 1;
        statistic.flyKilometerNumber = 180f;

        // A full Medium run pays a tenth of the Medium gold reward.
        Assert.Equal(LevelRewardWrapper.GetCampainLevelReward(1, DifficultKind.Medium).money / 10, statistic.MoneyCollect());
    }

    [Fact]
    public void FinishingAChapterOpensTheNextAndItsStarChest()
    {
        Boot();
        GameUnitWrapper.Instance.AddEnergy(1000);
        var unlocked = new List<int>();
        System.Action<int> onUnlock = unlocked.Add;
        CampainLevelManager.OnUnlockNewChapter += onUnlock;
        // Levels 0 to 9 make up chapter 0, so the tenth win finishes it and raises
        // OnUnlockNewChapter once, with 1.
        for (int i = 0; i < 10; i++) PlayAndWin(0, i, DifficultKind.Easy);
        CampainLevelManager.OnUnlockNewChapter -= onUnlock;

        Assert.Equal(new[] { 1 }, unlocked);
        Assert.Equal(LevelStateData.Passed, Campaign.GetCampainChapter(0).state);
        Assert.Equal(LevelStateData.Unlocked, Campaign.GetCampainChapter(1).state);
        Assert.Equal(1, Campaign.CurrentChapter);

        // The chapter screen's chest button: claim, then save the chapter.
        var chapter = Campaign.GetCampainChapter(0);
        // Ten Easy wins give one star each, which is exactly the 10 stars the first chest needs.
        Assert.Equal(10, chapter.GetStarToOpenNextContainer());
        Assert.True(chapter.IsReadyOpenContainerSupply());
        chapter.ClaimContainerSupply();
        // The claim lives only in memory until the chapter is saved; the reload below reads one
        // opened box.
        Campaign.SaveCampainChapter(0);
        Assert.False(chapter.IsReadyOpenContainerSupply());

        Restart();
        Boot();
        Assert.Equal(1, Campaign.GetCampainChapter(0).GetNumberOfBoxOpened());
        Assert.Equal(1, Campaign.HighestChapter);
        // Index 10 is the first level of chapter 1.
        Assert.Equal(LevelStateData.Unlocked, Campaign.totalNormalLevel[10].state);
        Assert.Equal(LevelStateData.Unlocked, Campaign.GetCampainChapter(1).state);
    }

    [Fact]
    public void ChapterArrowsStopAtTheFirstAndTheLastChapter()
    {
        Boot();
        var switched = new List<int>();
        System.Action<int> onSwitch = switched.Add;
        CampainLevelManager.OnSwitchChapter += onSwitch;
        // SetChapter raises no OnSwitchChapter; only the arrows do.
        Campaign.SetChapter(1);
        // From chapter 1 the first PreChapter reaches 0 and raises the event with 0; the second,
        // already at 0, raises nothing.
        Campaign.PreChapter();
        Campaign.PreChapter();
        Campaign.SetChapter(Campaign.totalNumberOfChapter - 2);
        // Likewise NextChapter moves from the second-to-last chapter to the last once, and the
        // next call does nothing.
        Campaign.NextChapter();
        Campaign.NextChapter();
        CampainLevelManager.OnSwitchChapter -= onSwitch;
        Assert.Equal(new[] { 0, Campaign.totalNumberOfChapter - 1 }, switched);
    }

    [Fact]
    public void LoadRepairUnlocksTheLevelAfterAStarredUnlockedOne()
    {
        Boot();
        // A save cut short: the second-to-last level has its star but is still marked Unlocked.
        for (int i = 0; i < 88; i++)
        {
            Campaign.totalNormalLevel[i].CompleteLevel(DifficultKind.Easy);
            Campaign.SaveLevel(LevelKind.CampainNormal, i);
        }
        Campaign.totalNormalLevel[88].CompleteLevel(DifficultKind.Easy);
        Campaign.totalNormalLevel[88].SetState(LevelStateData.Unlocked);
        Campaign.SaveLevel(LevelKind.CampainNormal, 88);

        Restart();
        Boot();
        // On load, a starred level marked Unlocked is repaired to Passed, and the level after it
        // is unlocked.
        Assert.Equal(LevelStateData.Passed, Campaign.totalNormalLevel[88].state);
        Assert.Equal(LevelStateData.Unlocked, Campaign.totalNormalLevel[89].state);
    }

    [Fact]
    public void DailyGiftPaysTodaysRewardOnceAndMovesToTheNextDay()
    {
        Boot();
        // The daily gift screen holds the handler.
        var gift = new GameObject("UI-DailyGift").AddComponent<DailyGiftHandler>();
        Assert.True(gift.IsCanClaim());
        // GetCurrentDate indexes the reward list and starts at 0 on a fresh boot.
        var today = gift.GetListDailyReward()[gift.GetCurrentDate()];
        gift.ClaimReward(today);

        // Today's reward is gold, and the balance was zero, so it equals the amount.
        Assert.Equal(today.amount, GameUnitWrapper.Instance.Money);
        Assert.False(gift.IsCanClaim());
        Assert.Equal(1, gift.GetCurrentDate());

        Restart();
        Boot();
        gift = new GameObject("UI-DailyGift").AddComponent<DailyGiftHandler>();
        Assert.False(gift.IsCanClaim());
        // Both the claim and the advance to day 1 survive a reload.
        Assert.Equal(1, gift.GetCurrentDate());
    }

    [Fact]
    public void DailyGiftModulesAndCraftsAreKindsInTheGame()
    {
        Boot();
        var gift = new GameObject("UI-DailyGift").AddComponent<DailyGiftHandler>();
        var aircraft = new List<int>(AircraftHandler.Instance.GetAircraftIndexThatUsingInGame());
        var wingmen = new List<int>(WingmanHandler.Instance.GetWingmanIndexThatUsingInGame());
        var devices = new List<int>(DeviceHandler.Instance.GetDeviceIndexThatUsingInGame());
        var craftAircraft = new List<AircraftKind>(AircraftHandler.Instance.GetAircraftIndexThatCraft());
        var craftWingmen = new List<WingmanKind>(WingmanHandler.Instance.GetCraftWingmanThatUsingInGame());
        var craftDevices = new List<DeviceKind>(DeviceHandler.Instance.GetCraftDeviceThatUsingInGame());
        // The list is fetched again on each of the twenty passes, so rewards chosen when it is
        // built are checked over several builds.
        for (int n = 0; n < 20; n++)
        {
            foreach (var item in gift.GetListDailyReward())
            {
                switch (item.kind)
                {
                    // Module rewards carry a plain int index; craft rewards carry the same field
                    // cast to their kind enum. Any other kind is not checked.
                    case GameUnit.ModuleAircraft: Assert.Contains(item.kindOfModule, aircraft); break;
                    case GameUnit.ModuleWingman: Assert.Contains(item.kindOfModule, wingmen); break;
                    case GameUnit.ModuleDevice: Assert.Contains(item.kindOfModule, devices); break;
                    case GameUnit.CraftAircraft: Assert.Contains((AircraftKind)item.kindOfModule, craftAircraft); break;
                    case GameUnit.CraftWingman: Assert.Contains((WingmanKind)item.kindOfModule, craftWingmen); break;
                    case GameUnit.CraftDevice: Assert.Contains((DeviceKind)item.kindOfModule, craftDevices); break;
                }
            }
        }
    }

    [Fact]
    public void SettingsScreenChangesAreKeptAcrossRuns()
    {
        Boot();
        var screen = BuildSettingScreen();
        // The screen fills its sliders from SettingHandler once it is activated.
        Assert.Equal(SettingHandler.Instance.music, screen.music.value);
        Assert.True(SettingHandler.Instance.IsVibration);

        // Changing a slider's value is what the screen reacts to; each new value must reach
        // SettingHandler and its save.
        screen.music.value = 3;
        screen.sound.value = 4;
        screen.sensivity.value = 7;
        // The vibration switch reads 1 for off, so IsVibration is false after the reload.
        screen.sliderswtichVibration.value = 1;
        screen.ButtonConTrolScheme(1);

        Restart();
        Boot();
        Assert.Equal(3, SettingHandler.Instance.music);
        Assert.Equal(4, SettingHandler.Instance.sound);
        Assert.Equal(7, SettingHandler.Instance.sensitive);
        Assert.False(SettingHandler.Instance.IsVibration);
        Assert.Equal(1, (int)SettingHandler.Instance.controlType);
        screen = BuildSettingScreen();
        Assert.Equal(3, screen.music.value);
        // The rebuilt screen shows the saved state: 1 on the switch means vibration is off.
        Assert.Equal(1, screen.sliderswtichVibration.value);
    }

    // The settings popup as its scene sets it up: sliders 0..10, a vibration switch 0..1.
    private static SettingManager BuildSettingScreen()
    {
        var go = new GameObject("UI-Setting");
        // AddComponent on an inactive object defers Awake and OnEnable, so every reference below
        // is set before the screen's start-up code reads it.
        go.SetActive(false);
        var screen = go.AddComponent<SettingManager>();
        screen.music = NewSlider(10);
        screen.sound = NewSlider(10);
        screen.sensivity = NewSlider(10);
        screen.sliderswtichVibration = NewSlider(1);
        screen.txtVersion = new GameObject().AddComponent<TMPro.TextMeshProUGUI>();
        screen.txtCode = new GameObject().AddComponent<TMPro.TextMeshProUGUI>();
        screen.txtNotifyVibration = new GameObject().AddComponent<TMPro.TextMeshProUGUI>();
        screen.txtNameLang = new GameObject().AddComponent<TMPro.TextMeshProUGUI>();
        screen.btnOpenPopupLanguages = new GameObject().AddComponent<Button>();
        screen.iconFlagLang = new GameObject().AddComponent<Image>();
        // Arrays of one entry, enough for the single language the screen looks up.
        screen.sprIconFlags = new Sprite[] { null };
        screen.txtLanguages = new[] { new GameObject().AddComponent<TMPro.TextMeshProUGUI>() };
        go.SetActive(true);
        return screen;
    }

    private static Slider NewSlider(float max)
    {
        var slider = new GameObject("Slider").AddComponent<Slider>();
        // A new Slider runs from 0 to 1; 1 is kept for the vibration switch and 10 for the volume
        // and sensitivity sliders.
        slider.maxValue = max;
        return slider;
    }
}

/*
 * Tests for the rewarded-video features around GemAdsController and the popups gated by ads: the
 * gem wheel, the supply notice and shop crate, revive by video inside a level, the daily claim
 * limit, and the profile opened from the hangar bar. Each test boots the game, then builds the
 * needed popups and widgets by hand, wiring private fields by name through Set and reflection.
 * Videos complete on the frame loop, so tests step frames with EngineLoop before checking a
 * payout. WaitPasses rewinds the stored last-claim time, so a test can cross the claim cooldown
 * without waiting.
 */
using System;
using System.Reflection;
using I2.MiniGames;
using MoreMountains.Tools;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest
{
    // Moves the last claim back past the wait, as if the time had gone by.
    private static void WaitPasses(GemAdsController ads)
    {
        // Reaches the controller's private gemAds record by reflection to edit its last claim
        // time.
        var record = (GemAdsController.GemAdsImp)typeof(GemAdsController).GetField("gemAds", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ads);
        // Shifts the claim 300 seconds into the past; the tests rely on this clearing the
        // cooldown, as IsCanWatchVideo and the Show Ads button coming back confirm.
        record.lastClaimTime = record.lastClaimTime.AddSeconds(-300);
    }

    // The hangar's top bar, as the menu scene holds it, with the art it shows.
    private static UIBarProfiler Bar(GemAdsController ads, out GameObject redDotGemAds)
    {
        var art = PersistentHumbleSingleton<ResourceChapter>.Instance;
        // Empty sprite arrays sized for the bar's lookups, so indexing them by rank, avatar or
        // aircraft kind stays in range.
        art.sprIconRankUnlockAircraft = new Sprite[22];
        art.spriteAvatarPilots = new Sprite[20];
        art.iconAircraftKinds = new Sprite[40];
        // Created inactive and switched on only after every field below is set, so the bar's
        // start-up code sees the wiring.
        var bar = Widget<UIBarProfiler>("BarProfiler", null, false);
        bar.iconAvatarPilot = Widget<Image>("Avatar", bar.transform);
        bar.txtName = Widget<Text>("Name", bar.transform);
        bar.txtValueRank = Widget<TextMeshProUGUI>("Rank", bar.transform);
        bar.sliderProgressRank = Widget<Image>("Progress", bar.transform);
        bar.iconCurrentRank = Widget<Image>("CurrentRank", bar.transform);
        bar.iconNextRank = Widget<Image>("NextRank", bar.transform);
        bar.redDotNotify = new GameObject("RedDot");
        bar.txtTimerLeaderboard = Widget<ClockCountDownToTargetDay>("Timer", bar.transform);
        redDotGemAds = new GameObject("RedDotGemAds");
        // Both fields are private, so Set assigns them by name.
        Set(bar, "gemAdsController", ads);
        Set(bar, "redDotGemAds", redDotGemAds);
        bar.gameObject.SetActive(true);
        return bar;
    }

    private static AdSpineRewardGem WheelPopup(GemAdsController ads, ZUIManager ui)
    {
        // Created inactive under the ZUIManager and listed in its AllPopups by the test, so
        // OpenUIFacebook shows it from there.
        var popup = Widget<AdSpineRewardGem>("UI-AdSpinRewardGem", ui.transform, false);
        popup.gemAdsController = ads;
        popup.wheelController = Widget<PrizeWheel>("Wheel", popup.transform);
        popup.wheelController._Selector = new GameObject("Selector").transform;
        // Routes the wheel's spin-finished event to the popup; the test's wait on
        // onFinishWheelDone depends on the popup hearing it.
        popup.wheelController.OnFinishSpinning.AddListener(popup.OnFinishWheel);
        popup.spineSysWheel = Widget<SkeletonGraphic>("SysWheel", popup.transform);
        popup.spineWheel = Widget<SkeletonGraphic>("SpineWheel", popup.transform);
        popup.spineLightButtonClaim = Widget<SkeletonGraphic>("Light", popup.transform);
        popup.spineWindowClaim = Widget<SkeletonGraphic>("WindowClaim", popup.transform);
        popup.boxTimer = new GameObject("BoxTimer");
        popup.showAdsText = new GameObject("ShowAds");
        popup.noAdsText = new GameObject("NoAds");
        popup.boxLoadingRetry = new GameObject("LoadingRetry");
        popup.btnShowAds = Widget<Button>("BtnShowAds", popup.transform);
        popup.btnClaimReward = Widget<Button>("BtnClaim", popup.transform);
        popup.btnRetryAds = Widget<Button>("BtnRetry", popup.transform);
        Widget<Image>("Icon", popup.btnRetryAds.transform);
        Widget<TextMeshProUGUI>("Label", popup.btnRetryAds.transform);
        // Eight wheel slots, each with an element under the wheel plus its icon, amount label and
        // selector; the test reads slot 7's amount as "50".
        popup.itemWheels = new AdSpineRewardGem.ItemWheel[8];
        for (int i = 0; i < 8; i++)
        {
            popup.itemWheels[i] = new AdSpineRewardGem.ItemWheel
            {
                element = Widget<PrizeWheel_Reward>("Slot" + i, popup.wheelController.transform),
                icon = Widget<Image>("Icon" + i, popup.transform),
                txtAmount = Widget<TextMeshProUGUI>("Amount" + i, popup.transform),
                iconElementSelector = Widget<Image>("Selector" + i, popup.transform)
            };
        }
        return popup;
    }

    [Fact]
    public void WheelPaysTheSpunGemsOnCloseThenWaitsBeforeTheNextVideo()
    {
        Boot();
        var ui = Widget<ZUIManager>("ZUI");
        var ads = Widget<GemAdsController>("GemAds");
        var popup = WheelPopup(ads, ui);
        // Kept inactive until its four pools and their four sound names, paired by index, are set.
        var spawnItems = Widget<AnimationSpawnItemUI>("SpawnItems", null, false);
        spawnItems.itemPools = new Transform[4];
        for (int i = 0; i < 4; i++) spawnItems.itemPools[i] = new GameObject("Item" + i).transform;
        spawnItems.nameSoundItemPools = new[] { "gold", "gem", "bell", "energy" };
        spawnItems.gameObject.SetActive(true);
        ui.AllPopups = new Popup[] { popup };
        var bar = Bar(ads, out GameObject redDot);
        // Before any claim the bar's red dot is on, showing a video is available.
        Assert.True(redDot.activeSelf);

        bar.OpenUIFacebook();
        // Opening the wheel hides the red dot and shows the Show Ads button ready to press.
        Assert.False(redDot.activeSelf);
        Assert.Equal("50", popup.itemWheels[7].txtAmount.text);
        Assert.True(popup.btnShowAds.gameObject.activeSelf);
        Assert.True(popup.btnShowAds.interactable);
        Assert.True(popup.showAdsText.activeSelf);

        // The video completes on the frame loop and starts the spin; the wheel reports its slot.
        popup.StartWatchVideo();
        // The spin does not start at once: isRunningWheel is still false until the video completes
        // on a later frame.
        Assert.False(popup.isRunningWheel);
        Assert.True(EngineLoop.StepUntil(() => popup.onFinishWheelDone));
        // Once the wheel stops, a retry becomes possible and its button shows.
        Assert.True(ads.IsCanRetry());
        Assert.True(popup.btnRetryAds.gameObject.activeSelf);
        int won = ads.GetListReward()[popup.indexRewardWheel].gem;
        int gem = GameUnitWrapper.Instance.Gem;
        popup.Back();
        // The landed slot's gems are paid on Back, not when the wheel stops: the wallet goes from
        // gem to gem + won.
        Assert.Equal(gem + won, GameUnitWrapper.Instance.Gem);

        // Reopened within the wait: the timer shows and no claim pays.
        bar.OpenUIFacebook();
        Assert.True(popup.boxTimer.activeSelf);
        Assert.False(popup.btnShowAds.gameObject.activeSelf);
        ads.Claim(50);
        // During the cooldown Claim(50) pays nothing, so the wallet stays at gem + won.
        Assert.Equal(gem + won, GameUnitWrapper.Instance.Gem);

        WaitPasses(ads);
        EngineLoop.Step();
        // One frame after the rewind the popup switches back: Show Ads visible, timer hidden, and
        // the bar's red dot on again.
        Assert.True(popup.btnShowAds.gameObject.activeSelf);
        Assert.False(popup.boxTimer.activeSelf);
        Assert.True(redDot.activeSelf);
    }

    [Fact]
    public void SupplyNoticeAndAdCratePayOnceTheirVideoCompletes()
    {
        Boot();
        // Sets tutorial keys 1 to 4 to 2 and completes campaign levels 0 to 7 on Easy, then steps
        // 120 seconds of game time before the notice is set up.
        for (int i = 1; i <= 4; i++) PlayerPrefs.SetInt("1945_TUTORIAL_" + i, 2);
        for (int level = 0; level < 8; level++) CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Easy, level);
        EngineLoop.Step(120f);
        var art = PersistentHumbleSingleton<ResourceChapter>.Instance;
        art.sprIconContainer = new Sprite[5];
        // One 40-entry array serves all four icon tables through chained assignment.
        art.iconAircraftKinds = art.iconWingManKinds = art.iconDeviceKinds = art.iconBoostKinds = new Sprite[40];
        var spawnItems = Widget<AnimationSpawnItemUI>("SpawnItems", null, false);
        spawnItems.itemPools = new Transform[4];
        for (int i = 0; i < 4; i++) spawnItems.itemPools[i] = new GameObject("Item" + i).transform;
        spawnItems.nameSoundItemPools = new[] { "gold", "gem", "bell", "energy" };
        spawnItems.gameObject.SetActive(true);
        // The menu with its scroll menu hidden, its notices, the shop's ad crate (index 3) and the
        // container popup.
        var menu = Widget<UIMenuManager>("UIMenuManager", null, false);
        menu.scrollRectMenu = Widget<ScrollRect>("Scroll");
        menu.scrollRectMenu.gameObject.SetActive(false);
        menu.scrollSnap = Widget<ScrollSnapExtension.ScrollSnapMenu>("Snap");
        menu.gameObject.SetActive(true);
        var ui = Widget<ZUIManager>("ZUI");
        var news = Widget<UINotifyNews>("UINotifyNews");
        news.popupNotifySupplyArrived = Widget<Popup>("PopupNotifySupplyArrived", ui.transform, false);
        foreach (string label in new[] { "txtAmountGold", "txtAmountGem", "txtCountDown" }) Widget<TextMeshProUGUI>(label, news.popupNotifySupplyArrived.transform);
        var watchAds = Widget<Button>("btnWatchAds", news.popupNotifySupplyArrived.transform);
        var container = Fill(Widget<PopupReceiveRewardContainer>("Popup_UIPanelOpenShopContainer", ui.transform, false), 1);
        var crate = Fill(Widget<PopupShopContainerSupply>("PopupShopContainerSupply", ui.transform, false), 1);
        crate.indexShop = 3;
        crate.popupReward = null;
        // The container joins AllPopups through a Popup component added to its object, next to the
        // notice and the crate.
        ui.AllPopups = new Popup[] { news.popupNotifySupplyArrived, crate, container.gameObject.AddComponent<Popup>() };
        // The supply ad's gem amount for the current chapter, compared with the wallet after the
        // video.
        var sheet = SupplyAdsMechanimSheet.Get(CampainLevelManager.Instance.CurrentChapter);
        int gem = GameUnitWrapper.Instance.Gem;

        // A notice closed by hand before its countdown ends leaves the popup opened after it alone.
        news.SetupNotifyNewsToDay();
        Assert.True(EngineLoop.StepUntil(() => news.popupNotifySupplyArrived.gameObject.activeSelf, 10));
        news.ClosePopup();
        ui.OpenPopup(crate);
        // Time is stepped past start + 7 seconds, long enough for the closed notice's countdown to
        // have ended, before checking that the crate is still open.
        float start = Time.time;
        EngineLoop.StepUntil(() => Time.time > start + 7f);
        Assert.True(crate.gameObject.activeSelf);
        ui.Back();

        news.SetupNotifyNewsToDay();
        Assert.True(EngineLoop.StepUntil(() => news.popupNotifySupplyArrived.gameObject.activeSelf, 10));
        watchAds.onClick.Invoke();
        // Clicking Watch Ads pays nothing on that frame; the payout of sheet.gem and the notice
        // closing come after one Step.
        Assert.Equal(gem, GameUnitWrapper.Instance.Gem);
        EngineLoop.Step();
        Assert.Equal(gem + sheet.gem, GameUnitWrapper.Instance.Gem);
        Assert.False(news.popupNotifySupplyArrived.gameObject.activeSelf);

        ui.OpenPopup(crate);
        EngineLoop.Step();
        crate.btnOpenContainerSupply.onClick.Invoke();
        // The crate's open button shows the container only one frame later, then the crate is
        // closed and the wallet still equals gem + sheet.gem.
        Assert.False(container.gameObject.activeSelf);
        EngineLoop.Step();
        Assert.True(container.gameObject.activeSelf);
        Assert.False(crate.gameObject.activeSelf);
        Assert.Equal(gem + sheet.gem, GameUnitWrapper.Instance.Gem);
    }

    [Fact]
    public void ReviveByAdBringsThePlaneBackOnceTheVideoCompletes()
    {
        Boot();
        SceneManager.LoadScene("Level1");
        // The scene load completes on a later frame; the level objects are built only once Level1
        // is active, so they belong to it.
        Assert.True(EngineLoop.StepUntil(() => SceneManager.GetActiveScene().name == "Level1", 10));
        var enemy = new GameObject("Enemy").AddComponent<EnemyBehavior>();
        enemy.gameObject.SetActive(false);
        LevelWithTurn(enemy, 1);
        var zui = Widget<ZUIManager>("ZUI");
        var ui = Widget<UIStatePlayInGame>("UIStatePlayInGame");
        ui.imgValueHearthBar = Widget<Image>("Hp");
        ui.imgValueHearthBarEffect = Widget<Image>("HpFx");
        ui.countDownUseSkill = Widget<Image>("SkillCd");
        ui.countDownUseDevice = Widget<Image>("DeviceCd");
        Set(ui, "btnSkill", Widget<Button>("BtnSkill"));
        Set(ui, "btnDevice", Widget<Button>("BtnDevice"));
        var spawn = Widget<SpawnPlayer>("SpawnPlayer", null, false);
        spawn.pointSpawn = new[] { new GameObject("Point").transform };
        // Forty plain placeholder objects fill playerSpawn for the spawner.
        spawn.playerSpawn = Array.ConvertAll(new GameObject[40], _ => new GameObject("Plane"));
        spawn.gameObject.SetActive(true);
        EngineLoop.Step();
        // The revive popup as the level scene holds it.
        var extra = Widget<ExtraAircraftController>("UIShowExtraLife", zui.transform, false);
        // ZUIManager opens popups by name, so the revive popup's object gets a Popup component and
        // is found as "UIShowExtraLife".
        zui.AllPopups = new[] { extra.gameObject.AddComponent<Popup>() };
        var watchVideo = Widget<Button>("Video");
        var state = Widget<TextMeshProUGUI>("State");
        Set(extra, "btnFree", Widget<Button>("Free"));
        Set(extra, "btnWatchVideo", watchVideo);
        Set(extra, "btnUseGemWithVideo", Widget<Button>("GemWithVideo"));
        Set(extra, "btnUseGemOnly", Widget<Button>("GemOnly"));
        Set(extra, "txtStateOfButton", state);
        // An empty array, so there are no countdown labels to update.
        Set(extra, "txtCountDown", new TextMeshProUGUI[0]);
        // The plane is disabled first, as after a death, so the revive has a plane to bring back.
        spawn.DisableAirCraft();

        zui.OpenPopup("UIShowExtraLife");
        extra.InitExtra();
        extra.StartShowingExtraLife();
        Assert.True(watchVideo.interactable);
        // After InitExtra and StartShowingExtraLife the video button is interactable and labelled
        // "Watch Ads".
        Assert.Equal("Watch Ads", state.text);
        watchVideo.onClick.Invoke();
        EngineLoop.Step();
        // The video completes on the next frame, and refillCounter records the one revive.
        Assert.Equal(1, ui.refillCounter);
        // The popup's closing tween ends in CompleteShowExtraLife.
        extra.CompleteShowExtraLife();
        // After CompleteShowExtraLife the first player plane is active again and the level is not
        // a defeat.
        Assert.True(spawn.listPlayerUser[0].activeSelf);
        Assert.NotEqual(LevelState.Defeat, LevelManager.Instance.State);
    }

    [Fact]
    public void GemClaimsStopAtTheDailyLimitUntilTheNextDay()
    {
        Boot();
        var ads = Widget<GemAdsController>("GemAds");
        int gem = GameUnitWrapper.Instance.Gem;
        // Each round claims twice, yet only the first counts: five rounds pay 5 × 10 = 50 gems,
        // the second claim falling inside the cooldown the first just started.
        for (int i = 0; i < 5; i++)
        {
            Assert.True(ads.IsCanWatchVideo());
            ads.Claim(10);
            ads.Claim(10);
            WaitPasses(ads);
        }
        // After five claims the daily limit blocks videos, and a sixth Claim leaves the wallet at
        // gem + 50.
        Assert.False(ads.IsCanWatchVideo());
        ads.Claim(10);
        Assert.Equal(gem + 50, GameUnitWrapper.Instance.Gem);

        Restart();
        Boot();
        // The limit survives Restart through the record saved under "GemAds".
        Assert.False(Widget<GemAdsController>("GemAds").IsCanWatchVideo());
        var saved = SaveLoadHandler.Load<GemAdsController.GemAdsImp>("GemAds");
        // Moving the saved currentDate back one day makes a fresh controller treat today as a new
        // day and allow videos again.
        saved.currentDate = DateTime1945.Now.AddDays(-1);
        SaveLoadHandler.Save("GemAds", saved);
        Assert.True(Widget<GemAdsController>("GemAds").IsCanWatchVideo());
    }

    [Fact]
    public void ProfileFromTheBarShowsThePlayersLeagueMedals()
    {
        // A Bombarding score saved for the previous week, high enough that CheckYourLeagueReward
        // grants one gold medal.
        SaveLoadHandler.Save("LeaderboardUserScore_" + LeaderboardKind.Bombarding, new FakeLeaderboardHandler.UserLeaderboardScore { weekDate = DateTime1945.Now.Date.AddDays(-7), score = 1000000 });
        Boot();
        FakeLeaderboardHandler.Instance.CheckYourLeagueReward();
        Assert.True(EngineLoop.StepUntil(() => FakeLeaderboardHandler.Instance.BombardingAchievement.numberOfGoldAchievement == 1));
        var ui = Widget<ZUIManager>("ZUI");
        var profile = Widget<UIProfiler>("UI-Profiler", ui.transform, false);
        profile.groupBtnShowNameAvatarCarrer = new GameObject("Buttons");
        profile.iconAvatarPilot = Widget<Image>("Avatar", profile.transform);
        profile.txtName = Widget<Text>("Name", profile.transform);
        // The name is read through an InputField on the name label's object, which the test
        // compares with the user's name.
        var nameField = profile.txtName.gameObject.AddComponent<InputField>();
        profile.txtNameRank = Widget<TextMeshProUGUI>("RankName", profile.transform);
        profile.iconCurrentRank = Widget<Image>("Rank", profile.transform);
        profile.txtIDUser = Widget<TextMeshProUGUI>("ID", profile.transform);
        profile.iconSlotAircrafts = new Image[4];
        for (int i = 0; i < 4; i++) profile.iconSlotAircrafts[i] = Widget<Image>("Slot" + i, profile.transform);
        // Five achievement rows of three medal labels each; only row 1 is expected to show the
        // single gold medal.
        profile.uIAchievementInfos = new UIProfiler.UIAchievementInfo[5];
        for (int row = 0; row < 5; row++)
        {
            profile.uIAchievementInfos[row] = new UIProfiler.UIAchievementInfo { txtValueAchievements = new TextMeshProUGUI[3] };
            for (int medal = 0; medal < 3; medal++) profile.uIAchievementInfos[row].txtValueAchievements[medal] = Widget<TextMeshProUGUI>("Medal" + row + medal, profile.transform);
        }
        ui.AllPopups = new Popup[] { profile };
        var bar = Bar(Widget<GemAdsController>("GemAds"), out _);

        bar.OpenUIProfiler();
        // Opened from the bar, the popup shows the player's own profile with the name and avatar
        // buttons visible.
        Assert.True(profile.isProfilePlayer);
        Assert.True(profile.groupBtnShowNameAvatarCarrer.activeSelf);
        Assert.Equal(UserInfoHandler.Instance.UserInfo.name, nameField.text);
        // The ID label reads "ID: " followed by the user's code.
        Assert.Equal("ID: " + UserInfoHandler.Instance.GetUserCode(), profile.txtIDUser.text);
        Assert.Equal(new[] { "1", "0", "0" }, Array.ConvertAll(profile.uIAchievementInfos[1].txtValueAchievements, t => t.text));
        Assert.Equal(new[] { "0", "0", "0" }, Array.ConvertAll(profile.uIAchievementInfos[2].txtValueAchievements, t => t.text));
    }
}

using System;
using System.Reflection;
using I2.MiniGames;
using MoreMountains.Tools;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest
{
    private static T W<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        var go = new GameObject(name, typeof(RectTransform));
        go.SetActive(active);
        if (parent != null) go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    private static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // Moves the last claim back past the wait, as if the time had gone by.
    private static void WaitPasses(GemAdsController ads)
    {
        var record = (GemAdsController.GemAdsImp)typeof(GemAdsController).GetField("gemAds", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ads);
        record.lastClaimTime = record.lastClaimTime.AddSeconds(-300);
    }

    // The hangar's top bar, as the menu scene holds it, with the art it shows.
    private static UIBarProfiler Bar(GemAdsController ads, out GameObject redDotGemAds)
    {
        var art = PersistentHumbleSingleton<ResourceChapter>.Instance;
        art.sprIconRankUnlockAircraft = new Sprite[22];
        art.spriteAvatarPilots = new Sprite[20];
        art.iconAircraftKinds = new Sprite[40];
        var bar = W<UIBarProfiler>("BarProfiler", null, false);
        bar.iconAvatarPilot = W<Image>("Avatar", bar.transform);
        bar.txtName = W<Text>("Name", bar.transform);
        bar.txtValueRank = W<TextMeshProUGUI>("Rank", bar.transform);
        bar.sliderProgressRank = W<Image>("Progress", bar.transform);
        bar.iconCurrentRank = W<Image>("CurrentRank", bar.transform);
        bar.iconNextRank = W<Image>("NextRank", bar.transform);
        bar.redDotNotify = new GameObject("RedDot");
        bar.txtTimerLeaderboard = W<ClockCountDownToTargetDay>("Timer", bar.transform);
        redDotGemAds = new GameObject("RedDotGemAds");
        Set(bar, "gemAdsController", ads);
        Set(bar, "redDotGemAds", redDotGemAds);
        bar.gameObject.SetActive(true);
        return bar;
    }

    private static AdSpineRewardGem WheelPopup(GemAdsController ads, ZUIManager ui)
    {
        var popup = W<AdSpineRewardGem>("UI-AdSpinRewardGem", ui.transform, false);
        popup.gemAdsController = ads;
        popup.wheelController = W<PrizeWheel>("Wheel", popup.transform);
        popup.wheelController._Selector = new GameObject("Selector").transform;
        popup.wheelController.OnFinishSpinning.AddListener(popup.OnFinishWheel);
        popup.spineSysWheel = W<SkeletonGraphic>("SysWheel", popup.transform);
        popup.spineWheel = W<SkeletonGraphic>("SpineWheel", popup.transform);
        popup.spineLightButtonClaim = W<SkeletonGraphic>("Light", popup.transform);
        popup.spineWindowClaim = W<SkeletonGraphic>("WindowClaim", popup.transform);
        popup.boxTimer = new GameObject("BoxTimer");
        popup.showAdsText = new GameObject("ShowAds");
        popup.noAdsText = new GameObject("NoAds");
        popup.boxLoadingRetry = new GameObject("LoadingRetry");
        popup.btnShowAds = W<Button>("BtnShowAds", popup.transform);
        popup.btnClaimReward = W<Button>("BtnClaim", popup.transform);
        popup.btnRetryAds = W<Button>("BtnRetry", popup.transform);
        W<Image>("Icon", popup.btnRetryAds.transform);
        W<TextMeshProUGUI>("Label", popup.btnRetryAds.transform);
        popup.itemWheels = new AdSpineRewardGem.ItemWheel[8];
        for (int i = 0; i < 8; i++)
        {
            popup.itemWheels[i] = new AdSpineRewardGem.ItemWheel
            {
                element = W<PrizeWheel_Reward>("Slot" + i, popup.wheelController.transform),
                icon = W<Image>("Icon" + i, popup.transform),
                txtAmount = W<TextMeshProUGUI>("Amount" + i, popup.transform),
                iconElementSelector = W<Image>("Selector" + i, popup.transform)
            };
        }
        return popup;
    }

    [Fact]
    public void WheelPaysTheSpunGemsOnCloseThenWaitsBeforeTheNextVideo()
    {
        Boot();
        var ui = W<ZUIManager>("ZUI");
        var ads = W<GemAdsController>("GemAds");
        var popup = WheelPopup(ads, ui);
        var spawnItems = W<AnimationSpawnItemUI>("SpawnItems", null, false);
        spawnItems.itemPools = new Transform[4];
        for (int i = 0; i < 4; i++) spawnItems.itemPools[i] = new GameObject("Item" + i).transform;
        spawnItems.nameSoundItemPools = new[] { "gold", "gem", "bell", "energy" };
        spawnItems.gameObject.SetActive(true);
        ui.AllPopups = new Popup[] { popup };
        var bar = Bar(ads, out GameObject redDot);
        Assert.True(redDot.activeSelf);

        bar.OpenUIFacebook();
        Assert.False(redDot.activeSelf);
        Assert.Equal("50", popup.itemWheels[7].txtAmount.text);
        Assert.True(popup.btnShowAds.gameObject.activeSelf);
        Assert.False(popup.btnShowAds.interactable);
        Assert.True(popup.noAdsText.activeSelf);

        // No video is available, so asking for one spins nothing.
        popup.StartWatchVideo();
        for (int i = 0; i < 300; i++) EngineLoop.Step();
        Assert.False(popup.onFinishWheelDone);

        // A completed video starts the spin; the wheel reports its slot.
        popup.StartSpinWheel();
        Assert.True(EngineLoop.StepUntil(() => popup.onFinishWheelDone));
        Assert.False(ads.IsCanRetry());
        Assert.False(popup.btnRetryAds.gameObject.activeSelf || popup.boxLoadingRetry.activeSelf);
        int won = ads.GetListReward()[popup.indexRewardWheel].gem;
        int gem = GameUnitWrapper.Instance.Gem;
        popup.Back();
        Assert.Equal(gem + won, GameUnitWrapper.Instance.Gem);

        // Reopened within the wait: the timer shows and no claim pays.
        bar.OpenUIFacebook();
        Assert.True(popup.boxTimer.activeSelf);
        Assert.False(popup.btnShowAds.gameObject.activeSelf);
        ads.Claim(50);
        Assert.Equal(gem + won, GameUnitWrapper.Instance.Gem);

        WaitPasses(ads);
        EngineLoop.Step();
        Assert.True(popup.btnShowAds.gameObject.activeSelf);
        Assert.False(popup.boxTimer.activeSelf);
        Assert.True(redDot.activeSelf);
    }

    [Fact]
    public void GemClaimsStopAtTheDailyLimitUntilTheNextDay()
    {
        Boot();
        var ads = W<GemAdsController>("GemAds");
        int gem = GameUnitWrapper.Instance.Gem;
        for (int i = 0; i < 5; i++)
        {
            Assert.True(ads.IsCanWatchVideo());
            ads.Claim(10);
            ads.Claim(10);
            WaitPasses(ads);
        }
        Assert.False(ads.IsCanWatchVideo());
        ads.Claim(10);
        Assert.Equal(gem + 50, GameUnitWrapper.Instance.Gem);

        Restart();
        Boot();
        Assert.False(W<GemAdsController>("GemAds").IsCanWatchVideo());
        var saved = SaveLoadHandler.Load<GemAdsController.GemAdsImp>("GemAds");
        saved.currentDate = DateTime1945.Now.AddDays(-1);
        SaveLoadHandler.Save("GemAds", saved);
        Assert.True(W<GemAdsController>("GemAds").IsCanWatchVideo());
    }

    [Fact]
    public void ProfileFromTheBarShowsThePlayersLeagueMedals()
    {
        SaveLoadHandler.Save("LeaderboardUserScore_" + LeaderboardKind.Bombarding, new FakeLeaderboardHandler.UserLeaderboardScore { weekDate = DateTime1945.Now.Date.AddDays(-7), score = 1000000 });
        Boot();
        FakeLeaderboardHandler.Instance.CheckYourLeagueReward();
        Assert.True(EngineLoop.StepUntil(() => FakeLeaderboardHandler.Instance.BombardingAchievement.numberOfGoldAchievement == 1));
        var ui = W<ZUIManager>("ZUI");
        var profile = W<UIProfiler>("UI-Profiler", ui.transform, false);
        profile.groupBtnShowNameAvatarCarrer = new GameObject("Buttons");
        profile.iconAvatarPilot = W<Image>("Avatar", profile.transform);
        profile.txtName = W<Text>("Name", profile.transform);
        var nameField = profile.txtName.gameObject.AddComponent<InputField>();
        profile.txtNameRank = W<TextMeshProUGUI>("RankName", profile.transform);
        profile.iconCurrentRank = W<Image>("Rank", profile.transform);
        profile.txtIDUser = W<TextMeshProUGUI>("ID", profile.transform);
        profile.iconSlotAircrafts = new Image[4];
        for (int i = 0; i < 4; i++) profile.iconSlotAircrafts[i] = W<Image>("Slot" + i, profile.transform);
        profile.uIAchievementInfos = new UIProfiler.UIAchievementInfo[5];
        for (int row = 0; row < 5; row++)
        {
            profile.uIAchievementInfos[row] = new UIProfiler.UIAchievementInfo { txtValueAchievements = new TextMeshProUGUI[3] };
            for (int medal = 0; medal < 3; medal++) profile.uIAchievementInfos[row].txtValueAchievements[medal] = W<TextMeshProUGUI>("Medal" + row + medal, profile.transform);
        }
        ui.AllPopups = new Popup[] { profile };
        var bar = Bar(W<GemAdsController>("GemAds"), out _);

        bar.OpenUIProfiler();
        Assert.True(profile.isProfilePlayer);
        Assert.True(profile.groupBtnShowNameAvatarCarrer.activeSelf);
        Assert.Equal(UserInfoHandler.Instance.UserInfo.name, nameField.text);
        Assert.Equal("ID: " + UserInfoHandler.Instance.GetUserCode(), profile.txtIDUser.text);
        Assert.Equal(new[] { "1", "0", "0" }, Array.ConvertAll(profile.uIAchievementInfos[1].txtValueAchievements, t => t.text));
        Assert.Equal(new[] { "0", "0", "0" }, Array.ConvertAll(profile.uIAchievementInfos[2].txtValueAchievements, t => t.text));
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using Billing;
using MoreMountains.Tools;
using UnityEngine;
using Xunit;

/// <summary>
/// Menu screens that hand a chest to the container popup, and the popup's own cards, as the prefabs
/// wire them: every widget a screen points at is there.
/// </summary>
public class ScreenTests : GameTest
{
    /// <summary>The box skin the popup opened with: "open2" green (Iron), "open4" red (Steel), "open5" gold.</summary>
    private static string Box(PopupReceiveRewardContainer container)
    {
        return container.skeBoxSpine.AnimationState.GetCurrent(0).Animation;
    }

    /// <summary>
    /// The offer popups as their prefab lays them out: prices, title, the box at child 3, chest and
    /// booster slots, the buy button, the countdown and the reward line at child 8; the rank icon
    /// at child 12. The complete screen has its reward boxes, each icon inside its own box.
    /// </summary>
    private static UIOfferManager Offers()
    {
        var offers = Screen<UIOfferManager>("UIOfferManager");
        foreach (Popup pack in new[] { offers.popupOfferSupplyPack, offers.popupAirmanSupplyPack })
        {
            Child<TMPro.TextMeshProUGUI>(pack, "txtPriceOriginal");
            Child<TMPro.TextMeshProUGUI>(pack, "txtPriceSale");
            Child<TMPro.TextMeshProUGUI>(pack, "txtTitlePack");
            Child<Spine.Unity.SkeletonGraphic>(pack, "Box");
            foreach (string group in new[] { "GroupIconContainer", "GroupIconAdTech" })
            {
                var slots = Child<RectTransform>(pack, group);
                for (int i = 0; i < 3; i++)
                {
                    var slot = Child<RectTransform>(slots, "Slot");
                    Child<UnityEngine.UI.Image>(slot, "Icon");
                    Child<TMPro.TextMeshProUGUI>(slot, "Amount");
                }
            }
            Child<UnityEngine.UI.Button>(pack, "btnBuyOffer");
            Child<RectTransform>(pack, "bgCountDownPack");
            Child<TMPro.TextMeshProUGUI>(pack, "txtReward");
            for (int i = 9; i < 13; i++) Child<UnityEngine.UI.Image>(pack, "Part" + i);
        }
        PurchaseCompleteBoxes(offers, 8);
        offers.gameObject.SetActive(true);
        return offers;
    }

    /// <summary>
    /// The shop panel with its seven offer rows (starter, Christmas, premium, supply, festival,
    /// Airman, five-star), each row holding its price button and its sale label.
    /// </summary>
    private static PanelShop Shop()
    {
        var shop = Screen<PanelShop>("UIShop");
        shop.uiOffers = new PanelShop.UIOffer[7];
        for (int i = 0; i < shop.uiOffers.Length; i++)
        {
            var row = Child<RectTransform>(shop, "Offer" + i);
            Child<TMPro.TextMeshProUGUI>(row, "TextValueSale");
            shop.uiOffers[i] = new PanelShop.UIOffer
            {
                btnPriceOffer = Child<UnityEngine.UI.Button>(row, "btnPriceOffer"),
                btnOpenPopup = Child<UnityEngine.UI.Button>(row, "btnOpenPopup"),
                txtPriceOriginal = Child<TMPro.TextMeshProUGUI>(row, "txtPriceOriginal"),
                txtPriceSale = Child<TMPro.TextMeshProUGUI>(row, "txtPriceSale"),
            };
        }
        return shop;
    }

    private static RectTransform Prefab(Component screen)
    {
        screen.gameObject.SetActive(true);
        return screen.GetComponent<RectTransform>();
    }

    /// <summary>
    /// The menu scene: the manager under its canvas with the screens its setup clones (tutorial,
    /// offers, shop, notices, slot upgrade, chapters), the menus and popups of the popup manager,
    /// the scroll menu hidden; steps until the setup has run.
    /// </summary>
    private static UIMenuManager Menu()
    {
        ContainerPopup();
        PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconRankUnlockAircraft = new Sprite[10];
        var menus = new Menu[3];
        for (int i = 0; i < menus.Length; i++) menus[i] = new GameObject(i == 2 ? "UISelectChapterManager" : "Menu" + i, typeof(RectTransform)).AddComponent<Menu>();
        ZUIManager.Instance.AllMenus = menus;
        var tutorial = Screen<TutorialSystem>("UITutorialSystem");
        tutorial.tutorials = new TutorialSystem.StepTutorial[4];
        for (int i = 0; i < tutorial.tutorials.Length; i++)
        {
            tutorial.tutorials[i] = new TutorialSystem.StepTutorial { steps = new TutorialSystem.UITutorial[8] };
            for (int j = 0; j < 8; j++) tutorial.tutorials[i].steps[j] = new TutorialSystem.UITutorial();
        }
        var go = new GameObject("UIMenuManager", typeof(RectTransform));
        go.SetActive(false);
        go.transform.SetParent(new GameObject("Canvas", typeof(RectTransform)).transform);
        var menu = go.AddComponent<UIMenuManager>();
        Fill(menu, 1);
        menu.uiTutorialSystemObject = Prefab(tutorial);
        menu.UIOfferManagerObject = Prefab(Offers());
        menu.uiShop = Prefab(Shop());
        var news = Screen<UINotifyNews>("UINotifyNews");
        news.popupNotifyLevelUpRankLocal.gameObject.SetActive(false);
        menu.uiNotifyNews = Prefab(news);
        // The slot upgrade and chapter screens are only read, so they stay closed.
        menu.uiUpgrade = Screen<UISlotUpgrade>("UISlotUpgrade").GetComponent<RectTransform>();
        menu.uiChapterManager = Screen<UIChapterManager>("UIChapterManager").GetComponent<RectTransform>();
        menu.scrollRectMenu.content = new GameObject("Content", typeof(RectTransform), typeof(UnityEngine.UI.GridLayoutGroup)).GetComponent<RectTransform>();
        menu.scrollRectMenu.gameObject.SetActive(false);
        go.SetActive(true);
        float end = Time.time + 2f;
        EngineLoop.StepUntil(() => Time.time > end);
        return menu;
    }

    [Fact]
    public void DailyGiftChestOpensTheContainerOfItsKindAsManyTimesAsItsAmount()
    {
        Boot();
        var container = ContainerPopup();
        var gift = Screen<UIDailyGift>("UIDailyGift");
        gift.itemDailyGiftSelected.itemRewardData = new ItemRewardData(GameUnit.Chest, 2, (int)ChestKind.GoldenChest);

        gift.OpenPopupShowReward();
        Assert.True(container.gameObject.activeSelf);
        Assert.Equal("open5", Box(container));
        // Closing the first chest opens the second; closing that one leaves the popup.
        container.Back();
        Assert.NotNull(ZUIManager.Instance.CurActivePopup);
        container.Back();
        Assert.Null(ZUIManager.Instance.CurActivePopup);
    }

    [Fact]
    public void CombatBossChestRewardOpensTheContainerOfThatChestOnTheNextClaim()
    {
        Boot();
        var container = ContainerPopup();
        var boss = Screen<UIEventCombatBoss>("UIEventCombatBoss");
        new GameObject("Label").AddComponent<TMPro.TextMeshProUGUI>().transform.SetParent(boss.btnPlay.transform);
        ZUIManager.Instance.AllPopups = new[] { ZUIManager.Instance.AllPopups[0], boss };
        boss.SetupUI();
        // The menu whose scrolling the claim sequence blocks and frees.
        var menu = new GameObject("UIMenuManager");
        menu.SetActive(false);
        var manager = menu.AddComponent<UIMenuManager>();
        manager.scrollRectMenu = new GameObject("Scroll").AddComponent<UnityEngine.UI.ScrollRect>();
        manager.scrollSnap = new GameObject("Snap").AddComponent<ScrollSnapExtension.ScrollSnapMenu>();
        menu.SetActive(true);
        // Part 8 of the boss gives a steel chest.
        CombatEventManager.Instance.CombatEventBoss.listEnemies[8].state = EnemyStates.Dead;

        ZUIManager.Instance.OpenPopup(boss);
        Assert.True(boss.popupReceivedReward.gameObject.activeSelf);
        Assert.False(container.gameObject.activeSelf);
        boss.btnClaimRReward.onClick.Invoke();
        Assert.True(container.gameObject.activeSelf);
        Assert.Equal("open4", Box(container));
    }

    [Fact]
    public void MoneyCardFiresTheMoneyParticlesBehindAndInFrontOfTheCard()
    {
        Boot();
        var container = ContainerPopup();
        ZUIManager.Instance.OpenPopup("Popup_UIPanelOpenShopContainer");
        // An iron chest always holds money.
        container.ForceOpenShop((int)ChestKind.IronChest, 1);
        do container.OpenCardReward();
        while (((ItemRewardData)Get(container, "currentRewardData")).kind != GameUnit.Money);
        float shown = Time.time;
        Assert.True(EngineLoop.StepUntil(() => Time.time > shown + container.delayFireParticleCard, 200));

        Func<RectTransform, string, bool> lit = (layer, prefab) =>
        {
            for (int i = 0; i < layer.childCount; i++)
            {
                if (layer.GetChild(i).gameObject.name == prefab + "(Clone)" && layer.GetChild(i).gameObject.activeSelf) return true;
            }
            return false;
        };
        Assert.True(lit(container.rectParticleBackCardReward, "particleMoneyCardBack"));
        Assert.True(lit(container.rectParticleFrontCardReward, "particleMoneyCardFront"));
        Assert.False(lit(container.rectParticleBackCardReward, "particleGemCardBack"));
    }

    [Fact]
    public void PaidSupplyPackOpensTheContainersOfItsChestKinds()
    {
        Boot();
        var container = ContainerPopup();
        var offers = Offers();
        // Today's pack holds one golden chest, the first of its chests but not chest kind 0.
        var pack = SupplyOfferMechanim.GetSupplyOffer();
        pack.listChest = new Dictionary<ChestKind, int> { { ChestKind.GoldenChest, 1 } };
        SaveLoadHandler.Save("CurrentSupplyPackOffer", pack);

        // As the shop's supply offer button, then the popup's buy button.
        offers.ShowPopupOfferSupplyPack("", "", false, () => { });
        Store.AllowNextPurchase("package_supply_1_sale");
        offers.popupOfferSupplyPack.transform.FindInChildren("btnBuyOffer").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        // The complete screen follows the box opening.
        EngineLoop.Step(2f);
        offers.btnClosePopupShowPurchaseComplete.onClick.Invoke();
        Assert.True(container.gameObject.activeSelf);
        Assert.Equal("open5", Box(container));
    }

    [Fact]
    public void EachRankNoticeClosedOpensTheAirmanOfferOnce()
    {
        Boot();
        for (int i = 1; i <= 4; i++) PlayerPrefs.SetInt("1945_TUTORIAL_" + i, 2);
        // A new rank before the menu loads: its notice is queued by the menu's setup.
        RewardConverter.ClaimReward(GameUnit.HonorPoint, 0, 10);
        var menu = Menu();
        var news = menu.uiNotifyNews.GetComponent<UINotifyNews>();
        int opened = 0;
        UIOfferManager.Instance.popupAirmanSupplyPack.eventOpen.AddListener(() => opened++);

        Assert.Same(news.popupNotifyLevelUpRankLocal, ZUIManager.Instance.CurActivePopup);
        news.ClosePopup();
        Assert.Equal(1, opened);
        // The shop's Airman row shows the share taken off: 100 sale gems against 300 is 67% off.
        var offer = UIMenuManager.Instance.uiShop.GetComponent<PanelShop>().uiOffers[5];
        Assert.StartsWith("-66.6", offer.btnPriceOffer.transform.parent.Find("TextValueSale").GetComponent<TMPro.TextMeshProUGUI>().text);
        // The next rank is noticed again by the same screen.
        RewardConverter.ClaimReward(GameUnit.HonorPoint, 0, 20);
        news.SetupNotifyNewsToDay();
        EngineLoop.Step();
        Assert.Same(news.popupNotifyLevelUpRankLocal, ZUIManager.Instance.CurActivePopup);
        news.ClosePopup();
        Assert.Equal(2, opened);
    }

    [Fact]
    public void ShopTutorialStartsAfterTheSlotTutorialOnceMoreThanSevenLevelsAreOpen()
    {
        Boot();
        for (int level = 0; level < 8; level++) CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Easy, level);
        PlayerPrefs.SetInt("1945_TUTORIAL_1", 2);
        PlayerPrefs.SetInt("1945_TUTORIAL_2", 2);
        PlayerPrefs.SetInt("1945_TUTORIAL_3", 2);
        // Back from a level to the chapter screen.
        AutoNextMenu.keyMenu = 1;

        var menu = Menu();
        Assert.True(menu.isCanTutorial);
        Assert.Equal(1, PlayerPrefs.GetInt("1945_TUTORIAL_4"));
    }
}

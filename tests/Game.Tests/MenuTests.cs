/*
 * Drives menu and small widget behaviour frame by frame. It covers Back navigation through popups
 * and menus, countdown clocks whose deadlines are saved, energy refill and the energy shop, a
 * bounce popup, the mini info popup, and the side cards of the aircraft picker. Restart followed
 * by Boot checks what survives through saved state. Widgets are built by hand and wired as their
 * scenes would wire them.
 */
using System;
using System.Linq;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// Runs fixed steps until the elapsed total reaches the given seconds; 0.6 seconds is ceil(0.6
    /// / DefaultStep) steps, allowing for float accumulation.
    /// </summary>
    private static void StepSeconds(float seconds)
    {
        for (float t = 0; t < seconds; t += EngineLoop.DefaultStep) EngineLoop.Step();
    }

    [Fact]
    public void BackClosesTheTopPopupThenGoesToThePreviousMenu()
    {
        var ui = Widget<ZUIManager>("ZUI");
        var home = Widget<Menu>("Menu-Home", ui.transform);
        var hangar = Widget<Menu>("Menu-Hangar", ui.transform, false);
        // Back on the hangar menu returns to this link once no popup is open.
        hangar.PreviousMenu = home;
        var shop = Widget<Popup>("UI-PanelShop", ui.transform, false);
        var info = Widget<Popup>("UI-PopupInfoMini", ui.transform, false);
        // Shop takes half a second to hide; the checks below rely on the gap between losing
        // visibility and deactivating.
        shop.hidingTime = 0.5f;
        ui.AllMenus = new[] { home, hangar };
        ui.AllPopups = new[] { shop, info };
        ui.OpenMenu("Menu-Home");

        ui.OpenMenu("Menu-Hangar");
        ui.OpenPopup("UI-PanelShop");
        // Popups can be opened by name or by reference; both go onto the same stack, with the last
        // one on top.
        ui.OpenPopup(info);
        Assert.Same(info, ui.CurActivePopup);
        Assert.Same(hangar, ui.CurActiveMenu);

        // Closing the top popup exposes the one beneath it as the active popup.
        ui.ClosePopup(info);
        Assert.Same(shop, ui.CurActivePopup);
        // Back closes the open popup first and leaves the menu where it is.
        ui.Back();
        Assert.Null(ui.CurActivePopup);
        Assert.False(shop.Visible);
        // Hidden but still active while the hide runs; after 0.6 seconds, past the 0.5 hiding
        // time, the object is switched off.
        Assert.True(shop.gameObject.activeSelf);
        StepSeconds(0.6f);
        Assert.False(shop.gameObject.activeSelf);

        // With no popup left, Back follows PreviousMenu to home.
        ui.Back();
        Assert.Same(home, ui.CurActiveMenu);
        Assert.True(home.Visible);
        Assert.False(hangar.Visible);
        // Nothing is left on the popup stack.
        Assert.Empty(ZUIPopupStack.Instance.mAllStack[0]);
    }

    [Fact]
    public void ShopAdContainerClockWaitsItsHoursAndKeepsTheWait()
    {
        Boot();
        var clock = Widget<ClockCountToNextHours>("ContainerAds", null, false);
        int completed = 0;
        // One counter is shared by the callbacks of both clocks in this test.
        clock.OnCompleteCountDownTime = () => completed++;
        clock.gameObject.SetActive(true);
        EngineLoop.Step();
        // Before any reset has been saved, the countdown reads complete on its first frame.
        Assert.True(clock.IsCompleteCountDownTime());

        clock.ResetTime();
        Assert.False(clock.IsCompleteCountDownTime());
        // The wait started by ResetTime is saved: a fresh clock after a restart is still counting.
        Restart();
        Boot();
        var again = Widget<ClockCountToNextHours>("ContainerAds");
        Assert.False(again.IsCompleteCountDownTime());

        // A zero-hour wait finishes on the next frame and fires the callback.
        again.hours = 0;
        again.OnCompleteCountDownTime = () => completed++;
        again.ResetTime();
        EngineLoop.Step();
        Assert.True(again.IsCompleteCountDownTime());
        Assert.Equal(2, completed);
    }

    [Fact]
    public void EnergyComesBackOverTimeUpToFullAndTheShopSellsPacks()
    {
        Boot();
        // Energy drops 10 below full and the next refill point is backdated 12 minutes.
        GameUnitWrapper.Instance.MinusEnergy(10);
        SaveLoadHandler.Save("TheNextEnergy", DateTime1945.Now.AddMinutes(-12));
        var clock = Widget<ClockCountWithoutRestartNewDay>("Timer", null, false);
        clock.txtTime = Widget<TextMeshProUGUI>("TimerText");
        clock.textTimeFormat = "{0:00}:{1:00}";
        clock.textWhenFullEnergy = "Full";

        // Points due at -12, -7 and -2 minutes; the next one comes in 3 minutes.
        clock.gameObject.SetActive(true);
        // Three points each add one: 90 + 3 = 93. The display shows about 2:59 left.
        Assert.Equal(93, GameUnitWrapper.Instance.Energy);
        Assert.StartsWith("02:5", clock.txtTime.text);
        // Re-enabling the clock doesn't grant the same points twice.
        clock.gameObject.SetActive(false);
        clock.gameObject.SetActive(true);
        Assert.Equal(93, GameUnitWrapper.Instance.Energy);

        // Never above full: a long absence fills only up to 100, and a full bar stops the count.
        clock.gameObject.SetActive(false);
        // Two hours would be 24 points; only 7 fit, so energy stops at 100.
        SaveLoadHandler.Save("TheNextEnergy", DateTime1945.Now.AddHours(-2));
        clock.gameObject.SetActive(true);
        Assert.Equal(100, GameUnitWrapper.Instance.Energy);
        Assert.Equal("Full", clock.txtTime.text);
        // At full, the saved next-refill time is cleared to DateTime.MinValue.
        Assert.Equal(DateTime.MinValue, SaveLoadHandler.Load<DateTime>("TheNextEnergy"));

        // Spending starts a new count from now.
        GameUnitWrapper.Instance.MinusEnergy(10);
        // A fresh five-minute count from the spend reads as roughly 4:59.
        Assert.StartsWith("04:5", clock.txtTime.text);

        // The shop's packs: 30 energy for 10 gems; without the gems only the popup opens.
        var ui = Widget<ZUIManager>("ZUI");
        var panel = Widget<PanelShopEnergy>("UI-ShopEnergy", null, false);
        panel.btnBuyPack0 = Widget<Button>("Pack0");
        panel.btnBuyPack1 = Widget<Button>("Pack1");
        // Each pack button gets a text child for its label.
        Widget<TextMeshProUGUI>("Label", panel.btnBuyPack0.transform);
        Widget<TextMeshProUGUI>("Label", panel.btnBuyPack1.transform);
        panel.btnOpenShop = Widget<Button>("OpenShop");
        panel.notEnoughGem = Widget<Popup>("NotEnoughGem", null, false);
        panel.txtTimer = clock;
        panel.gameObject.SetActive(true);
        EngineLoop.Step();
        // Enabling the panel replaces the clock's full-energy text with this key.
        Assert.Equal("shop_dogtag_status_full", clock.textWhenFullEnergy);

        GameUnitWrapper.Instance.AddGem(10);
        panel.btnBuyPack0.onClick.Invoke();
        // The pack's 30 is added on top of 90 and is not capped: 120, and the clock keeps showing
        // the full text.
        Assert.Equal(120, GameUnitWrapper.Instance.Energy);
        Assert.Equal(0, GameUnitWrapper.Instance.Gem);
        Assert.Equal("shop_dogtag_status_full", clock.txtTime.text);
        panel.btnBuyPack1.onClick.Invoke();
        Assert.Equal(120, GameUnitWrapper.Instance.Energy);
        // With no gems left, the second pack adds nothing and opens the not-enough-gem popup
        // instead.
        Assert.Same(panel.notEnoughGem, ui.CurActivePopup);
    }

    [Fact]
    public void PopupBounceShowsItsMessage()
    {
        var bounce = Widget<PopupBounce>("PopupBounce", null, false);
        bounce.animator = Widget<Animator>("Bounce");
        bounce.txtContent = Widget<TextMeshProUGUI>("Content", bounce.animator.transform);
        bounce.gameObject.SetActive(true);
        EngineLoop.Step();
        // The bounce animation object starts hidden and appears only once content is set.
        Assert.False(bounce.animator.gameObject.activeSelf);

        bounce.SetContentPopupBounce("Info Detail Here !!!");
        Assert.Equal("Info Detail Here !!!", bounce.txtContent.text);
        Assert.True(bounce.animator.gameObject.activeSelf);
    }

    [Fact]
    public void GoldenAircraftModuleInfoDescribesAircraftModules()
    {
        Boot();
        var info = Widget<UIPopupInfoMini>("UI-PopupInfoMini");
        info.popupMinis = new[] { new GameObject("Mini1"), new GameObject("Mini2") };
        info.imgIconPopupMini1 = Widget<Image>("Icon1");
        info.imgIconPopupMini2 = Widget<Image>("Icon2");
        info.txtTitlePopupMini1 = Widget<TextMeshProUGUI>("Title1");
        info.txtTitlePopupMini2 = Widget<TextMeshProUGUI>("Title2");
        info.txtDescriptionPopupMini1 = Widget<TextMeshProUGUI>("Description1");
        info.txtDescriptionPopupMini2 = Widget<TextMeshProUGUI>("Description2");

        // The golden module kind fills the first mini slot with its description key.
        info.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenAircraftModule);
        Assert.Equal("info_mini_aircraft_golden_des", info.txtDescriptionPopupMini1.text);
    }

    [Fact]
    public void SideAircraftCardsShowTheNeighboursOfTheSelectionAfterARefresh()
    {
        Boot();
        var manager = Widget<UISelectAircraftManager>("UI-SelectAircraft", null, false);
        // The sorted aircraft list with the first entry selected; the side cards take its
        // neighbours.
        manager.listAircraftInfoCache = Singleton<AircraftHandler>.Instance.GetListAfterSort();
        manager.indexSelectAircraft = 0;
        int count = manager.listAircraftInfoCache.Count;
        var left = SideCard(manager, 0f);
        // A card at x 0 and one at x 1500 act as the left and right neighbours.
        var right = SideCard(manager, 1500f);

        left.ActiveDelayResetIndexWrap();
        right.ActiveDelayResetIndexWrap();
        // Waits at most 60 steps for the delayed reset; -1 means the index hasn't been set yet.
        EngineLoop.StepUntil(() => right.tempIndexAircraft != -1, 60);
        // Left of index 0 wraps to the last aircraft, count - 1. Right is index 1, and its plane
        // for that aircraft is shown.
        Assert.Equal(count - 1, left.tempIndexAircraft);
        Assert.Equal(1, right.tempIndexAircraft);
        var kind = manager.listAircraftInfoCache[1].id;
        Assert.True(right.spinePlane[(int)kind].gameObject.activeSelf);
    }

    private static ItemAircraftWrap SideCard(UISelectAircraftManager manager, float x)
    {
        var card = Widget<ItemAircraftWrap>("Item Wrap", null, false);
        card.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(x, 0, 0);
        card.uiSelectAircraftManager = manager;
        // Sized from the largest enum value plus one, so indexing by (int)kind stays in range even
        // where values skip.
        int kinds = Enum.GetValues(typeof(AircraftKind)).Cast<int>().Max() + 1;
        card.spinePlane = Enumerable.Range(0, kinds).Select(k =>
        {
            var plane = new GameObject("Plane " + k, typeof(RectTransform));
            // Each plane starts hidden so the refresh alone decides which one shows.
            plane.SetActive(false);
            return plane.GetComponent<RectTransform>();
        }).ToArray();
        card.gameObject.SetActive(true);
        return card;
    }
}

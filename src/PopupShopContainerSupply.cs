/*
 * Fills a shop chest popup from the combo entry at indexShop in ShopHandler's list, and wires up
 * its open button. Start reads that entry's upper, lower and small-chance item lists. It shows one
 * slot per listed item, hides the spare slots, and gives each visible icon a click handler that
 * opens a mini info popup for that item's kind. The open button spends gems, plays a rewarded ad,
 * or, at one stored tutorial step, opens for free. Each of those paths ends in
 * OpenContainerSupply, which leaves this popup and passes a container index to the reward popup.
 */
using engineering.norrarex.quatara;
using MoreMountains.Tools;
using DG.Tweening;
using simplelauncher.norrarex.quatara;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class PopupShopContainerSupply : Popup
{
    /// <summary>
    /// Used only when the gem purchase fails, to show the not-enough-gems popup.
    /// </summary>
    public PanelShop panelShop;
    /// <summary>
    /// Reward popup that receives the container index. If left unassigned, it is found on the
    /// active popup during the first open and then kept.
    /// </summary>
    public PopupReceiveRewardContainer popupReward;
    /// <summary>
    /// Index into ShopHandler's combo list, read in Start. It also selects the payment path: 3
    /// opens through a rewarded ad, and any other value costs gems.
    /// </summary>
    public int indexShop;
    public Button btnOpenContainerSupply;
    /// <summary>
    /// Holds the upper row. It is scaled down when that row has more than four items.
    /// </summary>
    public RectTransform groupItemRow1;

    /// <summary>
    /// Slot arrays sized in the Inspector. Each row loop walks the whole array and hides slots
    /// beyond the item count. itemSmallChange needs at least three entries, because its loop is
    /// fixed at three.
    /// </summary>
    public ItemShopContainer[] itemRow1;
    public ItemShopContainer[] itemRow2;
    public ItemSmallChangeShopContainer[] itemSmallChange;
    private void Start()
    {
        // Each of these lines looks up the same list entry again. If indexShop is outside the
        // list's range, Start fails here, before any UI is set up.
        var itemAbove = MoreMountains.Tools.Singleton<ShopHandler>.Instance.GetListComboInShop()[indexShop].lstItemAbove;
        var itemBelow = MoreMountains.Tools.Singleton<ShopHandler>.Instance.GetListComboInShop()[indexShop].lstItemBelow;
        var itemChance = MoreMountains.Tools.Singleton<ShopHandler>.Instance.GetListComboInShop()[indexShop].lstItemSmallChance;
        var infoContainerSupply = MoreMountains.Tools.Singleton<ShopHandler>.Instance.GetListComboInShop()[indexShop];

        var countItemRow1 = itemAbove.Count;
        var countItemRow2 = itemBelow.Count;

        // Five or more upper items shrink the row to 84 percent; four or fewer keep it at full
        // size.
        if (countItemRow1 > 4)
        {
            groupItemRow1.localScale = Vector3.one * 0.84f;
        }
        else
        {
            groupItemRow1.localScale = Vector3.one;
        }

        // A stored value of 2 is moved to 3, and the tutorial highlight is pointed at the open
        // button. The click handler below looks for 3.
        if (PlayerPrefs.GetInt("1945_TUTORIAL_4", 0) == 2)
        {
            PlayerPrefs.SetInt("1945_TUTORIAL_4", 3);
            TutorialSystem.Instance.ForceChangeTargetDynamic(btnOpenContainerSupply);
        }
        
        // Clearing first leaves this handler as the button's only runtime listener.
        btnOpenContainerSupply.onClick.RemoveAllListeners();
        btnOpenContainerSupply.onClick.AddListener(() =>
        {
            // Every index other than 3 goes through the gem path, and 3 goes through the ad path.
            if (indexShop != 3)
            {
                // At tutorial step 3 the open is free and the step moves to 4, so this branch runs
                // once. It opens container 0 whatever indexShop is.
                if (PlayerPrefs.GetInt("1945_TUTORIAL_4", 0) == 3)
                {
                    PlayerPrefs.SetInt("1945_TUTORIAL_4", 4);
                    OpenContainerSupply(0);
                }
                else if (GameUnitWrapper.Instance.MinusGem(infoContainerSupply.GemToBuy))
                {
                    // Reached only when MinusGem returned true. The spent amount is appended to
                    // the server log string and sent before the chest opens.
                    PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem -" + infoContainerSupply.GemToBuy + " open chest";
                    PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
                    OpenContainerSupply(indexShop);
                }
                else
                {
                    // The gem check failed, so nothing is deducted or opened.
                    panelShop.OpenPopupNotEnough(GameUnit.Gem, 2);
                }
            }
            else
            {
                // The chest opens only from the ad's callback, so it depends on ShowRewardedAds
                // invoking that callback.
                IronSourceManager.Instance.ShowRewardedAds(() => { OpenContainerSupply(indexShop); });
            }
        });


        // Example: with three upper items and five slots, slots 0 to 2 are filled and slots 3 and
        // 4 are hidden. The loop variable is copied into index because a C# for-loop variable is
        // shared by every closure created inside the loop.
        for (var i = 0; i < itemRow1.Length; i++)
        {
            var index = i;
            if (index < countItemRow1)
            {
                itemRow1[index].btnOpenItem.gameObject.SetActive(true);
                // Picks the icon sprite from the item kind before the size is adjusted.
                MoreMountains.Tools.Singleton<EzDataBindingMenu>.Instance.SetupImageWithGameUnit(itemRow1[index].iconItem, itemAbove[index].kind);
                // Multiplies the icon's current sizeDelta: 2.5 for Money and 2 for the six module
                // kinds. Other kinds keep their size. Example: a 40 by 40 Money icon becomes 100
                // by 100.
                switch (itemAbove[index].kind)
                {
                    case GameUnit.Money:
                        itemRow1[index].iconItem.rectTransform.sizeDelta *= 2.5f;
                        break;
                    case GameUnit.ModuleAircraft:
                        itemRow1[index].iconItem.rectTransform.sizeDelta *= 2f;
                        break;
                    case GameUnit.ModuleWingman:
                        itemRow1[index].iconItem.rectTransform.sizeDelta *= 2f;
                        break;
                    case GameUnit.ModuleDevice:
                        itemRow1[index].iconItem.rectTransform.sizeDelta *= 2f;
                        break;
                    case GameUnit.ModuleGoldenAircraft:
                        itemRow1[index].iconItem.rectTransform.sizeDelta *= 2f;
                        break;
                    case GameUnit.ModuleGoldenWingman:
                        itemRow1[index].iconItem.rectTransform.sizeDelta *= 2f;
                        break;
                    case GameUnit.ModuleGoldenDevice:
                        itemRow1[index].iconItem.rectTransform.sizeDelta *= 2f;
                        break;
                }



                // The icon object itself is expected to carry a Button. Its listeners are replaced
                // so that each slot keeps only one handler.
                var btn = itemRow1[index].iconItem.GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() =>
                {
                    // ForceOpen runs for every kind. Kinds missing from the switch, such as
                    // Energy, Gem or HonorPoint, get no ShowPopupMini call.
                    UIPopupInfoMini.ForceOpen();
                    switch (itemAbove[index].kind)
                    {
                        case GameUnit.Money:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Money);
                            break;
                        case GameUnit.Boost:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomBooster);
                            break;
                        case GameUnit.ModuleAircraft:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomAircraftModule);
                            break;
                        case GameUnit.ModuleWingman:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomWingmanModule);
                            break;
                        case GameUnit.ModuleDevice:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomDeviceModule);
                            break;
                        case GameUnit.ModuleGoldenAircraft:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenAircraftModule);
                            break;
                        case GameUnit.ModuleGoldenWingman:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenWingmanModule);
                            break;
                        case GameUnit.ModuleGoldenDevice:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenDeviceModule);
                            break;
                    }
                });

                // The module badge shows for the module kinds and HonorPoint and is hidden for
                // Energy, Money, Gem and Boost. Any other kind leaves the badge as it was.
                switch (itemAbove[index].kind)
                {
                    case GameUnit.Energy:
                    case GameUnit.Money:
                    case GameUnit.Gem:
                    case GameUnit.Boost:
                        itemRow1[index].iconModule.gameObject.SetActive(false);
                        break;
                    case GameUnit.ModuleAircraft:
                    case GameUnit.ModuleWingman:
                    case GameUnit.ModuleDevice:
                    case GameUnit.HonorPoint:
                    case GameUnit.ModuleGoldenAircraft:
                    case GameUnit.ModuleGoldenWingman:
                    case GameUnit.ModuleGoldenDevice:
                        itemRow1[index].iconModule.gameObject.SetActive(true);
                        break;
                }
                // Shows the amount range. Example: min 2 and max 5 display as "2-5".
                itemRow1[index].txtAmountItem.SetText("{0}-{1}", itemAbove[index].min, itemAbove[index].max);
                
            }
            else
            {
                itemRow1[index].btnOpenItem.gameObject.SetActive(false);
            }
        }
        
        // Same setup as the upper row, driven by lstItemBelow and countItemRow2. There is no group
        // scaling for this row.
        for (var i = 0; i < itemRow2.Length; i++)
        {
            var index = i;
            if (index < countItemRow2)
            {
                itemRow2[index].btnOpenItem.gameObject.SetActive(true);
                
                MoreMountains.Tools.Singleton<EzDataBindingMenu>.Instance.SetupImageWithGameUnit(itemRow2[index].iconItem, itemBelow[index].kind);
                
                switch (itemBelow[index].kind)
                {
                    case GameUnit.Money:
                        itemRow2[index].iconItem.rectTransform.sizeDelta *= 2.5f;
                        break;
                    case GameUnit.ModuleAircraft:
                        itemRow2[index].iconItem.rectTransform.sizeDelta *= 2f;
                        break;
                    case GameUnit.ModuleWingman:
                        itemRow2[index].iconItem.rectTransform.sizeDelta *= 2f;
                        break;
                    case GameUnit.ModuleDevice:
                        itemRow2[index].iconItem.rectTransform.sizeDelta *= 2f;
                        break;
                    case GameUnit.ModuleGoldenAircraft:
                        itemRow2[index].iconItem.rectTransform.sizeDelta *= 2f;
                        break;
                    case GameUnit.ModuleGoldenWingman:
                        itemRow2[index].iconItem.rectTransform.sizeDelta *= 2f;
                        break;
                    case GameUnit.ModuleGoldenDevice:
                        itemRow2[index].iconItem.rectTransform.sizeDelta *= 2f;
                        break;
                }



                var btn = itemRow2[index].iconItem.GetComponent<Button>();
                btn.onClick.RemoveAllListeners();
                btn.onClick.AddListener(() =>
                {
                    UIPopupInfoMini.ForceOpen();
                    switch (itemBelow[index].kind)
                    {
                        case GameUnit.Money:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Money);
                            break;
                        case GameUnit.Boost:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomBooster);
                            break;
                        case GameUnit.ModuleAircraft:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomAircraftModule);
                            break;
                        case GameUnit.ModuleWingman:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomWingmanModule);
                            break;
                        case GameUnit.ModuleDevice:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomDeviceModule);
                            break;
                        case GameUnit.ModuleGoldenAircraft:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenAircraftModule);
                            break;
                        case GameUnit.ModuleGoldenWingman:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenWingmanModule);
                            break;
                        case GameUnit.ModuleGoldenDevice:
                            UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenDeviceModule);
                            break;
                    }
                });

                switch (itemBelow[index].kind)
                {
                    case GameUnit.Energy:
                    case GameUnit.Money:
                    case GameUnit.Gem:
                    case GameUnit.Boost:
                        itemRow2[index].iconModule.gameObject.SetActive(false);
                        break;
                    case GameUnit.ModuleAircraft:
                    case GameUnit.ModuleWingman:
                    case GameUnit.ModuleDevice:
                    case GameUnit.HonorPoint:
                    case GameUnit.ModuleGoldenAircraft:
                    case GameUnit.ModuleGoldenWingman:
                    case GameUnit.ModuleGoldenDevice:
                        itemRow2[index].iconModule.gameObject.SetActive(true);
                        break;
                }
                itemRow2[index].txtAmountItem.SetText("{0}-{1}", itemBelow[index].min, itemBelow[index].max);
            }
            else
            {
                itemRow2[index].btnOpenItem.gameObject.SetActive(false);
            }
        }

        //itemSmallChange
        var craftInfo = ShopWrapper.GetCraftAircraftKindInComboShop();
        // Always three iterations, so lstItemSmallChance must hold at least three items. craftInfo
        // supplies the specific aircraft, wingman or device kind shown for each craft type.
        for (var i = 0; i < 3; i++)
        {
            var index = i;
            // Only the three craft kinds set an image. The image call passes the matching kind
            // from craftInfo as an int.
            switch (itemChance[index].kind)
            {
                case GameUnit.CraftAircraft:
                    MoreMountains.Tools.Singleton<EzDataBindingMenu>.Instance.SetupImageWithUnitKind(itemSmallChange[index].iconItem, itemChance[index].kind, (int)craftInfo.aircraftKind);
                    break;
                case GameUnit.CraftWingman:
                    MoreMountains.Tools.Singleton<EzDataBindingMenu>.Instance.SetupImageWithUnitKind(itemSmallChange[index].iconItem, itemChance[index].kind, (int)craftInfo.wingmanKind);
                    break;
                case GameUnit.CraftDevice:
                    MoreMountains.Tools.Singleton<EzDataBindingMenu>.Instance.SetupImageWithUnitKind(itemSmallChange[index].iconItem, itemChance[index].kind, (int)craftInfo.deviceKind);
                    break;
            }

            // Every small-chance icon is doubled, whatever its kind.
            itemSmallChange[index].iconItem.rectTransform.sizeDelta *= 2f;
            var btn = itemSmallChange[index].iconItem.GetComponent<Button>();
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() =>
            {
                UIPopupInfoMini.ForceOpen();
                // The specific kind is written onto the mini popup before ShowPopupMini is called.
                switch (itemChance[index].kind)
                {
                    case GameUnit.CraftAircraft:
                        UIPopupInfoMini.Instance.aircraftKind = craftInfo.aircraftKind;
                        UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.AircraftPlatinumTools);
                        break;
                    case GameUnit.CraftWingman:
                        UIPopupInfoMini.Instance.wingmanKind = craftInfo.wingmanKind;
                        UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.WingmanPlatinumTools);
                        break;
                    case GameUnit.CraftDevice:
                        UIPopupInfoMini.Instance.deviceKind = craftInfo.deviceKind;
                        UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.DevicePlatinumTools);
                        break;
                }
            });

            // Same min-max range text as the rows.
            itemSmallChange[index].txtAmountItem.SetText("{0}-{1}", itemChance[index].min,
                  itemChance[index].max);
            // The rank slider is set to 10 for every small-chance slot.
            itemSmallChange[index].sliderRank.value = 10;
        }
        
    }

    /// <summary>
    /// Shared end of all three purchase paths. It closes this popup, opens the container screen,
    /// and starts the reward flow for indexContainer.
    /// </summary>
    private void OpenContainerSupply(int indexContainer)
    {
        
        // Back runs before OpenPopup, so the new popup replaces this one rather than stacking on
        // top of it.
        ZUIManager.Instance.Back();
        
        ZUIManager.Instance.OpenPopup("Popup_UIPanelOpenShopContainer");
        // The fallback lookup relies on OpenPopup having just made the container screen the active
        // popup.
        if (popupReward == null)
        {
            popupReward = ZUIManager.Instance.CurActivePopup.GetComponent<PopupReceiveRewardContainer>();
        }
        // The tutorial path passes 0 here, and the gem and ad paths pass indexShop.
        popupReward.ForceOpenShop(indexContainer, 1);
    }
}

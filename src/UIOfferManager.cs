/*
 * Opens and wires the shop's pack offer popups and two event offer popups, each of which sells
 * either event currency or three equipment items. Each Show method opens its popup through
 * ZUIManager, writes prices and counts into children found by name or by child index, and rebinds
 * the buy button. A successful purchase callback usually closes the offer, sets
 * ZUIManager.EscIsBack to false, fills the shared purchase-complete popup's slots, and binds its
 * close button. That close listener restores EscIsBack and, for packs with chests, opens the
 * container popup with those chests. The purchase-complete slots and close listener are shared
 * state, rewritten by each purchase that shows that popup.
 */
using I2.Loc;
using Sirenix.OdinInspector;
using System;
using System.Collections.Generic;
using DG.Tweening;
using jalronix;
using Facebook.Unity;
using MoreMountains.Tools;
using ZenveZa;
using Spine.Unity;
using TMPro;
using Uniblocks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIOfferManager : Singleton<UIOfferManager>
{
    /// <summary>
    /// Seconds handed to Delay in ClosePopup; every popup close in this class goes through that
    /// method.
    /// </summary>
    const float delayClosePopup = 0.01f;

    [Header("Popup Offer - UI Shop")]
    public Popup popupOfferStarterPack;
    public Popup popupOfferChristmas;
    public Popup popupOfferPremium;
    public Popup popupOfferSupplyPack;
    public Popup popupHoliFestival;
    public Popup popupAirmanSupplyPack;
    public Popup popupOfferFiveStarPack;


    [Header("Popup Show Purchase Complete")]
    public Popup popupShowPurchaseComplete;
    /// <summary>
    /// Its listeners are swapped by each purchase path, so the close behaves as the most recent
    /// purchase that opened the popup set it up.
    /// </summary>
    public Button btnClosePopupShowPurchaseComplete;

    /// <summary>
    /// Background variants for the purchase-complete popup; ActiveBGPopupPurchaseComplete leaves at
    /// most one of them active.
    /// </summary>
    public RectTransform[] backgroundPurchaseCompletes;
    /// <summary>
    /// Reward slots of the purchase-complete popup in display order. The purchase paths index them
    /// directly, and the starter pack alone uses slots 0 to 5, so the array needs at least as many
    /// entries as the longest reward list shown.
    /// </summary>
    public BoxItemPurchaseComplete[] boxItemPurchaseCompletes;

    [Serializable]
    public class BoxItemPurchaseComplete
    {
        public Image imgIcon;
        public TextMeshProUGUI txtAmount;
    }

    /// <summary>
    /// Hands the close of the given popup to Delay with delayClosePopup (0.01 seconds) instead of
    /// calling ZUIManager at once. Every offer and purchase-complete popup in this class is closed
    /// through here.
    /// </summary>
    public void ClosePopup(Popup inputPopup)
    {
        this.Delay(delayClosePopup, () =>
        {
            ZUIManager.Instance.ClosePopup(inputPopup);
        });
    }

    /// <summary>
    /// Runs each time this object is enabled: -1 matches no background index, so all backgrounds
    /// are hidden, and all reward slots are hidden. DeactiveItemPurchaseComplete is called only
    /// here in this class; the purchase paths only switch slots on.
    /// </summary>
    private void OnEnable()
    {
        ActiveBGPopupPurchaseComplete(-1);
        DeactiveItemPurchaseComplete();
    }

    /// <summary>
    /// Opens the shared purchase-complete popup. Each caller fills the slots and binds the close
    /// button right after this call.
    /// </summary>
    private void OpenPopupPurchaseComplete()
    {
        ZUIManager.Instance.OpenPopup(popupShowPurchaseComplete);
    }

    /// <summary>
    /// Keeps active only the background whose index equals idBackground. An out-of-range id such as
    /// -1 hides them all. Example: with three backgrounds and id 1, only element 1 stays active.
    /// </summary>
    private void ActiveBGPopupPurchaseComplete(int idBackground)
    {
        for (int i = 0; i < backgroundPurchaseCompletes.Length; i++)
        {
            backgroundPurchaseCompletes[i].gameObject.SetActive(i == idBackground);
        }
    }


    /// <summary>
    /// Hides each slot by deactivating its icon's parent, so the whole slot container is hidden,
    /// not just the image.
    /// </summary>
    private void DeactiveItemPurchaseComplete()
    {
        int length = boxItemPurchaseCompletes.Length;

        for (int i = 0; i < length; i++)
        {
            boxItemPurchaseCompletes[i].imgIcon.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the starter pack with the given original and sale price texts. When isSelled is true,
    /// the buy button is disabled and left with no listeners. Otherwise a click runs
    /// ShopHandler.BuyOffer, and its callback calls refeshStateUIStarterPack, closes the offer and
    /// lists six fixed rewards in the purchase-complete popup.
    /// </summary>
    public void ShowPopupStarterPack(string inputTextPriceOriginal, string inputTextPriceSale, bool isSelled, Action refeshStateUIStarterPack)
    {
        ZUIManager.Instance.OpenPopup(popupOfferStarterPack);
        popupOfferStarterPack.transform.FindInChildren("txtPriceOriginal").GetComponent<TextMeshProUGUI>().SetText(inputTextPriceOriginal);
        popupOfferStarterPack.transform.FindInChildren("txtPriceSale").GetComponent<TextMeshProUGUI>().SetText(inputTextPriceSale);

        var btnBuyOffer = popupOfferStarterPack.transform.FindInChildren("btnBuyOffer").GetComponent<Button>();
        // The same popup and button are reused on every call. Without clearing, each reopen would
        // add another BuyOffer listener, and a single click would start several purchases.
        btnBuyOffer.onClick.RemoveAllListeners();

        if (isSelled)
        {
            btnBuyOffer.interactable = false;
        }
        else
        {
            btnBuyOffer.interactable = true;
            btnBuyOffer.onClick.AddListener(() =>
            {
                // Everything below runs inside the lambda passed to BuyOffer; its argument x is
                // ignored.
                Singleton<ShopHandler>.Instance.BuyOffer(OfferKind.StarterPack, (x) =>
                {
                    refeshStateUIStarterPack();
                    ClosePopup(popupOfferStarterPack);

                    // EscIsBack stays false while the purchase-complete popup is up and is set
                    // back to true in its close listener below. Every purchase path that clears it
                    // here has a matching restore.
                    ZUIManager.Instance.EscIsBack = false;

                    OpenPopupPurchaseComplete();

                    // Slots 0 to 2 show the pack's aircraft, wingman and device. Their icons come
                    // from ResourceChapter's arrays, indexed by the enum values held on
                    // IAPController. Each icon is set to native size and then doubled, so a 64x64
                    // sprite ends at 128x128.
                    boxItemPurchaseCompletes[0].imgIcon.transform.parent.gameObject.SetActive(true);
                    boxItemPurchaseCompletes[0].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[(int)IAPController.starterPackAircraft];
                    boxItemPurchaseCompletes[0].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[0].imgIcon.rectTransform.sizeDelta *= 2;
                    boxItemPurchaseCompletes[0].txtAmount.SetText("1");

                    boxItemPurchaseCompletes[1].imgIcon.transform.parent.gameObject.SetActive(true);
                    boxItemPurchaseCompletes[1].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[(int)IAPController.starterPackWingman];
                    boxItemPurchaseCompletes[1].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[1].imgIcon.rectTransform.sizeDelta *= 2;
                    boxItemPurchaseCompletes[1].txtAmount.SetText("1");

                    boxItemPurchaseCompletes[2].imgIcon.transform.parent.gameObject.SetActive(true);
                    boxItemPurchaseCompletes[2].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[(int)IAPController.starterPackDevice];
                    boxItemPurchaseCompletes[2].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[2].imgIcon.rectTransform.sizeDelta *= 2;
                    boxItemPurchaseCompletes[2].txtAmount.SetText("1");

                    boxItemPurchaseCompletes[3].imgIcon.transform.parent.gameObject.SetActive(true);
                    // Currency and container icons are scaled by 3 instead of 2. The amounts are
                    // fixed texts written here, not values read from the purchase.
                    boxItemPurchaseCompletes[3].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewGem;
                    boxItemPurchaseCompletes[3].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[3].imgIcon.rectTransform.sizeDelta *= 3;
                    boxItemPurchaseCompletes[3].txtAmount.SetText("100");

                    boxItemPurchaseCompletes[4].imgIcon.transform.parent.gameObject.SetActive(true);
                    boxItemPurchaseCompletes[4].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewMoney;
                    boxItemPurchaseCompletes[4].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[4].imgIcon.rectTransform.sizeDelta *= 3;
                    boxItemPurchaseCompletes[4].txtAmount.SetText("10000");

                    boxItemPurchaseCompletes[5].imgIcon.transform.parent.gameObject.SetActive(true);
                    // Slot 5 shows container icon 0 with amount "2", which matches the
                    // ForceOpenShop(0, 2) call made when this popup is closed.
                    boxItemPurchaseCompletes[5].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconContainer[0];
                    boxItemPurchaseCompletes[5].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[5].imgIcon.rectTransform.sizeDelta *= 3;
                    boxItemPurchaseCompletes[5].txtAmount.SetText("2");

                    // Clears the listener left by any earlier purchase, so closing runs only this
                    // pack's follow-up.
                    btnClosePopupShowPurchaseComplete.onClick.RemoveAllListeners();
                    btnClosePopupShowPurchaseComplete.onClick.AddListener(() =>
                    {
                        ZUIManager.Instance.EscIsBack = true;
                        ClosePopup(popupShowPurchaseComplete);

                        // Opens the container popup by name, then takes
                        // PopupReceiveRewardContainer from ZUIManager's current active popup. This
                        // relies on the open making that popup the active one before GetComponent
                        // runs; the arguments are container index 0 and count 2.
                        ZUIManager.Instance.OpenPopup("Popup_UIPanelOpenShopContainer");
                        PopupReceiveRewardContainer inputPopupContainer = ZUIManager.Instance.CurActivePopup.GetComponent<PopupReceiveRewardContainer>();
                        inputPopupContainer.ForceOpenShop(0, 2);
                    });
                });
            });
        }
    }

    /// <summary>
    /// The Odin Inspector Button attribute adds an Inspector button for the method that follows.
    /// That method shows the Christmas popup in one of two modes, chosen by XmasEventManager's
    /// current offer kind. XmasBells sells three bell bundles through the three buy buttons; any
    /// other kind sells one aircraft, one wingman and one device. Both modes use the same pack and
    /// button objects and differ only in texts, icons, listeners and button visibility.
    /// </summary>
    [Button]
    public void ShowPopupOfferEventMerryChristmas()
    {
        ZUIManager.Instance.OpenPopup(popupOfferChristmas);

        // Child names searched with FindInChildren inside each pack or button; the same names
        // serve both modes.
        string txtPriceName = "txtPrice";
        string txtIconItemName = "IconItem";
        string txtAmountName = "txtAmount";
        Transform packBell1 = popupOfferChristmas.transform.FindInChildren("PackBell1");
        Transform packBell2 = popupOfferChristmas.transform.FindInChildren("PackBell2");
        Transform packBell3 = popupOfferChristmas.transform.FindInChildren("PackBell3");

        Button btnBuyPack1 = popupOfferChristmas.transform.FindInChildren("btnBuyBell1").GetComponent<Button>();
        Button btnBuyPack2 = popupOfferChristmas.transform.FindInChildren("btnBuyBell2").GetComponent<Button>();
        Button btnBuyPack3 = popupOfferChristmas.transform.FindInChildren("btnBuyBell3").GetComponent<Button>();


        // In bell mode all three buttons end up visible. In equipment mode each button is shown
        // only when the matching entry of GetStateOfOfferEquipment is true.
        if (Singleton<XmasEventManager>.Instance.GetOffer().kind == OfferKind.XmasBells)
        {
            // Bell counts come from XmasEventInfoWrapper for each bundle. TextMeshPro's SetText
            // format overload fills {0} with the number.
            packBell1.FindInChildren(txtAmountName).GetComponent<TextMeshProUGUI>().SetText("{0}",XmasEventInfoWrapper.GetNumberOfBellToBuy(XmasIAPKind.Bell_1));
            packBell2.FindInChildren(txtAmountName).GetComponent<TextMeshProUGUI>().SetText("{0}",XmasEventInfoWrapper.GetNumberOfBellToBuy(XmasIAPKind.Bell_2));
            packBell3.FindInChildren(txtAmountName).GetComponent<TextMeshProUGUI>().SetText("{0}",XmasEventInfoWrapper.GetNumberOfBellToBuy(XmasIAPKind.Bell_3));
            btnBuyPack1.transform.FindInChildren(txtPriceName).GetComponent<TextMeshProUGUI>().SetText(Singleton<IAPController>.Instance.GetLocalizePrice(XmasEventInfoWrapper.GetIAPProductID(XmasIAPKind.Bell_1)));
            btnBuyPack1.onClick.RemoveAllListeners();
            btnBuyPack1.onClick.AddListener(() =>
            {
                Singleton<ShopHandler>.Instance.BuyXmasEventOffer(XmasIAPKind.Bell_1, (x) =>
                {
                    // A bell purchase only plays the item-spawn animation at the clicked button.
                    // The popup stays open for further bundles, and the purchase-complete popup is
                    // not used.
                    Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemBell, btnBuyPack1.transform.position);
                });
            });

            btnBuyPack2.transform.FindInChildren(txtPriceName).GetComponent<TextMeshProUGUI>().SetText(Singleton<IAPController>.Instance.GetLocalizePrice(XmasEventInfoWrapper.GetIAPProductID(XmasIAPKind.Bell_2)));
            btnBuyPack2.onClick.RemoveAllListeners();
            btnBuyPack2.onClick.AddListener(() =>
            {
                Singleton<ShopHandler>.Instance.BuyXmasEventOffer(XmasIAPKind.Bell_2, (x) =>
                {
                    Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemBell, btnBuyPack2.transform.position);
                });
            });

            btnBuyPack3.transform.FindInChildren(txtPriceName).GetComponent<TextMeshProUGUI>().SetText(Singleton<IAPController>.Instance.GetLocalizePrice(XmasEventInfoWrapper.GetIAPProductID(XmasIAPKind.Bell_3)));
            btnBuyPack3.onClick.RemoveAllListeners();
            btnBuyPack3.onClick.AddListener(() =>
            {
                Singleton<ShopHandler>.Instance.BuyXmasEventOffer(XmasIAPKind.Bell_3, (x) =>
                {
                    Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemBell, btnBuyPack3.transform.position);
                });
            });

            btnBuyPack1.gameObject.SetActive(true);
            btnBuyPack2.gameObject.SetActive(true);
            btnBuyPack3.gameObject.SetActive(true);
        }
        else
        {
            // Each equipment pack holds one item, so the amount labels read "x1". The icons show
            // the aircraft, wingman and device the event manager sells, at twice native size.
            packBell1.FindInChildren(txtAmountName).GetComponent<TextMeshProUGUI>().SetText("x1");
            packBell2.FindInChildren(txtAmountName).GetComponent<TextMeshProUGUI>().SetText("x1");
            packBell3.FindInChildren(txtAmountName).GetComponent<TextMeshProUGUI>().SetText("x1");

            Image imgItemOfferPack1 = packBell1.FindInChildren(txtIconItemName).GetComponent<Image>();
            imgItemOfferPack1.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[(int)Singleton<XmasEventManager>.Instance.GetAircraftSellInOffer()];
            imgItemOfferPack1.SetNativeSize();
            imgItemOfferPack1.rectTransform.sizeDelta *= 2;
            
            Image imgItemOfferPack2 = packBell2.FindInChildren(txtIconItemName).GetComponent<Image>();
            imgItemOfferPack2.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[(int)Singleton<XmasEventManager>.Instance.GetWingmanSellInOffer()];
            imgItemOfferPack2.SetNativeSize();
            imgItemOfferPack2.rectTransform.sizeDelta *= 2;

            Image imgItemOfferPack3 = packBell3.FindInChildren(txtIconItemName).GetComponent<Image>();
            imgItemOfferPack3.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[(int)Singleton<XmasEventManager>.Instance.GetDeviceSellInOffer()];
            imgItemOfferPack3.SetNativeSize();
            imgItemOfferPack3.rectTransform.sizeDelta *= 2;

            // Buttons 1 to 3 carry the Aircraft, Wingman and Device prices in that order, matching
            // the icons set above.
            btnBuyPack1.transform.FindInChildren(txtPriceName).GetComponent<TextMeshProUGUI>().SetText(Singleton<IAPController>.Instance.GetLocalizePrice(XmasEventInfoWrapper.GetIAPProductID(XmasIAPKind.Aircraft)));
           
            btnBuyPack1.onClick.RemoveAllListeners();
            btnBuyPack1.onClick.AddListener(() =>
            {
                // An equipment purchase closes the event popup and shows the single bought item in
                // slot 0 of the purchase-complete popup. Its close listener only restores
                // EscIsBack and closes; no container follow-up is opened.
                Singleton<ShopHandler>.Instance.BuyXmasEventOffer(XmasIAPKind.Aircraft, (x) =>
                {
                    ClosePopup(popupOfferChristmas);
                    ZUIManager.Instance.EscIsBack = false;

                    OpenPopupPurchaseComplete();

                    boxItemPurchaseCompletes[0].imgIcon.transform.parent.gameObject.SetActive(true);
                    boxItemPurchaseCompletes[0].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[(int)Singleton<XmasEventManager>.Instance.GetAircraftSellInOffer()];
                    boxItemPurchaseCompletes[0].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[0].imgIcon.rectTransform.sizeDelta *= 2;
                    boxItemPurchaseCompletes[0].txtAmount.SetText("1");

                    btnClosePopupShowPurchaseComplete.onClick.RemoveAllListeners();
                    btnClosePopupShowPurchaseComplete.onClick.AddListener(() =>
                    {
                        ZUIManager.Instance.EscIsBack = true;
                        ClosePopup(popupShowPurchaseComplete);
                    });
                });
            });

            btnBuyPack2.transform.FindInChildren(txtPriceName).GetComponent<TextMeshProUGUI>().SetText(Singleton<IAPController>.Instance.GetLocalizePrice(XmasEventInfoWrapper.GetIAPProductID(XmasIAPKind.Wingman)));
            btnBuyPack2.onClick.RemoveAllListeners();
            btnBuyPack2.onClick.AddListener(() =>
            {
                Singleton<ShopHandler>.Instance.BuyXmasEventOffer(XmasIAPKind.Wingman, (x) =>
                {
                    ClosePopup(popupOfferChristmas);
                    ZUIManager.Instance.EscIsBack = false;

                    OpenPopupPurchaseComplete();

                    boxItemPurchaseCompletes[0].imgIcon.transform.parent.gameObject.SetActive(true);
                    boxItemPurchaseCompletes[0].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[(int)Singleton<XmasEventManager>.Instance.GetWingmanSellInOffer()];
                    boxItemPurchaseCompletes[0].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[0].imgIcon.rectTransform.sizeDelta *= 2;
                    boxItemPurchaseCompletes[0].txtAmount.SetText("1");

                    btnClosePopupShowPurchaseComplete.onClick.RemoveAllListeners();
                    btnClosePopupShowPurchaseComplete.onClick.AddListener(() =>
                    {
                        ZUIManager.Instance.EscIsBack = true;
                        ClosePopup(popupShowPurchaseComplete);
                    });
                });
            });

            btnBuyPack3.transform.FindInChildren(txtPriceName).GetComponent<TextMeshProUGUI>().SetText(Singleton<IAPController>.Instance.GetLocalizePrice(XmasEventInfoWrapper.GetIAPProductID(XmasIAPKind.Device)));
            btnBuyPack3.onClick.RemoveAllListeners();
            btnBuyPack3.onClick.AddListener(() =>
            {
                Singleton<ShopHandler>.Instance.BuyXmasEventOffer(XmasIAPKind.Device, (x) =>
                {
                    ClosePopup(popupOfferChristmas);
                    ZUIManager.Instance.EscIsBack = false;

                    OpenPopupPurchaseComplete();

                    boxItemPurchaseCompletes[0].imgIcon.transform.parent.gameObject.SetActive(true);
                    boxItemPurchaseCompletes[0].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[(int)Singleton<XmasEventManager>.Instance.GetDeviceSellInOffer()];
                    boxItemPurchaseCompletes[0].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[0].imgIcon.rectTransform.sizeDelta *= 2;
                    boxItemPurchaseCompletes[0].txtAmount.SetText("1");

                    btnClosePopupShowPurchaseComplete.onClick.RemoveAllListeners();
                    btnClosePopupShowPurchaseComplete.onClick.AddListener(() =>
                    {
                        ZUIManager.Instance.EscIsBack = true;
                        ClosePopup(popupShowPurchaseComplete);
                    });
                });
            });
            // GetStateOfOfferEquipment is read at indexes 0 to 2, one per button. A false entry
            // hides that button, so its item has no buy button in this popup.
            btnBuyPack1.gameObject.SetActive(Singleton<XmasEventManager>.Instance.GetStateOfOfferEquipment()[0]);
            btnBuyPack2.gameObject.SetActive(Singleton<XmasEventManager>.Instance.GetStateOfOfferEquipment()[1]);
            btnBuyPack3.gameObject.SetActive(Singleton<XmasEventManager>.Instance.GetStateOfOfferEquipment()[2]);
        }
    }

    /// <summary>
    /// Follows the starter pack's flow for the premium offer: when not sold, a click buys
    /// OfferKind.PremiumStatus. The callback closes the offer, calls the refresh action, plays a
    /// gem animation from the buy button, opens the notify-news premium panel and raises
    /// ShopHandler.OnBuyPremiumSubscription. No purchase-complete popup is shown, and EscIsBack is
    /// not changed.
    /// </summary>
    public void ShowPopupOfferPremium(string inputTextPriceOriginal, string inputTextPriceSale, bool isSelled, Action refeshStateUIStarterPack)
    {
        ZUIManager.Instance.OpenPopup(popupOfferPremium);
        popupOfferPremium.transform.FindInChildren("txtPriceOriginal").GetComponent<TextMeshProUGUI>().SetText(inputTextPriceOriginal);
        popupOfferPremium.transform.FindInChildren("txtPriceSale").GetComponent<TextMeshProUGUI>().SetText(inputTextPriceSale);

        var btnBuyOffer = popupOfferPremium.transform.FindInChildren("btnBuyOffer").GetComponent<Button>();
        btnBuyOffer.onClick.RemoveAllListeners();
        

        if (isSelled)
        {
            btnBuyOffer.interactable = false;
        }
        else
        {
            btnBuyOffer.interactable = true;
            btnBuyOffer.onClick.AddListener(() =>
            {
                Singleton<ShopHandler>.Instance.BuyOffer(OfferKind.PremiumStatus, (x) =>
                {
                    ClosePopup(popupOfferPremium);
                    refeshStateUIStarterPack();
                    Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGem, btnBuyOffer.transform.position);

                    // The notify-news component is fetched from UIMenuManager's uiNotifyNews
                    // object, and its premium panel is opened before ForceShowNotifyPremiumPack
                    // runs.
                    UINotifyNews uiNotifyNews = Singleton<UIMenuManager>.Instance.uiNotifyNews.GetComponent<UINotifyNews>();
                    ZUIManager.Instance.OpenPopup(uiNotifyNews.panelPremiumPack);
                    uiNotifyNews.ForceShowNotifyPremiumPack();
                    // The null-conditional Invoke skips the event when it has no subscribers.
                    Singleton<ShopHandler>.Instance.OnBuyPremiumSubscription?.Invoke();
                });
            });
        }
    }

    /// <summary>
    /// Shows the supply pack described by SupplyOfferMechanim.GetSupplyOffer: its chest kinds and
    /// counts, booster counts, gems and gold. The completion action is built before the buy button
    /// is bound. It plays the box animation, waits 1.7 seconds and lists gems, gold, chests and
    /// boosters in the purchase-complete popup; its close then opens the container popup with every
    /// chest kind.
    /// </summary>
    public void ShowPopupOfferSupplyPack(string inputTextPriceOriginal, string inputTextPriceSale, bool isSelled, Action refeshStateUIStarterPack)
    {
        ZUIManager.Instance.OpenPopup(popupOfferSupplyPack);
        popupOfferSupplyPack.transform.FindInChildren("txtPriceOriginal").GetComponent<TextMeshProUGUI>().SetText(inputTextPriceOriginal);
        popupOfferSupplyPack.transform.FindInChildren("txtPriceSale").GetComponent<TextMeshProUGUI>().SetText(inputTextPriceSale);
        Transform groupIconChest = popupOfferSupplyPack.transform.FindInChildren("GroupIconContainer");
        Transform groupIconAdTech = popupOfferSupplyPack.transform.FindInChildren("GroupIconAdTech");
        // The Spine box is the popup's child at index 3. The completion moves it to last, and the
        // close listener puts it back at index 3, so the prefab must keep it at that position.
        SkeletonGraphic boxSpine = popupOfferSupplyPack.transform.GetChild(3).GetComponent<SkeletonGraphic>();


        var supplyPackInfo = SupplyOfferMechanim.GetSupplyOffer();
        // The title is the translated supply title, a space, and the number of chest kinds; three
        // kinds give "<title> 3".
        popupOfferSupplyPack.transform.FindInChildren("txtTitlePack").GetComponent<TextMeshProUGUI>().SetText(LocalizationManager.GetTranslation("shop_container_supply_title")+" "+supplyPackInfo.listChest.Count);

        // Rich-text reward line: gems in a colored span followed by sprite 3, then a tab, then
        // gold followed by sprite 2. The sprite numbers are indexes into the TextMeshPro sprite
        // asset in use.
        string msgReward = string.Format("<color=#009CFF>+{0}</color> <sprite=3>\t  +{1} <sprite=2>", supplyPackInfo.gems, supplyPackInfo.gold);

        // Written to the popup's child at index 8, found by position rather than by name.
        popupOfferSupplyPack.transform.GetChild(8).GetComponent<TextMeshProUGUI>().SetText(msgReward);

        // Shows one chest slot per chest kind and hides the rest; with 4 slots and 2 kinds, slots
        // 0 and 1 show and 2 and 3 hide. The group needs at least as many children as there are
        // kinds, because the loop below calls GetChild once per kind.
        for (int i = 0; i < groupIconChest.childCount; i++)
        {
            if (i < supplyPackInfo.listChest.Count)
            {
                groupIconChest.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                groupIconChest.GetChild(i).gameObject.SetActive(false);
            }
        }


        // cacheCounter walks the slots in the collection's enumeration order.
        // cacheCountChestCanOpen stores each kind's count at that same index, for use when the
        // container popup opens.
        int cacheCounter = 0;
        int[] cacheCountChestCanOpen = new int[supplyPackInfo.listChest.Count];
        foreach (KeyValuePair<ChestKind, int> item in supplyPackInfo.listChest)
        {
            var boxChestIcon = groupIconChest.GetChild(cacheCounter);
            var icon = boxChestIcon.GetChild(0).GetComponent<Image>();
            icon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconContainer[(int)item.Key];
            icon.SetNativeSize();
            // Chest icons are scaled to four times native size. Child 0 of each slot is the icon
            // and child 1 the count label.
            icon.rectTransform.sizeDelta *= 4;
            boxChestIcon.GetChild(1).GetComponent<TextMeshProUGUI>().SetText("x{0}", item.Value);

            cacheCountChestCanOpen[cacheCounter] = item.Value;
            cacheCounter++;
        }

        // With more than two kinds, the group's current last child, shown or hidden, moves to
        // position 1 after the slots were filled. Example: slots A, B, C holding chests 0, 1, 2
        // become A, C, B, so they display chest 0, chest 2, chest 1.
        if (supplyPackInfo.listChest.Count > 2)
        {
            groupIconChest.GetChild(groupIconChest.childCount - 1).SetSiblingIndex(1);
        }

        // Booster counts go into the AdTech group's children in enumeration order. The icons there
        // are left unchanged, and the group needs one child per booster kind.
        int cacheCounter2 = 0;
        foreach (KeyValuePair<BoosterKind, int> item in supplyPackInfo.listAdvanceTech)
        {
            groupIconAdTech.GetChild(cacheCounter2).GetChild(1).GetComponent<TextMeshProUGUI>().SetText("x{0}", item.Value);
            cacheCounter2++;
        }

        // Runs only from BuyOffer's success callback. It calls the refresh action and records the
        // purchase with SupplyOfferMechanim.BoughtSupplyPack before any visuals start.
        System.Action actionPurchaseCompleteSupplyPack = ()=> { 
        refeshStateUIStarterPack();
        SupplyOfferMechanim.BoughtSupplyPack();

        // DOTween.Play with a string plays every tween registered under that ID, so the overlay
        // tween must carry exactly "BG-OverlaySupplyPack".
        DOTween.Play("BG-OverlaySupplyPack");
        // As the last sibling, the box draws above the popup's other children while it animates.
        boxSpine.transform.SetAsLastSibling();
        // Track 0 plays idle3 once; idle4 and then idle are queued after it on the same track,
        // both looping.
        boxSpine.AnimationState.SetAnimation(0, "animation idle3", false);
        boxSpine.AnimationState.AddAnimation(0, "animation idle4", true, 0);
        boxSpine.AnimationState.AddAnimation(0, "animation idle", true, 0);

        // Esc stays disabled from here until the purchase-complete close listener re-enables it,
        // which also covers the 1.7-second wait below.
        ZUIManager.Instance.EscIsBack = false;

        this.Delay(1.7f, () =>
        {
            OpenPopupPurchaseComplete();
            
            // Slots 0 and 1 hold gems and gold at three times native size, chests start at slot 2,
            // and boosters follow. With 3 chest kinds and 2 boosters, slots 0 to 6 are used, so
            // the slot array needs at least 7 entries.
            boxItemPurchaseCompletes[0].imgIcon.transform.parent.gameObject.SetActive(true);
            boxItemPurchaseCompletes[0].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewGem;
            boxItemPurchaseCompletes[0].imgIcon.SetNativeSize();
            boxItemPurchaseCompletes[0].imgIcon.rectTransform.sizeDelta *= 3;
            boxItemPurchaseCompletes[0].txtAmount.SetText("{0}", supplyPackInfo.gems);

            boxItemPurchaseCompletes[1].imgIcon.transform.parent.gameObject.SetActive(true);
            boxItemPurchaseCompletes[1].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewMoney;
            boxItemPurchaseCompletes[1].imgIcon.SetNativeSize();
            boxItemPurchaseCompletes[1].imgIcon.rectTransform.sizeDelta *= 3;
            boxItemPurchaseCompletes[1].txtAmount.SetText("{0}", supplyPackInfo.gold);

            int indexBox = 2;
            foreach (KeyValuePair<ChestKind, int> item in supplyPackInfo.listChest)
            {
                boxItemPurchaseCompletes[indexBox].imgIcon.transform.parent.gameObject.SetActive(true);
                boxItemPurchaseCompletes[indexBox].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconContainer[(int)item.Key];
                boxItemPurchaseCompletes[indexBox].imgIcon.SetNativeSize();
                boxItemPurchaseCompletes[indexBox].imgIcon.rectTransform.sizeDelta *= 4;
                boxItemPurchaseCompletes[indexBox].txtAmount.SetText("{0}", item.Value);
                indexBox++;
            }

            foreach (KeyValuePair<BoosterKind, int> item in supplyPackInfo.listAdvanceTech)
            {
                boxItemPurchaseCompletes[indexBox].imgIcon.transform.parent.gameObject.SetActive(true);
                // Booster icons keep their native size, unlike the scaled chest and currency
                // icons.
                boxItemPurchaseCompletes[indexBox].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconBoostKinds[(int)item.Key];
                boxItemPurchaseCompletes[indexBox].imgIcon.SetNativeSize();
                boxItemPurchaseCompletes[indexBox].txtAmount.SetText("{0}", item.Value);
                indexBox++;
            }

            btnClosePopupShowPurchaseComplete.onClick.RemoveAllListeners();
            btnClosePopupShowPurchaseComplete.onClick.AddListener(() =>
            {
                // The box goes back to child index 3 before both popups close. The counts handed
                // on below are those cached when this popup was shown.
                boxSpine.transform.SetSiblingIndex(3);
                ClosePopup(popupOfferSupplyPack);
                ZUIManager.Instance.EscIsBack = true;
                ClosePopup(popupShowPurchaseComplete);


                ZUIManager.Instance.OpenPopup("Popup_UIPanelOpenShopContainer");
                PopupReceiveRewardContainer inputPopupContainer = ZUIManager.Instance.CurActivePopup.GetComponent<PopupReceiveRewardContainer>();
                // The first chest kind opens through ForceOpenShop, and every further kind is
                // queued with its cached count.
                inputPopupContainer.ForceOpenShop((int)new List<ChestKind>(supplyPackInfo.listChest.Keys)[0], cacheCountChestCanOpen[0]);

                for (int i = 1; i < supplyPackInfo.listChest.Count; i++)
                {
                    // Key i pairs with cacheCountChestCanOpen[i] because both come from walking
                    // the same collection in its enumeration order.
                    inputPopupContainer.AddStoreNextIndexContainer((int)new List<ChestKind>(supplyPackInfo.listChest.Keys)[i], cacheCountChestCanOpen[i]);
                }
            });
        });
        };

        // Looked up and cleared after the completion action is built; only the not-sold branch
        // adds a listener.
        var btnBuyOffer = popupOfferSupplyPack.transform.FindInChildren("btnBuyOffer").GetComponent<Button>();
        btnBuyOffer.onClick.RemoveAllListeners();

        if (isSelled)
        {
            btnBuyOffer.interactable = false;
            // A sold pack disables the buy button and also hides the countdown background.
            popupOfferSupplyPack.transform.FindInChildren("bgCountDownPack").gameObject.SetActive(false);
        }
        else
        {
            btnBuyOffer.interactable = true;
            btnBuyOffer.onClick.AddListener(() =>
            {
                // The offer kind is the pack's currentIndexOfGem cast to OfferKind. The completion
                // action runs only inside BuyOffer's callback.
                Singleton<ShopHandler>.Instance.BuyOffer((OfferKind)supplyPackInfo.currentIndexOfGem, (x) =>
                { 
                    actionPurchaseCompleteSupplyPack();
                });
            });
        }
    }

    /// <summary>
    /// Mirrors the Christmas popup, using CombatEventManager and CombatEventWrapper. When the
    /// current offer kind is CombatEnergy, the three buttons sell energy bundles; otherwise they
    /// sell the event's aircraft, wingman and device. The pack and button child names are the same
    /// as in the Christmas popup.
    /// </summary>
    public void ShowPopupOfferEventHoliFestival()
    {
        ZUIManager.Instance.OpenPopup(popupHoliFestival);

        string txtPriceName = "txtPrice";
        string txtIconItemName = "IconItem";
        string txtAmountName = "txtAmount";
        Transform packBell1 = popupHoliFestival.transform.FindInChildren("PackBell1");
        Transform packBell2 = popupHoliFestival.transform.FindInChildren("PackBell2");
        Transform packBell3 = popupHoliFestival.transform.FindInChildren("PackBell3");

        Button btnBuyPack1 = popupHoliFestival.transform.FindInChildren("btnBuyBell1").GetComponent<Button>();
        Button btnBuyPack2 = popupHoliFestival.transform.FindInChildren("btnBuyBell2").GetComponent<Button>();
        Button btnBuyPack3 = popupHoliFestival.transform.FindInChildren("btnBuyBell3").GetComponent<Button>();


        // Energy mode keeps all three buttons visible; equipment mode sets each one from
        // GetStateOfOfferEquipment.
        if (Singleton<CombatEventManager>.Instance.GetOffer().kind == OfferKind.CombatEnergy)
        {

            packBell1.FindInChildren(txtAmountName).GetComponent<TextMeshProUGUI>().SetText("{0}", CombatEventWrapper.GetNumberOfBellToBuy(CombatEventIAPKind.Energy_1));
            packBell2.FindInChildren(txtAmountName).GetComponent<TextMeshProUGUI>().SetText("{0}", CombatEventWrapper.GetNumberOfBellToBuy(CombatEventIAPKind.Energy_2));
            packBell3.FindInChildren(txtAmountName).GetComponent<TextMeshProUGUI>().SetText("{0}", CombatEventWrapper.GetNumberOfBellToBuy(CombatEventIAPKind.Energy_3));
            btnBuyPack1.transform.FindInChildren(txtPriceName).GetComponent<TextMeshProUGUI>().SetText(Singleton<IAPController>.Instance.GetLocalizePrice(CombatEventWrapper.GetIAPProductID(CombatEventIAPKind.Energy_1)));
            btnBuyPack1.onClick.RemoveAllListeners();
            btnBuyPack1.onClick.AddListener(() =>
            {
                Singleton<ShopHandler>.Instance.BuyCombatEventOffer(CombatEventIAPKind.Energy_1, (x) =>
                {
                    // An energy purchase plays the energy item animation at the clicked button and
                    // leaves the popup open, with no purchase-complete popup.
                    Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemEnergy, btnBuyPack1.transform.position);
                });
            });

            btnBuyPack2.transform.FindInChildren(txtPriceName).GetComponent<TextMeshProUGUI>().SetText(Singleton<IAPController>.Instance.GetLocalizePrice(CombatEventWrapper.GetIAPProductID(CombatEventIAPKind.Energy_2)));
            btnBuyPack2.onClick.RemoveAllListeners();
            btnBuyPack2.onClick.AddListener(() =>
            {
                Singleton<ShopHandler>.Instance.BuyCombatEventOffer(CombatEventIAPKind.Energy_2, (x) =>
                {
                    Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemEnergy, btnBuyPack2.transform.position);
                });
            });

            btnBuyPack3.transform.FindInChildren(txtPriceName).GetComponent<TextMeshProUGUI>().SetText(Singleton<IAPController>.Instance.GetLocalizePrice(CombatEventWrapper.GetIAPProductID(CombatEventIAPKind.Energy_3)));
            btnBuyPack3.onClick.RemoveAllListeners();
            btnBuyPack3.onClick.AddListener(() =>
            {
                Singleton<ShopHandler>.Instance.BuyCombatEventOffer(CombatEventIAPKind.Energy_3, (x) =>
                {
                    Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemEnergy, btnBuyPack3.transform.position);
                });
            });

            btnBuyPack1.gameObject.SetActive(true);
            btnBuyPack2.gameObject.SetActive(true);
            btnBuyPack3.gameObject.SetActive(true);
        }
        else
        {
            // As in the Christmas equipment mode, each pack shows "x1" and the event's item icon
            // at twice native size.
            packBell1.FindInChildren(txtAmountName).GetComponent<TextMeshProUGUI>().SetText("x1");
            packBell2.FindInChildren(txtAmountName).GetComponent<TextMeshProUGUI>().SetText("x1");
            packBell3.FindInChildren(txtAmountName).GetComponent<TextMeshProUGUI>().SetText("x1");

            Image imgItemOfferPack1 = packBell1.FindInChildren(txtIconItemName).GetComponent<Image>();
            imgItemOfferPack1.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[(int)Singleton<CombatEventManager>.Instance.GetAircraftSellInOffer()];
            imgItemOfferPack1.SetNativeSize();
            imgItemOfferPack1.rectTransform.sizeDelta *= 2;

            Image imgItemOfferPack2 = packBell2.FindInChildren(txtIconItemName).GetComponent<Image>();
            imgItemOfferPack2.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[(int)Singleton<CombatEventManager>.Instance.GetWingmanSellInOffer()];
            imgItemOfferPack2.SetNativeSize();
            imgItemOfferPack2.rectTransform.sizeDelta *= 2;

            Image imgItemOfferPack3 = packBell3.FindInChildren(txtIconItemName).GetComponent<Image>();
            imgItemOfferPack3.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[(int)Singleton<CombatEventManager>.Instance.GetDeviceSellInOffer()];
            imgItemOfferPack3.SetNativeSize();
            imgItemOfferPack3.rectTransform.sizeDelta *= 2;

            btnBuyPack1.transform.FindInChildren(txtPriceName).GetComponent<TextMeshProUGUI>().SetText(Singleton<IAPController>.Instance.GetLocalizePrice(CombatEventWrapper.GetIAPProductID(CombatEventIAPKind.Aircraft)));

            btnBuyPack1.onClick.RemoveAllListeners();
            btnBuyPack1.onClick.AddListener(() =>
            {
                // Each equipment purchase closes this popup, sets EscIsBack to false and shows the
                // single item in slot 0. The close listener restores EscIsBack and closes, with no
                // container follow-up.
                Singleton<ShopHandler>.Instance.BuyCombatEventOffer(CombatEventIAPKind.Aircraft, (x) =>
                {
                    ClosePopup(popupHoliFestival);
                    ZUIManager.Instance.EscIsBack = false;

                    OpenPopupPurchaseComplete();

                    boxItemPurchaseCompletes[0].imgIcon.transform.parent.gameObject.SetActive(true);
                    boxItemPurchaseCompletes[0].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[(int)Singleton<CombatEventManager>.Instance.GetAircraftSellInOffer()];
                    boxItemPurchaseCompletes[0].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[0].imgIcon.rectTransform.sizeDelta *= 2;
                    boxItemPurchaseCompletes[0].txtAmount.SetText("1");

                    btnClosePopupShowPurchaseComplete.onClick.RemoveAllListeners();
                    btnClosePopupShowPurchaseComplete.onClick.AddListener(() =>
                    {
                        ZUIManager.Instance.EscIsBack = true;
                        ClosePopup(popupShowPurchaseComplete);
                    });
                });
            });

            btnBuyPack2.transform.FindInChildren(txtPriceName).GetComponent<TextMeshProUGUI>().SetText(Singleton<IAPController>.Instance.GetLocalizePrice(CombatEventWrapper.GetIAPProductID(CombatEventIAPKind.Wingman)));
            btnBuyPack2.onClick.RemoveAllListeners();
            btnBuyPack2.onClick.AddListener(() =>
            {
                Singleton<ShopHandler>.Instance.BuyCombatEventOffer(CombatEventIAPKind.Wingman, (x) =>
                {
                    ClosePopup(popupHoliFestival);
                    ZUIManager.Instance.EscIsBack = false;

                    OpenPopupPurchaseComplete();

                    boxItemPurchaseCompletes[0].imgIcon.transform.parent.gameObject.SetActive(true);
                    boxItemPurchaseCompletes[0].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[(int)Singleton<CombatEventManager>.Instance.GetWingmanSellInOffer()];
                    boxItemPurchaseCompletes[0].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[0].imgIcon.rectTransform.sizeDelta *= 2;
                    boxItemPurchaseCompletes[0].txtAmount.SetText("1");

                    btnClosePopupShowPurchaseComplete.onClick.RemoveAllListeners();
                    btnClosePopupShowPurchaseComplete.onClick.AddListener(() =>
                    {
                        ZUIManager.Instance.EscIsBack = true;
                        ClosePopup(popupShowPurchaseComplete);
                    });
                });
            });

            btnBuyPack3.transform.FindInChildren(txtPriceName).GetComponent<TextMeshProUGUI>().SetText(Singleton<IAPController>.Instance.GetLocalizePrice(CombatEventWrapper.GetIAPProductID(CombatEventIAPKind.Device)));
            btnBuyPack3.onClick.RemoveAllListeners();
            btnBuyPack3.onClick.AddListener(() =>
            {
                Singleton<ShopHandler>.Instance.BuyCombatEventOffer(CombatEventIAPKind.Device, (x) =>
                {
                    ClosePopup(popupHoliFestival);
                    ZUIManager.Instance.EscIsBack = false;

                    OpenPopupPurchaseComplete();

                    boxItemPurchaseCompletes[0].imgIcon.transform.parent.gameObject.SetActive(true);
                    boxItemPurchaseCompletes[0].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[(int)Singleton<CombatEventManager>.Instance.GetDeviceSellInOffer()];
                    boxItemPurchaseCompletes[0].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[0].imgIcon.rectTransform.sizeDelta *= 2;
                    boxItemPurchaseCompletes[0].txtAmount.SetText("1");

                    btnClosePopupShowPurchaseComplete.onClick.RemoveAllListeners();
                    btnClosePopupShowPurchaseComplete.onClick.AddListener(() =>
                    {
                        ZUIManager.Instance.EscIsBack = true;
                        ClosePopup(popupShowPurchaseComplete);
                    });
                });
            });


            // Each button's visibility comes from entries 0 to 2 of the combat event's equipment
            // state.
            btnBuyPack1.gameObject.SetActive(Singleton<CombatEventManager>.Instance.GetStateOfOfferEquipment()[0]);
            btnBuyPack2.gameObject.SetActive(Singleton<CombatEventManager>.Instance.GetStateOfOfferEquipment()[1]);
            btnBuyPack3.gameObject.SetActive(Singleton<CombatEventManager>.Instance.GetStateOfOfferEquipment()[2]);
        }
    }

    /// <summary>
    /// Shows the rank supply pack for ShopHandler's current rank. Chest kinds and counts come from
    /// UserRankOfferWrapper for that rank, and the price is paid in gems through
    /// GameUnitWrapper.MinusGem. The rank is copied into a local once and captured by every lambda
    /// below, so a later change to ShopRankOffer does not affect a popup that is already open.
    /// </summary>
    public void ShowPopupAirmanSupplyPack(string inputTextPriceOriginal, string inputTextPriceSale, bool isSelled, Action refeshStateUIStarterPack)
    {
        ZUIManager.Instance.OpenPopup(popupAirmanSupplyPack);
        int pilotDynamicRank = Singleton<ShopHandler>.Instance.ShopRankOffer.currentRankSellInShop;
        popupAirmanSupplyPack.transform.FindInChildren("txtPriceOriginal").GetComponent<TextMeshProUGUI>().SetText(inputTextPriceOriginal);
        popupAirmanSupplyPack.transform.FindInChildren("txtPriceSale").GetComponent<TextMeshProUGUI>().SetText(inputTextPriceSale);
        Transform groupIconChest = popupAirmanSupplyPack.transform.FindInChildren("GroupIconContainer");
        // As in the gem supply pack, child index 3 is the Spine box: it moves to last during the
        // animation and returns to index 3 on close.
        SkeletonGraphic boxSpine = popupAirmanSupplyPack.transform.GetChild(3).GetComponent<SkeletonGraphic>();

        // GetKindOfChest returns the chest kinds as an array. GetNumberOfChest for the same rank
        // gives the counts at matching indexes.
        var supplyPackInfo = UserRankOfferWrapper.GetKindOfChest(pilotDynamicRank);

        for (int i = 0; i < groupIconChest.childCount; i++)
        {
            if (i < supplyPackInfo.Length)
            {
                groupIconChest.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                groupIconChest.GetChild(i).gameObject.SetActive(false);
            }
        }

        // cacheCounter equals i throughout this loop, so slot i shows chest kind i and
        // cacheCountChestCanOpen[i] keeps its count for the close listener.
        int cacheCounter = 0;
        int[] cacheCountChestCanOpen = new int[supplyPackInfo.Length];
        for (int i = 0; i < supplyPackInfo.Length; i++)
        {
            var boxChestIcon = groupIconChest.GetChild(cacheCounter);
            var icon = boxChestIcon.GetChild(0).GetComponent<Image>();
            icon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconContainer[(int)supplyPackInfo[i]];
            icon.SetNativeSize();
            icon.rectTransform.sizeDelta *= 4;
            boxChestIcon.GetChild(1).GetComponent<TextMeshProUGUI>().SetText("x{0}", UserRankOfferWrapper.GetNumberOfChest(pilotDynamicRank)[i]);

            cacheCountChestCanOpen[cacheCounter] = UserRankOfferWrapper.GetNumberOfChest(pilotDynamicRank)[i];
            cacheCounter++;
        }

        // Same reorder as the gem supply pack: with more than two kinds, the group's last child
        // moves to position 1.
        if (supplyPackInfo.Length > 2)
        {
            groupIconChest.GetChild(groupIconChest.childCount - 1).SetSiblingIndex(1);
        }


        // The rank icon lives in child 12 and is taken from sprIconRankUnlockAircraft at the
        // rank's index, so the rank must be below that array's length.
        Image imgIconRank = popupAirmanSupplyPack.transform.GetChild(12).GetComponent<Image>();
        imgIconRank.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconRankUnlockAircraft[pilotDynamicRank];
        imgIconRank.SetNativeSize();
        imgIconRank.rectTransform.sizeDelta *= 2;

        // The rank icon is switched on 0.85 seconds after this call.
        this.Delay(0.85f, () =>
        {
        imgIconRank.gameObject.SetActive(true);
        });

        // Calls the refresh action and ShopHandler.BuyOffer with no arguments, then plays the
        // overlay tween and the box animation. After 1.7 seconds it lists one slot per chest kind
        // at four times native size, with no gem or gold slots.
        System.Action actionPurchaseCompleteSupplyPack = () =>
        {
            refeshStateUIStarterPack();
            Singleton<ShopHandler>.Instance.BuyOffer();
            DOTween.Play("BG-OverlayAirmanSupplyPack");
            boxSpine.transform.SetAsLastSibling();
            boxSpine.AnimationState.SetAnimation(0, "animation idle3", false);
            boxSpine.AnimationState.AddAnimation(0, "animation idle4", true, 0);
            boxSpine.AnimationState.AddAnimation(0, "animation idle", true, 0);

            ZUIManager.Instance.EscIsBack = false;

            this.Delay(1.7f, () =>
            {
                OpenPopupPurchaseComplete();

                for (int i = 0; i < supplyPackInfo.Length; i++)
                {
                    boxItemPurchaseCompletes[i].imgIcon.transform.parent.gameObject.SetActive(true);
                    boxItemPurchaseCompletes[i].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconContainer[(int)supplyPackInfo[i]];
                    boxItemPurchaseCompletes[i].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[i].imgIcon.rectTransform.sizeDelta *= 4;
                    boxItemPurchaseCompletes[i].txtAmount.SetText("{0}", UserRankOfferWrapper.GetNumberOfChest(pilotDynamicRank)[i]);
                }

                btnClosePopupShowPurchaseComplete.onClick.RemoveAllListeners();
                // Same close as the gem supply pack, but the chest kinds and counts come from the
                // rank arrays captured when the popup was shown.
                btnClosePopupShowPurchaseComplete.onClick.AddListener(() =>
                {
                    boxSpine.transform.SetSiblingIndex(3);
                    ClosePopup(popupAirmanSupplyPack);
                    ZUIManager.Instance.EscIsBack = true;
                    ClosePopup(popupShowPurchaseComplete);

                    ZUIManager.Instance.OpenPopup("Popup_UIPanelOpenShopContainer");
                    PopupReceiveRewardContainer inputPopupContainer = ZUIManager.Instance.CurActivePopup.GetComponent<PopupReceiveRewardContainer>();
                    // As in the gem supply pack, this passes the chest kind itself as the index,
                    // both for the first group and for each queued group.
                    inputPopupContainer.ForceOpenShop((int)supplyPackInfo[0], cacheCountChestCanOpen[0]);

                    for (int i = 1; i < supplyPackInfo.Length; i++)
                    {
                        inputPopupContainer.AddStoreNextIndexContainer((int)supplyPackInfo[i], cacheCountChestCanOpen[i]);
                    }
                });
            });
        };

        var btnBuyOffer = popupAirmanSupplyPack.transform.FindInChildren("btnBuyOffer").GetComponent<Button>();
        btnBuyOffer.onClick.RemoveAllListeners();
        if (isSelled)
        {
            btnBuyOffer.interactable = false;
            popupAirmanSupplyPack.transform.FindInChildren("bgCountDownPack").gameObject.SetActive(false);
        }
        else
        {
            btnBuyOffer.interactable = true;
            btnBuyOffer.onClick.AddListener(() =>
            {
                // MinusGem decides the outcome. When it returns true, the completion runs and a
                // spending line is appended to GameStatistic.logForServer before UpdateToServer.
                // When it returns false, nothing is bought and the shake tween restarts.
                if (Singleton<GameUnitWrapper>.Instance.MinusGem(UserRankOfferWrapper.GetGemSaleOff(pilotDynamicRank)))
                {
                    actionPurchaseCompleteSupplyPack();
                    // For a price of 500 gems, "Gem -500 buy rank offer" is appended directly
                    // after whatever logForServer already holds, with no separator.
                    PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem -" + UserRankOfferWrapper.GetGemSaleOff(pilotDynamicRank) + " buy rank offer";
                    PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
                }
                else
                {
                    // DOTween.Restart by ID replays every tween with that ID from its start, even
                    // one still running.
                    DOTween.Restart("ShakeBtnBuyOfferAirmanSupplyPack");
                }
            });
        }
    }

    /// <summary>
    /// Shows the five-star pack for ShopHandler.FiveStarOffer's kind, which is read once here and
    /// captured below. For FiveStarOffer_1 to _4, the popup shows the first of five variant
    /// children, and a purchase lists an aircraft, a wingman and a device. The close listener opens
    /// the container popup with the chests listed in ShopEquipmentOfferInitInfoSheet for that
    /// offer.
    /// </summary>
    public void ShowPopupFiveStarPack(string inputTextPriceOriginal, string inputTextPriceSale, bool isSelled, Action refeshStateUIFiveStarPack)
    {
        ZUIManager.Instance.OpenPopup(popupOfferFiveStarPack);
        popupOfferFiveStarPack.transform.FindInChildren("txtPriceOriginal").GetComponent<TextMeshProUGUI>().SetText(inputTextPriceOriginal);
        popupOfferFiveStarPack.transform.FindInChildren("txtPriceSale").GetComponent<TextMeshProUGUI>().SetText(inputTextPriceSale);
        OfferKind offerKind = Singleton<ShopHandler>.Instance.FiveStarOffer.kind;

        switch (offerKind)
        {
            case OfferKind.FiveStarOffer_1:
            case OfferKind.FiveStarOffer_2:
            case OfferKind.FiveStarOffer_3:
            case OfferKind.FiveStarOffer_4:
                // Children 2 to 6 are the variants. Only child 2 (i = 0) stays active for all four
                // kinds, and children 3 to 6 are hidden. Any other kind leaves the children as
                // they were.
                for (int i = 0; i < 5; i++)
                {
                    popupOfferFiveStarPack.transform.GetChild(i + 2).gameObject.SetActive(i == 0);
                }
                break;
            default:break;
        }
       


        var btnBuyOffer = popupOfferFiveStarPack.transform.FindInChildren("btnBuyOffer").GetComponent<Button>();
        btnBuyOffer.onClick.RemoveAllListeners();

        // Runs only from BuyOffer's callback. It calls ShopHandler.BoughtFiveStarOffer after the
        // refresh action and before the offer popup is closed.
        System.Action actionPurchaseCompleteSupplyPack = () =>
        {
            refeshStateUIFiveStarPack();
            Singleton<ShopHandler>.Instance.BoughtFiveStarOffer();
            
            ClosePopup(popupOfferFiveStarPack);
            ZUIManager.Instance.EscIsBack = false;

            OpenPopupPurchaseComplete();

            switch (offerKind)
            {
                case OfferKind.FiveStarOffer_1:
                case OfferKind.FiveStarOffer_2:
                case OfferKind.FiveStarOffer_3:
                case OfferKind.FiveStarOffer_4:
                    boxItemPurchaseCompletes[0].imgIcon.transform.parent.gameObject.SetActive(true);
                    // offerKind - OfferKind.FiveStarOffer_1 is the difference of the enum's
                    // underlying values, which is 0 for FiveStarOffer_1. It serves as the index
                    // into EquipmentOfferMechanim's lookups and into the sheet below.
                    boxItemPurchaseCompletes[0].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[(int)EquipmentOfferMechanim.GetAircraftKind(offerKind - OfferKind.FiveStarOffer_1)];
                    boxItemPurchaseCompletes[0].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[0].imgIcon.rectTransform.sizeDelta *= 2;
                    boxItemPurchaseCompletes[0].txtAmount.SetText("1");

                    boxItemPurchaseCompletes[1].imgIcon.transform.parent.gameObject.SetActive(true);
                    boxItemPurchaseCompletes[1].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[(int)EquipmentOfferMechanim.GetListWingmanKind(offerKind - OfferKind.FiveStarOffer_1)];
                    boxItemPurchaseCompletes[1].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[1].imgIcon.rectTransform.sizeDelta *= 2;
                    boxItemPurchaseCompletes[1].txtAmount.SetText("1");

                    boxItemPurchaseCompletes[2].imgIcon.transform.parent.gameObject.SetActive(true);
                    boxItemPurchaseCompletes[2].imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[(int)EquipmentOfferMechanim.GetListDeviceKind(offerKind - OfferKind.FiveStarOffer_1)];
                    boxItemPurchaseCompletes[2].imgIcon.SetNativeSize();
                    boxItemPurchaseCompletes[2].imgIcon.rectTransform.sizeDelta *= 2;
                    boxItemPurchaseCompletes[2].txtAmount.SetText("1");
                    break;

                default: break;
            }
           

            btnClosePopupShowPurchaseComplete.onClick.RemoveAllListeners();
            btnClosePopupShowPurchaseComplete.onClick.AddListener(() =>
            {
                ZUIManager.Instance.EscIsBack = true;
                ClosePopup(popupShowPurchaseComplete);

                // The pack's chests are opened here, as the supply pack's close does.
                ShopEquipmentOfferInitInfoSheet offer = ShopEquipmentOfferInitInfoSheet.Get(offerKind - OfferKind.FiveStarOffer_1);
                ZUIManager.Instance.OpenPopup("Popup_UIPanelOpenShopContainer");
                PopupReceiveRewardContainer inputPopupContainer = ZUIManager.Instance.CurActivePopup.GetComponent<PopupReceiveRewardContainer>();
                // The sheet stores chest kinds as names, and Enum.Parse throws for a name that is
                // not a ChestKind member. amountChest[i] pairs with chestKind[i], so both arrays
                // need matching lengths and at least one entry.
                inputPopupContainer.ForceOpenShop((int)Enum.Parse(typeof(ChestKind), offer.chestKind[0]), offer.amountChest[0]);
                for (int i = 1; i < offer.chestKind.Length; i++)
                {
                    inputPopupContainer.AddStoreNextIndexContainer((int)Enum.Parse(typeof(ChestKind), offer.chestKind[i]), offer.amountChest[i]);
                }
            });
        };

        if (isSelled)
        {
            // A sold pack gets a disabled button with no listener; unlike the supply packs, its
            // countdown background is left as it is.
            btnBuyOffer.interactable = false;
        }
        else
        {
            btnBuyOffer.interactable = true;
            btnBuyOffer.onClick.AddListener(() =>
            {
                // offerKind holds the value read when the popup opened, so the purchase targets
                // that offer even if ShopHandler's FiveStarOffer has changed since.
                Singleton<ShopHandler>.Instance.BuyOffer(offerKind, (x) =>
                {
                    actionPurchaseCompleteSupplyPack();
                });
            });
        }
    }
}

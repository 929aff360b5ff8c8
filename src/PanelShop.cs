/*
 * Fills and runs the four-tab shop: offers, ad and gem containers, gold-priced modules, and gem
 * and gold packs. ForceOpenTabShop is the entry point for showing a tab. It selects the nav tab,
 * clears that tab's red-dot flag and shows only that tab's object. It then restarts one tagged MEC
 * coroutine, which waits three frames, fills the tab and rebuilds the red-dot subscription.
 * Red-dot flags persist in PlayerPrefs, and UniRx watches their count to refresh the tab dots and
 * navigation dot 0; localization changes reopen the cached tab.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using MEC;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using Spine.Unity;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class PanelShop : MonoBehaviour
{
    /// <summary>
    /// The values double as tab indices, so ForceOpenTabShop can cast a tab index straight to its
    /// flag, and each value's name is its PlayerPrefs key.
    /// </summary>
    public enum RedDotNotifyTab
    {
        RedDotOffer = 0,
        RedDotContainer = 1,
        RedDotModule = 2,
        RedDotGemGold = 3
    }

    [Serializable]
    public class UIOffer
    {
        public string nameOffer;
        public Button btnPriceOffer;
        public Button btnOpenPopup;
        public TextMeshProUGUI txtPriceOriginal;
        public TextMeshProUGUI txtPriceSale;
    }

    [Header("Red Dot Notify")]
    public GameObject[] redDotNotifyTabShops;

    /// <summary>
    /// Holds one true entry per set flag; only its Count matters, because that is what the red-dot
    /// observer watches.
    /// </summary>
    private List<bool> conditionApplyRedDotNotify = new List<bool>();
    /// <summary>
    /// Owns the current red-dot subscription so it can be disposed before a new one is made.
    /// </summary>
    private CompositeDisposable IDisposableRedDot = new CompositeDisposable();

    /// <summary>
    /// Clears the flag of the tab being opened and drops one entry so the observer redraws. The
    /// container tab is skipped here; its flag is cleared only when the ads container completes in
    /// OnBuyComboCompleted.
    /// </summary>
    private void OnClickDeactiveTabRedDotNotify(RedDotNotifyTab tab)
    {
        switch (tab)
        {
            case RedDotNotifyTab.RedDotContainer: return;
            default:
                if (PlayerPrefs.GetInt(tab.ToString(), 0) == 1)
                {
                    PlayerPrefs.SetInt(tab.ToString(), 0);
                    if (conditionApplyRedDotNotify.Count > 0)
                    {
                        conditionApplyRedDotNotify.RemoveAt(0);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Only writes the flag; the dot appears the next time a tab is opened and GetRedDotNotify
    /// reads the flags again.
    /// </summary>
    public static void ActiveRedDotNotifyTabShop(RedDotNotifyTab tab)
    {
        PlayerPrefs.SetInt(tab.ToString(), 1);
    }

    [Header("UI Manager")]
    public Button btnClosePanelShop;
    public GroupNavTabSelect navTabSelect;
    public Button[] btnOpenTabShop;
    public GameObject[] shopTabs;

    [Header("Popup Not Enough")]
    public Popup popupNotEnough;
    public TextMeshProUGUI txtTitlePopupNotEnough;
    public TextMeshProUGUI txtDescriptionPopupNotEnough;
    public Button btnOpenShopNot;

    /// <summary>
    /// MEC tag that lets ForceOpenTabShop kill a pending fill before starting the next one.
    /// </summary>
    private const string Flag_Timing_GetInfoShop = "FlagTimingGetInfoShop";
    private const int maxTypeRedDotNotifyTab = 4;
    /// <summary>
    /// Starts at 0, so the first enable opens the offer tab.
    /// </summary>
    private int cacheIndexTabUIShop; // cache current tab open

    [Header("Offer")]
    public UIOffer[] uiOffers;
    /// <summary>
    /// One delegate per offer card, indexed like uiOffers; ForceTurnOffBuyOffer resets it to null,
    /// and it is rebuilt when the card is filled.
    /// </summary>
    public Action[] cacheFunctionShowPopupOffer;
    private const string emptyString = "";
    private const string soldString = "SOLD";

    [Header("Container - Supply - Ads")]
    public GameObject btnWatchClaimContainerInPopup;
    public Popup popupContainerAds;
    [SerializeField]
    public ContainerSupplyAds[] containerSupplyAds;

    [Header("Container - Supply")]
    public TextMeshProUGUI[] txtPriceContainerSupplys;
    public Button[] btnOpenPopupContainerSupplys;
    public TextMeshProUGUI[] txtPricePopupContainerSupplys;
    public Popup[] popupContainerSupplys;
    private const int maxContainerSupply = 3;

    [Header("Module")]
    public ClockCountToNextDay clockTimerModule;
    public ItemShopModule[] itemShopAircraftModules;
    public ItemShopModule[] itemShopWingmanModules;
    public ItemShopModule[] itemShopDeiviceModules;

    [Header("Money")]
    public ParticleBoxMoney[] boxShopGems;
    public ParticleBoxMoney[] boxShopGolds;
    public GameObject[] iconSaleGems;
    public TextMeshProUGUI[] txtValueShopGemNormals;
    public TextMeshProUGUI[] txtPriceShopGemNormals;
    public Button[] btnBuyGems;
    public TextMeshProUGUI[] txtValueShopGoldNormals;
    public TextMeshProUGUI[] txtPriceShopGoldNormals;
    public Button[] btnBuyGold;

    [Serializable]
    public class ContainerSupplyAds
    {
        public Button btnOpenContainerSupplyAds;
        public SkeletonGraphic iconContainer;
        public TextMeshProUGUI txtTimerContainerSupplyAds;
        public ClockCountToNextHours clockContainer;
    }

    [Serializable]
    public class ParticleBoxMoney
    {
        public RectTransform boxShop;
        public RectTransform particle;
    }

    private void Awake()
    {
        // Sized here so every offer index is valid before any fill method runs.
        cacheFunctionShowPopupOffer = new Action[uiOffers.Length];
        btnClosePanelShop.onClick.AddListener(() =>
        {
            Back();
        });

        for (int i = 0; i < btnOpenTabShop.Length; i++)
        {
            var id = i;
            btnOpenTabShop[i].onClick.RemoveAllListeners();
            btnOpenTabShop[i].onClick.AddListener(() =>
            {
                ForceOpenTabShop(id);
            });
        }

        var countBox = boxShopGems.Length;
        for (int i = 0; i < countBox; i++)
        {
            var item = boxShopGems[i];
            // Each box gets a copy of its particle template. SetParent keeps the world transform,
            // so the scale is reset to one and the template's anchored position is copied to place
            // the copy inside the box.
            var newObj = Instantiate(item.particle);
            newObj.SetParent(item.boxShop);
            newObj.localScale = Vector3.one;
            newObj.anchoredPosition3D = item.particle.anchoredPosition3D;
        }

        countBox = boxShopGolds.Length;
        for (int i = 0; i < countBox; i++)
        {
            var item = boxShopGolds[i];
            var newObj = Instantiate(item.particle);
            newObj.SetParent(item.boxShop);
            newObj.localScale = Vector3.one;
            newObj.anchoredPosition3D = item.particle.anchoredPosition3D;
        }
    }

    private void OnEnable()
    {
        // Handlers are added on enable and removed on disable, so a hidden panel does not react to
        // shop events.
        ShopHandler.Instance.OnBuyComboCompleted += OnBuyComboCompleted;
        ShopHandler.Instance.OnResetShopAds += OnResetShopAds;
        ShopHandler.Instance.OnResetShopModule += OnResetShopModule;
        ShopHandler.Instance.OnBuyShopGemSaleOff += OnBuyShopGemSaleOff;

        I2.Loc.LocalizationManager.OnLocalizeEvent += ListingLocalize;
        // Called at once, so enabling the panel reopens and fills the cached tab.
        ListingLocalize();
    }

    private void OnDisable()
    {
        ShopHandler.Instance.OnBuyComboCompleted -= OnBuyComboCompleted;
        ShopHandler.Instance.OnResetShopAds -= OnResetShopAds;
        ShopHandler.Instance.OnResetShopModule -= OnResetShopModule;
        ShopHandler.Instance.OnBuyShopGemSaleOff -= OnBuyShopGemSaleOff;

        I2.Loc.LocalizationManager.OnLocalizeEvent -= ListingLocalize;
    }

    /// <summary>
    /// A language change reopens the current tab, which runs its fill again and redraws every
    /// localized text.
    /// </summary>
    private void ListingLocalize()
    {
        ForceOpenTabShop(cacheIndexTabUIShop);
    }

    private void OnBuyShopGemSaleOff()
    {
        GetInfoShopMoney();
    }

    private void GetRedDotNotify()
    {
        // The list is rebuilt from PlayerPrefs with one entry per set flag; with the offer and
        // module flags set, Count becomes 2.
        conditionApplyRedDotNotify.Clear();
        // Disposing the previous observer first keeps a single subscription, however many times a
        // tab is opened.
        IDisposableRedDot.Clear();
        for (var i = 0; i < maxTypeRedDotNotifyTab; i++)
        {
            var id = i;
            if (PlayerPrefs.GetInt(((RedDotNotifyTab)id).ToString()) == 1)
            {
                conditionApplyRedDotNotify.Add(true);
            }
        }

        // ObserveEveryValueChanged checks the count every frame and emits the current value on
        // subscribe, so the dots are drawn at once and again after any change in count. Each tab
        // dot follows its own PlayerPrefs flag, while navigation dot 0 shows whenever the count is
        // above zero.
        this.ObserveEveryValueChanged(x => x.conditionApplyRedDotNotify.Count)
            .Subscribe(a =>
            {
                for (var i = 0; i < maxTypeRedDotNotifyTab; i++)
                {
                    var id = i;
                    if (PlayerPrefs.GetInt(((RedDotNotifyTab)id).ToString()) == 0)
                    {
                        redDotNotifyTabShops[id].SetActive(false);
                    }
                    else
                    {
                        redDotNotifyTabShops[id].SetActive(true);
                    }
                }

                if (a > 0)
                {
                    NavigationTabMenu.Instance.redDots[0].SetActive(true);
                }
                else
                {
                    NavigationTabMenu.Instance.redDots[0].SetActive(false);
                }
            }).AddTo(IDisposableRedDot);
    }
    
    private IEnumerator<float> _IEGetInfoShop(int indexTab)
    {
        // Cached before the wait, so a localization change during the wait still reopens this tab.
        cacheIndexTabUIShop = indexTab;
        // Filling happens three frames after the tab is shown; if ForceOpenTabShop runs again in
        // that time, this run is killed and only the latest tab is filled.
        yield return 0f;
        yield return 0f;
        yield return 0f;

        switch (cacheIndexTabUIShop)
        {
            case 0:
                GetInfoOffer();
                break;
            case 1:
                GetInfoContainerSupply();
                break;
            case 2:
                GetPriceModule();
                break;
            case 3:
                GetInfoShopMoney();
                break;
            default:
                break;
        }

        // Notify Red Dots
        GetRedDotNotify();
        Debug.Log("UI-Shop Tab: " + cacheIndexTabUIShop);
    }

    public void ForceOpenTabShop(int indexTab)
    {
        navTabSelect.OpenNavTab(indexTab);
        // Runs before the fill coroutine, so GetRedDotNotify later reads the flags with this tab's
        // flag already cleared.
        OnClickDeactiveTabRedDotNotify((RedDotNotifyTab) indexTab);

        int lenthShopTabs = shopTabs.Length;
        for (int i = 0; i < lenthShopTabs; i++)
        {
            // Exactly one tab object stays active; an index outside the array hides them all.
            shopTabs[i].SetActive(i == indexTab);
        }
        Timing.KillCoroutines(Flag_Timing_GetInfoShop);
        Timing.RunCoroutine(_IEGetInfoShop(indexTab), Flag_Timing_GetInfoShop);
    }

    /// <summary>
    /// Each offer is hidden first and shown again only if its own condition holds, so a card that
    /// no longer applies disappears on every refresh.
    /// </summary>
    private void GetInfoOffer()
    {
        GetInfoOfferStarterPack();
        GetInfoOfferChristmasEvent();
        GetInfoOfferPremiumPack();
        GetInfoOfferInfoSupplyPack();
        GetInfoOfferHoliFestivalEvent();
        GetInfoOfferAirmanSupplyPack();
        GetInfoOfferFiveStarPack();
    }

    public void GetInfoOfferStarterPack()
    {
        var indexOfferStarterPack = 0;
        // Hiding first also nulls the cached delegate, so the += below stores a single delegate
        // instead of adding to the one from the last refresh.
        ForceTurnOffBuyOffer(indexOfferStarterPack);
        var uiOffer = uiOffers[indexOfferStarterPack];
        var info = ShopHandler.Instance.GetOfferInfo(OfferKind.StarterPack);
        // The card stays hidden once the starter pack is bought.
        if (!info.state.Equals(OfferPackageState.Bought))
        {
            uiOffer.btnPriceOffer.transform.parent.gameObject.SetActive(true);
            uiOffer.btnPriceOffer.interactable = true;

            var txtOriginal = info.GetPrice();
            var txtSale = info.GetSalePrice();
            uiOffer.txtPriceOriginal.SetText(txtOriginal);
            uiOffer.txtPriceSale.SetText(txtSale);

            uiOffer.btnOpenPopup.onClick.RemoveAllListeners();
            // The callback handed to the popup hides this card and drops its delegate when the
            // popup invokes it.
            cacheFunctionShowPopupOffer[indexOfferStarterPack] += () =>
            {
                UIOfferManager.Instance.ShowPopupStarterPack(txtOriginal, txtSale, false, () =>
                {
                    ForceTurnOffBuyOffer(indexOfferStarterPack);
                });
            };

            uiOffer.btnOpenPopup.onClick.AddListener(() =>
            {
                cacheFunctionShowPopupOffer[indexOfferStarterPack]();
            });
        }
    }

    public void GetInfoOfferChristmasEvent()
    {
        var indexOfferChristmasEvent = 1;
        ForceTurnOffBuyOffer(indexOfferChristmasEvent);
        var uiOffer = uiOffers[indexOfferChristmasEvent];

        // Shown only while the event manager returns an offer; this card sets no prices.
        if (XmasEventManager.Instance.GetOffer() != null)
        {
            uiOffer.btnPriceOffer.transform.parent.gameObject.SetActive(true);

            uiOffer.btnOpenPopup.onClick.RemoveAllListeners();
            cacheFunctionShowPopupOffer[indexOfferChristmasEvent] += () =>
            {
                UIOfferManager.Instance.ShowPopupOfferEventMerryChristmas();
            };

            uiOffer.btnOpenPopup.onClick.AddListener(() =>
            {
                cacheFunctionShowPopupOffer[indexOfferChristmasEvent]();
            });
        }
    }

    public void GetInfoOfferPremiumPack()
    {
        var indexOfferPremiumPack = 2;
        ForceTurnOffBuyOffer(indexOfferPremiumPack);
        var uiOffer = uiOffers[indexOfferPremiumPack];
        // Hidden while the premium subscription is active; its prices come from the subscription
        // wrapper rather than from ShopHandler.
        if (!SubscriptionOfferWrapper.IsInSubscription("PremiumStatusSubscription"))
        {
            uiOffer.btnPriceOffer.transform.parent.gameObject.SetActive(true);
            uiOffer.btnPriceOffer.interactable = true;

            uiOffer.txtPriceOriginal.SetText(SubscriptionOfferWrapper.GetPrice(OfferKind.PremiumStatus));
            uiOffer.txtPriceSale.SetText(SubscriptionOfferWrapper.GetSalePrice(OfferKind.PremiumStatus));

            uiOffer.btnOpenPopup.onClick.RemoveAllListeners();
            cacheFunctionShowPopupOffer[indexOfferPremiumPack] += () =>
            {
                UIOfferManager.Instance.ShowPopupOfferPremium(SubscriptionOfferWrapper.GetPrice(OfferKind.PremiumStatus), SubscriptionOfferWrapper.GetSalePrice(OfferKind.PremiumStatus), false, () =>
                {
                    ForceTurnOffBuyOffer(indexOfferPremiumPack);
                });
            };

            uiOffer.btnOpenPopup.onClick.AddListener(() =>
            {
                cacheFunctionShowPopupOffer[indexOfferPremiumPack]();
            });
        }
    }

    public void GetInfoOfferInfoSupplyPack()
    {
        var indexOfferSupplyPack = 3;
        ForceTurnOffBuyOffer(indexOfferSupplyPack);
        var uiOffer = uiOffers[indexOfferSupplyPack];
        if (SupplyOfferMechanim.IsShowSupplyPack())
        {
            uiOffer.btnPriceOffer.transform.parent.gameObject.SetActive(true);

            // The current gem index is cast to an OfferKind whose name is the sheet key; that
            // sheet row supplies the store product IDs for the normal and sale prices.
            var init = ShopOfferInitInfoSheet.Get(((OfferKind)SupplyOfferMechanim.GetSupplyOffer().currentIndexOfGem).ToString());

            uiOffer.btnPriceOffer.interactable = true;

            var txtOriginal = IAPController.Instance.GetLocalizePrice(init.productID);
            var txtSale = IAPController.Instance.GetLocalizePrice(init.productIDSale);
            uiOffer.txtPriceOriginal.SetText(txtOriginal);
            uiOffer.txtPriceSale.SetText(txtSale);

            uiOffer.btnOpenPopup.onClick.RemoveAllListeners();
            cacheFunctionShowPopupOffer[indexOfferSupplyPack] += () =>
            {
                UIOfferManager.Instance.ShowPopupOfferSupplyPack(txtOriginal, txtSale, false, () =>
                {
                    ForceTurnOffBuyOffer(indexOfferSupplyPack);
                });
            };

            uiOffer.btnOpenPopup.onClick.AddListener(() =>
            {
                cacheFunctionShowPopupOffer[indexOfferSupplyPack]();
            });
        }
    }

    public void GetInfoOfferHoliFestivalEvent()
    {
        var indexOfferHoliFestivalPack = 4;
        ForceTurnOffBuyOffer(indexOfferHoliFestivalPack);
        var uiOffer = uiOffers[indexOfferHoliFestivalPack];
        if (CombatEventManager.Instance.GetOffer() != null)
        {
            uiOffer.btnPriceOffer.transform.parent.gameObject.SetActive(true);

            uiOffer.btnOpenPopup.onClick.RemoveAllListeners();
            cacheFunctionShowPopupOffer[indexOfferHoliFestivalPack] += () =>
            {
                UIOfferManager.Instance.ShowPopupOfferEventHoliFestival();
            };

            uiOffer.btnOpenPopup.onClick.AddListener(() =>
            {
                cacheFunctionShowPopupOffer[indexOfferHoliFestivalPack]();
            });
        }
    }

    public void GetInfoOfferAirmanSupplyPack()
    {
        var indexOfferAirmanSupplyPack = 5;
        ForceTurnOffBuyOffer(indexOfferAirmanSupplyPack);
        var uiOffer = uiOffers[indexOfferAirmanSupplyPack];
        if (ShopHandler.Instance.IsSellingRankOffer())
        {
            uiOffer.btnPriceOffer.transform.parent.gameObject.SetActive(true);

            uiOffer.btnPriceOffer.interactable = true;
            // Both prices are gem amounts for the rank currently on sale, shown with sprite 3, the
            // gem sprite used throughout this panel.
            var rankOffer = ShopHandler.Instance.ShopRankOffer.currentRankSellInShop;
            var txtOriginal = UserRankOfferWrapper.GetGemOriginal(rankOffer) + " <sprite=3>";
            var txtSale = UserRankOfferWrapper.GetGemSaleOff(rankOffer) + " <sprite=3>";
            uiOffer.txtPriceOriginal.SetText(txtOriginal);
            uiOffer.txtPriceSale.SetText(txtSale);

            uiOffer.btnOpenPopup.onClick.RemoveAllListeners();
            cacheFunctionShowPopupOffer[indexOfferAirmanSupplyPack] += () =>
            {
                UIOfferManager.Instance.ShowPopupAirmanSupplyPack(txtOriginal, txtSale, false, () =>
                {
                    ForceTurnOffBuyOffer(indexOfferAirmanSupplyPack);
                });
            };

            uiOffer.btnOpenPopup.onClick.AddListener(() =>
            {
                cacheFunctionShowPopupOffer[indexOfferAirmanSupplyPack]();
            });

            // The percentage shown is one minus sale over original, times 100; for example 300 sale gems
            // against 1000 original displays "-70%". Both gem getters are integers, so the float
            // cast stops the division truncating to 0.
            uiOffer.btnPriceOffer.transform.parent.Find("TextValueSale").GetComponent<TextMeshProUGUI>()
                .SetText("-{0}%", (1f - (float)UserRankOfferWrapper.GetGemSaleOff(rankOffer) / UserRankOfferWrapper.GetGemOriginal(rankOffer)) * 100);
        }
    }

    public void GetInfoOfferFiveStarPack()
    {
        var indexOfferFiveStarPack = 6;
        ForceTurnOffBuyOffer(indexOfferFiveStarPack);
        var uiOffer = uiOffers[indexOfferFiveStarPack];
        if (ShopHandler.Instance.IsShowFiveStarPack())
        {
            var fiveStarKind = ShopHandler.Instance.FiveStarOffer.kind;
            // For kinds 1 to 4, children 1 to 5 of the card are set so that only child 1 stays
            // active and children 2 to 5 are hidden. Any other kind leaves those children as they
            // are.
            switch (fiveStarKind)
            {
                case OfferKind.FiveStarOffer_1:
                case OfferKind.FiveStarOffer_2:
                case OfferKind.FiveStarOffer_3:
                case OfferKind.FiveStarOffer_4:
                    for (var i = 0; i < 5; i++)
                    {
                        uiOffer.btnPriceOffer.transform.parent.GetChild(i + 1).gameObject.SetActive(i == 0);
                    }
                    break;
                default:
                    break;
            }
            
            uiOffer.btnPriceOffer.transform.parent.gameObject.SetActive(true);

            uiOffer.btnPriceOffer.interactable = true;

            var txtOriginal = EquipmentOfferMechanim.GetPriceOriginal(fiveStarKind);
            var txtSale = EquipmentOfferMechanim.GetPriceSale(fiveStarKind);
            uiOffer.txtPriceOriginal.SetText(txtOriginal);
            uiOffer.txtPriceSale.SetText(txtSale);

            uiOffer.btnOpenPopup.onClick.RemoveAllListeners();
            cacheFunctionShowPopupOffer[indexOfferFiveStarPack] += () =>
            {
                UIOfferManager.Instance.ShowPopupFiveStarPack(txtOriginal, txtSale, false, () =>
                {
                    ForceTurnOffBuyOffer(indexOfferFiveStarPack);
                });
            };

            uiOffer.btnOpenPopup.onClick.AddListener(() =>
            {
                cacheFunctionShowPopupOffer[indexOfferFiveStarPack]();
            });
        }
    }

    /// <summary>
    /// Nulls the cached delegate and hides the card; this is also the action the offer popups
    /// receive as their callback.
    /// </summary>
    public void ForceTurnOffBuyOffer(int indexUIOffer)
    {
        var uiOffer = uiOffers[indexUIOffer];
        cacheFunctionShowPopupOffer[indexUIOffer] = null;
        uiOffer.btnPriceOffer.transform.parent.gameObject.SetActive(false);
    }

    private void GetInfoContainerSupply()
    {
        // The tutorial key moves from 1 to 2, so the tutorial target is switched to the first
        // container button only once.
        if (PlayerPrefs.GetInt("1945_TUTORIAL_4", 0) == 1)
        {
            PlayerPrefs.SetInt("1945_TUTORIAL_4", 2);
            TutorialSystem.Instance.ForceChangeTargetDynamic(btnOpenPopupContainerSupplys[0]);
        }

        var length = containerSupplyAds.Length;
        for (int i = 0; i < length; i++)
        {
            var id = i;
            // Assigned with =, so refilling the tab replaces the callback instead of stacking it.
            containerSupplyAds[id].clockContainer.OnCompleteCountDownTime = () =>
            {
                OnCompleteCountDownTime();
            };

            containerSupplyAds[id].btnOpenContainerSupplyAds.onClick.RemoveAllListeners();
            containerSupplyAds[id].btnOpenContainerSupplyAds.onClick.AddListener(() =>
            {
                ZUIManager.Instance.OpenPopup(popupContainerAds);

                // The popup's claim button appears only for the container at the current ads index
                // whose countdown has finished; every other container opens the popup without it.
                if (id == ShopHandler.Instance.GetCurrentShopAdsIndex())
                {
                    if (containerSupplyAds[id].clockContainer.IsCompleteCountDownTime())
                    {
                        btnWatchClaimContainerInPopup.SetActive(true);
                    }
                    else
                    {
                        btnWatchClaimContainerInPopup.SetActive(false);
                    }
                }
                else
                {
                    btnWatchClaimContainerInPopup.SetActive(false);
                }
            });
        }

        // Runs after the clocks and buttons are wired, so the current container's clock is enabled
        // with its callback already in place.
        CheckAdsContainersState();

        for (int i = 0; i < maxContainerSupply; i++)
        {
            var id = i;
            // The first three combos from ShopHandler fill the gem-priced containers, so that list
            // and the three UI arrays need at least three entries.
            var itemInShopCombo = ShopHandler.Instance.GetListComboInShop()[id];
            btnOpenPopupContainerSupplys[id].onClick.RemoveAllListeners();
            btnOpenPopupContainerSupplys[id].onClick.AddListener(() =>
            {
                ZUIManager.Instance.OpenPopup(popupContainerSupplys[id]);
            });

            txtPriceContainerSupplys[id].SetText("{0} <sprite=3>", itemInShopCombo.GemToBuy);
            txtPricePopupContainerSupplys[id].SetText("{0} <sprite=3>", itemInShopCombo.GemToBuy);
        }
    }

    private void OnResetShopAds()
    {
        CheckAdsContainersState();
    }

    private void CheckAdsContainersState()
    {
        // Returns early when the container tab is not showing; GetInfoContainerSupply calls this
        // again when the tab is next filled.
        if (!shopTabs[1].activeInHierarchy)
        {
            return;
        }

        var indexBought = ShopHandler.Instance.GetCurrentShopAdsIndex();
        var length = containerSupplyAds.Length;
        for (int i = 0; i < length; i++)
        {
            var id = i;
            // All clocks are stopped first so only the current container ticks. With indexBought
            // 1, container 0 shows done and open, container 1 is closed with its clock running,
            // and container 2 shows waiting and closed.
            containerSupplyAds[id].clockContainer.enabled = false;
            if (id < indexBought)
            {
                containerSupplyAds[id].txtTimerContainerSupplyAds.SetText(ScriptLocalization.key_done);

                containerSupplyAds[id].iconContainer.AnimationState.SetAnimation(0, "open_idle", false);
            }
            else if (id == indexBought)
            {
                containerSupplyAds[id].iconContainer.AnimationState.SetAnimation(0, "close_idle", false);
                containerSupplyAds[id].clockContainer.enabled = true;
            }
            else
            {
                containerSupplyAds[id].txtTimerContainerSupplyAds.SetText(ScriptLocalization.key_waiting);

                containerSupplyAds[id].iconContainer.AnimationState.SetAnimation(0, "close_idle", false);
            }
        }
    }

    private void OnBuyComboCompleted(int obj)
    {
        // Only combo 3 is the ads container; other values are ignored here.
        if (obj == 3)
        {
            // complete ads container
            Debug.Log("Open Complete Ads Container");

            var indexBought = ShopHandler.Instance.GetCurrentShopAdsIndex();
            // An index of 3 or more has no container clock to reset, and CheckAdsContainersState
            // then shows every container as done.
            if (indexBought < 3)
            {
                containerSupplyAds[indexBought].clockContainer.ResetTime();
            }

            CheckAdsContainersState();

            // Clears the container flag, which OnClickDeactiveTabRedDotNotify never clears, and
            // drops one counted entry so the observer redraws.
            PlayerPrefs.SetInt(RedDotNotifyTab.RedDotContainer.ToString(), 0);
            if (conditionApplyRedDotNotify.Count > 0)
            {
                conditionApplyRedDotNotify.RemoveAt(0);
            }
        }
    }

    private void OnCompleteCountDownTime()
    {
        // Uses the current ads index, since only that container's clock is enabled; its icon loops
        // the shake animation until the state is redrawn.
        var indexBought = ShopHandler.Instance.GetCurrentShopAdsIndex();
        containerSupplyAds[indexBought].txtTimerContainerSupplyAds.SetText(ScriptLocalization.key_ready);
        containerSupplyAds[indexBought].iconContainer.AnimationState.SetAnimation(0, "shake_idle1", true);
    }

    private void OnResetShopModule()
    {
        GetPriceModule();
        clockTimerModule.ResetTime();
    }

    private void GetPriceModule()
    {
        // Replaces the %{time} placeholder with a two-digit hours:minutes:seconds format, such as
        // 05:07:09.
        clockTimerModule.textTimeFormat = ScriptLocalization.key_reset_time.Replace("%{time}", "{0:00}:{1:00}:{2:00}");

        // Aircraft
        var i = 0;
        // Items are paired with UI entries by position through i, so ShopHandler's list must not
        // hold more items than itemShopAircraftModules. The wingman and device loops below follow
        // the same steps.
        foreach (var item in ShopHandler.Instance.listItemModuleAircraftInShop)
        {
            var ui = itemShopAircraftModules[i];
            ui.imgIconItem.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[(int)item.Key];
            ui.imgIconItem.SetNativeSize();
            // The icon takes its sprite's native size and is then doubled, so a 64x64 sprite is
            // shown at 128x128.
            ui.imgIconItem.rectTransform.sizeDelta *= 2f;
            var btnOpenInfoItemMini = ui.imgIconItem.GetComponent<Button>();
            // Listeners are removed before new ones are added, so repeated refreshes never stack
            // handlers.
            btnOpenInfoItemMini.onClick.RemoveAllListeners();
            btnOpenInfoItemMini.onClick.AddListener(() =>
            {
                UIPopupInfoMini.ForceOpen();
                UIPopupInfoMini.Instance.aircraftKind = item.Key;
                UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.XAircraftModule);
            });

            ui.txtAmount.SetText("{0}", item.Value.NumberOfModule);
            ui.btnBuyItem.onClick.RemoveAllListeners();
            if (item.Value.IsBought)
            {
                ui.txtPrice.SetText(ScriptLocalization.key_sold);
                ui.btnBuyItem.interactable = false;
            }
            else
            {
                ui.txtPrice.SetText("{0} <sprite=2>", item.Value.GoldToBuy);
                ui.btnBuyItem.interactable = true;
                // A failed purchase opens the not-enough-gold popup with numberBack 1, whose shop
                // button closes one level and opens the gem tab.
                ui.btnBuyItem.onClick.AddListener(() =>
                {
                    if (ShopHandler.Instance.BuyModuleAircraft(item.Key))
                    {
                        // On success only this entry is marked sold; the rest of the tab is not
                        // redrawn.
                        ui.txtPrice.SetText(ScriptLocalization.key_sold);
                        ui.btnBuyItem.interactable = false;
                    }
                    else
                    {
                        OpenPopupNotEnough(GameUnit.Money, 1);
                    }
                });
            }

            i++;
        }

        // Wingman
        i = 0;
        foreach (var item in ShopHandler.Instance.listItemModuleWingmanInShop)
        {
            var ui = itemShopWingmanModules[i];
            ui.imgIconItem.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[(int)item.Key];
            ui.imgIconItem.SetNativeSize();
            ui.imgIconItem.rectTransform.sizeDelta *= 2f;
            var btnOpenInfoItemMini = ui.imgIconItem.GetComponent<Button>();
            btnOpenInfoItemMini.onClick.RemoveAllListeners();
            btnOpenInfoItemMini.onClick.AddListener(() =>
            {
                UIPopupInfoMini.ForceOpen();
                UIPopupInfoMini.Instance.wingmanKind = item.Key;
                UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.XWingmanModule);
            });

            ui.txtAmount.SetText("{0}", item.Value.NumberOfModule);
            ui.btnBuyItem.onClick.RemoveAllListeners();
            if (item.Value.IsBought)
            {
                ui.txtPrice.SetText(ScriptLocalization.key_sold);
                ui.btnBuyItem.interactable = false;
            }
            else
            {
                ui.txtPrice.SetText("{0} <sprite=2>", item.Value.GoldToBuy);
                ui.btnBuyItem.interactable = true;
                ui.btnBuyItem.onClick.AddListener(() =>
                {
                    if (ShopHandler.Instance.BuyModuleWingman(item.Key))
                    {
                        ui.txtPrice.SetText(ScriptLocalization.key_sold);
                        ui.btnBuyItem.interactable = false;
                    }
                    else
                    {
                        OpenPopupNotEnough(GameUnit.Money, 1);
                    }
                });
            }

            i++;
        }

        // Device
        i = 0;
        foreach (var item in ShopHandler.Instance.listItemModuleDeviceInShop)
        {
            var ui = itemShopDeiviceModules[i];
            ui.imgIconItem.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[(int)item.Key];
            ui.imgIconItem.SetNativeSize();
            ui.imgIconItem.rectTransform.sizeDelta *= 2f;
            var btnOpenInfoItemMini = ui.imgIconItem.GetComponent<Button>();
            btnOpenInfoItemMini.onClick.RemoveAllListeners();
            btnOpenInfoItemMini.onClick.AddListener(() =>
            {
                UIPopupInfoMini.ForceOpen();
                UIPopupInfoMini.Instance.deviceKind = item.Key;
                UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.XDeviceModule);
            });

            ui.txtAmount.SetText("{0}", item.Value.NumberOfModule);
            ui.btnBuyItem.onClick.RemoveAllListeners();
            if (item.Value.IsBought)
            {
                ui.txtPrice.SetText(ScriptLocalization.key_sold);
                ui.btnBuyItem.interactable = false;
            }
            else
            {
                ui.txtPrice.SetText("{0} <sprite=2>", item.Value.GoldToBuy);
                ui.btnBuyItem.interactable = true;
                ui.btnBuyItem.onClick.AddListener(() =>
                {
                    if (ShopHandler.Instance.BuyModuleDevice(item.Key))
                    {
                        ui.txtPrice.SetText(ScriptLocalization.key_sold);
                        ui.btnBuyItem.interactable = false;
                    }
                    else
                    {
                        OpenPopupNotEnough(GameUnit.Money, 1);
                    }
                });
            }

            i++;
        }
    }

    private void GetInfoShopMoney()
    {
        var lengthGem = txtPriceShopGemNormals.Length;
        var infoGemSaleOff = ShopGemSaleOffMechanim.GetCurrentGemSaleOff();
        var currentIndexOfGemSaleOff = infoGemSaleOff.currentIndexOfGem;
        for (var i = 0; i < lengthGem; i++)
        {
            var id = i;
            // Gem packs are paired with UI entries by index, so the shop list must hold at least
            // as many items as txtPriceShopGemNormals.
            var item = ShopWrapper.GetListItemGemInShop()[id];
            txtValueShopGemNormals[id].SetText("{0}", item.Gem);

            // check Current Gem Sale Off
            if (!infoGemSaleOff.boughtOnCurrentDate && currentIndexOfGemSaleOff == id)
            {
                // Only the pack at currentIndexOfGem gets the sale price and the sale icon, and
                // only while the sale is not marked bought for the current date. With index 2
                // unbought, pack 2 is on sale and packs 0, 1 and 3 keep their normal prices.
                txtPriceShopGemNormals[id].SetText(IAPController.Instance.GetLocalizePrice(ShopGemSheet.Get(id).packageNameSaleOff));

                btnBuyGems[id].onClick.RemoveAllListeners();
                btnBuyGems[id].onClick.AddListener(() =>
                {
                    ShopHandler.Instance.BuyGemSale(id, btnBuyGems[id].transform.position, (vector3) =>
                    {
                        AnimationSpawnItemUI.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGem, vector3);
                    });
                });

                iconSaleGems[id].SetActive(true);
                // Skips the normal setup, which would overwrite the sale price, listener and icon.
                continue;
            }

            txtPriceShopGemNormals[id].SetText(IAPController.Instance.GetLocalizePrice(ShopGemSheet.Get(id).packageName));

            btnBuyGems[id].onClick.RemoveAllListeners();
            btnBuyGems[id].onClick.AddListener(() => { ShopHandler.Instance.BuyGem(id, btnBuyGems[id].transform.position, (vector3) => { 
                AnimationSpawnItemUI.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGem, vector3);
                }); });

            iconSaleGems[id].SetActive(false);
        }

        var lengthGold = txtPriceShopGoldNormals.Length;
        for (var i = 0; i < lengthGold; i++)
        {
            var id = i;
            // Gold packs are bought with gems (sprite 3) and credit gold.
            var item = ShopWrapper.GetListItemExchangeGemToGold()[id];
            txtValueShopGoldNormals[id].SetText("{0}", item.Gold);
            txtPriceShopGoldNormals[id].SetText("{0} <sprite=3>", item.Gem);

            btnBuyGold[id].onClick.RemoveAllListeners();
            btnBuyGold[id].onClick.AddListener(() =>
            {
                if (ShopHandler.Instance.BuyGold(id))
                {
                    AnimationSpawnItemUI.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold, btnBuyGold[id].transform.position);
                }
                else
                {
                    // A failed exchange passes numberBack -1, so the popup's button only closes
                    // the popup instead of jumping to the gem tab.
                    OpenPopupNotEnough(GameUnit.Gem, -1);
                }
            });
        }
    }
    
    public void Back()
    {
        ZUIManager.Instance.Back();
    }

    public void BlockUIMenuManager(bool isActive)
    {
        UIMenuManager.Instance.BlockScrollMenu(isActive);
    }

    /// <summary>
    /// numberBack counts the UI levels to close before the gem tab is opened; zero or less just
    /// closes the popup. Units other than Money and Gem leave the previous texts in place.
    /// </summary>
    public void OpenPopupNotEnough(GameUnit gameUnit, int numberBack)
    {
        ZUIManager.Instance.OpenPopup(popupNotEnough);
        if (gameUnit == GameUnit.Money)
        {
            txtTitlePopupNotEnough.SetText(ScriptLocalization.key_not_enough_gold);
            txtDescriptionPopupNotEnough.SetText(ScriptLocalization.key_not_enough_gold + " <sprite=2>");
        }
        else if (gameUnit == GameUnit.Gem)
        {
            txtTitlePopupNotEnough.SetText(ScriptLocalization.key_not_enough_gem);
            txtDescriptionPopupNotEnough.SetText(ScriptLocalization.key_not_enough_gem + " <sprite=3>");
        }

        btnOpenShopNot.onClick.RemoveAllListeners();
        btnOpenShopNot.onClick.AddListener(() =>
        {
            if (numberBack > 0)
            {
                for (var i = 0; i < numberBack; i++)
                {
                    ZUIManager.Instance.Back();
                }
                // Invoking tab button 3 runs the same ForceOpenTabShop(3) listener that a tap
                // would.
                btnOpenTabShop[3].onClick.Invoke();
            }
            else
            {
                ZUIManager.Instance.Back();
            }
        });
    }

    /// <summary>
    /// Ctrl cập nhật thông tin slot nâng cấp.
    /// </summary>
    public void UpdateInfoUpgrade()
    {
        if (UIMenuManager.Instance.uiUpgrade.gameObject.activeInHierarchy)
        {
            var uiUpgrade = UIMenuManager.Instance.uiUpgrade.GetComponent<UISlotUpgrade>();
            if (uiUpgrade != null)
            {
                // Each first list view is refreshed only when its array holds more than one entry.
                if (uiUpgrade.uiSelectAircraftManager.uiListViewDetailAircrafts.Length > 1)
                {
                    uiUpgrade.uiSelectAircraftManager.uiListViewDetailAircrafts[0].SetupUIGlobal();
                }
                if (uiUpgrade.uiSelectWingmanManager.uiListViewDetailWingmans.Length > 1)
                {
                    uiUpgrade.uiSelectWingmanManager.uiListViewDetailWingmans[0].SetupUIGlobal();
                }
                if (uiUpgrade.uiSelectDeviceManager.uiListViewDetailDevices.Length > 1)
                {
                    uiUpgrade.uiSelectDeviceManager.uiListViewDetailDevices[0].SetupUIGlobal();
                }
            }

            // Static refresh hook, called only when something has set it.
            if (UIPromote.cacheRefreshSliderModule != null)
            {
                UIPromote.cacheRefreshSliderModule();
            }
        }
    }
}

/*
 * Drives the wingman selection screen: a looping scroll list of wingman slots beside three detail
 * panels paged by a snap scroll. Awake clones the detail template into three panels, clears the
 * caches and subscribes to module-count changes. The first Open builds the list from
 * WingmanHandler's sorted order and sets up the snap; later Opens re-read that list and refresh
 * the panels. The selected index comes from the current slot's wingman, or from the try-out kind
 * when in try mode. Clicks update the current panel and move the cursor highlight among the slots.
 */
using System.Collections.Generic;
using MoreMountains.Tools;
using ScrollSnapExtension;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISelectWingmanManager : ScrollLoopManager
{
    [HeaderAttribute("Upgrade Wingman Manager")]
    public int indexSelectWingman;
    [HideInInspector]
    public ItemWingmanWrap[] itemCraftWrap;
    [HideInInspector]
    public ItemSlotWingman itemSelected;
    [HideInInspector]
    public List<ItemSlotWingman> lstItemSlotWingman;
    [HideInInspector]
    public List<WingmanInfo> listWingmanInfoCache;
    public UISlotUpgrade uiSlotUpgrade;
    public ScrollSnapWrap scrollSnap;
    public ScrollRect scrollRectListViewWingman;
    public Animator animatiorGlith;

    [HeaderAttribute("UI Scroll")]
    public RectTransform rootItemWrapTransform;
    public ItemWingmanWrap[] uiListViewDetailWingmans;
    
    [HeaderAttribute("UI Info Global")]
    public TextMeshProUGUI txtNameWingman;
    public TextMeshProUGUI txtValueInfo1, txtValueInfo2, txtValueInfo3;
    public Button btnHelpInfo;
    public TextMeshProUGUI txtPreviewAttack;
    public Button btnPreviewAttack;
    
    [HeaderAttribute("Bar Ranking")]
    public Slider sliderBarStar;
    public Slider sliderBarLevel;
    [HeaderAttribute("UI Button Upgrade")]
    public TextMeshProUGUI txtValueUpgrade;
    public Button btnUpgrade;
    public Button btnTryItNow;
    [HeaderAttribute("UI New Upgrade Skill")]
    public Button[] imgNewUpgradeSkills;
    public RectTransform[] iconLockSkills;
    [HeaderAttribute("UI Button Ready Use Wingman")]
    public Button btnUseWingman;
    [HeaderAttribute("UI Lock Upgrade")]
    public Button btnRankUnlockWingman;
    public Image imgRankUnlockWingman;
    [HeaderAttribute("UI Lock Event")]
    public Button btnOpenLockEvent;
    [HeaderAttribute("Buy Wingman")]
    public RectTransform groupBuyWingman;
    public TextMeshProUGUI txtValueBuyGem, txtValueBuyGold;
    public Button btnBuyPlaneByGem, btnBuyPlaneByGold;

    [HeaderAttribute("Craft")]
    public RectTransform groupCraftWingman;
    public TextMeshProUGUI txtValueModuleCraft;
    public Button btnCraftPlane;
    [HeaderAttribute("UI Button Module")]
    public TextMeshProUGUI txtCountModule;
    public TextMeshProUGUI txtCountGoldenModule;
    
    [HideInInspector]
    public SlotInfo slotInfo;

    /// <summary>
    /// Set only by ResetDetailWingman; until it has run once, Open skips its refresh block and no
    /// cursor is re-applied.
    /// </summary>
    private bool isSetupSnapDone;
    /// <summary>
    /// True only while OnClickSelectWingman is running its update, so the ResetDetailWingman call
    /// inside it does not apply the cursor a second time.
    /// </summary>
    private bool clickItem;
    private bool isInitUIWingmanUpgrade;
    /// <summary>
    /// Index of the last clicked slot; -1 means none, so the next click on any index is accepted.
    /// </summary>
    private int tempIndexDefaultUIListView = -1;
    private void Awake()
    {
        // Allocated here as three empty slots.
        itemCraftWrap = new ItemWingmanWrap[3];
        RemoveCacheItemSlotSuperScroll();
        // Must run before anything indexes uiListViewDetailWingmans by scrollSnap.CurrentIndex,
        // since it replaces the array with the three clones.
        CloneItemWrap();
        
        // Static event: OnDestroy removes the handler so a destroyed screen is not called.
        WingmanHandler.OnModuleChanged += OnModuleWingmanChanged;
    }

    private void OnDestroy()
    {
        WingmanHandler.OnModuleChanged -= OnModuleWingmanChanged;
    }

    private void InitUIWingmanUpgrade()
    {
        // add + sort list here
        listWingmanInfoCache = Singleton<WingmanHandler>.Instance.GetListAfterSort();
        totalItemCount = listWingmanInfoCache.Count;
        SetupScrollLoopView();
        indexSelectWingman = -1;
        // These listeners are added once, because Open runs this method only on its first call.
        btnHelpInfo.onClick.AddListener((() =>
        {
            Singleton<PopupBounce>.Instance.SetContentPopupBounce("Info Detail Here !!!");
        }));
        btnRankUnlockWingman.onClick.AddListener((() =>
        {
            ZUIManager.Instance.OpenPopup("UI-Ranking");
        }));
        RefreshUIItemWrap();
        scrollSnap.SetupSnap();
    }
    
    private void OnModuleWingmanChanged(WingmanKind arg1, int arg2)
    {
        // arg2 is shown as the module count regardless of the wingman kind in arg1; the golden
        // module count is read fresh from GameUnitWrapper.
        txtCountModule.SetText("{0}", arg2);
        txtCountGoldenModule.SetText("{0}", Singleton<GameUnitWrapper>.Instance.ModuleGoldenWingman);
    }

    private void Update()
    {
        // The snap scroll is advanced manually here every frame.
        scrollSnap.UpdateLerp();
    }

    void GetIndexOfWingmanHoldingInSlot()
    {
        slotInfo = Singleton<SlotHandler>.Instance.GetSlot(Singleton<SlotHandler>.Instance.CurrentSlot);
        // In try mode the selection is the wingman being tried. Otherwise it is the wingman held
        // in the current slot, found in the sorted list; a slot holding none selects index 0.
        if (PersistentSingleton<GameStatistic>.Instance.equipmentKind == TryEquipment.TryWingman)
        {
            indexSelectWingman = Singleton<WingmanHandler>.Instance.GetIndexOfOnListAfterSort(PersistentSingleton<GameStatistic>.Instance.kindOfModuleToTry);
        }
        else
        {
            if (slotInfo.wingmanHolding != null)
                indexSelectWingman = Singleton<WingmanHandler>.Instance.GetIndexOfOnListAfterSort((int)slotInfo.wingmanHolding);
            else indexSelectWingman = 0;
        }
    }

    private void CloneItemWrap()
    {
        // Uses element 0 as a template, builds three named clones under rootItemWrapTransform with
        // unit scale, and then hides the template.
        ItemWingmanWrap cacheWrap = uiListViewDetailWingmans[0];
        uiListViewDetailWingmans = new ItemWingmanWrap[3];
        for (int i = 0; i < 3; i++)
        {
            ItemWingmanWrap clone = Instantiate(cacheWrap);
            clone.gameObject.name = "Item Wrap " + i;
            clone.transform.SetParent(rootItemWrapTransform);
            clone.transform.localScale = Vector3.one;
            uiListViewDetailWingmans[i] = clone;
        }
        cacheWrap.gameObject.SetActive(false);
    }

    public void Open()
    {
        if (!isInitUIWingmanUpgrade)
        {
            isInitUIWingmanUpgrade = true;
            InitUIWingmanUpgrade();
        }
        else
        {
            // On reopen, the list is scrolled back to its (1,1) normalized end.
            scrollRectListViewWingman.normalizedPosition = Vector2.one;
        }

        if (isSetupSnapDone)
        {
            clickItem = false;
            // Clears the caches, re-reads the sorted list and redraws the shown items, so changes
            // made since the last Open appear.
            RemoveCacheItemSlotSuperScroll();
            listWingmanInfoCache = Singleton<WingmanHandler>.Instance.GetListAfterSort();
            mLoopListView.RefreshAllShownItem();
            RefreshUIItemWrap();
            for (int i = 0; i < 3; i++)
            {
                uiListViewDetailWingmans[i].ActiveDelayResetIndexWrap();
            }
        }
    }

    /// <summary>
    /// Starts fresh lists and resets the last-click index, so the next click is never ignored as a
    /// repeat.
    /// </summary>
    private void RemoveCacheItemSlotSuperScroll()
    {
        tempIndexDefaultUIListView = -1;
        lstItemSlotWingman = new List<ItemSlotWingman>();
        listWingmanInfoCache = new List<WingmanInfo>();
    }

    private void RefreshUIItemWrap()
    {
        GetIndexOfWingmanHoldingInSlot();
        // Only the panel at the snap's current page is filled; the other two are reset through
        // ActiveDelayResetIndexWrap in Open or through ResetDetailWingman.
        uiListViewDetailWingmans[scrollSnap.CurrentIndex].tempIndexWingman = indexSelectWingman;
        uiListViewDetailWingmans[scrollSnap.CurrentIndex].SetupUIGlobal();
        uiListViewDetailWingmans[scrollSnap.CurrentIndex].SetupUISelf();
        ActiveCursorItemSlot(indexSelectWingman);
    }

    public void ResetDetailWingman()
    {
        foreach (var item in uiListViewDetailWingmans)
        {
            item.ResetIndexWrap();
        }

        // After the first reset, a reset not caused by a click re-applies the cursor for
        // indexSelectWingman. The method then clears clickItem and marks the snap as set up.
        if (!clickItem && isSetupSnapDone)
        {
            ActiveCursorItemSlot(indexSelectWingman);
        }
        clickItem = false;
        isSetupSnapDone = true;
    }

    public void OnClickSelectWingman(int index)
    {
        // Repeat clicks on the already-chosen index are ignored. The current panel shows the
        // clicked wingman without changing indexSelectWingman.
        if (!clickItem && tempIndexDefaultUIListView != index)
        {
            tempIndexDefaultUIListView = index;
            clickItem = true;
            uiListViewDetailWingmans[scrollSnap.CurrentIndex].tempIndexWingman = index;
            uiListViewDetailWingmans[scrollSnap.CurrentIndex].SetupUISelf();
            ActiveCursorItemSlot(index);
            ResetDetailWingman();
        }
    }

    private void ActiveCursorItemSlot(int index)
    {
        var count = lstItemSlotWingman.Count;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                // Exactly one cursor is active when the index is in range; an out-of-range index
                // such as -1 hides them all.
                if (i == index)
                {
                    lstItemSlotWingman[i].cursorSelect.gameObject.SetActive(true);
                }
                else
                {
                    lstItemSlotWingman[i].cursorSelect.gameObject.SetActive(false);
                }
            }
        }
        // Rebind restarts the glitch animator on every selection change.
        animatiorGlith.Rebind();
    }

    public void CheckStatePlane(StatePlaneUpgrade statePlaneUpgrade)
    {
        switch (statePlaneUpgrade)
        {
            // Each state shows at most one of the five controls; Selected hides all of them.
            case StatePlaneUpgrade.Lock:
                btnRankUnlockWingman.gameObject.SetActive(true);
                groupCraftWingman.gameObject.SetActive(false);
                groupBuyWingman.gameObject.SetActive(false);
                btnUseWingman.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Craft:
                btnRankUnlockWingman.gameObject.SetActive(false);
                groupCraftWingman.gameObject.SetActive(true);
                groupBuyWingman.gameObject.SetActive(false);
                btnUseWingman.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Event:
                btnRankUnlockWingman.gameObject.SetActive(false);
                groupCraftWingman.gameObject.SetActive(false);
                groupBuyWingman.gameObject.SetActive(false);
                btnUseWingman.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(true);
                break;
            case StatePlaneUpgrade.Sell:
                btnRankUnlockWingman.gameObject.SetActive(false);
                groupCraftWingman.gameObject.SetActive(false);
                groupBuyWingman.gameObject.SetActive(true);
                btnUseWingman.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Bought:
                btnRankUnlockWingman.gameObject.SetActive(false);
                groupCraftWingman.gameObject.SetActive(false);
                groupBuyWingman.gameObject.SetActive(false);
                btnUseWingman.gameObject.SetActive(true);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Selected:
                btnRankUnlockWingman.gameObject.SetActive(false);
                groupCraftWingman.gameObject.SetActive(false);
                groupBuyWingman.gameObject.SetActive(false);
                btnUseWingman.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
        }
    }

    public int CheckPreviewAttackKind(WingmanKind wingmanKind)
    {
        // Maps the kind to 0 for four kinds and to 1 for thirteen kinds; any other kind returns
        // -1.
        switch (wingmanKind)
        {
            case WingmanKind.P47Thunderbolt:
            case WingmanKind.XF5FSkyrocket:
            case WingmanKind.XF85Goblin:
            case WingmanKind.XFY1Pogo:
                return 0;

            case WingmanKind.F4UCorsair:
            case WingmanKind.FockeWulfFw190:
            case WingmanKind.AlbatrosDIII:
            case WingmanKind.XP56BlackBullet:
            case WingmanKind.XF5U1Pancake:
            case WingmanKind.YakovlevYak9:
            case WingmanKind.SupermarineSpitfire:
            case WingmanKind.LockheedXFVI:
            case WingmanKind.McDonnellDouglasF4:
            case WingmanKind.MesserschmittMe262:
            case WingmanKind.VoughtF7UCutlass:
            case WingmanKind.McDonnellDouglasF15Eagle:
            case WingmanKind.RyanST:
                return 1;

            default:
                return -1;
        }
    }
}

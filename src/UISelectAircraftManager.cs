/*
 * Drives the aircraft selection screen: a looping list of ItemSlotAircraft cells, inherited from
 * ScrollLoopManager, and three ItemAircraftWrap detail pages on a snapping wrap carousel. Awake
 * builds the three pages from one template and listens for module count changes. Open initialises
 * everything on its first call; later calls reload the sorted aircraft list, refresh the shown
 * cells and reset the pages. A cell click goes through OnClickSelectAircraft to the centred page
 * and the selection cursor, and clickItem with tempIndexDefaultUIListView keeps one click from
 * being handled twice. CheckStatePlane switches the action buttons for the state a page reports.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using MoreMountains.Tools;
using Sirenix.OdinInspector;

public class UISelectAircraftManager : ScrollLoopManager
{
    [Header("Upgrade Aircraft Manager")]
    public int indexSelectAircraft;
    public UISlotUpgrade uiSlotUpgrade;
    public ScrollSnapExtension.ScrollSnapWrap scrollSnap;
    public ScrollRect scrollRectListViewAircraft;
    public Animator animatiorGlith;

    [Header("UI Scroll")]
    public RectTransform rootItemWrapTransform;
    public ItemAircraftWrap[] uiListViewDetailAircrafts;

    [Header("UI Info Global")]
    public TextMeshProUGUI txtNameAircraft;
    public TextMeshProUGUI txtValueInfo1;
    public TextMeshProUGUI txtValueInfo2;
    public TextMeshProUGUI txtValueInfo3;
    public TextMeshProUGUI txtValueInfo4;
    public Button btnHelpInfoAircraft;
    public TextMeshProUGUI txtPreviewAttack;
    public Button btnPreviewAttack;

    [Header("Bar Ranking")]
    public Slider sliderBarStar;
    public Slider sliderBarLevel;

    [Header("UI Button Upgrade")]
    public TextMeshProUGUI txtValueUpgrade;
    public Button btnUpgrade;
    public Button btnTryItNow;

    [Header("UI New Upgrade Skill")]
    public Button[] imgNewUpgradeSkills;
    public RectTransform[] iconLockSkills;

    [Header("UI Button Ready Use Aircraft")]
    public Button btnUseAircraft;

    [Header("UI Lock Upgrade")]
    public Button btnRankUnlockAircaft;
    public Image imgRankUnlockAircaft;

    [Header("UI Lock Event")]
    public Button btnOpenLockEvent;

    [Header("Buy Aircraft")]
    public RectTransform groupBuyAircraft;
    public TextMeshProUGUI txtValueBuyGem;
    public TextMeshProUGUI txtValueBuyGold;
    public Button btnBuyPlaneByGem;
    public Button btnBuyPlaneByGold;

    [Header("Craft")]
    public RectTransform groupCraftAircraft;
    public TextMeshProUGUI txtValueModuleCraft;
    public Button btnCraftPlane;

    [Header("UI Button Module")]
    public TextMeshProUGUI txtCountModule;
    public TextMeshProUGUI txtCountGoldenModule;

    [HideInInspector]
    public ItemAircraftWrap[] itemCraftWrap;
    [HideInInspector]
    public ItemSlotAircraft itemSelected;
    [HideInInspector]
    public SlotInfo slotInfo;
    /// <summary>
    /// Cells in the order they first received data. ActiveCursorItemSlot treats a position here as
    /// the cell's item index, so highlighting is right only while the two match.
    /// </summary>
    [HideInInspector]
    public List<ItemSlotAircraft> lstItemSlotAircraft;
    /// <summary>
    /// Aircraft as sorted by AircraftHandler; cells and indexSelectAircraft both index into it.
    /// </summary>
    [HideInInspector]
    public List<AircraftInfo> listAircraftInfoCache;

    /// <summary>
    /// Set by the first ResetDetailAircraft call. Until then, Open skips its refresh block and no
    /// cursor re-highlight runs.
    /// </summary>
    private bool isSetupSnapDone;
    /// <summary>
    /// True while a cell click is being handled, so ResetDetailAircraft skips its own cursor
    /// update.
    /// </summary>
    private bool clickItem;
    /// <summary>
    /// Last clicked list index, -1 for none, so clicking the same cell again does nothing;
    /// RemoveCacheItemSlotSuperScroll resets it.
    /// </summary>
    private int tempIndexDefaultUIListView = -1;
    private bool isInitUIAircraftUpgrade;

    private void Awake()
    {
        itemCraftWrap = new ItemAircraftWrap[3];
        // Empty lists must exist before any cell's SetItemData adds to them.
        RemoveCacheItemSlotSuperScroll();
        CloneItemWrap();
        // Static event; OnDestroy removes the handler so it does not outlive this object.
        AircraftHandler.OnModuleAircraftChanged += OnModuleAircraftChanged;
    }

    private void OnDestroy()
    {
        AircraftHandler.OnModuleAircraftChanged -= OnModuleAircraftChanged;
    }

    void InitUIAircraftUpgrade()
    {
        // The cache and count are set before SetupScrollLoopView so the view is built for the
        // current number of aircraft.
        listAircraftInfoCache = Singleton<AircraftHandler>.Instance.GetListAfterSort();
        totalItemCount = listAircraftInfoCache.Count;
        SetupScrollLoopView();
        indexSelectAircraft = -1;
        // Listeners are added only here, and this method runs once, so they do not stack.
        btnHelpInfoAircraft.onClick.AddListener(() =>
        {
            Singleton<PopupBounce>.Instance.SetContentPopupBounce("Info Detail Here !!!");
        });
        btnRankUnlockAircaft.onClick.AddListener(() =>
        {
            ZUIManager.Instance.OpenPopup("UI-Ranking");
        });
        RefreshUIItemWrap();
        scrollSnap.SetupSnap();
    }

    private void OnModuleAircraftChanged(AircraftKind arg1, int arg2)
    {
        // arg2 is shown as the module count; arg1 is not used.
        txtCountModule.SetText("{0}", arg2);
        txtCountGoldenModule.SetText("{0}", Singleton<GameUnitWrapper>.Instance.ModuleGoldenAircraft);
    }

    private void Update()
    {
        // The snap lerp is advanced every frame from here.
        scrollSnap.UpdateLerp();
    }

    void GetIndexOfAircraftHoldingInSlot()
    {
        slotInfo = Singleton<SlotHandler>.Instance.GetSlot(Singleton<SlotHandler>.Instance.CurrentSlot);
        // Priority: first the aircraft being tried, then the aircraft held in the current slot,
        // then the first aircraft in the sorted list.
        if (PersistentSingleton<GameStatistic>.Instance.equipmentKind == TryEquipment.TryAircraft)
        {
            indexSelectAircraft = Singleton<AircraftHandler>.Instance.GetIndexOfAircraftOnListAfterSort(PersistentSingleton<GameStatistic>.Instance.kindOfModuleToTry);
        }
        else
        {
            if (slotInfo.aircraftHolding != null)
            {
                indexSelectAircraft = Singleton<AircraftHandler>.Instance.GetIndexOfAircraftOnListAfterSort((int)slotInfo.aircraftHolding);
            }
            else
            {
                indexSelectAircraft = 0;
            }
        }
    }

    void CloneItemWrap()
    {
        // The first inspector element is the template. The array is replaced by three copies and
        // the template is hidden.
        ItemAircraftWrap temp = uiListViewDetailAircrafts[0];
        uiListViewDetailAircrafts = new ItemAircraftWrap[3];
        for (int i = 0; i < 3; i++)
        {
            ItemAircraftWrap itemCraft = Instantiate(temp);
            itemCraft.gameObject.name = "Item Wrap " + i;
            itemCraft.transform.SetParent(rootItemWrapTransform);
            // SetParent keeps the world transform by default, which can change the scale, so the
            // scale is reset.
            itemCraft.transform.localScale = Vector3.one;
            uiListViewDetailAircrafts[i] = itemCraft;
        }
        temp.gameObject.SetActive(false);
    }

    public void Open()
    {
        if (!isInitUIAircraftUpgrade)
        {
            isInitUIAircraftUpgrade = true;
            InitUIAircraftUpgrade();
        }
        else
        {
            // On each reopen, returns the list to normalized position (1,1), its top-right end.
            scrollRectListViewAircraft.normalizedPosition = Vector2.one;
        }
        // False on the first Open, so this block runs only on later opens.
        if (isSetupSnapDone)
        {
            clickItem = false;
            // Fresh lists come first, then the reload. RefreshAllShownItem reruns SetItemData on
            // the shown cells, which register themselves again.
            RemoveCacheItemSlotSuperScroll();
            listAircraftInfoCache = Singleton<AircraftHandler>.Instance.GetListAfterSort();
            mLoopListView.RefreshAllShownItem();
            RefreshUIItemWrap();
            for (int i = 0; i < 3; i++)
            {
                uiListViewDetailAircrafts[i].ActiveDelayResetIndexWrap();
            }
        }
    }

    void RemoveCacheItemSlotSuperScroll()
    {
        tempIndexDefaultUIListView = -1;
        lstItemSlotAircraft = new List<ItemSlotAircraft>();
        listAircraftInfoCache = new List<AircraftInfo>();
    }

    void RefreshUIItemWrap()
    {
        GetIndexOfAircraftHoldingInSlot();
        // scrollSnap.CurrentIndex selects one of the three pages, so it must stay in the range 0
        // to 2.
        uiListViewDetailAircrafts[scrollSnap.CurrentIndex].tempIndexAircraft = indexSelectAircraft;
        uiListViewDetailAircrafts[scrollSnap.CurrentIndex].SetupUIGlobal();
        uiListViewDetailAircrafts[scrollSnap.CurrentIndex].SetupUISelf();
        ActiveCursorItemSlot(indexSelectAircraft);
    }

    public void ResetDetailAircraft()
    {
        // Every page re-evaluates its index, not just the centred one.
        foreach (var item in uiListViewDetailAircrafts)
        {
            item.ResetIndexWrap();
        }
        // After a click, OnClickSelectAircraft has already placed the cursor. Other calls re-apply
        // it only once setup is done.
        if (!clickItem && isSetupSnapDone)
        {
            ActiveCursorItemSlot(indexSelectAircraft);
        }
        clickItem = false;
        isSetupSnapDone = true;
    }

    public void OnClickSelectAircraft(int index)
    {
        if (!clickItem)
        {
            // Trace: clicking index 4 twice runs the body once, because the second call finds
            // tempIndexDefaultUIListView already at 4. clickItem stays true through the nested
            // ResetDetailAircraft call, which clears it at its end.
            if (tempIndexDefaultUIListView != index)
            {
                tempIndexDefaultUIListView = index;
                clickItem = true;
                uiListViewDetailAircrafts[scrollSnap.CurrentIndex].tempIndexAircraft = index;
                uiListViewDetailAircrafts[scrollSnap.CurrentIndex].SetupUISelf();
                ActiveCursorItemSlot(index);
                ResetDetailAircraft();
            }
        }
    }

    /// <summary>
    /// Lights the cursor only on the cell at that position in lstItemSlotAircraft; -1 or an index
    /// past the list lights none. The glitch animator is rebound on every call, even when there are
    /// no cells.
    /// </summary>
    void ActiveCursorItemSlot(int index)
    {
        int numberOfItemSlot = lstItemSlotAircraft.Count;
        if (numberOfItemSlot > 0)
        {
            for (int i = 0; i < numberOfItemSlot; i++)
            {
                if (i == index)
                {
                    lstItemSlotAircraft[i].cursorSelect.gameObject.SetActive(true);
                }
                else
                {
                    lstItemSlotAircraft[i].cursorSelect.gameObject.SetActive(false);
                }
            }
        }

        animatiorGlith.Rebind();
    }

    public void CheckStatePlane(StatePlaneUpgrade statePlaneUpgrade)
    {
        // Each state shows at most one of the five widgets. Selected hides all of them, and an
        // unlisted value leaves them as they are.
        switch (statePlaneUpgrade)
        {
            case StatePlaneUpgrade.Lock:
                btnRankUnlockAircaft.gameObject.SetActive(true);
                groupCraftAircraft.gameObject.SetActive(false);
                groupBuyAircraft.gameObject.SetActive(false);
                btnUseAircraft.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Craft:
                btnRankUnlockAircaft.gameObject.SetActive(false);
                groupCraftAircraft.gameObject.SetActive(true);
                groupBuyAircraft.gameObject.SetActive(false);
                btnUseAircraft.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Event:
                btnRankUnlockAircaft.gameObject.SetActive(false);
                groupCraftAircraft.gameObject.SetActive(false);
                groupBuyAircraft.gameObject.SetActive(false);
                btnUseAircraft.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(true);
                break;
            case StatePlaneUpgrade.Sell:
                btnRankUnlockAircaft.gameObject.SetActive(false);
                groupCraftAircraft.gameObject.SetActive(false);
                groupBuyAircraft.gameObject.SetActive(true);
                btnUseAircraft.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Bought:
                btnRankUnlockAircaft.gameObject.SetActive(false);
                groupCraftAircraft.gameObject.SetActive(false);
                groupBuyAircraft.gameObject.SetActive(false);
                btnUseAircraft.gameObject.SetActive(true);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            case StatePlaneUpgrade.Selected:
                btnRankUnlockAircaft.gameObject.SetActive(false);
                groupCraftAircraft.gameObject.SetActive(false);
                groupBuyAircraft.gameObject.SetActive(false);
                btnUseAircraft.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sorts aircraft kinds into preview group 0 or 1; every other kind returns -1.
    /// </summary>
    public int CheckPreviewAttackKind(AircraftKind aircraftKind)
    {
        switch (aircraftKind)
        {
            case AircraftKind.GrummanF3F:
            case AircraftKind.ArsenalDelanne10:
            case AircraftKind.CurtissP36Hawk:
            case AircraftKind.Su34Fullback:
            case AircraftKind.KF88WhiteTiger:
                return 0;
            case AircraftKind.BoeingP26Peashooter:
            case AircraftKind.GrummanF4FWildcat:
            case AircraftKind.AradoAr195:
            case AircraftKind.GrummanF6FHellcat:
            case AircraftKind.GrummanF9FCougar:
            case AircraftKind.B17EFlyingFortress:
            case AircraftKind.MartinB10:
            case AircraftKind.MartinB57Canberra:
            case AircraftKind.LockheedP38Lightning:
            case AircraftKind.BristolBeaufighter:
            case AircraftKind.NakajimaKi43:
            case AircraftKind.DouglasB18Bolo:
            case AircraftKind.B25Mitchell:
            case AircraftKind.P51Mustang:
            case AircraftKind.P61BlackWidow:
            case AircraftKind.XP55Ascender:
            case AircraftKind.F86F25Sabre:
            case AircraftKind.P82TwinMustang:
            case AircraftKind.deHavillandVampire:
            case AircraftKind.BeechcraftModel17Staggerwing:
                return 1;
            default:
                return -1;
        }
    }
}

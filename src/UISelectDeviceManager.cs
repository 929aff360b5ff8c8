/*
 * Drives the device upgrade screen: a looping scroll list of devices and a snapping carousel of
 * three detail panels, cloned at startup from one template panel. The first Open builds the list
 * from DeviceHandler's sorted order, wires the help and rank buttons, and snaps to the device to
 * show, chosen from a try-out request, the slot's held device or the first entry. A list click and
 * the carousel's ResetDetailDevice share the clickItem and isSetupSnapDone flags, which decide
 * whether the cursor follows the click or returns to indexSelectDevice. Later Opens re-read the
 * sorted list and refresh only the panel at the snap's current index. CheckStatePlane shows the
 * action button or group that fits a device's state.
 */
using DG.Tweening;
using I2.Loc;
using MoreMountains.Tools;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UISelectDeviceManager : ScrollLoopManager
{
    #region CloneUI List View Device

    /// <summary>
    /// Allocated with three slots in Awake.
    /// </summary>
    [HideInInspector] public ItemDeviceWrap[] itemCraftWrap;

    [HideInInspector] public ItemSlotDevice itemSelected;
    /// <summary>
    /// Indexed by list position, so ActiveCursorItemSlot's index must be a position in
    /// DeviceHandler's sorted list.
    /// </summary>
    [HideInInspector] public List<ItemSlotDevice> lstItemSlotDevice;
    [HideInInspector] public List<DeviceInfo> listDeviceInfoCache;

    #endregion CloneUI List View Device

    #region UI Upgrade Device

    [Header("Upgrade Device Manager")]
    public int indexSelectDevice;

    public UISlotUpgrade uiSlotUpgrade;
    public ScrollSnapExtension.ScrollSnapWrap scrollSnap;
    public ScrollRect scrollRectListViewDevice;
    public Animator animatiorGlith;

    [Header("UI Scroll")]
    public RectTransform rootItemWrapTransform;

    public ItemDeviceWrap[] uiListViewDetailDevices;

    [Header("UI Info Global")]
    public TextMeshProUGUI txtNameDevice;

    public TextMeshProUGUI[] txtValueInfos;
    public Button btnHelpInfo;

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

    [Header("UI Button Ready Use Device")]
    public Button btnUseDevice;

    [Header("UI Lock Upgrade")]
    public Button btnRankUnlockDevice;

    public Image imgRankUnlockDevice;

    [Header("UI Lock Event")]
    public Button btnOpenLockEvent;

    [Header("Buy Device")]
    public RectTransform groupBuyDevice;

    public TextMeshProUGUI txtValueBuyGem;
    public TextMeshProUGUI txtValueBuyGold;
    public Button btnBuyPlaneByGem;
    public Button btnBuyPlaneByGold;

    [Header("Craft")]
    public RectTransform groupCraftDevice;

    public TextMeshProUGUI txtValueModuleCraft;
    public Button btnCraftPlane;

    #region UI Currency Module

    [Header("UI Button Module")]
    public TextMeshProUGUI txtCountModule;

    public TextMeshProUGUI txtCountGoldenModule;

    #endregion UI Currency Module

    #endregion UI Upgrade Device

    [HideInInspector] public SlotInfo slotInfo;

    /// <summary>
    /// A value of -1 means no list item was clicked since the last cache reset, so any click index
    /// counts as new.
    /// </summary>
    private int tempIndexDefaultUIListView = -1;
    private bool isSetupSnapDone;
    private bool clickItem;
    private bool isInitUIDeviceUpgrade;

    private void Awake()
    {
        itemCraftWrap = new ItemDeviceWrap[3];
        // Clearing the caches and cloning the panels in Awake means both are ready before the
        // first Open.
        RemoveCacheItemSlotSuperScroll();
        CloneItemWrap();

        DeviceHandler.OnModuleChanged += OnModuleDeviceChanged;
    }

    private void OnDestroy()
    {
        DeviceHandler.OnModuleChanged -= OnModuleDeviceChanged;
    }

    private void InitUIDeviceUpgrade()
    {
        listDeviceInfoCache = Singleton<DeviceHandler>.Instance.GetListAfterSort();
        // totalItemCount, inherited from ScrollLoopManager, must be set before SetupScrollLoopView
        // builds the list.
        totalItemCount = listDeviceInfoCache.Count;
        SetupScrollLoopView();

        // -1 is a placeholder. RefreshUIItemWrap recomputes indexSelectDevice straight away.
        indexSelectDevice = -1;

        // Listeners are added only here, and this method runs once, so Open can be called
        // repeatedly without stacking handlers.
        btnHelpInfo.onClick.AddListener(() =>
        {
            Singleton<PopupBounce>.Instance.SetContentPopupBounce("Info Detail Here !!!");
        });

        btnRankUnlockDevice.onClick.AddListener(() =>
        {
            ZUIManager.Instance.OpenPopup("UI-Ranking");
        });

        RefreshUIItemWrap();
        // The snap is set up after the current panel is filled, so it starts on a panel that
        // already has content.
        scrollSnap.SetupSnap();
    }

    private void OnModuleDeviceChanged(DeviceKind arg1, int arg2)
    {
        // arg2 is shown directly as the module count, the golden module count is read from
        // GameUnitWrapper, and the device kind is ignored.
        txtCountModule.SetText("{0}", arg2);
        txtCountGoldenModule.SetText("{0}", Singleton<GameUnitWrapper>.Instance.ModuleGoldenDevice);
    }

    private void Update()
    {
        // The carousel's snap easing advances once per frame.
        scrollSnap.UpdateLerp();
    }

    private void GetIndexOfDeviceHoldingInSlot()
    {
        slotInfo = Singleton<SlotHandler>.Instance.GetSlot(Singleton<SlotHandler>.Instance.CurrentSlot);
        // A pending device try-out takes priority over the slot's held device, and with neither,
        // the first sorted device is used.
        if (PersistentSingleton<GameStatistic>.Instance.equipmentKind == TryEquipment.TryDevice)
        {
            indexSelectDevice = Singleton<DeviceHandler>.Instance.GetIndexOfOnListAfterSort(PersistentSingleton<GameStatistic>.Instance.kindOfModuleToTry);
        }
        else if (slotInfo.deviceHolding != null)
        {
            // The held device's kind is cast to int and converted to its position in the sorted
            // list.
            indexSelectDevice = Singleton<DeviceHandler>.Instance.GetIndexOfOnListAfterSort((int)slotInfo.deviceHolding);
        }
        else
        {
            indexSelectDevice = 0;
        }
    }

    /// <summary>
    /// 通过UI Item列表的第一个对象克隆出一个ItemWrap对象并加入uiListViewDetailDevices数组中
    /// </summary>
    private void CloneItemWrap()
    {
        ItemDeviceWrap itemDeviceWrapTemp = uiListViewDetailDevices[0];
        // The array's length becomes three, which the loops in Open and the indexing by
        // scrollSnap.CurrentIndex rely on.
        uiListViewDetailDevices = new ItemDeviceWrap[3];
        for (int i = 0; i < 3; i++)
        {
            ItemDeviceWrap itemDeviceWrap = Instantiate(itemDeviceWrapTemp);
            itemDeviceWrap.gameObject.name = "Item Wrap " + i;
            itemDeviceWrap.transform.SetParent(rootItemWrapTransform);
            // Reparenting keeps world position, which can change scale, so local scale is set back
            // to one.
            itemDeviceWrap.transform.localScale = Vector3.one;
            uiListViewDetailDevices[i] = itemDeviceWrap;
        }
        // The template is hidden, not destroyed, so only the three clones stay visible.
        itemDeviceWrapTemp.gameObject.SetActive(false);
    }

    public void Open()
    {
        // fix bug moi ra on chanel lan 1 khong fix dc, nen can reset lai position 1 lan nua
        if (!isInitUIDeviceUpgrade)
        {
            isInitUIDeviceUpgrade = true;
            // Init List Device
            InitUIDeviceUpgrade();
        }
        else
        {
            // On later opens the list is scrolled back to normalized position (1, 1).
            scrollRectListViewDevice.normalizedPosition = Vector2.one;
        }

        // Skipped until ResetDetailDevice has run once, so the first Open does not refresh the
        // list twice.
        if (isSetupSnapDone)
        {
            clickItem = false;
            // Clearing the caches also resets the last clicked index, so the first click after
            // reopening is never ignored.
            RemoveCacheItemSlotSuperScroll();
            listDeviceInfoCache = Singleton<DeviceHandler>.Instance.GetListAfterSort();
            mLoopListView.RefreshAllShownItem();
            RefreshUIItemWrap();
            for (int i = 0; i < 3; i++)
            {
                // Every clone gets a delayed reset, not just the current one.
                uiListViewDetailDevices[i].ActiveDelayResetIndexWrap();
            }
        }
    }

    private void RemoveCacheItemSlotSuperScroll()
    {
        tempIndexDefaultUIListView = -1;
        lstItemSlotDevice = new List<ItemSlotDevice>();
        listDeviceInfoCache = new List<DeviceInfo>();
    }

    private void RefreshUIItemWrap()
    {
        GetIndexOfDeviceHoldingInSlot();
        // Only the panel at the snap's current index is filled. SetupUIGlobal runs before
        // SetupUISelf.
        uiListViewDetailDevices[scrollSnap.CurrentIndex].tempIndexDevice = indexSelectDevice;
        uiListViewDetailDevices[scrollSnap.CurrentIndex].SetupUIGlobal();
        uiListViewDetailDevices[scrollSnap.CurrentIndex].SetupUISelf();
        ActiveCursorItemSlot(indexSelectDevice);
    }

    public void ResetDetailDevice()
    {
        // Every panel is reset. The cursor returns to indexSelectDevice only when this call did
        // not come from a list click and after the first call has passed.
        foreach (ItemDeviceWrap itemWrap in uiListViewDetailDevices)
        {
            itemWrap.ResetIndexWrap();
        }
        if (!clickItem && isSetupSnapDone)
        {
            ActiveCursorItemSlot(indexSelectDevice);
        }
        clickItem = false;
        // The first call only marks setup as done, so isSetupSnapDone gates both later cursor
        // moves and the refresh in Open.
        isSetupSnapDone = true;
    }

    public void OnClickSelectDevice(int index)
    {
        // Ignores a repeat click on the same item and any click while one is being handled.
        if (!clickItem && tempIndexDefaultUIListView != index)
        {
            tempIndexDefaultUIListView = index;
            // Setting clickItem before ResetDetailDevice stops it from moving the cursor back to
            // indexSelectDevice, so the cursor stays on the clicked item. ResetDetailDevice clears
            // the flag afterwards.
            clickItem = true;

            uiListViewDetailDevices[scrollSnap.CurrentIndex].tempIndexDevice = index;
            uiListViewDetailDevices[scrollSnap.CurrentIndex].SetupUISelf();
            ActiveCursorItemSlot(index);
            ResetDetailDevice();
        }
    }

    private void ActiveCursorItemSlot(int index)
    {
        int count = lstItemSlotDevice.Count;
        if (count > 0)
        {
            for (int i = 0; i < count; i++)
            {
                // Exactly one cursor is shown when the index is within the list. For -1 or an
                // index past the end, every cursor is hidden.
                if (i == index)
                {
                    lstItemSlotDevice[i].cursorSelect.gameObject.SetActive(true);
                }
                else
                {
                    lstItemSlotDevice[i].cursorSelect.gameObject.SetActive(false);
                }
            }
        }

        // Rebind restarts the glitch animator so its effect plays on every selection.
        animatiorGlith.Rebind();
    }

    public void CheckStatePlane(StatePlaneUpgrade statePlaneUpgrade)
    {
        // Each state shows one of the five buttons or groups, except Selected, which hides all of
        // them. A state not listed leaves the buttons as they were.
        switch (statePlaneUpgrade)
        {
            case StatePlaneUpgrade.Lock:
                btnRankUnlockDevice.gameObject.SetActive(true);
                groupCraftDevice.gameObject.SetActive(false);
                groupBuyDevice.gameObject.SetActive(false);
                btnUseDevice.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;

            case StatePlaneUpgrade.Craft:
                btnRankUnlockDevice.gameObject.SetActive(false);
                groupCraftDevice.gameObject.SetActive(true);
                groupBuyDevice.gameObject.SetActive(false);
                btnUseDevice.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;

            case StatePlaneUpgrade.Event:
                btnRankUnlockDevice.gameObject.SetActive(false);
                groupCraftDevice.gameObject.SetActive(false);
                groupBuyDevice.gameObject.SetActive(false);
                btnUseDevice.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(true);
                break;

            case StatePlaneUpgrade.Sell:
                btnRankUnlockDevice.gameObject.SetActive(false);
                groupCraftDevice.gameObject.SetActive(false);
                groupBuyDevice.gameObject.SetActive(true);
                btnUseDevice.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;

            case StatePlaneUpgrade.Bought:
                btnRankUnlockDevice.gameObject.SetActive(false);
                groupCraftDevice.gameObject.SetActive(false);
                groupBuyDevice.gameObject.SetActive(false);
                btnUseDevice.gameObject.SetActive(true);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;

            case StatePlaneUpgrade.Selected:
                btnRankUnlockDevice.gameObject.SetActive(false);
                groupCraftDevice.gameObject.SetActive(false);
                groupBuyDevice.gameObject.SetActive(false);
                btnUseDevice.gameObject.SetActive(false);
                btnOpenLockEvent.gameObject.SetActive(false);
                break;
        }
    }
}

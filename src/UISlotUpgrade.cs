/*
 * Runs the upgrade screen for the current slot: three tabs for aircraft, wingman and device, red
 * dots for upgradable gear, a not-enough-currency popup, and an additive preview scene. Start
 * calls OnEnableUpgrade once and ties it and OnDisableUpgrade to the parent Menu's open and close
 * events. Enabling picks a tab, fills the red dots and subscribes to slot notifications; disabling
 * undoes that and clears the cached tab and slot state. Upgrade failures from the three handlers
 * open the popup only for the tab on screen. While the preview loads, Back and Esc are blocked.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using MoreMountains.FeedbacksForThirdParty;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UISlotUpgrade : MonoBehaviour
{
    [Header("Manager")]
    public Button btnCloseUpgrade;
    public Button[] btnOpenTabUpgrades;
    public GroupNavTabSelect groupNavTabSelect;
    public UISelectAircraftManager uiSelectAircraftManager;
    public UISelectWingmanManager uiSelectWingmanManager;
    public UISelectDeviceManager uiSelectDeviceManager;
    public GameObject[] upgradeTabs;

    [Header("UI Preview Spread Attack")]
    public TextMeshProUGUI txtTitlePreview;

    public TextMeshProUGUI txtDescriptionPreview;
    public GameObject cameraWatchPreview;
    public GameObject loadingPreviewSpreadAttack;
    public Popup popupPreviewSpreadAttack;

    [Header("Notify")]
    public GameObject[] redDotNotify;

    [Header("Effect Upgrade")]
    public RectTransform transformParticleUpgradeAircraft;
    public RectTransform transformParticleUpgradeWingman;
    public RectTransform transformParticleUpgradeDevice;
    public ParticleSystem particleUpgrade;
    public ParticleSystem particleUsePlane;

    [Header("Popup Enough Money")]
    public Popup popNotEnoughMoney;

    public TextMeshProUGUI txtTitlePopupMoney;
    public TextMeshProUGUI txtDescriptionPopupMoney;
    public Button btnOpenShopMoney;

    SlotInfo slotInfo;
    bool isLoadingPreview;
    AsyncOperation asyncPreviewSpreadAttack;
    /// <summary>
    /// One flag per tab, set once that tab's manager has been opened since the last
    /// OnDisableUpgrade; OpenTabUpgrade indexes it, so tab indexes must be 0–2.
    /// </summary>
    bool[] cacheLoadTabUpgrade = new bool[3];
    private void Awake()
    {
        // Read before particleUsePlane is replaced, so both copies below sit at the original
        // use-plane effect's anchored position.
        Vector3 vc3Particle = particleUsePlane.GetComponent<RectTransform>().anchoredPosition3D;

        // Both serialized particles are instantiated under this object, and the fields are
        // repointed at the hidden copies, so the Pool methods play the copies. SetParent keeps
        // world scale, hence the reset to one.
        ParticleSystem clonePrefparticle = Instantiate(particleUpgrade);
        clonePrefparticle.transform.SetParent(transform);
        clonePrefparticle.GetComponent<RectTransform>().anchoredPosition3D = vc3Particle;
        clonePrefparticle.transform.localScale = Vector3.one;
        clonePrefparticle.gameObject.SetActive(false);
        particleUpgrade = clonePrefparticle;

        ParticleSystem prefparticle = Instantiate(particleUsePlane);
        prefparticle.transform.SetParent(transform);
        prefparticle.GetComponent<RectTransform>().anchoredPosition3D = vc3Particle;
        prefparticle.transform.localScale = Vector3.one;
        prefparticle.gameObject.SetActive(false);
        particleUsePlane = prefparticle;

        btnCloseUpgrade.onClick.AddListener(() =>
        {
            Back();
        });

        for (int i = 0; i < btnOpenTabUpgrades.Length; i++)
        {
            // Per-iteration copy so each button opens its own tab index.
            int index = i;
            btnOpenTabUpgrades[index].onClick.AddListener(() =>
            {
                OpenTabUpgrade(index);
            });
        }

        // These events are reached through the class, not an instance, so they are removed in
        // OnDestroy to stop calls into a destroyed screen.
        AircraftHandler.OnUpgradedFail += OnUpgradeAircraftFail;
        WingmanHandler.OnUpgradeFail += OnUpgradeWingmanFail;
        DeviceHandler.OnUpgradedFail += OnUpgradeDeviceFail;

        // The field now holds a fresh instance, kept hidden until the preview starts.
        cameraWatchPreview = Instantiate(cameraWatchPreview);
        cameraWatchPreview.SetActive(false);
    }

    void Start()
    {
        OnEnableUpgrade();

        // Needs a Menu on the parent; its open and close events drive the enable/disable pair on
        // every later opening.
        Menu menuUI = transform.parent.GetComponent<Menu>();
        menuUI.eventOpen.AddListener(() =>
        {
            OnEnableUpgrade();
        });
        menuUI.eventClose.AddListener(() =>
        {
            OnDisableUpgrade();
        });
    }

    private void OnDestroy()
    {
        AircraftHandler.OnUpgradedFail -= OnUpgradeAircraftFail;
        WingmanHandler.OnUpgradeFail -= OnUpgradeWingmanFail;
        DeviceHandler.OnUpgradedFail -= OnUpgradeDeviceFail;

        OnDisableUpgrade();
    }

    void OnEnableUpgrade()
    {
        Debug.Log("OnEnable UI-Upgrade");

        // Check Mở Tab UI UPgrade Hay Không
        AutoOpenTabUIUpgrade();
        // Passing null is fine since SlotNotify ignores its argument; this paints the red dots now
        // rather than waiting for the first notification.
        SlotNotify(null);
        SlotHandler.OnSlotHasNotification += SlotNotify;

        // Child order is fixed: child 9 holds the slot tab group, set to the current slot, and
        // children 13–15 are shown while slots 1–3 are not unlocked.
        transform.GetChild(9).GetComponent<GroupNavTabSelect>().OpenNavTab(SlotHandler.Instance.CurrentSlot);

        transform.GetChild(13).gameObject.SetActive(!SlotHandler.Instance.GetSlot(1).isUnlocked);
        transform.GetChild(14).gameObject.SetActive(!SlotHandler.Instance.GetSlot(2).isUnlocked);
        transform.GetChild(15).gameObject.SetActive(!SlotHandler.Instance.GetSlot(3).isUnlocked);
    }
    private void OnDisableUpgrade()
    {
        // Clearing the cache makes OpenTabUpgrade reopen each manager, and nulling slotInfo makes
        // SlotNotify fetch the current slot again.
        ClearStateOpenTabUpgrade();
        slotInfo = null;

        SlotHandler.OnSlotHasNotification -= SlotNotify;

        particleUpgrade.gameObject.SetActive(false);
        particleUsePlane.gameObject.SetActive(false);
    }
    public void OnClickOpenSlot(int indexSlot)
    {
        // Disable runs before OpenSlot and enable after, so tabs, red dots and the slot tab group
        // are rebuilt for the newly current slot instead of the cached slotInfo.
        OnDisableUpgrade();

        SlotHandler.Instance.OpenSlot(indexSlot);

        OnEnableUpgrade();
    }

    public void PoolEffectUsePlane()
    {
        particleUsePlane.gameObject.SetActive(true);
        particleUsePlane.Play();
    }

    /// <summary>
    /// Reactivates the copied effect and restarts it from the beginning.
    /// </summary>
    public void PoolEffectUpgrade(int indexUpgrade)
    {
        particleUpgrade.gameObject.SetActive(true);
        particleUpgrade.Play();
    }

    void AutoOpenTabUIUpgrade()
    {
        // None and TryAircraft both land on tab 0. The nav highlight and the tab content are set
        // together so they match.
        switch (PersistentSingleton<GameStatistic>.Instance.equipmentKind)
        {
            case TryEquipment.None:
            case TryEquipment.TryAircraft:
                groupNavTabSelect.OpenNavTab(0);
                OpenTabUpgrade(0);
                break;
            case TryEquipment.TryWingman:
                groupNavTabSelect.OpenNavTab(1);
                OpenTabUpgrade(1);
                break;
            case TryEquipment.TryDevice:
                groupNavTabSelect.OpenNavTab(2);
                OpenTabUpgrade(2);
                break;
        }

        // Reset only after the switch, which reads equipmentKind.
        PersistentSingleton<GameStatistic>.Instance.ResetTryEquipmentStats();
    }

    void ClearStateOpenTabUpgrade()
    {
        cacheLoadTabUpgrade = new bool[3];
    }

    void OpenTabUpgrade(int indexTab)
    {
        // Only the chosen tab's object stays active.
        for (int i = 0; i < upgradeTabs.Length; i++)
        {
            upgradeTabs[i].SetActive(i == indexTab);
        }

        // Each manager's Open runs once per tab between disables; opening tab 1, then 0, then 1
        // calls the wingman Open once.
        if (!cacheLoadTabUpgrade[indexTab])
        {
            cacheLoadTabUpgrade[indexTab] = true;
            switch (indexTab)
            {
                case 0:
                    uiSelectAircraftManager.Open();
                    break;
                case 1:
                    uiSelectWingmanManager.Open();
                    break;
                case 2:
                    uiSelectDeviceManager.Open();
                    break;
            }
        }
    }
    public void SlotNotify(List<int> obj)
    {
        if (slotInfo == null)
        {
            // The current slot is fetched once and reused until OnDisableUpgrade clears it.
            slotInfo = SlotHandler.Instance.GetSlot(SlotHandler.Instance.CurrentSlot);
        }

        if (slotInfo != null)
        {
            // All dots are turned on first. Dots 0, 1 and 2 are then set for aircraft, wingman and
            // device from whether the held item of that kind can be upgraded, so redDotNotify
            // needs at least three entries.
            for (int i = 0; i < redDotNotify.Length; i++)
            {
                redDotNotify[i].SetActive(true);
            }

            if (slotInfo.aircraftHolding != null)
            {
                int indexAircraft = (int)slotInfo.aircraftHolding;
                if (AircraftHandler.Instance.CheckCanUpgrade((AircraftKind)indexAircraft))
                {
                    redDotNotify[0].SetActive(true);
                }
                else
                {
                    redDotNotify[0].SetActive(false);
                }
            }

            if (slotInfo.wingmanHolding != null)
            {
                int indexWingman = (int)slotInfo.wingmanHolding;
                if (WingmanHandler.Instance.CheckCanUpgrade((WingmanKind)indexWingman))
                {
                    redDotNotify[1].SetActive(true);
                }
                else
                {
                    redDotNotify[1].SetActive(false);
                }
            }

            if (slotInfo.deviceHolding != null)
            {
                int indexDevice = (int)slotInfo.deviceHolding;
                if (DeviceHandler.Instance.CheckCanUpgrade((DeviceKind)indexDevice))
                {
                    redDotNotify[2].SetActive(true);
                }
                else
                {
                    redDotNotify[2].SetActive(false);
                }
            }
        }
    }

    public void Back()
    {
        // Ignored while the preview scene loads, so the screen cannot close mid-load.
        if (!isLoadingPreview)
        {
            ZUIManager.Instance.Back();
        }
    }

    /// <summary>
    /// The tab index is applied to whatever CurActivePopup is right after OpenPopup.
    /// </summary>
    public void OpenPanelShopGem()
    {
        ZUIManager.Instance.OpenPopup("UI-PanelShop");
        ZUIManager.Instance.CurActivePopup.GetComponent<PanelShop>().ForceOpenTabShop(3);
    }

    void OpenPanelShopContainer()
    {
        ZUIManager.Instance.OpenPopup("UI-PanelShop");
        ZUIManager.Instance.CurActivePopup.GetComponent<PanelShop>().ForceOpenTabShop(1);
    }

    public void OpenPanelShopEnergy()
    {
        ZUIManager.Instance.OpenPopup("UI-ShopEnergy");
    }
    void OnUpgradeAircraftFail(AircraftKind arg1, GameUnit arg2, int arg3)
    {
        // Reacts only while the aircraft tab is active in the hierarchy, so failures raised
        // elsewhere do not open the popup; arg2 is the unit that fell short.
        if (upgradeTabs[0].activeInHierarchy)
            AutoOpenPopupNotEnough(arg2);
    }
    void OnUpgradeWingmanFail(WingmanKind arg1, GameUnit arg2, int arg3)
    {
        if (upgradeTabs[1].activeInHierarchy)
            AutoOpenPopupNotEnough(arg2);
    }
    void OnUpgradeDeviceFail(DeviceKind arg1, GameUnit arg2, int arg3)
    {
        if (upgradeTabs[2].activeInHierarchy)
            AutoOpenPopupNotEnough(arg2);
    }

    public void AutoOpenPopupNotEnough(GameUnit gameUnit)
    {
        // Each case clears the shop button's listeners before adding one, so the button does
        // exactly one thing per popup. Money and Gem both lead to OpenPanelShopGem, and units not
        // listed open nothing.
        switch (gameUnit)
        {
            case GameUnit.Money:
                txtTitlePopupMoney.SetText(ScriptLocalization.key_not_enough_gold);
                txtDescriptionPopupMoney.SetText(ScriptLocalization.key_not_enough_gold);
                ZUIManager.Instance.OpenPopup(popNotEnoughMoney);
                btnOpenShopMoney.onClick.RemoveAllListeners();
                btnOpenShopMoney.onClick.AddListener(() =>
                {
                    ZUIManager.Instance.Back();
                    OpenPanelShopGem();
                });
                break;
            case GameUnit.Gem:
                txtTitlePopupMoney.SetText(ScriptLocalization.key_not_enough_gem);
                txtDescriptionPopupMoney.SetText(ScriptLocalization.key_not_enough_gem);
                ZUIManager.Instance.OpenPopup(popNotEnoughMoney);
                btnOpenShopMoney.onClick.RemoveAllListeners();
                btnOpenShopMoney.onClick.AddListener(() =>
                {
                    ZUIManager.Instance.Back();
                    OpenPanelShopGem();
                });
                break;
            case GameUnit.CraftAircraft:
            case GameUnit.CraftWingman:
            case GameUnit.CraftDevice:
                // The %{item} placeholder in the not-enough text is filled with the craft term,
                // and the description adds a sprite tag; the button leads to the container shop.
                string str = ScriptLocalization.key_not_enough_item.Replace("%{item}", ScriptLocalization.key_craft);
                txtTitlePopupMoney.SetText(str);
                txtDescriptionPopupMoney.SetText(str + " <sprite=5>");
                ZUIManager.Instance.OpenPopup(popNotEnoughMoney);
                btnOpenShopMoney.onClick.RemoveAllListeners();
                btnOpenShopMoney.onClick.AddListener(() =>
                {
                    ZUIManager.Instance.Back();
                    OpenPanelShopContainer();
                });
                break;
        }
    }
    public void LoadingPreviewSpreadAttack()
    {
        ZUIManager.Instance.OpenPopup(popupPreviewSpreadAttack);
        StartCoroutine(TimerAsyncPreviewSpreadAttack());
    }
    IEnumerator TimerAsyncPreviewSpreadAttack()
    {
        // Esc-back is turned off and Back is blocked for the whole load; both are restored only at
        // the end of this coroutine.
        ZUIManager.Instance.EscIsBack = false;
        isLoadingPreview = true;

        cameraWatchPreview.SetActive(true);
        loadingPreviewSpreadAttack.SetActive(true);

        // The load starts 0.25 s after the camera and loader are shown.
        yield return new WaitForSeconds(0.25f);
        asyncPreviewSpreadAttack = SceneManager.LoadSceneAsync("PreivewSpreadAttack", LoadSceneMode.Additive);
        // With activation held, Unity stops progress at 0.9, so the loop below waits for that
        // value rather than for 1 or isDone.
        asyncPreviewSpreadAttack.allowSceneActivation = false;

        while (asyncPreviewSpreadAttack.progress < 0.9f)
        {
            yield return null;
        }

        // One more frame passes before the loader hides and activation is allowed.
        yield return null;

        loadingPreviewSpreadAttack.SetActive(false);
        asyncPreviewSpreadAttack.allowSceneActivation = true;

        ZUIManager.Instance.EscIsBack = true;
        // The flags clear once activation is allowed, which can be before the scene has finished
        // activating.
        isLoadingPreview = false;
    }

    public void ClosePreviewSpreadAttack()
    {
        cameraWatchPreview.SetActive(false);
        // The scene is unloaded only once the async load has completed; if the load never ran or
        // is still going, only the camera is hidden.
        if (asyncPreviewSpreadAttack != null && asyncPreviewSpreadAttack.isDone)
        {
            SceneManager.UnloadSceneAsync("PreivewSpreadAttack");
        }
    }
}

/*
 * Runs one page of a wrapping carousel of devices, and the shared detail panel when that page is
 * centered. Each page decides what to show by comparing its anchored x position with 750. The
 * centered page writes its index into the shared UISelectDeviceManager and rebuilds the panel:
 * stats, skill icons, counters and the listeners of six buttons. Pages left or right of center
 * pick the previous or next index, wrapping around the list. They only swap which spine preview is
 * active. Static upgrade-success events refresh the panel, but only through the page that is
 * exactly centered.
 */
using DG.Tweening;
using I2.Loc;
using MoreMountains.Tools;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class ItemDeviceWrap : MonoBehaviour
{
    /// <summary>
    /// Manager shared by every page; all pages write to the same panel, buttons and index fields on
    /// it.
    /// </summary>
    public UISelectDeviceManager uiSelectDeviceManager;
    /// <summary>
    /// Index into listDeviceInfoCache that this page shows. It is -1 from Awake until
    /// ResetIndexWrap, DelayResetIndexWrap or ForceChangeUI assigns it. SetupUISelf and
    /// SetupUIGlobal read the list at this index, so they need a valid value first.
    /// </summary>
    [Sirenix.OdinInspector.DisplayAsString]
    [Sirenix.OdinInspector.LabelText("Index Device")]
    public int tempIndexDevice;


    private RectTransform itemRect;
    private Tweener tweenShakeTab;
    [Header("Slot Resourse Device Spine")]
    public RectTransform rootStorePlane;
    /// <summary>
    /// Indexed by (int)DeviceKind in SetupUISelf, so it needs one entry per kind value, in enum
    /// order.
    /// </summary>
    public RectTransform[] spinePlane;
    /// <summary>
    /// Preview currently shown by this page; it is hidden before the next one is activated.
    /// </summary>
    private RectTransform tempDevice;
    /// <summary>
    /// Anchored x that marks the centered page. It is compared with == and !=, so a page counts as
    /// centered only when it sits exactly at 750.
    /// </summary>
    private float posXMiddle = 750;
    /// <summary>
    /// Set from the cost kind of the next level whenever SetupUIGlobal or OnUpgradedSuccess prices
    /// the upgrade. The upgrade listener reads it at click time, so it follows the latest refresh.
    /// </summary>
    private bool upgradeByMoney = true;

    private void Awake()
    {
        // Starts unassigned so the first ResetIndexWrap on a centered page sees a differing index
        // and claims it.
        itemRect = GetComponent<RectTransform>();
        tempIndexDevice = -1;
        DeviceHandler.OnUpgradedSuccess += OnUpgradedSuccess;
    }

    private void OnDestroy()
    {
        // Unsubscribing from the static event keeps a destroyed page from still being called on
        // upgrades.
        DeviceHandler.OnUpgradedSuccess -= OnUpgradedSuccess;
    }

    /// <summary>
    /// Entry point after the carousel moves. A centered page claims its index, rebuilds the panel
    /// and registers itself as itemCraftWrap[2], but only when the manager's index differs, so
    /// repeated calls do not rebuild listeners. Off-center pages defer their update.
    /// </summary>
    public void ResetIndexWrap()
    {
        if (itemRect.anchoredPosition3D.x == posXMiddle)
        {
            if (uiSelectDeviceManager.indexSelectDevice != tempIndexDevice)
            {
                uiSelectDeviceManager.indexSelectDevice = tempIndexDevice;
                SetupUIGlobal();
                uiSelectDeviceManager.itemCraftWrap[2] = this;
            }
        }
        else
        {
            ActiveDelayResetIndexWrap();
        }
    }
    /// <summary>
    /// Waits 0.03 s before reading indexSelectDevice, so a value set meanwhile by the centered page
    /// is seen. The true argument makes the delay ignore Time.timeScale.
    /// </summary>
    public void ActiveDelayResetIndexWrap()
    {
        DOVirtual.DelayedCall(0.03f, () =>
        {
            DelayResetIndexWrap();
        }, true);
    }
    /// <summary>
    /// Left of center shows the previous device and right shows the next, wrapping at both ends.
    /// Example with 5 devices: selected 0 gives the left page 4, and selected 4 gives the right
    /// page 0. At exactly 750 the index is kept and only the preview is refreshed.
    /// </summary>
    void DelayResetIndexWrap()
    {
        if (itemRect.anchoredPosition3D.x < posXMiddle)
        {
            int index = uiSelectDeviceManager.indexSelectDevice - 1;
            if (index < 0)
            {
                index = uiSelectDeviceManager.listDeviceInfoCache.Count - 1;
            }
            tempIndexDevice = index;
        }
        else if (itemRect.anchoredPosition3D.x > posXMiddle)
        {
            int index = uiSelectDeviceManager.indexSelectDevice + 1;
            if (index >= uiSelectDeviceManager.listDeviceInfoCache.Count)
            {
                index = 0;
            }
            tempIndexDevice = index;
        }
        SetupUISelf();
    }

    public void SetupUIGlobal()
    {
        // All six buttons are cleared first because the listeners added below capture this device;
        // without this, one click would also act on devices shown earlier.
        uiSelectDeviceManager.btnTryItNow.onClick.RemoveAllListeners();
        uiSelectDeviceManager.btnUpgrade.onClick.RemoveAllListeners();
        uiSelectDeviceManager.btnUseDevice.onClick.RemoveAllListeners();
        uiSelectDeviceManager.btnBuyPlaneByGem.onClick.RemoveAllListeners();
        uiSelectDeviceManager.btnBuyPlaneByGold.onClick.RemoveAllListeners();
        uiSelectDeviceManager.btnCraftPlane.onClick.RemoveAllListeners();

        // Locals captured by the listeners below, so each click acts on the device shown when the
        // panel was built.
        var deviceInfo = uiSelectDeviceManager.listDeviceInfoCache[tempIndexDevice];
        DeviceKind deviceKind = deviceInfo.id;
        int curLevel = deviceInfo.GetLevel();
        var deviceFakeInfo = DeviceUpgradeInfoWrapper.GetUpgradeInfoFake(deviceKind, curLevel);
        var deviceNextFakeInfo = DeviceUpgradeInfoWrapper.GetUpgradeInfoFake(deviceKind, curLevel + 1);
        var itemNextLevelUp = DeviceUpgradeInfoWrapper.GetGameUnitToUpgrade(curLevel + 1);
        int rank = deviceInfo.GetRank();

        // Skill icons 1 to 3 unlock progressively with rank, each paired with lock icon 0 to 2.
        // Rank below 3 locks all three, 3 to 4 unlocks the first, 5 to 6 the first two, and 7 or
        // more all three.
        if (rank >= 7)
        {
            uiSelectDeviceManager.imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[6];
            uiSelectDeviceManager.imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[7];
            uiSelectDeviceManager.imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[6];

            uiSelectDeviceManager.iconLockSkills[0].gameObject.SetActive(false);
            uiSelectDeviceManager.iconLockSkills[1].gameObject.SetActive(false);
            uiSelectDeviceManager.iconLockSkills[2].gameObject.SetActive(false);
        }
        else if (rank >= 5)
        {
            uiSelectDeviceManager.imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[6];
            uiSelectDeviceManager.imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[7];
            uiSelectDeviceManager.imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[6];

            uiSelectDeviceManager.iconLockSkills[0].gameObject.SetActive(false);
            uiSelectDeviceManager.iconLockSkills[1].gameObject.SetActive(false);
            uiSelectDeviceManager.iconLockSkills[2].gameObject.SetActive(true);
        }
        else if (rank >= 3)
        {
            uiSelectDeviceManager.imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[6];
            uiSelectDeviceManager.imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[7];
            uiSelectDeviceManager.imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[6];

            uiSelectDeviceManager.iconLockSkills[0].gameObject.SetActive(false);
            uiSelectDeviceManager.iconLockSkills[1].gameObject.SetActive(true);
            uiSelectDeviceManager.iconLockSkills[2].gameObject.SetActive(true);
        }
        else
        {
            uiSelectDeviceManager.imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[6];
            uiSelectDeviceManager.imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[7];
            uiSelectDeviceManager.imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[6];

            uiSelectDeviceManager.iconLockSkills[0].gameObject.SetActive(true);
            uiSelectDeviceManager.iconLockSkills[1].gameObject.SetActive(true);
            uiSelectDeviceManager.iconLockSkills[2].gameObject.SetActive(true);
        }
        // Icon 0 gets the unlocked sprite at every rank. SetNativeSize runs after the sprite swaps
        // so each icon matches its new sprite.
        uiSelectDeviceManager.imgNewUpgradeSkills[0].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[7];
        uiSelectDeviceManager.imgNewUpgradeSkills[0].image.SetNativeSize();
        uiSelectDeviceManager.imgNewUpgradeSkills[1].image.SetNativeSize();
        uiSelectDeviceManager.imgNewUpgradeSkills[2].image.SetNativeSize();
        uiSelectDeviceManager.imgNewUpgradeSkills[3].image.SetNativeSize();

        string kindSkill = "Device";
        // Builds one popup action per skill icon and hands them all to the mini popup. Icon
        // positions are sampled when this runs, on click, rather than at setup.
        var funcOpenNewSkillToPopupMini = new Action(() =>
        {
            var allActionSkills = new Action[uiSelectDeviceManager.imgNewUpgradeSkills.Length];
            var allPositionSkills = new Vector3[allActionSkills.Length];
            for (int i = 0; i < allActionSkills.Length; i++)
            {
                // Copy of the loop variable, so each lambda keeps its own index instead of all
                // seeing the final value of i.
                var index = i;
                allPositionSkills[index] = uiSelectDeviceManager.imgNewUpgradeSkills[index].transform.position;
                var upgradeSkill = new Action(() =>
                {
                    UIPopupInfoMini.Instance.ShowInfoSkill(kindSkill, index, allPositionSkills[index], true);
                });
                allActionSkills[index] = upgradeSkill;
            }

            UIPopupInfoMini.Instance.OnClickBtnOpenNewSkill(allActionSkills, allPositionSkills);
        });
        for (int i = 0; i < uiSelectDeviceManager.imgNewUpgradeSkills.Length; i++)
        {
            int index = i;
            // Cleared before adding, so repeated setups leave one handler per icon. A click forces
            // the popup open, shows that skill, then passes the popup every icon's action.
            uiSelectDeviceManager.imgNewUpgradeSkills[index].onClick.RemoveAllListeners();
            uiSelectDeviceManager.imgNewUpgradeSkills[index].onClick.AddListener(() =>
            {
                UIPopupInfoMini.ForceOpen();
                UIPopupInfoMini.Instance.ShowInfoSkill(kindSkill, index, uiSelectDeviceManager.imgNewUpgradeSkills[index].transform.position, true);
                funcOpenNewSkillToPopupMini();
            });
        }


        uiSelectDeviceManager.txtNameDevice.SetText(deviceInfo.name);
        // At max level only current stats are shown. Otherwise each stat shows the increase to the
        // next level; for example, power 100 now and 120 next displays 100+20.
        if (deviceInfo.isMaxLevel())
        {
            SetInfoValue(new[] { deviceFakeInfo.power, deviceFakeInfo.damage, deviceFakeInfo.dps, deviceFakeInfo.duration });

            uiSelectDeviceManager.sliderBarStar.value = deviceInfo.GetRank();
            uiSelectDeviceManager.sliderBarLevel.value = deviceInfo.GetSubrank();
            uiSelectDeviceManager.txtValueUpgrade.SetText(ScriptLocalization.key_max_upgrade);
        }
        else
        {
            SetInfoValue(new[] { deviceFakeInfo.power, deviceFakeInfo.damage, deviceFakeInfo.dps, deviceFakeInfo.duration },
                new[] { deviceNextFakeInfo.power - deviceFakeInfo.power, deviceNextFakeInfo.damage - deviceFakeInfo.damage, deviceNextFakeInfo.dps - deviceFakeInfo.dps, deviceNextFakeInfo.duration - deviceFakeInfo.duration });

            uiSelectDeviceManager.sliderBarStar.value = deviceInfo.GetRank();
            uiSelectDeviceManager.sliderBarLevel.value = deviceInfo.GetSubrank();
            // The upgrade and try buttons are wired only when the manager's slot is unlocked.
            if (uiSelectDeviceManager.slotInfo.isUnlocked)
            {
                if (deviceInfo.state == EquipmentState.Bought)
                {
                    // A money upgrade calls DeviceHandler.Upgrade and notifies the slot only when
                    // that returns true. Any other cost opens the promote popup for this device
                    // and hides the whole manager object, storing it in cacheObjectTabUpgrade.
                    uiSelectDeviceManager.btnUpgrade.onClick.AddListener(() =>
                    {
                        if (upgradeByMoney)
                        {
                            if (DeviceHandler.Instance.Upgrade(deviceKind))
                                uiSelectDeviceManager.uiSlotUpgrade.SlotNotify(null);
                        }
                        else
                        {
                            ZUIManager.Instance.OpenPopup("UI-Promote");
                            UIPromote newPopupPromote = ZUIManager.Instance.CurActivePopup.GetComponent<UIPromote>();
                            newPopupPromote.SetupUIPromoteByDevice(deviceInfo);
                            newPopupPromote.cacheObjectTabUpgrade = uiSelectDeviceManager.gameObject;
                            uiSelectDeviceManager.gameObject.SetActive(false);
                        }
                    });

                    if (itemNextLevelUp.kind == GameUnit.Money)
                    {
                        upgradeByMoney = true;
                        // Fills the localized placeholders with a TextMeshPro sprite tag and the
                        // next level's cost.
                        uiSelectDeviceManager.txtValueUpgrade.SetText(ScriptLocalization.key_price_upgrade_gold.Replace("%{icon_gold}", "<sprite=2> ").Replace("%{number}", itemNextLevelUp.value.ToString()));
                    }
                    else
                    {
                        upgradeByMoney = false;
                        uiSelectDeviceManager.txtValueUpgrade.SetText(ScriptLocalization.key_price_upgrade_promote.Replace("%{icon_module}", "<sprite=8>").Replace("%{number}", itemNextLevelUp.value.ToString()));
                    }

                    uiSelectDeviceManager.btnUpgrade.gameObject.SetActive(true);
                    uiSelectDeviceManager.btnTryItNow.gameObject.SetActive(false);
                }
                else
                {
                    uiSelectDeviceManager.btnUpgrade.gameObject.SetActive(false);
                    uiSelectDeviceManager.btnTryItNow.gameObject.SetActive(true);
                    // Devices not bought get a try button that loads a scene built from
                    // TryEquipment for this kind.
                    uiSelectDeviceManager.btnTryItNow.onClick.AddListener(() =>
                    {
                        LoadingManager.Instance.LoadingSceneWithAnimation(GameStatistic.Instance.TryEquipment(TryEquipment.TryDevice, (int)deviceKind));
                    });
                }
            }
        }


        // Module counts are shown whether or not the slot is unlocked.
        uiSelectDeviceManager.txtCountModule.SetText("{0}", deviceInfo.moduleNumber);
        uiSelectDeviceManager.txtCountGoldenModule.SetText("{0}", GameUnitWrapper.Instance.ModuleGoldenDevice);

        if (uiSelectDeviceManager.slotInfo.isUnlocked)
        {
            switch (deviceInfo.state)
            {
                case EquipmentState.Locking:
                    uiSelectDeviceManager.CheckStatePlane(StatePlaneUpgrade.Lock);
                    // The sprite array is indexed by the user rank needed to unlock, so it must
                    // cover every value that method returns.
                    uiSelectDeviceManager.imgRankUnlockDevice.sprite = ResourceChapter.Instance.sprIconRankUnlockAircraft[deviceInfo.GetUserRankToUnlock()];
                    uiSelectDeviceManager.imgRankUnlockDevice.SetNativeSize();
                    break;
                case EquipmentState.Unlocked:
                    if (deviceInfo.GetBuildState() == EquipmentBuildState.Buy)
                    {
                        uiSelectDeviceManager.CheckStatePlane(StatePlaneUpgrade.Sell);
                        var deviceUpgradeInfo = uiSelectDeviceManager.uiSlotUpgrade;
                        // Both prices are captured once here, and the buy listeners charge these
                        // values.
                        var priceGem = deviceInfo.GetGemToBuy();
                        var priceGold = deviceInfo.GetMoneyToBuy();
                        uiSelectDeviceManager.txtValueBuyGem.SetText("{0} <sprite=3>", priceGem);
                        uiSelectDeviceManager.txtValueBuyGold.SetText("{0} <sprite=2>", priceGold);
                        uiSelectDeviceManager.btnBuyPlaneByGem.onClick.AddListener(() =>
                        {
                            // MinusGem returning false opens the not-enough popup and nothing is
                            // bought. On success the device is bought, the panel rebuilt, slot
                            // items refreshed and a log line sent.
                            if (GameUnitWrapper.Instance.MinusGem(priceGem))
                            {
                                DeviceHandler.Instance.Buy(deviceKind);
                                BuySuccessDevice();
                                SelectedDevice(deviceKind);
                                GameStatistic.Instance.logForServer += "Gem -" + priceGem + " buy D " + deviceKind.ToString();
                                GameStatistic.Instance.UpdateToServer();
                            }
                            else
                            {
                                uiSelectDeviceManager.uiSlotUpgrade.AutoOpenPopupNotEnough(GameUnit.Gem);
                            }
                        });
                        uiSelectDeviceManager.btnBuyPlaneByGold.onClick.AddListener(() =>
                        {
                            if (GameUnitWrapper.Instance.MinusMoney(priceGold))
                            {
                                DeviceHandler.Instance.Buy(deviceKind);
                                BuySuccessDevice();
                                SelectedDevice(deviceKind);
                                GameStatistic.Instance.logForServer += "Gold -" + priceGold + " buy D " + deviceKind.ToString();
                                GameStatistic.Instance.UpdateToServer();
                            }
                            else
                            {
                                uiSelectDeviceManager.uiSlotUpgrade.AutoOpenPopupNotEnough(GameUnit.Money);
                            }
                        });
                    }
                    else if (deviceInfo.GetBuildState() == EquipmentBuildState.Craft)
                    {
                        uiSelectDeviceManager.CheckStatePlane(StatePlaneUpgrade.Craft);
                        uiSelectDeviceManager.txtValueModuleCraft.SetText("{0}/{1} <sprite=5>", deviceInfo.craftNumber, deviceInfo.GetCraftToCombine());
                        uiSelectDeviceManager.btnCraftPlane.onClick.AddListener(() =>
                        {
                            // Compares the craft count at click time, so crafting proceeds once
                            // the required number is reached.
                            if (deviceInfo.craftNumber >= deviceInfo.GetCraftToCombine())
                            {
                                Debug.Log("Buy Device By Craft " + deviceInfo.craftNumber);
                                DeviceHandler.Instance.Buy(deviceKind);
                                BuySuccessDevice();
                                SelectedDevice(deviceKind);
                            }
                            else
                            {
                                uiSelectDeviceManager.uiSlotUpgrade.AutoOpenPopupNotEnough(GameUnit.CraftDevice);
                            }
                        });
                    }
                    else
                    {
                        // Build states other than Buy and Craft show the event panel with no
                        // button wired.
                        uiSelectDeviceManager.CheckStatePlane(StatePlaneUpgrade.Event);
                    }
                    break;
                case EquipmentState.Bought:
                    // A device already used by this slot shows as selected. Otherwise the use
                    // button equips it into the slot, plays the effect and refreshes every slot
                    // item's badge.
                    if (uiSelectDeviceManager.slotInfo.CheckUsingDeviceKind(deviceKind))
                    {
                        uiSelectDeviceManager.CheckStatePlane(StatePlaneUpgrade.Selected);
                    }
                    else
                    {
                        uiSelectDeviceManager.CheckStatePlane(StatePlaneUpgrade.Bought);
                        uiSelectDeviceManager.btnUseDevice.onClick.AddListener(() =>
                        {
                            Debug.Log("Used Device : " + deviceInfo.id);
                            uiSelectDeviceManager.uiSlotUpgrade.PoolEffectUsePlane();
                            PopupBounce.Instance.SetContentPopupBounce("Device Selected");
                            uiSelectDeviceManager.CheckStatePlane(StatePlaneUpgrade.Selected);
                            SlotHandler.Instance.EquipDevice(uiSelectDeviceManager.slotInfo.id, deviceKind);
                            SelectedDevice(deviceKind);
                        });
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Only the exactly centered page reacts. It re-reads the upgraded kind from DeviceHandler and
    /// refreshes stats, bars and price text like SetupUIGlobal, without rebuilding listeners. The
    /// existing upgrade listener reads the new upgradeByMoney when clicked.
    /// </summary>
    private void OnUpgradedSuccess(DeviceKind deviceKind)
    {
        if (itemRect.anchoredPosition3D.x != posXMiddle) return;

        DeviceInfo deviceInfo = DeviceHandler.Instance.GetDeviceInfo(deviceKind);
        int curLevel = deviceInfo.GetLevel();
        var deviceFakeInfo = DeviceUpgradeInfoWrapper.GetUpgradeInfoFake(deviceKind, curLevel);
        var deviceNextFakeInfo = DeviceUpgradeInfoWrapper.GetUpgradeInfoFake(deviceKind, curLevel + 1);
        var itemNextLevelUp = DeviceUpgradeInfoWrapper.GetGameUnitToUpgrade(curLevel + 1);

        if (deviceInfo.isMaxLevel()) // Is Level Max
        {
            // At max level the upgrade button loses its listener, so further clicks do nothing.
            uiSelectDeviceManager.btnUpgrade.onClick.RemoveAllListeners();

            SetInfoValue(new[] { deviceFakeInfo.power, deviceFakeInfo.damage, deviceFakeInfo.dps, deviceFakeInfo.duration });

            uiSelectDeviceManager.sliderBarStar.value = deviceInfo.GetRank();
            uiSelectDeviceManager.sliderBarLevel.value = deviceInfo.GetSubrank();
            uiSelectDeviceManager.txtValueUpgrade.SetText(ScriptLocalization.key_max_upgrade);
            uiSelectDeviceManager.uiSlotUpgrade.PoolEffectUpgrade(2);
        }
        else
        {
            SetInfoValue(new[] { deviceFakeInfo.power, deviceFakeInfo.damage, deviceFakeInfo.dps, deviceFakeInfo.duration },
               new[] { deviceNextFakeInfo.power - deviceFakeInfo.power, deviceNextFakeInfo.damage - deviceFakeInfo.damage, deviceNextFakeInfo.dps - deviceFakeInfo.dps, deviceNextFakeInfo.duration - deviceFakeInfo.duration });

            uiSelectDeviceManager.sliderBarStar.value = deviceInfo.GetRank();
            uiSelectDeviceManager.sliderBarLevel.value = deviceInfo.GetSubrank();

            if (itemNextLevelUp.kind == GameUnit.Money)
            {
                upgradeByMoney = true;
                uiSelectDeviceManager.txtValueUpgrade.SetText(ScriptLocalization.key_price_upgrade_gold.Replace("%{icon_gold}", "<sprite=2> ").Replace("%{number}", itemNextLevelUp.value.ToString()));
            }
            else
            {
                upgradeByMoney = false;
                uiSelectDeviceManager.txtValueUpgrade.SetText(ScriptLocalization.key_price_upgrade_promote.Replace("%{icon_module}", "<sprite=8>").Replace("%{number}", itemNextLevelUp.value.ToString()));
            }

            uiSelectDeviceManager.uiSlotUpgrade.PoolEffectUpgrade(2);
        }
        if (tweenShakeTab == null)
        {
            tweenShakeTab.ForceInit();
            // The shake lasts 0.3 s with 15-unit x/y strength, 40 vibrato and no randomness.
            // OnComplete clears the field, so a later upgrade can start a new shake once this one
            // ends.
            tweenShakeTab = uiSelectDeviceManager.transform.DOShakePosition(0.3f, new Vector3(15, 15, 0), 40, 0).OnComplete(() =>
            {
                tweenShakeTab = null;
            });
        }
    }

    /// <summary>
    /// Row i is shown only when its value is above 0; zero or negative hides its parent object.
    /// txtValueInfos needs at least as many entries as the array, four here.
    /// </summary>
    private void SetInfoValue(float[] arrayValue)
    {
        for (int i = 0; i < arrayValue.Length; i++)
        {
            if (arrayValue[i] > 0) uiSelectDeviceManager.txtValueInfos[i].transform.parent.gameObject.SetActive(true);
            else uiSelectDeviceManager.txtValueInfos[i].transform.parent.gameObject.SetActive(false);

            uiSelectDeviceManager.txtValueInfos[i].SetText(arrayValue[i].ToString());
        }
    }
    /// <summary>
    /// arrayValue2 must be at least as long as arrayValue1. Each row shows the current value
    /// followed by a green +increase, such as 100+20.
    /// </summary>
    private void SetInfoValue(float[] arrayValue1, float[] arrayValue2)
    {
        for (int i = 0; i < arrayValue1.Length; i++)
        {
            if (arrayValue1[i] > 0) uiSelectDeviceManager.txtValueInfos[i].transform.parent.gameObject.SetActive(true);
            else uiSelectDeviceManager.txtValueInfos[i].transform.parent.gameObject.SetActive(false);

            uiSelectDeviceManager.txtValueInfos[i].SetText(string.Format("{0}<color=#C9F47C>+{1}</color>", arrayValue1[i], arrayValue2[i]));
        }
    }

    private void BuySuccessDevice()
    {
        Debug.Log("Buy Device Successfully");
        // Rebuilding the panel rewires the buttons for the device's state after buying.
        SetupUIGlobal();
    }

    /// Sữ lý chọn
    private void SelectedDevice(DeviceKind deviceKind)
    {
        // Refreshes every registered slot item's state tone, buy icon and slot badge after a buy
        // or equip.
        int length = uiSelectDeviceManager.lstItemSlotDevice.Count;
        if (length > 0)
        {
            for (int i = 0; i < length; i++)
            {
                uiSelectDeviceManager.lstItemSlotDevice[i].SetupStateDevice();
                uiSelectDeviceManager.lstItemSlotDevice[i].SetupSlotSelected(deviceKind);
            }
        }
    }

    /// <summary>
    /// Only off-center pages switch their preview to the given index; the centered page ignores the
    /// call.
    /// </summary>
    public void ForceChangeUI(int index)
    {
        if (itemRect.anchoredPosition3D.x != posXMiddle)
        {
            tempIndexDevice = index;
            SetupUISelf();
        }
    }
    /// <summary>
    /// Touches only this page's spine preview, not the shared panel. The previous preview is hidden
    /// before the new one is shown.
    /// </summary>
    public void SetupUISelf()
    {
        if (tempDevice != null) tempDevice.gameObject.SetActive(false);

        DeviceKind deviceKind = uiSelectDeviceManager.listDeviceInfoCache[tempIndexDevice].id;
        tempDevice = spinePlane[(int)deviceKind];
        tempDevice.gameObject.SetActive(true);
    }
}

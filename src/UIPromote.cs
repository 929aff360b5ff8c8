/*
 * Shows a promote popup for an aircraft, wingman or device. Two item views show the current and
 * next level, and stat rows show each current value with its gain. Two stacked sliders show local
 * and golden modules against the count needed for the next level. Each Setup method builds a
 * refresh closure, stores it in the static cacheRefreshSliderModule and runs it at once. That
 * closure also rewires the accept button: a successful Upgrade plays a drain-shake-showcase
 * animation, and a failed one opens a mini popup that links to the shop. Close clears the closure,
 * resets the animated view, re-shows the upgrade tab and refreshes the items selected in the
 * upgrade menu.
 */
using System;
using DG.Tweening;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI.Extensions;
using UnityEngine.UI;
using SkyGameKit;

public class UIPromote : Popup {
    [Header("Info Promote Field")]
    public RectTransform rootItemInfoPromote;
    /// <summary>
    /// Slot 0 is the view assigned in the inspector and is used for the current level. Awake
    /// replaces slot 1 with a clone of slot 0, so the array needs at least two entries, and
    /// anything assigned to slot 1 in the inspector is discarded.
    /// </summary>
    public ItemInfoPromote[] itemInfoPromotes;

    public Button btnAcceptUpgrade;

    [Header("Info Properties")]
    public TextMeshProUGUI[] txtValueInfos;

    [Header("Info Module")]
    public RectTransform objBorderLocalModule;
    public UILineRenderer lineLocalModule;
    public RectTransform objBorderGoldModule;
    /// <summary>
    /// SetupInfoModule moves points 2 and 3 of this line horizontally so it points at the middle of
    /// the golden slider segment.
    /// </summary>
    public UILineRenderer lineGoldModule;
    public TextMeshProUGUI txtProgressModule;
    public UIInfoModule uiInfoLocalModule;
    public UIInfoModule uiInfoGoldenModule;
    public Slider sliderLocalModule;
    public Slider sliderGoldModule;

    [Header("Showcase")]
    public RectTransform popupShowcasePromote;

    /// <summary>
    /// Close calls SetActive on this without a null check, so it must be assigned before the popup
    /// closes.
    /// </summary>
    [HideInInspector] public GameObject cacheObjectTabUpgrade;
    /// <summary>
    /// Holds the refresh closure for the unit currently shown, so it can be run again while the
    /// popup is open; Close sets it back to null.
    /// </summary>
    public static Action cacheRefreshSliderModule;

    #region MonoBehaviour Callbacks

    public override void Awake() {
        base.Awake();

        // The clone is made before slot 0's last-star box is hidden below, so the clone keeps that
        // box visible.
        var itemInfoPromoteInstantiate = Instantiate(itemInfoPromotes[0]);
        itemInfoPromoteInstantiate.transform.SetParent(rootItemInfoPromote);
        itemInfoPromoteInstantiate.transform.localScale = Vector3.one * 0.9f;
        // Mirrors slot 0 across x = 0 at 0.9 scale; for example, slot 0 at x = -200 puts the clone
        // at x = 200 with the same y and z.
        itemInfoPromoteInstantiate.transform.localPosition = new Vector3(-itemInfoPromotes[0].transform.localPosition.x, itemInfoPromotes[0].transform.localPosition.y,
            itemInfoPromotes[0].transform.localPosition.z);

        itemInfoPromotes[1] = itemInfoPromoteInstantiate;

        itemInfoPromotes[0].transform.FindInChildren("BoxIconLastStar").gameObject.SetActive(false);
    }

    #endregion

    #region Virtual

    /// <summary>
    /// Undoes what the Setup methods and the success animation changed, so the next Setup starts
    /// from the Awake layout.
    /// </summary>
    public override void Close() {
        base.Close();

        // Dropping the closure keeps a later invoke from refreshing a unit this popup no longer
        // shows.
        cacheRefreshSliderModule = null;

        // The success animation scales slot 1 up to 1.4 and moves it up. This puts it back to the
        // resting 0.9 scale and mirrored position so the next open starts from the same layout.
        itemInfoPromotes[1].transform.DOKill();
        itemInfoPromotes[1].transform.localScale = Vector3.one * 0.9f;
        itemInfoPromotes[1].transform.localPosition = new Vector3(-itemInfoPromotes[0].transform.localPosition.x, itemInfoPromotes[0].transform.localPosition.y,
            itemInfoPromotes[0].transform.localPosition.z);
        popupShowcasePromote.gameObject.SetActive(false);

        cacheObjectTabUpgrade.SetActive(true);

        // Re-applies data to the selected items in the upgrade menu so they show any level gained
        // while the popup was open.
        UpdateInfoUpgrade();
    }

    #endregion

    #region Setup UI Promote

    /// <summary>
    /// The closure captures aircraftInfo and reads its level and module count each time it runs, so
    /// running it after an upgrade shows the new state.
    /// </summary>
    public void SetupUIPromoteByAircraft(AircraftInfo aircraftInfo) {
        cacheRefreshSliderModule = () => {
            itemInfoPromotes[0].SetupInfoAircraft(aircraftInfo, 0);
            itemInfoPromotes[1].SetupInfoAircraft(aircraftInfo, 1);

            // Stats are fetched for the current level and the next one, and the second array is
            // the per-stat gain; for example, power 120 now and 150 next displays as 120+30. Rows
            // given -1 are hidden.
            var aircraftInfoWrapper = AircraftUpgradeInfoWrapper.GetAircraftInfoFake(aircraftInfo.id, aircraftInfo.GetLevel());
            var nextAircraftInfoWrapper = AircraftUpgradeInfoWrapper.GetAircraftInfoFake(aircraftInfo.id, aircraftInfo.GetLevel() + 1);
            SetInfoValue(
                new double[] {
                    aircraftInfoWrapper.power, aircraftInfoWrapper.dmg, aircraftInfoWrapper.dps, aircraftInfoWrapper.hp, -1,
                },
                new double[] {
                    nextAircraftInfoWrapper.power - aircraftInfoWrapper.power, nextAircraftInfoWrapper.dmg - aircraftInfoWrapper.dmg,
                    nextAircraftInfoWrapper.dps - aircraftInfoWrapper.dps, nextAircraftInfoWrapper.hp - aircraftInfoWrapper.hp, -1,
                });

            // SetNativeSize runs before the doubling, so repeated refreshes don't compound: a
            // 64x64 sprite always ends at 128x128.
            uiInfoLocalModule.icon.sprite = ResourceChapter.Instance.iconAircraftKinds[(int) aircraftInfo.id];
            uiInfoLocalModule.icon.SetNativeSize();
            uiInfoLocalModule.icon.rectTransform.sizeDelta *= 2f;

            uiInfoGoldenModule.icon.sprite = ResourceChapter.Instance.sprIconGoldenAircraftModule;
            uiInfoGoldenModule.icon.SetNativeSize();
            uiInfoGoldenModule.icon.rectTransform.sizeDelta *= 2f;

            // Item2 of the returned tuple is used as the module count required to reach the next
            // level.
            SetupInfoModule(aircraftInfo.moduleNumber, GameUnitWrapper.Instance.ModuleGoldenAircraft, AircraftUpgradeInfoWrapper.GetGameUnitToUpgrade(aircraftInfo.GetLevel() + 1).Item2);

            btnAcceptUpgrade.gameObject.SetActive(true);
            // Clearing listeners first keeps repeated refreshes from stacking handlers, which
            // would make one click call Upgrade several times.
            btnAcceptUpgrade.onClick.RemoveAllListeners();
            btnAcceptUpgrade.onClick.AddListener(() => {
                if (AircraftHandler.Instance.Upgrade(aircraftInfo.id)) {
                    // Hiding the button stops a second click while the success animation is
                    // running.
                    btnAcceptUpgrade.gameObject.SetActive(false);

                    DOTween.Play("ShakeMerge");

                    // With two yoyo loops the local bar drains to 0 and returns to its value over
                    // 2.8 s, while the golden bar drains over 1.6 s and the progress text
                    // scrambles down to "0" over 3 s.
                    sliderLocalModule.DOValue(0f, 1.4f).SetLoops(2, LoopType.Yoyo);
                    sliderGoldModule.DOValue(0f, 1.6f);

                    txtProgressModule.DOText("0", 3f, true, ScrambleMode.Numerals);

                    lineGoldModule.gameObject.SetActive(false);

                    //Delay
                    this.Delay(1.365f, () => {
                        itemInfoPromotes[1].transform.parent.DOShakePosition(.3f, new Vector3(15, 15, 0), 40, 0f).OnComplete(() => {
                            popupShowcasePromote.gameObject.SetActive(true);

                            itemInfoPromotes[1].transform.DOScale(1.4f, .35f);
                            itemInfoPromotes[1].transform.DOMoveY(2f, .5f).SetEase(Ease.InQuad);
                        });
                    });
                }
                else {
                    // When Upgrade fails, the mini popup opens for this aircraft's module kind.
                    // Its shop button calls Back, then opens shop tab 1.
                    UIPopupInfoMini.ForceOpen();
                    UIPopupInfoMini.Instance.aircraftKind = aircraftInfo.id;
                    UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.XAircraftModule, 1);
                    UIPopupInfoMini.Instance.SetupActionForButtonShopInPopupMini2(() => {
                        ZUIManager.Instance.Back();

                        ZUIManager.Instance.OpenPopup("UI-PanelShop");
                        ZUIManager.Instance.CurActivePopup.GetComponent<PanelShop>().ForceOpenTabShop(1);
                    });
                }
            });
        };

        cacheRefreshSliderModule();
    }

    public void SetupUIPromoteByWingman(WingmanInfo wingmanInfo) {
        // Same flow as the aircraft version. Stat rows 0 to 2 come from the three damage-per-hit
        // values, and rows 3 and 4 are hidden.
        cacheRefreshSliderModule = () => {
            var moduleNumber = wingmanInfo.moduleNumber;
            var moduleGolden = GameUnitWrapper.Instance.ModuleGoldenWingman;
            // Item2 of the tuple is read as the modules needed for the next level, matching the
            // aircraft path.
            var maxModule = WingmanUpgradeInfoWrapper.GetGameUnitToUpgrade(wingmanInfo.GetLevel() + 1).Item2;

            itemInfoPromotes[0].SetupInfoWingman(wingmanInfo, 0);
            itemInfoPromotes[1].SetupInfoWingman(wingmanInfo, 1);

            var infoDamagePerHit = WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfoFake(wingmanInfo.id, wingmanInfo.GetLevel());
            var nextInfoDamagePerHit = WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfoFake(wingmanInfo.id, wingmanInfo.GetLevel() + 1);
            SetInfoValue(
                new double[] {infoDamagePerHit[0], infoDamagePerHit[1], infoDamagePerHit[2], -1, -1},
                new double[] {
                    nextInfoDamagePerHit[0] - infoDamagePerHit[0], nextInfoDamagePerHit[1] - infoDamagePerHit[1], nextInfoDamagePerHit[2] - infoDamagePerHit[2],
                    -1, -1
                });

            uiInfoLocalModule.icon.sprite = ResourceChapter.Instance.iconWingManKinds[(int) wingmanInfo.id];
            uiInfoLocalModule.icon.SetNativeSize();
            uiInfoLocalModule.icon.rectTransform.sizeDelta *= 2f;

            uiInfoGoldenModule.icon.sprite = ResourceChapter.Instance.sprIconGoldenWingmanModule;
            uiInfoGoldenModule.icon.SetNativeSize();
            uiInfoGoldenModule.icon.rectTransform.sizeDelta *= 2f;

            SetupInfoModule(moduleNumber, moduleGolden, maxModule);

            btnAcceptUpgrade.gameObject.SetActive(true);
            // Clearing first keeps one click from running several stacked Upgrade handlers after
            // repeated refreshes.
            btnAcceptUpgrade.onClick.RemoveAllListeners();
            btnAcceptUpgrade.onClick.AddListener(() => {
                if (WingmanHandler.Instance.Upgrade(wingmanInfo.id)) {
                    btnAcceptUpgrade.gameObject.SetActive(false);

                    DOTween.Play("ShakeMerge");

                    sliderLocalModule.DOValue(0f, 1.4f).SetLoops(2, LoopType.Yoyo);
                    sliderGoldModule.DOValue(0f, 1.6f);

                    txtProgressModule.DOText("0", 3f, true, ScrambleMode.Numerals);

                    lineGoldModule.gameObject.SetActive(false);

                    //Delay
                    this.Delay(1.365f, () => {
                        itemInfoPromotes[1].transform.parent.DOShakePosition(.3f, new Vector3(15, 15, 0), 40, 0f).OnComplete(() => {
                            popupShowcasePromote.gameObject.SetActive(true);

                            itemInfoPromotes[1].transform.DOScale(1.4f, .35f);
                            itemInfoPromotes[1].transform.DOMoveY(2f, .5f).SetEase(Ease.InQuad);
                        });
                    });
                }
                else {
                    UIPopupInfoMini.ForceOpen();
                    UIPopupInfoMini.Instance.wingmanKind = wingmanInfo.id;
                    UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.XWingmanModule, 1);
                    UIPopupInfoMini.Instance.SetupActionForButtonShopInPopupMini2(() => {
                        ZUIManager.Instance.Back();

                        ZUIManager.Instance.OpenPopup("UI-PanelShop");
                        ZUIManager.Instance.CurActivePopup.GetComponent<PanelShop>().ForceOpenTabShop(1);
                    });
                }
            });
        };

        cacheRefreshSliderModule();
    }

    public void SetupUIPromoteByDevice(DeviceInfo deviceInfo) {
        // Same flow as the other two, except that the required module count comes from .value, row
        // 3 is hidden and row 4 shows duration and its gain.
        cacheRefreshSliderModule = () => {
            var moduleNumber = deviceInfo.moduleNumber;
            var moduleGolden = GameUnitWrapper.Instance.ModuleGoldenDevice;
            var maxModule = DeviceUpgradeInfoWrapper.GetGameUnitToUpgrade(deviceInfo.GetLevel() + 1).value;

            itemInfoPromotes[0].SetupInfoDevice(deviceInfo, 0);
            itemInfoPromotes[1].SetupInfoDevice(deviceInfo, 1);

            var infoDevice = DeviceUpgradeInfoWrapper.GetUpgradeInfoFake(deviceInfo.id, deviceInfo.GetLevel());
            var nextInfoDevice = DeviceUpgradeInfoWrapper.GetUpgradeInfoFake(deviceInfo.id, deviceInfo.GetLevel() + 1);
            SetInfoValue(
                new double[] {infoDevice.power, infoDevice.damage, infoDevice.dps, -1, infoDevice.duration},
                new double[] {
                    nextInfoDevice.power - infoDevice.power, nextInfoDevice.damage - infoDevice.damage, nextInfoDevice.dps - infoDevice.dps,
                    -1, nextInfoDevice.duration - infoDevice.duration
                });

            uiInfoLocalModule.icon.sprite = ResourceChapter.Instance.iconDeviceKinds[(int) deviceInfo.id];
            uiInfoLocalModule.icon.SetNativeSize();
            uiInfoLocalModule.icon.rectTransform.sizeDelta *= 2f;

            uiInfoGoldenModule.icon.sprite = ResourceChapter.Instance.sprIconGoldenDeviceModule;
            uiInfoGoldenModule.icon.SetNativeSize();
            uiInfoGoldenModule.icon.rectTransform.sizeDelta *= 2f;

            SetupInfoModule(moduleNumber, moduleGolden, maxModule);

            btnAcceptUpgrade.gameObject.SetActive(true);
            btnAcceptUpgrade.onClick.RemoveAllListeners();
            // On success this plays the same animation as the other unit kinds; on failure it
            // opens the mini popup for device modules.
            btnAcceptUpgrade.onClick.AddListener(() => {
                if (DeviceHandler.Instance.Upgrade(deviceInfo.id)) {
                    btnAcceptUpgrade.gameObject.SetActive(false);

                    DOTween.Play("ShakeMerge");

                    sliderLocalModule.DOValue(0f, 1.4f).SetLoops(2, LoopType.Yoyo);
                    sliderGoldModule.DOValue(0f, 1.6f);

                    txtProgressModule.DOText("0", 3f, true, ScrambleMode.Numerals);

                    lineGoldModule.gameObject.SetActive(false);

                    //Delay
                    this.Delay(1.365f, () => {
                        itemInfoPromotes[1].transform.parent.DOShakePosition(.3f, new Vector3(15, 15, 0), 40, 0f).OnComplete(() => {
                            popupShowcasePromote.gameObject.SetActive(true);

                            itemInfoPromotes[1].transform.DOScale(1.4f, .35f);
                            itemInfoPromotes[1].transform.DOMoveY(2f, .5f).SetEase(Ease.InQuad);
                        });
                    });
                }
                else {
                    UIPopupInfoMini.ForceOpen();
                    UIPopupInfoMini.Instance.deviceKind = deviceInfo.id;
                    UIPopupInfoMini.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.XDeviceModule, 1);
                    UIPopupInfoMini.Instance.SetupActionForButtonShopInPopupMini2(() => {
                        ZUIManager.Instance.Back();

                        ZUIManager.Instance.OpenPopup("UI-PanelShop");
                        ZUIManager.Instance.CurActivePopup.GetComponent<PanelShop>().ForceOpenTabShop(1);
                    });
                }
            });
        };

        cacheRefreshSliderModule();
    }

    #endregion

    /// <summary>
    /// Shows a row only when its current value is above 0, so both -1 and 0 hide it; for example,
    /// 120 and 30 render as 120 followed by +30 in green. The loop follows arrayValue1's length, so
    /// arrayValue2 and txtValueInfos need at least as many entries.
    /// </summary>
    private void SetInfoValue(double[] arrayValue1, double[] arrayValue2) {
        for (int i = 0; i < arrayValue1.Length; i++) {
            if (arrayValue1[i] > 0) {
                txtValueInfos[i].SetText($"{arrayValue1[i]}<color=#C9F47C>+{arrayValue2[i]}</color>");

                txtValueInfos[i].transform.parent.gameObject.SetActive(true);
            } else {
                txtValueInfos[i].transform.parent.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Example: 3 local, 2 golden, 10 required gives local fraction 0.3, golden fraction 0.2 and
    /// the text "5/10". The division is in float, so a required count of 0 yields infinity or NaN
    /// instead of throwing.
    /// </summary>
    private void SetupInfoModule(int numberLocalModule, int numberGoldModule, int maxModuleUpgrade) {
        var valueLocalModuleDivMax = (float) numberLocalModule / maxModuleUpgrade;
        var valueGoldModuleDivMax = (float) numberGoldModule / maxModuleUpgrade;

        uiInfoLocalModule.txtAmount.SetText("{0}", numberLocalModule);
        uiInfoGoldenModule.txtAmount.SetText("{0}", numberGoldModule);

        txtProgressModule.SetText("{0}/{1}", numberLocalModule + numberGoldModule, maxModuleUpgrade);

        // Each border and line shows only when its module count is nonzero. The exception is when
        // local modules alone reach the requirement: then the golden border stays visible but its
        // line is hidden.
        if (numberLocalModule == 0) {
            objBorderLocalModule.gameObject.SetActive(false);
            lineLocalModule.gameObject.SetActive(false);

            if (numberGoldModule == 0) {
                //Gold = 0

                objBorderGoldModule.gameObject.SetActive(false);
                lineGoldModule.gameObject.SetActive(false);
            } else {
                //Gold != 0

                objBorderGoldModule.gameObject.SetActive(true);
                lineGoldModule.gameObject.SetActive(true);
            }
        } else {
            objBorderLocalModule.gameObject.SetActive(true);
            lineLocalModule.gameObject.SetActive(true);

            if (valueLocalModuleDivMax >= 1) {
                //Local = 100%

                objBorderGoldModule.gameObject.SetActive(true);
                lineGoldModule.gameObject.SetActive(false);
            }
            else {
                if (numberGoldModule == 0) {
                    objBorderGoldModule.gameObject.SetActive(false);
                    lineGoldModule.gameObject.SetActive(false);
                } else {
                    objBorderGoldModule.gameObject.SetActive(true);
                    lineGoldModule.gameObject.SetActive(true);
                }
            }
        }

        sliderLocalModule.value = valueLocalModuleDivMax;
        // The golden slider holds the running total, so its visible part starts where the local
        // bar ends; Unity's Slider clamps both values to its min and max.
        sliderGoldModule.value = valueLocalModuleDivMax + valueGoldModuleDivMax;

        // This must run after both slider values are set, because the midpoint is read back from
        // them.
        var positionGoldModuleX = -MidPointOfGoldModule();
        lineGoldModule.m_points[2] = new Vector2(positionGoldModuleX, lineGoldModule.m_points[2].y);
        lineGoldModule.m_points[3] = new Vector2(positionGoldModuleX, lineGoldModule.m_points[3].y);

        lineGoldModule.UseNativeSize = !lineGoldModule.UseNativeSize;
    }

    /// <summary>
    /// Finds the x of the golden segment's centre in the slider's anchored space and returns the
    /// golden border's x minus that. The left edge is taken as x minus half the width, which only
    /// holds for a horizontally centred pivot. Example: slider at 0, width 400, values 0.3 and 0.5:
    /// left edge -200, local end -80, midpoint -80 + 0.1*400 = -40; with the border at 100 the
    /// result is 140.
    /// </summary>
    private float MidPointOfGoldModule() {
        var rectTransform = sliderGoldModule.GetComponent<RectTransform>();

        var xGoldModule = rectTransform.anchoredPosition3D.x;

        var startLocalModule = xGoldModule - rectTransform.sizeDelta.x / 2;
        var endLocalModule = rectTransform.sizeDelta.x * sliderLocalModule.value + startLocalModule;

        var midGold = endLocalModule + (sliderGoldModule.value - sliderLocalModule.value) / 2 * rectTransform.sizeDelta.x;

        return objBorderGoldModule.anchoredPosition3D.x - midGold;
    }

    public void ClosePopup() {
        // Closing through the UI manager leads to Close, which resets this popup's state.
        ZUIManager.Instance.ClosePopup(this);
    }

    public void OpenPanelShopGem() {
        ZUIManager.Instance.OpenPopup("UI-PanelShop");
        // Opens the shop on tab 3, unlike the failed-upgrade path, which opens tab 1.
        ZUIManager.Instance.CurActivePopup.GetComponent<PanelShop>().ForceOpenTabShop(3);
    }

    public void OpenPanelShopEnergy() {
        ZUIManager.Instance.OpenPopup("UI-ShopEnergy");
    }

    /// <summary>
    /// Re-sets each selector's selected item to its own data index, which reloads that item's
    /// display. Selectors with no selection are skipped.
    /// </summary>
    private void UpdateInfoUpgrade() {
        var uiUpgrade = UIMenuManager.Instance.uiUpgrade.GetComponent<UISlotUpgrade>();
        var itemSelectAircraft = uiUpgrade.uiSelectAircraftManager.itemSelected;
        var itemSelectWingman = uiUpgrade.uiSelectWingmanManager.itemSelected;
        var itemSelectDevice = uiUpgrade.uiSelectDeviceManager.itemSelected;
        if (itemSelectAircraft != null) {
            itemSelectAircraft.SetItemData(uiUpgrade.uiSelectAircraftManager.itemSelected.mItemDataIndex);
        }

        if (itemSelectWingman != null) {
            itemSelectWingman.SetItemData(uiUpgrade.uiSelectWingmanManager.itemSelected.mItemDataIndex);
        }

        if (itemSelectDevice != null) {
            itemSelectDevice.SetItemData(uiUpgrade.uiSelectDeviceManager.itemSelected.mItemDataIndex);
        }
    }

    [Serializable]
    public class UIInfoModule {
        public Image icon;
        public TextMeshProUGUI txtAmount;
    }
}

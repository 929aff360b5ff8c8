/*
 * Sets up one aircraft slot widget. Its select button either opens an unlocked slot for upgrade or
 * shows a buy or next-slot popup. It also moves the pooled aircraft and wingman icons from the
 * shared AircraftField onto the slot. The click handler reads slotInfo and the unlocked-slot count
 * when the button is pressed, not when it is set up. RemovePlane hides the borrowed icons, hands
 * them back to AircraftField.Instance.slotStorePlane and clears the references, so a later setup
 * starts without stale icons.
 */
using System;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using JsonFx.Json;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SlotAircraftField : MonoBehaviour {
    public GameObject iconBlankAircraft, iconBlankWingman;
    public Button btnSelectSlot;
    public GameObject iconLockSlot;
    private RectTransform rectPlane, rectWingman;
    public float localScaleIconPlane = 1f;

    public void SetupSlotAircraftField(AircraftField aircraftField, SlotInfo slotInfo, int index) {
        // Clearing listeners first stops repeated setups from stacking several click handlers on
        // the same button.
        btnSelectSlot.onClick.RemoveAllListeners();
        btnSelectSlot.onClick.AddListener(() => {
            if (slotInfo.isUnlocked) {
                SlotHandler.Instance.OpenSlot(index);
                ZUIManager.Instance.OpenMenu("UISlotUpgrade");
            } else {
                // Only the slot just past the unlocked count can be bought. With 3 unlocked slots
                // the limit is 4, so a locked slot at index 3 gets the buy popup and index 4 gets
                // the next-slot popup.
                int maxSlotCanUnlock = SlotHandler.Instance.GetNumberOfUnlockedSlot() + 1;
                if (index < maxSlotCanUnlock) {
                    aircraftField.txtValuePriceSlot.SetText("{0} <sprite=3>", slotInfo.GemToBuy);
                    // RankToUnlock indexes the rank sprite array directly, so it must lie within
                    // that array's bounds.
                    aircraftField.iconRank.sprite = ResourceChapter.Instance.sprIconRankUnlockAircraft[slotInfo.RankToUnlock];
                    aircraftField.iconRank.SetNativeSize();
                    aircraftField.iconRank.rectTransform.sizeDelta *= 1.5f;

                    // The buy button is shared by all slots, so its listeners are replaced on
                    // every open to bind this slot's index.
                    aircraftField.btnBuySlot.onClick.RemoveAllListeners();
                    aircraftField.btnBuySlot.onClick.AddListener(() => {
                        // When BuySlot returns false, the popup closes and the player is sent to
                        // shop tab 3 instead.
                        if (SlotHandler.Instance.BuySlot(index)) {
                            ZUIManager.Instance.Back();
                            // OnStart runs after the 0.5 s SetDelay and places and enables the
                            // particle; the 1.5 s delayed callback then hides it again.
                            DOVirtual.DelayedCall(1.5f, () => {
                                aircraftField.particleUnlockSlotField.gameObject.SetActive(
                                    false);
                            }).OnStart(() => {
                                aircraftField.particleUnlockSlotField.gameObject.transform.position =
                                    iconLockSlot.transform.position;

                                // Shakes the aircraft field's parent for 0.3 s with 15-unit x/y
                                // strength, vibrato 40 and no randomness.
                                aircraftField.transform.parent.DOShakePosition(0.3f,
                                    new Vector3(15, 15, 0),
                                    40, 0);
                                //active after player chose to buy slot
                                aircraftField.particleUnlockSlotField.gameObject.SetActive(
                                    true);
                            }).SetDelay(0.5f);
                        } else {
                            ZUIManager.Instance.Back();
                            UIMenuManager.Instance.scrollSnap.SnapToIndex(0);
                            UIMenuManager.Instance.uiShop.GetComponent<PanelShop>().ForceOpenTabShop(3);
                        }
                    });
                    ZUIManager.Instance.OpenPopup(aircraftField.popupBuySlotAircraft);
                } else {
                    aircraftField.txtDescriptionNextSlot.SetText(
                        I2.Loc.ScriptLocalization.unlock_slot_des_3.Replace("%{number}", index.ToString()));
                    ZUIManager.Instance.OpenPopup(aircraftField.popupNextSlot);
                }
            }
        });
        
        if (slotInfo.isUnlocked) {
            btnSelectSlot.image.sprite = aircraftField.sprSlotUnlock;
            iconBlankAircraft.SetActive(true);
            iconBlankWingman.SetActive(true);
        } else {
            btnSelectSlot.image.sprite = aircraftField.sprSlotLock;
            iconBlankAircraft.SetActive(false);
            iconBlankWingman.SetActive(false);
            // Locked slots stop here, so they show no aircraft or wingman icon.
            return;
        }

        // This line is only reached for unlocked slots, so it always hides the lock icon.
        iconLockSlot.gameObject.SetActive(!slotInfo.isUnlocked);

        if (slotInfo.aircraftHolding != null) {
            // The held aircraft's enum value indexes slotAircrafts. The icon is taken from the
            // shared field and moved under this slot, so it appears in only one slot at a time.
            rectPlane = aircraftField.slotAircrafts[(int)slotInfo.aircraftHolding.Value];
            rectPlane.transform.SetParent(transform);
            // The aircraft icon sits 50 units above the slot anchor, while the wingman icon below
            // sits 155 units under it.
            rectPlane.anchoredPosition3D = Vector3.up * 50;
            rectPlane.localScale = Vector3.one * localScaleIconPlane;
            rectPlane.gameObject.SetActive(true);
            iconBlankAircraft.SetActive(false);
        }


        if (slotInfo.wingmanHolding != null) {
            rectWingman = aircraftField.slotWingmans[(int)slotInfo.wingmanHolding.Value];
            rectWingman.transform.SetParent(transform);
            rectWingman.anchoredPosition3D = Vector3.up * -155;
            rectWingman.localScale = Vector3.one * localScaleIconPlane;
            rectWingman.gameObject.SetActive(true);
            iconBlankWingman.SetActive(false);
        }
    }

    /// <summary>
    /// The null checks make repeated calls harmless.
    /// </summary>
    public void RemovePlane() {
        if (rectPlane != null) {
            rectPlane.gameObject.SetActive(false);
            rectPlane.SetParent(AircraftField.Instance.slotStorePlane);
            rectPlane = null;
        }

        if (rectWingman != null) {
            rectWingman.gameObject.SetActive(false);
            rectWingman.SetParent(AircraftField.Instance.slotStorePlane);
            rectWingman = null;
        }
    }
}

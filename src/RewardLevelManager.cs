/*
 * Draws the reward slots for the chosen campaign level and difficulty whenever CampainLevelManager
 * raises OnChooseDifficult. SetupActiveSlotReward hides every slot, fills one slot per reward with
 * an icon, an amount and a tap handler that opens a mini info popup, and marks the slots as
 * claimed when asked. It then starts a tagged MEC coroutine that shows the slot buttons one at a
 * time. The event handler is attached in Awake and removed in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using EventSystem = UnityEngine.EventSystems.EventSystem;
using Object = UnityEngine.Object;
using MEC;
using Sirenix.OdinInspector;
using Sirenix.Serialization.Utilities;
using TMPro;

public class RewardLevelManager : MonoBehaviour
{
    /// <summary>
    /// One reward cell's references: the slot root, its tap button, icon, amount text, module badge
    /// and claimed tick.
    /// </summary>
    [Serializable]
    public class UIGroupSlotReward
    {
        public GameObject slotItemObject;
        public UnityEngine.UI.Button btnSelectSlotItem;
        public Image iconSlotItemObject;
        public TextMeshProUGUI txtAmountItem;
        public GameObject iconModule;
        public GameObject iconTickClaimed;
    }

    [TableList] public UIGroupSlotReward[] uiGruopSlotRewards;


    private const string tagCoroutineRewardPlayGame = "RewardsPlayGame";

    private void Awake()
    {
        CampainLevelManager.OnChooseDifficult += EventChooseDifficult;
    }

    private void OnDestroy()
    {
        CampainLevelManager.OnChooseDifficult -= EventChooseDifficult;
    }

    /// <summary>
    /// Both the claimed flag and the rewards come from the current difficulty and level, so every
    /// slot shows the same claimed state.
    /// </summary>
    private void EventChooseDifficult(CampainLevel arg1, LevelRewardInfo arg2)
    {
        SetupActiveSlotReward(arg2.GetListReward(),
            Singleton<CampainLevelManager>.Instance.IsRewardClaimed(
                Singleton<CampainLevelManager>.Instance.CurrentDifficult,
                Singleton<CampainLevelManager>.Instance.CurrentLevel));
    }

    /// <summary>
    /// listReward must have no more entries than uiGruopSlotRewards, because entry i is drawn into
    /// slot i. Money, Gem, HonorPoint and Energy entries unbox Item2 as an int, while module and
    /// booster entries unbox it as a KeyValuePair of kind and count. Any other boxed type throws
    /// when cast.
    /// </summary>
    public void SetupActiveSlotReward(List<Tuple<GameUnit, object>> listReward, bool isClaimed = false)
    {
        // Hides all slots and buttons first, so slots left over from a longer earlier list stay
        // hidden.
        for (var i = 0; i < uiGruopSlotRewards.Length; i++)
        {
            uiGruopSlotRewards[i].slotItemObject.SetActive(false);
            uiGruopSlotRewards[i].btnSelectSlotItem.gameObject.SetActive(false);
        }

        // Stops a reveal that is still running from an earlier call, so it cannot show buttons for
        // slots this call leaves hidden.
        Timing.KillCoroutines(tagCoroutineRewardPlayGame);
        var total = listReward.Count;
        for (var i = 0; i < total; i++)
        {
            var itemUI = uiGruopSlotRewards[i];
            itemUI.slotItemObject.SetActive(true);
            // Buttons are reused between calls, so old handlers are removed before this entry adds
            // its own.
            itemUI.btnSelectSlotItem.onClick.RemoveAllListeners();
            switch (listReward[i].Item1)
            {
                case GameUnit.Money:
                    itemUI.txtAmountItem.SetText("{0}", (int)listReward[i].Item2);
                    itemUI.iconModule.SetActive(false);
                    itemUI.iconSlotItemObject.sprite =
                        PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewMoney;
                    itemUI.iconSlotItemObject.SetNativeSize();
                    itemUI.iconSlotItemObject.rectTransform.sizeDelta *= 2f;
                    itemUI.btnSelectSlotItem.onClick.AddListener(() =>
                    {
                        UIPopupInfoMini.ForceOpen();
                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Money);
                    });

                    break;
                case GameUnit.Gem:
                    itemUI.txtAmountItem.SetText("{0}", (int)listReward[i].Item2);
                    itemUI.iconModule.SetActive(false);
                    itemUI.iconSlotItemObject.sprite =
                        PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewGem;
                    itemUI.iconSlotItemObject.SetNativeSize();
                    itemUI.iconSlotItemObject.rectTransform.sizeDelta *= 2f;
                    itemUI.btnSelectSlotItem.onClick.AddListener(() =>
                    {
                        UIPopupInfoMini.ForceOpen();
                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Gems);
                    });

                    break;
                // HonorPoint and Energy icons keep their native size; the other kinds are doubled.
                case GameUnit.HonorPoint:
                    itemUI.txtAmountItem.SetText("{0}", (int)listReward[i].Item2);
                    itemUI.iconModule.SetActive(false);
                    itemUI.iconSlotItemObject.sprite =
                        PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconHonorPoint;
                    itemUI.iconSlotItemObject.SetNativeSize();
                    itemUI.btnSelectSlotItem.onClick.AddListener(() =>
                    {
                        UIPopupInfoMini.ForceOpen();
                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.HonorPoint);
                    });
                    break;
                // No tap handler is added for Energy, so after the clear above its button does
                // nothing.
                case GameUnit.Energy:
                    itemUI.txtAmountItem.SetText("{0}", (int)listReward[i].Item2);
                    itemUI.iconModule.SetActive(false);
                    itemUI.iconSlotItemObject.sprite =
                        PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconEnergy;
                    itemUI.iconSlotItemObject.SetNativeSize();
                    break;
                case GameUnit.ModuleAircraft:
                case GameUnit.ModuleWingman:
                case GameUnit.ModuleDevice:
                    itemUI.iconModule.SetActive(true);
                    // Each inner case declares its own local inside the loop body, so every lambda
                    // captures its own entry's kind rather than the last one.
                    switch (listReward[i].Item1)
                    {
                        case GameUnit.ModuleAircraft:
                            // The Key picks the icon from iconAircraftKinds by enum value, and the
                            // Value is the amount shown.
                            var infoModuleAircraft = (KeyValuePair<AircraftKind, int>)listReward[i].Item2;
                            itemUI.iconSlotItemObject.sprite =
                                PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[
                                    (int)infoModuleAircraft.Key];
                            itemUI.iconSlotItemObject.SetNativeSize();
                            itemUI.iconSlotItemObject.rectTransform.sizeDelta *= 2f;
                            itemUI.txtAmountItem.SetText("{0}", infoModuleAircraft.Value);
                            itemUI.btnSelectSlotItem.onClick.AddListener(() =>
                            {
                                UIPopupInfoMini.ForceOpen();
                                // The kind is stored on the popup before ShowPopupMini, so the
                                // popup can read which aircraft to describe.
                                Singleton<UIPopupInfoMini>.Instance.aircraftKind = infoModuleAircraft.Key;
                                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind
                                    .XAircraftModule);
                            });

                            break;
                        case GameUnit.ModuleWingman:
                            var infoModuleWingMan = (KeyValuePair<WingmanKind, int>)listReward[i].Item2;
                            itemUI.iconSlotItemObject.sprite =
                                PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[
                                    (int)infoModuleWingMan.Key];
                            itemUI.iconSlotItemObject.SetNativeSize();
                            itemUI.iconSlotItemObject.rectTransform.sizeDelta *= 2f;
                            itemUI.txtAmountItem.SetText("{0}", infoModuleWingMan.Value);
                            itemUI.btnSelectSlotItem.onClick.AddListener(() =>
                            {
                                UIPopupInfoMini.ForceOpen();
                                Singleton<UIPopupInfoMini>.Instance.wingmanKind = infoModuleWingMan.Key;
                                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind
                                    .XWingmanModule);
                            });

                            break;
                        case GameUnit.ModuleDevice:
                            var infoModuleDevice = (KeyValuePair<DeviceKind, int>)listReward[i].Item2;
                            itemUI.iconSlotItemObject.sprite =
                                PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[
                                    (int)infoModuleDevice.Key];
                            itemUI.iconSlotItemObject.SetNativeSize();
                            itemUI.iconSlotItemObject.rectTransform.sizeDelta *= 2f;
                            itemUI.txtAmountItem.SetText("{0}", infoModuleDevice.Value);
                            itemUI.btnSelectSlotItem.onClick.AddListener(() =>
                            {
                                UIPopupInfoMini.ForceOpen();
                                Singleton<UIPopupInfoMini>.Instance.deviceKind = infoModuleDevice.Key;
                                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind
                                    .XDeviceModule);
                            });
                            break;
                    }

                    break;
                case GameUnit.Boost:
                    var infoModuleBoost = (KeyValuePair<BoosterKind, int>)listReward[i].Item2;
                    itemUI.iconSlotItemObject.sprite =
                        PersistentHumbleSingleton<ResourceChapter>.Instance.iconBoostKinds[(int)infoModuleBoost.Key];
                    itemUI.iconSlotItemObject.SetNativeSize();
                    itemUI.txtAmountItem.SetText("{0}", infoModuleBoost.Value);
                    itemUI.iconModule.SetActive(false);
                    itemUI.btnSelectSlotItem.onClick.AddListener(() =>
                    {
                        UIPopupInfoMini.ForceOpen();
                        // Booster kinds other than these four open the popup without showing any
                        // mini panel.
                        switch (infoModuleBoost.Key)
                        {
                            case BoosterKind.RefinedAmmo:
                                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind
                                    .RefinedAmmo);
                                break;
                            case BoosterKind.RefinedGun:
                                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind
                                    .RefinedGun);
                                break;
                            case BoosterKind.SystemOverclocking:
                                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind
                                    .SystemOverClocking);
                                break;
                            case BoosterKind.BackUpFuel:
                                Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind
                                    .BackUpFuel);
                                break;
                        }
                    });
                    break;
            }

            // Claimed rewards hide their amount and show the tick instead; unclaimed ones hide the
            // tick.
            if (isClaimed)
            {
                itemUI.txtAmountItem.SetText(string.Empty);
            }

            itemUI.iconTickClaimed.SetActive(isClaimed);
        }

        // CancelWith ties the coroutine to this GameObject, and the tag lets the next call kill
        // it.
        Timing.RunCoroutine(_TimingActiveSlotReward(total).CancelWith(gameObject), tagCoroutineRewardPlayGame);
    }

    /// <summary>
    /// After 0.08 s the buttons appear one by one, 0.035 s apart; with 3 rewards they appear at
    /// about 0.08, 0.115 and 0.15 s.
    /// </summary>
    private IEnumerator<float> _TimingActiveSlotReward(int amount)
    {
        yield return Timing.WaitForSeconds(0.08f);
        for (var i = 0; i < amount; i++)
        {
            uiGruopSlotRewards[i].btnSelectSlotItem.gameObject.SetActive(true);
            yield return Timing.WaitForSeconds(0.035f);
        }
    }
}

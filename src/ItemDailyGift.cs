/*
 * One day's cell in the daily gift grid. InitItem takes the reward for dayItem from the owning
 * UIDailyGift's handler, sets the localized day label, amount and icon, and binds the info button.
 * It then sets the claim state by comparing dayItem with uiDailyGift.currentDay. Past days show as
 * complete. The current day, if the handler allows a claim, shows as ready and takes over the
 * popup's shared claim button. Later days show neither marker. A claim is handed back to
 * UIDailyGift.OpenPopupShowReward, which calls InitItem on this cell again to refresh it.
 */
using System;
using DG.Tweening;
using I2.Loc;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ItemDailyGift : MonoBehaviour
{
    public int dayItem;
    public UIDailyGift uiDailyGift;
    [Header("UI")]
    public Image bgItem;
    public TextMeshProUGUI txtDay;
    public Image imgIcon;
    public GameObject iconModule;
    public TextMeshProUGUI txtAmountItem;
    public GameObject iconReadyClaim;
    public Button btnClaimReward;
    public GameObject iconComplete;
    [HideInInspector]
    public ItemRewardData itemRewardData;

    public void InitItem()
    {
        // dayItem is a zero-based index into the handler's reward list, so the list needs at least
        // dayItem + 1 entries.
        itemRewardData = uiDailyGift.dailyGiftHandler.GetListDailyReward()[dayItem];
        
        // The label is one-based. For example, dayItem 0 replaces %{number} with 1.
        string day = LocalizationManager.GetTermTranslation("ui_daily_gift_day").Replace("%{number}", (dayItem + 1).ToString());
        txtDay.SetText(day);
        txtAmountItem.SetText("{0}", itemRewardData.amount);
        
        switch (itemRewardData.kind)
        {
            case GameUnit.Energy:
            case GameUnit.Money:
            case GameUnit.Gem:
                iconModule.SetActive(false);
                Singleton<EzDataBindingMenu>.Instance.SetupImageWithGameUnit(imgIcon, itemRewardData.kind);
                // SetupImageWithGameUnit has just reset the image to its native size, so this 2.5×
                // scale doesn't compound when InitItem runs again.
                imgIcon.rectTransform.sizeDelta *= 2.5f;
                break;
            case GameUnit.Boost:
                iconModule.SetActive(false);
                Singleton<EzDataBindingMenu>.Instance.SetupImageWithGameUnit(imgIcon, itemRewardData.kind);
                break;
            // Chest doesn't go through EzDataBindingMenu, which has no chest case. Its sprite
            // comes from sprIconContainer indexed by kindOfModule, and the native size is set
            // before the 3× scale.
            case GameUnit.Chest:
                iconModule.SetActive(false);
                imgIcon.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconContainer[itemRewardData.kindOfModule];
                imgIcon.SetNativeSize();
                imgIcon.rectTransform.sizeDelta *= 3f;
                break;
            case GameUnit.ModuleAircraft:
            case GameUnit.ModuleWingman:
            case GameUnit.ModuleDevice:
                // Module rewards show the iconModule overlay and scale the icon by 1.5, while
                // currency, boost and chest rewards hide the overlay.
                iconModule.SetActive(true);
                Singleton<EzDataBindingMenu>.Instance.SetupImageWithGameUnit(imgIcon, itemRewardData.kind);
                imgIcon.rectTransform.sizeDelta *= 1.5f;
                break;
            case GameUnit.ModuleGoldenAircraft:
            case GameUnit.ModuleGoldenWingman:
            case GameUnit.ModuleGoldenDevice:
                iconModule.SetActive(true);
                Singleton<EzDataBindingMenu>.Instance.SetupImageWithGameUnit(imgIcon, itemRewardData.kind);
                imgIcon.rectTransform.sizeDelta *= 1.5f;
                break;
        }
        
        // The info button is rebound on each InitItem call, and its listeners are cleared first.
        SetOnclickInfoItemReward(itemRewardData.kind);

        // Past days count as complete whatever the handler says now. Only the current day asks
        // IsCanClaim.
        if (dayItem < uiDailyGift.currentDay)
        {
            iconReadyClaim.SetActive(false);
            iconComplete.SetActive(true);
        }
        else if (dayItem == uiDailyGift.currentDay)
        {
            if (uiDailyGift.dailyGiftHandler.IsCanClaim())
            {
                iconReadyClaim.SetActive(true);
                iconComplete.SetActive(false);
                
                // UIDailyGift reads this selection after the claim, to shake this cell and re-init
                // it.
                uiDailyGift.itemDailyGiftSelected = this;
            
                uiDailyGift.btnClaimFull.gameObject.SetActive(true);
                // btnClaimFull is shared by all 28 cells, so old listeners are removed and only
                // the current day's reward is bound.
                uiDailyGift.btnClaimFull.onClick.RemoveAllListeners();
                uiDailyGift.btnClaimFull.onClick.AddListener(() =>
                {
                    // The button is hidden before ClaimReward runs, so it can't be pressed again
                    // while the reward is being shown.
                    uiDailyGift.btnClaimFull.gameObject.SetActive(false);
                    uiDailyGift.dailyGiftHandler.ClaimReward(itemRewardData);

                    uiDailyGift.OpenPopupShowReward();
                });
            }
            else
            {
                // When the handler reports no claim for today, neither marker shows.
                iconReadyClaim.SetActive(false);
                iconComplete.SetActive(false);
            }
        }
        else
        {
            iconReadyClaim.SetActive(false);
            iconComplete.SetActive(false);
        }
    }

    /// <summary>
    /// The parameter is a GameUnit reward kind despite its name. Most kinds force the mini info
    /// popup open and show the matching PopupMiniKind. Energy, HonorPoint and the three Craft kinds
    /// do nothing on click. Kinds with no case also do nothing.
    /// </summary>
    private void SetOnclickInfoItemReward(GameUnit itemRewardData)
    {
        btnClaimReward.onClick.RemoveAllListeners();
        btnClaimReward.onClick.AddListener(() =>
        {
            switch (itemRewardData)
            {
                case GameUnit.Energy:
                    break;
                case GameUnit.Money:
                    UIPopupInfoMini.ForceOpen();
                    Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Money, 0);
                    break;
                case GameUnit.Gem:
                    UIPopupInfoMini.ForceOpen();
                    Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Gems, 0);
                    break;
                case GameUnit.ModuleAircraft:
                    UIPopupInfoMini.ForceOpen();
                    Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomAircraftModule, 0);
                    break;
                case GameUnit.ModuleWingman:
                    UIPopupInfoMini.ForceOpen();
                    Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomWingmanModule, 0);
                    break;
                case GameUnit.ModuleDevice:
                    UIPopupInfoMini.ForceOpen();
                    Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomDeviceModule, 0);
                    break;
                case GameUnit.HonorPoint:
                    break;
                case GameUnit.Boost:
                    UIPopupInfoMini.ForceOpen();
                    Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomBooster, 0);
                    break;
                case GameUnit.ModuleGoldenAircraft:
                    UIPopupInfoMini.ForceOpen();
                    Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenAircraftModule, 0);
                    break;
                case GameUnit.ModuleGoldenWingman:
                    UIPopupInfoMini.ForceOpen();
                    Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenWingmanModule, 0);
                    break;
                case GameUnit.ModuleGoldenDevice:
                    UIPopupInfoMini.ForceOpen();
                    Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenDeviceModule, 0);
                    break;
                case GameUnit.CraftAircraft:
                    break;
                case GameUnit.CraftWingman:
                    break;
                case GameUnit.CraftDevice:
                    break;
                case GameUnit.Chest:
                    UIPopupInfoMini.ForceOpen();
                    Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Container, 0);
                    break;
            }
        });
    }
}

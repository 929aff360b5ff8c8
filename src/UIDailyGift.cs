/*
 * Daily gift popup. On Start it reads the current day from DailyGiftHandler, then clones 28
 * ItemDailyGift cells from a template under lstContentClone and initializes each one. Every
 * seventh cell gets the special background. After a claim, OpenPopupShowReward opens the container
 * shop for chest rewards and shakes the claimed cell. It then reads the day again, re-initializes
 * the cell and triggers the daily quest red-dot check.
 */
using DG.Tweening;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyGift : Popup
{
    [Header("Manager")]
    public ItemDailyGift itemDailyGiftSelected;
    public DailyGiftHandler dailyGiftHandler;
    public Button btnClaimFull;
    /// <summary>
    /// The 3 is replaced in Start by GetCurrentDate before any cell reads it.
    /// </summary>
    public int currentDay = 3;
    [Header("Clone")]
    public ItemDailyGift itemClone;
    public RectTransform lstContentClone;
    [Header("Popup Reward Normal")]
    public Popup popupShowReward;
    public Image imgIconReward;
    public TextMeshProUGUI txtAmountReward;
    [Header("Resources")]
    public Sprite sprBGItemNormal;
    public Sprite sprBGItemSpecial;
    
    /// <summary>
    /// Zero-based indices of days 7, 14, 21 and 28. They must be ascending, since the loop below
    /// only steps forward through them.
    /// </summary>
    private int[] daySpecial = new int[] {6, 13, 20, 27};

    private void Start()
    {
        currentDay = dailyGiftHandler.GetCurrentDate();
        
        // index moves forward only on a match. After i reaches 27 it is 4, and the loop ends
        // before daySpecial is read again.
        var index = 0;
        for (int i = 0; i < 28; i++)
        {
            var indexFor = i;
            var itemDailyGift = Instantiate(itemClone);
            itemDailyGift.transform.SetParent(lstContentClone);
            itemDailyGift.transform.localScale = Vector3.one;
            itemDailyGift.name = "Item Daily Gift " + indexFor;

            itemDailyGift.dayItem = indexFor;
            if (daySpecial[index] == indexFor)
            {
                itemDailyGift.bgItem.sprite = sprBGItemSpecial;
                index++;
            }
            else
            {
                itemDailyGift.bgItem.sprite = sprBGItemNormal;
            }

            itemDailyGift.bgItem.SetNativeSize();
            // The background is scaled after being set to native size, so every cell starts from
            // the same base.
            itemDailyGift.bgItem.rectTransform.sizeDelta *= 1.5f;
            
            // dayItem and currentDay must be set before InitItem, because it uses both to pick the
            // claim state.
            itemDailyGift.InitItem();
            
            itemDailyGift.gameObject.SetActive(true);
        }
    }
    
    public void OpenPopupShowReward()
    {
        if (itemDailyGiftSelected != null)
        {
            if (itemDailyGiftSelected.itemRewardData.kind.Equals(GameUnit.Chest))
            {
                ZUIManager.Instance.OpenPopup("Popup_UIPanelOpenShopContainer");
                // CurActivePopup is read right after OpenPopup and is expected to be the container
                // popup just opened.
                ZUIManager.Instance.CurActivePopup.GetComponent<PopupReceiveRewardContainer>().ForceOpenShop(itemDailyGiftSelected.itemRewardData.kindOfModule, itemDailyGiftSelected.itemRewardData.amount);   
            }

            itemDailyGiftSelected.transform.DOShakePosition(.5f, 50, 50)
                .OnComplete(() =>
                {
                    // The day is read again after the claim, so on re-init the claimed cell falls
                    // into the complete or not-claimable branch of InitItem.
                    currentDay = dailyGiftHandler.GetCurrentDate();
                    itemDailyGiftSelected.InitItem();
                    Singleton<UIDailyQuest>.Instance.FuncRedDotNotify.Invoke();
                    itemDailyGiftSelected = null;
                });
        }
    }
    
    public void ClosePopupShowReward()
    {
        
    }

    public void Back()
    {
        ZUIManager.Instance.Back();
    }
}

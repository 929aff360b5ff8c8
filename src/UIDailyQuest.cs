/*
 * Drives the daily quest screen from QuestHandlerRework's current quest data. RefreshUIQuest fills
 * the quest item list, the point bar, and the reward chest's animation, name, effect and click
 * action. It then calls FuncRedDotNotify, which lights the quest tab's red dot in
 * NavigationTabMenu when the daily gift can be claimed or any quest is done. Awake builds that
 * delegate before Start runs the first refresh; Start then subscribes the refresh to quest
 * progress, new quests and language changes until OnDestroy removes it.
 * ShowPopupReplaceItemDailyQuest wires the replace popup's free or paid button for one quest slot.
 */
using System;
using I2.Loc;
using MoreMountains.Tools;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIDailyQuest : Singleton<UIDailyQuest>
{
    [Header("Container - Progress Quest")]
    public TextMeshProUGUI txtNameContainer;
    public TextMeshProUGUI txtProgressQuest;
    public Image barProgressQuest;
    public SkeletonGraphic spineContainerQuest;
    public GameObject[] fxSpineContainer;

    [Header("Item Daily Quest")]
    public VerticalLayoutGroup verticalLayoutGroupContent;
    public ItemDailyQuest[] itemDailyQuests;

    [Header("Item Daily Gift")]
    public RectTransform itemDailyGift;

    public Action FuncRedDotNotify;
    DailyGiftHandler dailyGiftComponent;

    [Header("Popup Replace Item Daily Quest")]
    public Popup popupReplaceItemDailyQuest;
    public Button btnRIDQFree;
    public Button btnRIDQNotFree;

    [Header("Resourses")]
    public Sprite sprBtnGoQuestNotClaim;
    public Sprite sprBtnGoQuestClaim;
    protected override void Awake()
    {
        base.Awake();
        // Writes the paid replace button's label once, with a fixed value of 10 in the format
        // string; the label must be the button's first child.
        btnRIDQNotFree.transform.GetChild(0).GetComponent<TextMeshProUGUI>().SetText("{0} <sprite=3>",
            10f);

        // Cached so the red-dot check can ask IsCanClaim on every refresh without a lookup.
        dailyGiftComponent = itemDailyGift.GetComponent<DailyGiftHandler>();

        // The dot is switched off first and only switched back on by one of the checks below, so a
        // dot left from an earlier refresh clears. A claimable gift also moves the gift item to
        // the top of its parent; otherwise the gift item moves to the bottom.
        FuncRedDotNotify = () =>
        {
            Debug.Log("Check Red Dot Notify Quest !!!");
            int countQuestRe = QuestHandlerRework.Instance.QuestRework.listQuest.Count;
            NavigationTabMenu.Instance.redDots[1].SetActive(false);

            if (dailyGiftComponent.IsCanClaim())
            {
                itemDailyGift.SetAsFirstSibling();
                NavigationTabMenu.Instance.redDots[1].SetActive(true);
            }
            else
            {
                itemDailyGift.SetAsLastSibling();
                // With no claimable gift, the dot lights if the whole quest set is completed.
                // Failing that, it lights at the first single quest that is complete, and the loop
                // stops there since one is enough.
                if (QuestHandlerRework.Instance.QuestRework.IsCompleted())
                {
                    NavigationTabMenu.Instance.redDots[1].SetActive(true);
                }
                else
                {
                    for (int i = 0; i < countQuestRe; i++)
                    {
                        if (QuestHandlerRework.Instance.QuestRework.listQuest[i].IsCompleteQuest())
                        {
                            NavigationTabMenu.Instance.redDots[1].SetActive(true);
                            break;
                        }
                    }
                }
            }
        };
    }
    void Start()
    {
        // Runs before the subscriptions so the screen is filled even if no event fires;
        // FuncRedDotNotify was already set in Awake.
        RefreshUIQuest();

        QuestHandlerRework.Instance.OnQuestDoing += RefreshUIQuest;
        QuestHandlerRework.Instance.OnNewQuestAdded += RefreshUIQuest;

        LocalizationManager.OnLocalizeEvent += RefreshUIQuest;
    }

    private void OnDestroy()
    {
        // Removed here so these events no longer call into this component once it is destroyed.
        QuestHandlerRework.Instance.OnQuestDoing -= RefreshUIQuest;
        QuestHandlerRework.Instance.OnNewQuestAdded -= RefreshUIQuest;

        LocalizationManager.OnLocalizeEvent -= RefreshUIQuest;
    }
    public void RefreshUIQuest()
    {
        int sumCountDoing = QuestHandlerRework.Instance.QuestRework.listQuest.Count;
        int sumNumberNextQuest = QuestHandlerRework.Instance.QuestRework.GetNumberOfNextQuests();
        bool isCompletedQuest = QuestHandlerRework.Instance.QuestRework.IsCompleted();

        // Doing quests take the first item slots and upcoming quests the next ones, and items past
        // that count are hidden. With 3 doing, 2 next and 6 items: items 0–2 get indexDailyQuest
        // 0–2 and the active state, items 3–4 get -1 and the inactive state, and item 5 is hidden.
        // itemDailyQuests must hold at least sumQuestShow entries.
        int sumQuestShow = sumCountDoing + sumNumberNextQuest;

        for (int i = 0; i < itemDailyQuests.Length; i++)
        {
            itemDailyQuests[i].gameObject.SetActive(i < sumQuestShow);
        }

        int counter = 0;
        for (int i = 0; i < sumCountDoing; i++)
        {
            // Item i holds quest i, which ShowPopupReplaceItemDailyQuest relies on when it uses
            // the quest index to pick the item.
            itemDailyQuests[counter].indexDailyQuest = i;
            itemDailyQuests[counter].SetStateActive();
            counter++;
        }

        for (int i = 0; i < sumNumberNextQuest; i++)
        {
            // -1 marks a slot with no current quest behind it.
            itemDailyQuests[counter].indexDailyQuest = -1;
            itemDailyQuests[counter].SetStateDeactive();
            counter++;
        }

        // The float casts keep the ratio from truncating to 0; 30 of 100 points gives fill 0.3.
        float percentPoint = (float)QuestHandlerRework.Instance.QuestRework.QuestPointProgess / (float)QuestHandlerRework.Instance.QuestRework.TargetQuestPoint;

        txtProgressQuest.SetText("{0}/{1}", QuestHandlerRework.Instance.QuestRework.QuestPointProgess, QuestHandlerRework.Instance.QuestRework.TargetQuestPoint);
        barProgressQuest.fillAmount = percentPoint;

        Button btnContainer = spineContainerQuest.GetComponent<Button>();
        // Cleared on every refresh so chest clicks do not stack one handler per call, and a chest
        // that is not complete gets no click action.
        btnContainer.onClick.RemoveAllListeners();
        // The chest kind's numeric value picks the fx object and the name text below.
        int indexKindContainer = (int)QuestHandlerRework.Instance.QuestRework.chestRewardKind;
        if (isCompletedQuest)
        {
            // Clicking claims the chest, opens the container popup and forces it to show this
            // chest kind, as captured at refresh time.
            btnContainer.onClick.AddListener(() =>
            {
                QuestHandlerRework.Instance.ClaimLegendaryChest();
                ZUIManager.Instance.OpenPopup("Popup_UIPanelOpenShopContainer");
                ZUIManager.Instance.CurActivePopup.GetComponent<PopupReceiveRewardContainer>().ForceOpenShop(indexKindContainer, 1);
            });

            // A complete chest loops a shake animation; otherwise the close animation plays once
            // (loop false).
            switch (QuestHandlerRework.Instance.QuestRework.chestRewardKind)
            {
                case ChestKind.IronChest:
                    spineContainerQuest.AnimationState.SetAnimation(0, "shake_idle2", true);
                    break;
                case ChestKind.SteelChest:
                    spineContainerQuest.AnimationState.SetAnimation(0, "shake_idle3", true);
                    break;
                case ChestKind.GoldenChest:
                    spineContainerQuest.AnimationState.SetAnimation(0, "shake_idle4", true);
                    break;
            }
        }
        else
        {
            switch (QuestHandlerRework.Instance.QuestRework.chestRewardKind)
            {
                case ChestKind.IronChest:
                    spineContainerQuest.AnimationState.SetAnimation(0, "close_idle2", false);
                    break;
                case ChestKind.SteelChest:
                    spineContainerQuest.AnimationState.SetAnimation(0, "close_idle4", false);
                    break;
                case ChestKind.GoldenChest:
                    spineContainerQuest.AnimationState.SetAnimation(0, "close_idle5", false);
                    break;
            }
        }

        // Only the fx object whose index equals the chest kind's value stays active; a value past
        // the array hides them all.
        for (int i = 0; i < fxSpineContainer.Length; i++)
        {
            fxSpineContainer[i].SetActive(i == indexKindContainer);
        }

        // Values 0–2 set the localized chest name; any other value leaves the previous text.
        switch (indexKindContainer)
        {
            case 0:
                txtNameContainer.SetText(ScriptLocalization.shop_container_supply_name_1);
                break;
            case 1:
                txtNameContainer.SetText(ScriptLocalization.shop_container_supply_name_2);
                break;
            case 2:
                txtNameContainer.SetText(ScriptLocalization.shop_container_supply_name_3);
                break;
        }

        // Run last so the red dot reflects the data just shown.
        FuncRedDotNotify.Invoke();
    }

    public void ShowPopupReplaceItemDailyQuest(int indexDailyQuest)
    {
        // Both buttons' listeners are cleared because the same popup is reused for whichever quest
        // slot opened it.
        ZUIManager.Instance.OpenPopup(popupReplaceItemDailyQuest);

        btnRIDQFree.onClick.RemoveAllListeners();
        btnRIDQNotFree.onClick.RemoveAllListeners();

        // Only one of the two buttons is shown, chosen by IsCanReplaceQuestFree at the moment the
        // popup opens.
        if (QuestHandlerRework.Instance.QuestRework.IsCanReplaceQuestFree())
        {
            btnRIDQFree.gameObject.SetActive(true);
            btnRIDQNotFree.gameObject.SetActive(false);

            btnRIDQFree.onClick.AddListener(() =>
            {
                // Back closes the popup before the quest is replaced, and then this slot's item is
                // set to the active state.
                Back();
                QuestHandlerRework.Instance.ClickReplaceQuest(indexDailyQuest);
                itemDailyQuests[indexDailyQuest].SetStateActive();
            });
        }
        else
        {
            btnRIDQFree.gameObject.SetActive(false);
            btnRIDQNotFree.gameObject.SetActive(true);

            btnRIDQNotFree.onClick.AddListener(() =>
            {
                // The gem check runs on click, not when the popup opens. Without enough gems the
                // popup closes and the menu scrolls to the gem shop instead.
                if (QuestHandlerRework.Instance.IsEnoughGemToReplaceQuest())
                {
                    Back();
                    QuestHandlerRework.Instance.ClickReplaceQuest(indexDailyQuest);
                    itemDailyQuests[indexDailyQuest].SetStateActive();
                }
                else
                {
                    Back();
                    NavigationTabMenu.Instance.ScrollToShopGem();
                }
            });
        }
    }

    public void Back()
    {
        ZUIManager.Instance.Back();
    }

    /// <summary>
    /// Passes the flag straight to UIMenuManager to block or unblock menu scrolling.
    /// </summary>
    public void BlockScroll(bool input)
    {
        UIMenuManager.Instance.BlockScrollMenu(input);
    }

    public void OnClickOpenUIDailyGift()
    {
        ZUIManager.Instance.OpenPopup("UI-DailyGift");
    }
}

/*
 * Shows one daily quest entry in a list, wires its buttons, and animates it out of the list when
 * its reward is claimed. SetStateActive reads the quest at indexDailyQuest from QuestHandlerRework
 * and fills the progress bar, texts, reward slots and buttons; SetStateDeactive only swaps the two
 * state panels. LateUpdate keeps cacheAnchorPos equal to the layout-driven position every frame.
 * ClaimQuest relies on that cached value: it disables the vertical layout group, tweens this item
 * sideways, and moves each later item up into its predecessor's cached slot. It then re-enables
 * the layout and asks UIDailyQuest to rebuild the list.
 */
using System.Collections;
using DG.Tweening;
using I2.Loc;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemDailyQuest : MonoBehaviour
{
    [HeaderAttribute("Info Rect")]
    public Vector3 cacheAnchorPos = Vector3.one;
    public RectTransform rectItem;

    [HeaderAttribute("UI")]
    public int indexDailyQuest = -1;
    public RectTransform stateActiveQuest;
    public RectTransform stateDeactiveQuest;
    
    public Image imgBarProgressQuest;
    public TextMeshProUGUI txtProgressQuest;
    public TextMeshProUGUI txtNameQuest;
    public TextMeshProUGUI txtDescriptionQuest;
    public Button btnResetQuest;
    public Button btnGoQuest;
    public TextMeshProUGUI[] txtAmountRewards;

    private QuestItemData dataQuest;

    private void Awake()
    {
        rectItem = GetComponent<RectTransform>();
    }

    private void Start()
    {
        // Each reward text's parent holds a Button as its first child; tapping it opens the mini
        // info popup for that reward. Slot 0 is money, slot 1 is gems and slot 2 is quest points,
        // so txtAmountRewards needs at least three entries laid out this way.
        txtAmountRewards[0].transform.parent.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
        {
            UIPopupInfoMini.ForceOpen();
            Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Money);
        });
        
        txtAmountRewards[1].transform.parent.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
        {
            UIPopupInfoMini.ForceOpen();
            Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Gems);
        });
        txtAmountRewards[2].transform.parent.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
        {
            UIPopupInfoMini.ForceOpen();
            Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.PointQuest);
        });
    }

    private void LateUpdate()
    {
        // Runs in LateUpdate so it reads the position after layout has placed the item. ClaimQuest
        // later reads the value as the item's pre-animation slot.
        if (cacheAnchorPos != rectItem.anchoredPosition3D)
        {
            cacheAnchorPos = rectItem.anchoredPosition3D;
        }
    }

    public void SetStateActive()
    {
        // Takes the quest data fresh on every call, so a refresh after a claim or replace picks up
        // the updated entry.
        dataQuest = Singleton<QuestHandlerRework>.Instance.QuestRework.listQuest[indexDailyQuest];
        stateActiveQuest.gameObject.SetActive(true);
        stateDeactiveQuest.gameObject.SetActive(false);
        // Both operands are cast to float so the ratio is fractional. For example, 3 of 5 gives
        // 0.6: the bar fills to 60% and the text reads "3/5". At 5 of 5 or more the ratio is at
        // least 1 and the text shows the localized complete key instead of numbers.
        float progessRatio = ((float) dataQuest.questProgess / (float)dataQuest.TargetQuestAmount); 
        imgBarProgressQuest.fillAmount = progessRatio;
        if (progessRatio >= 1)
        {
            txtProgressQuest.SetText(ScriptLocalization.key_complete);
        }
        else
        {
            txtProgressQuest.SetText("{0}/{1}", dataQuest.questProgess, dataQuest.TargetQuestAmount);
        }
        
        // Picks the localized name and description for the quest id and puts the target amount in
        // place of %{number}. An id that no case matches leaves the texts from the previous call
        // unchanged.
        switch (dataQuest.id)
        {
            case QuestName.LuxuryInvestment:
                txtNameQuest.SetText(ScriptLocalization.quest_task_01_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_01_des.Replace("%{number}",dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.Investment:
                txtNameQuest.SetText(ScriptLocalization.quest_task_02_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_02_des.Replace("%{number}",dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.PrepareForBattle:
                txtNameQuest.SetText(ScriptLocalization.quest_task_03_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_03_des.Replace("%{number}",dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.MoreGunsMoreFun:
                txtNameQuest.SetText(ScriptLocalization.quest_task_04_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_04_des.Replace("%{number}",dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.EngineeringSideJob:
                txtNameQuest.SetText(ScriptLocalization.quest_task_05_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_05_des.Replace("%{number}",dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.GiftsFromTheSky:
                txtNameQuest.SetText(ScriptLocalization.quest_task_06_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_06_des.Replace("%{number}",dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.CountOnMe:
                txtNameQuest.SetText(ScriptLocalization.quest_task_07_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_07_des.Replace("%{number}",dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.CareerSpecialization:
                txtNameQuest.SetText(ScriptLocalization.quest_task_08_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_08_des.Replace("%{number}",dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.DoYourBest:
                txtNameQuest.SetText(ScriptLocalization.quest_task_09_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_09_des.Replace("%{number}",dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.UnitedWeStand:
                txtNameQuest.SetText(ScriptLocalization.quest_task_10_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_10_des.Replace("%{number}",dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.ForFreedom:
                txtNameQuest.SetText(ScriptLocalization.quest_task_11_name);
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_11_des.Replace("%{number}",dataQuest.TargetQuestAmount.ToString()));
                break;
            case QuestName.BoeingP26Veteran:
            case QuestName.GrummanF3FVeteran:
            case QuestName.ArsenalDelanne10Veteran:
            case QuestName.GrummanF6FVeteran:
            case QuestName.LockheedP38Veteran:
            case QuestName.CurtissP36HawkVeteran:
            case QuestName.deHavillandVeteran:
            case QuestName.Su34FullbackVeteran:
            case QuestName.BeechcraftModel17Veteran:
                // All aircraft-veteran quests share one text pair. The aircraft name is the enum
                // name with "Veteran" removed; for example, GrummanF3FVeteran becomes
                // "GrummanF3F", which fills %{name_aircraft} in both name and description.
                txtNameQuest.SetText(ScriptLocalization.quest_task_12_name.Replace("%{name_aircraft}", dataQuest.id.ToString().Replace("Veteran",string.Empty)));
                txtDescriptionQuest.SetText(ScriptLocalization.quest_task_12_des.Replace("%{number}",dataQuest.TargetQuestAmount.ToString()).Replace("%{name_aircraft}", dataQuest.id.ToString().Replace("Veteran",string.Empty)));
                break;
        }
        // setup button
        btnResetQuest.onClick.RemoveAllListeners();
        // SetStateActive runs again on the same item whenever the list refreshes. Clearing both
        // buttons first keeps a single listener on each instead of stacking one per refresh.
        btnGoQuest.onClick.RemoveAllListeners();
        btnResetQuest.onClick.AddListener(() =>
        {
            Singleton<UIDailyQuest>.Instance.ShowPopupReplaceItemDailyQuest(indexDailyQuest);
        });
        if (dataQuest.IsCompleteQuest())
        {
            btnGoQuest.image.sprite = Singleton<UIDailyQuest>.Instance.sprBtnGoQuestClaim;
            btnGoQuest.image.SetNativeSize();
            // The Go button's label is its second child (index 1), relabelled here between claim
            // and go.
            btnGoQuest.transform.GetChild(1).GetComponent<TextMeshProUGUI>().SetText(ScriptLocalization.key_claim);
            btnGoQuest.onClick.AddListener(() =>
            {
                StartCoroutine(ClaimQuest());
            });
        }
        else
        {
            btnGoQuest.image.sprite = Singleton<UIDailyQuest>.Instance.sprBtnGoQuestNotClaim;
            btnGoQuest.image.SetNativeSize();
            btnGoQuest.transform.GetChild(1).GetComponent<TextMeshProUGUI>().SetText(ScriptLocalization.key_go);
            btnGoQuest.onClick.AddListener(() =>
            {
                // Jumps the menu's snap scroll to page index 2.
                Singleton<UIMenuManager>.Instance.scrollSnap.SnapToIndex(2); //go to quest page
            });
        }

        // Reward slots 0 and 1 are hidden entirely when their amount is zero or less.
        if (dataQuest.ListReward[0].amount > 0)
        {
            txtAmountRewards[0].transform.parent.gameObject.SetActive(true);
            txtAmountRewards[0].SetText("{0}", dataQuest.ListReward[0].amount);
        }
        else
        {
            txtAmountRewards[0].transform.parent.gameObject.SetActive(false);
        }
        if (dataQuest.ListReward[1].amount > 0)
        {
            txtAmountRewards[1].transform.parent.gameObject.SetActive(true);
            txtAmountRewards[1].SetText("{0}", dataQuest.ListReward[1].amount);
        }
        else
        {
            txtAmountRewards[1].transform.parent.gameObject.SetActive(false);
        }
        // Slot 2 always shows the quest points and is never hidden by this method.
        txtAmountRewards[2].SetText("{0}", dataQuest.QuestPoint);

    }
    
    /// <summary>
    /// Leaves the stored quest data and the button listeners as they are; only the panel visibility
    /// changes.
    /// </summary>
    public void SetStateDeactive()
    {
        stateActiveQuest.gameObject.SetActive(false);
        stateDeactiveQuest.gameObject.SetActive(true);
    }

    /// <summary>
    /// Item inside scroll rect -> need movePosition: vertical and interactable => false  OR just block mouse drag
    /// </summary>
    IEnumerator ClaimQuest()
    {
        // The reward is claimed before any animation, so it is granted even if the coroutine stops
        // partway through. The back behaviour, the layout group and the scroll are switched off
        // here and restored in reverse at the end.
        Singleton<QuestHandlerRework>.Instance.ClaimReward(indexDailyQuest);
        ZUIManager.Instance.EscIsBack = false;
        // The layout group must be off while the tweens run, or it would snap items back to their
        // layout positions.
        Singleton<UIDailyQuest>.Instance.verticalLayoutGroupContent.enabled = false;
        Singleton<UIDailyQuest>.Instance.BlockScroll(false);
        if (dataQuest.ListReward[0].amount > 0)
        {
            // Fly-out effects start at the reward icons. The event currencies reuse the gold slot
            // (Xmas) and the gem slot (combat) as their start points.
            Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold,txtAmountRewards[0].transform.parent.GetChild(0).transform.position);
        }
        if (dataQuest.ListReward[1].amount > 0)
        {
            Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGem,txtAmountRewards[1].transform.parent.GetChild(0).transform.position);
        }
        if (Singleton<XmasEventManager>.Instance.IsInEvent())
        {
            Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemBell, txtAmountRewards[0].transform.parent.GetChild(0).transform.position);
        }
        if (Singleton<CombatEventManager>.Instance.IsInEvent())
        {
            Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemEnergy, txtAmountRewards[1].transform.parent.GetChild(0).transform.position);
        }
        // Copies the item list, this item's position in it and its count before any waiting, so
        // the shift below uses the order as it was at claim time.
        var cacheList = new System.Collections.Generic.List<ItemDailyQuest>(Singleton<UIDailyQuest>.Instance.itemDailyQuests);
        int indexOf = cacheList.IndexOf(this);
        var countCacheLst = cacheList.Count;
        yield return new WaitForSeconds(0.7f);
        // After a 0.7 s pause the item slides sideways over 0.5 s. For example, a cached x of 0
        // tweens to 76, and an x of 100 tweens to 376.
        rectItem.DOAnchorPos3DX(cacheAnchorPos.x * 3 + 76, .5f);
        yield return new WaitForSeconds(.5f);
        for (int i = 0; i < countCacheLst; i++)
        {
            int indexTo = i;
            // Each active item after this one moves to the cached y of the item just before it, so
            // the list closes the gap. For example, if this item is at index 1, item 2 takes item
            // 1's old y and item 3 takes item 2's.
            if (indexTo > indexOf && cacheList[indexTo].gameObject.activeInHierarchy)
            {
                cacheList[indexTo].rectItem.DOAnchorPos3DY(cacheList[indexTo - (1)].cacheAnchorPos.y, 0.25f).SetEase(Ease.Linear);
            }
        }
        // Waits 0.26 s, just past the 0.25 s shift tween, before layout and input come back and
        // the list is rebuilt.
        yield return new WaitForSeconds(0.26f);
        ZUIManager.Instance.EscIsBack = true;
        Singleton<UIDailyQuest>.Instance.verticalLayoutGroupContent.enabled = true;
        Singleton<UIDailyQuest>.Instance.BlockScroll(true);
        Singleton<UIDailyQuest>.Instance.RefreshUIQuest();
    }


}

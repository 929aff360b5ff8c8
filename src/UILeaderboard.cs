/*
 * Runs the leaderboard popup. It has a summary card per LeaderboardKind that shows the player's
 * own rank and movement, a prize list, a countdown to the handler's end date, and two switchable
 * scroll views. OnEnable subscribes to FakeLeaderboardHandler events and requests each kind's
 * league. Each request shows that card's loading object and disables its button until
 * OnGotYourLeague fills the card, while a failure requests again. statisLeaderboardUsers is
 * indexed by the integer value of LeaderboardKind, so its order must match the enum. Reward
 * notifications play a gem animation from the matching card's medal icon.
 */
using DG.Tweening;
using I2.Loc;
using MEC;
using MoreMountains.Tools;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// <c>UILeaderboard</c>
/// Class responsible for handling the leaderboard UI
/// </summary>
public class UILeaderboard : Popup
{
    [Header("UI")]
    public StatisLeaderboardUser[] statisLeaderboardUsers;

    public ClockCountDownToTargetDay countDown;

    public TextMeshProUGUI[] txtAmountPrizes;

    //Pool Pop-up info leaderboard && rules
    [Header("Popup ShowListLB - Rules")]
    public Popup popupShowListLeaderboard;
    public Popup popupLeaderboardRules;

    //Component SCrollView
    [Header("Component Your - Top League")]
    public UIScrollViewLBYourLeague uiScrollViewYourLeague;
    public UIScrollViewLBTopLeague uIScrollViewLBTopLeague;

    //Resource ICon
    [Header("Resourses")]
    public Sprite[] sprIconSTTs;
    public Sprite[] sprIconLeaderboardUpOrDowns;

    /// <summary>
    /// Set by OnClickGetListLeaderboard; the top-league scroll view reads it when it requests its
    /// list.
    /// </summary>
    public LeaderboardKind leaderboardKindGetList;

    /// <summary>
    /// UI references for one summary card. The parent of groupInfoLeaderboard and of
    /// objectLoadingData carries the card's Button.
    /// </summary>
    [Serializable]
    public class StatisLeaderboardUser
    {
        public RectTransform groupInfoLeaderboard;//1
        public Image imgIconTop3;//2
        public TextMeshProUGUI txtCurrentRank;//3
        public Image imgIconUpOrDownRank;//4
        public TextMeshProUGUI txtOffsetLB;//5
        public RectTransform objectLoadingData;
    }

    public override void Awake()
    {
        base.Awake();

        // All card buttons start disabled. Each is enabled only when OnGotYourLeague delivers that
        // kind's data.
        for (int i = 0; i < statisLeaderboardUsers.Length; i++)
        {
            statisLeaderboardUsers[i].groupInfoLeaderboard.parent.
                GetComponent<Button>()
                .interactable = false;
        }
    }

    void Start()
    {
        // Prize labels repeat 100, 75, 50 in groups of three by index modulo 3; for example, index
        // 4 shows 75.
        for (int i = 0; i < txtAmountPrizes.Length; i++)
        {
            switch (i % 3)
            {
                case 0:
                    txtAmountPrizes[i].SetText("{0} <sprite=3>", 100f);
                    break;
                case 1:
                    txtAmountPrizes[i].SetText("{0} <sprite=3>", 75f);
                    break;
                case 2:
                    txtAmountPrizes[i].SetText("{0} <sprite=3>", 50f);
                    break;
                default:
                    break;
            }
        }

        // Reward checking runs only when the handler reports the first open of the week. Any
        // rewards come back through OnHasReward, which OnEnable has already subscribed, because
        // Unity calls OnEnable before Start.
        if (Singleton<FakeLeaderboardHandler>.Instance.IsFirsTimeOpenThisWeek())
        {
            Singleton<FakeLeaderboardHandler>.Instance.CheckYourLeagueReward();
        }

        // Cards 0 and 3 are always hidden. Card 4 shows only when GameStatistic reports an event,
        // which matches whether OnEnable requests that kind.
        statisLeaderboardUsers[0].groupInfoLeaderboard.gameObject.SetActive(false);//Unlimited
        statisLeaderboardUsers[3].groupInfoLeaderboard.gameObject.SetActive(false);//Holiday

        if (PersistentSingleton<GameStatistic>.Instance.IsHasEvent())
        {
            statisLeaderboardUsers[4].groupInfoLeaderboard.gameObject.SetActive(true); //Event
        }
        else
        {
            statisLeaderboardUsers[4].groupInfoLeaderboard.gameObject.SetActive(false);//Event
        }
    }

    void OnEnable()
    {
        Singleton<FakeLeaderboardHandler>.Instance.OnGotYourLeague += OnGotYourLeague;
        Singleton<FakeLeaderboardHandler>.Instance.OnGetYourLeagueFail += OnGetYourLeagueFail;
        Singleton<FakeLeaderboardHandler>.Instance.OnHasReward += OnHasReward;

        // Bombarding and Protect are requested every time the popup is enabled; the Event kind is
        // requested only when an event exists.
        OpenYourLeague(LeaderboardKind.Bombarding);
        OpenYourLeague(LeaderboardKind.Protect);
        if (PersistentSingleton<GameStatistic>.Instance.IsHasEvent())
        {
            OpenYourLeague(LeaderboardKind.Event);

        }
    }

    void OnDisable()
    {
        Singleton<FakeLeaderboardHandler>.Instance.OnGotYourLeague -= OnGotYourLeague;
        Singleton<FakeLeaderboardHandler>.Instance.OnGetYourLeagueFail -= OnGetYourLeagueFail;
        Singleton<FakeLeaderboardHandler>.Instance.OnHasReward -= OnHasReward;
    }

    private void OnHasReward(List<Tuple<LeaderboardKind, LeaderboardMedal>> listReward)
    {
        Timing.RunCoroutine(_PoolReward(listReward));
    }

    private void OnGotYourLeague(LeaderboardKind lbKind, List<FakeUserLeaderboardInfo> arg2)
    {
        statisLeaderboardUsers[(int)lbKind].objectLoadingData.gameObject.SetActive(false);
        statisLeaderboardUsers[(int)lbKind].objectLoadingData.parent.
                GetComponent<Button>()
                .interactable = true;

        RefreshUIStatisYourLeagueUser((int)lbKind, arg2);
    }

    /// <summary>
    /// A failed request is retried at once through OpenYourLeague, which keeps the card in its
    /// loading, disabled state.
    /// </summary>
    private void OnGetYourLeagueFail(LeaderboardKind lbKind)
    {
        OpenYourLeague(lbKind);
    }

    /// <summary>
    /// Index 0 shows the player's-league view and index 1 the top-league view; any other index
    /// changes nothing.
    /// </summary>
    public void OpenScrollViewLeaderboard(int index)
    {
        switch (index)
        {
            case 0:
                uiScrollViewYourLeague.gameObject.SetActive(true);
                uIScrollViewLBTopLeague.gameObject.SetActive(false);
                break;
            case 1:
                uiScrollViewYourLeague.gameObject.SetActive(false);
                uIScrollViewLBTopLeague.gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void OnClickGetListLeaderboard(int indexLeaderboardKind)
    {
        leaderboardKindGetList = (LeaderboardKind)indexLeaderboardKind;

        ZUIManager.Instance.OpenPopup(popupShowListLeaderboard);
    }

    public void OnClickPopupLeaderboardRules()
    {
        ZUIManager.Instance.OpenPopup(popupLeaderboardRules);
    }

    public void ClosePopup()
    {
        ZUIManager.Instance.Back();
    }

    /// <summary>
    /// Waits one frame, then spawns one gem animation per reward at the card of its
    /// LeaderboardKind, half a second apart. A null or empty list does nothing.
    /// </summary>
    IEnumerator<float> _PoolReward(List<Tuple<LeaderboardKind, LeaderboardMedal>> listReward)
    {
        if (listReward != null && listReward.Count > 0)
        {
            yield return 0;
            for (int i = 0; i < listReward.Count; i++)
            {
                Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGem, statisLeaderboardUsers[(int)listReward[i].Item1].imgIconTop3.transform.position);

                yield return Timing.WaitForSeconds(0.5f);
            }
        }
    }

    void RefreshUIStatisYourLeagueUser(int indexUI, List<FakeUserLeaderboardInfo> lstFakeUserLBInfo)
    {
        // Takes the first entry flagged isUser, so the list must contain the player. Ranks 1 to 3
        // then use the medal sprite at rank minus one, and higher ranks show the number as text.
        FakeUserLeaderboardInfo fakeUserLB = lstFakeUserLBInfo.Where(x => x.isUser == true).ToList()[0];

        //Current Rank || Medal Rank
        if (fakeUserLB.leaderboardRank < 4)
        {
            statisLeaderboardUsers[indexUI].txtCurrentRank.gameObject.SetActive(false);
            statisLeaderboardUsers[indexUI].imgIconTop3.gameObject.SetActive(true); //icon
            statisLeaderboardUsers[indexUI].imgIconTop3.sprite = sprIconSTTs[fakeUserLB.leaderboardRank - 1];//0 -> 2
        }
        else
        {
            statisLeaderboardUsers[indexUI].txtCurrentRank.gameObject.SetActive(true);
            statisLeaderboardUsers[indexUI].txtCurrentRank.SetText("{0}", fakeUserLB.leaderboardRank);
            statisLeaderboardUsers[indexUI].imgIconTop3.gameObject.SetActive(false);//icon
        }

        // Uses the same movement display as the list rows: the arrow sits at Y 24.2 for up or down
        // and at 0 when unchanged, and offsets above 9999 are shown as plain '9999+'.
        switch (fakeUserLB.rankState)
        {
            case RankMovementState.Up:
                statisLeaderboardUsers[indexUI].imgIconUpOrDownRank.sprite = sprIconLeaderboardUpOrDowns[0];//Up
                statisLeaderboardUsers[indexUI].imgIconUpOrDownRank.rectTransform.DOAnchorPos3DY(24.2f, 0);//Up
                statisLeaderboardUsers[indexUI].txtOffsetLB.SetText(fakeUserLB.offset > 9999 ? "9999+" : $"<color=#82B441>{fakeUserLB.offset}</color>");//Green
                break;
            case RankMovementState.Down:
                statisLeaderboardUsers[indexUI].imgIconUpOrDownRank.sprite = sprIconLeaderboardUpOrDowns[1];//Down
                statisLeaderboardUsers[indexUI].imgIconUpOrDownRank.rectTransform.DOAnchorPos3DY(24.2f, 0);//Down
                statisLeaderboardUsers[indexUI].txtOffsetLB.SetText(fakeUserLB.offset > 9999 ? "9999+" : $"<color=#CC461F>{fakeUserLB.offset}</color>");//Red
                break;
            case RankMovementState.Unchanged:
                statisLeaderboardUsers[indexUI].imgIconUpOrDownRank.sprite = sprIconLeaderboardUpOrDowns[2];//Unchanged
                statisLeaderboardUsers[indexUI].imgIconUpOrDownRank.rectTransform.DOAnchorPos3DY(0, 0);//Unchanged
                statisLeaderboardUsers[indexUI].txtOffsetLB.SetText(string.Empty);//Unchanged
                break;
            default:
                break;
        }
    }

    public override void Open()
    {
        base.Open();

        // Each Open resets the countdown target to the handler's current end date.
        countDown.SetTargetDate(Singleton<FakeLeaderboardHandler>.Instance.GetEndDate());
    }

    /// <summary>
    /// Puts the card into its loading state before asking the handler, so the reply in
    /// OnGotYourLeague or OnGetYourLeagueFail finds it waiting.
    /// </summary>
    public void OpenYourLeague(LeaderboardKind lbKind)
    {
        statisLeaderboardUsers[(int)lbKind].objectLoadingData.gameObject.SetActive(true);
        statisLeaderboardUsers[(int)lbKind].objectLoadingData.parent.
                GetComponent<Button>()
                .interactable = false;

        Singleton<FakeLeaderboardHandler>
                .Instance
                .OpenYourLeague(lbKind);
    }
}

/*
 * Drives the top-league scroll list for the kind chosen in uiLeaderboard.leaderboardKindGetList.
 * Enabling it subscribes to FakeLeaderboardHandler and requests the list. The success callback
 * fills the player's own header row and stores the entries in dataFakeUsers for the item views. On
 * the first reply it sets up the loop view; on later replies it resizes and redraws the view and
 * scrolls it to the top. Replies for any kind other than the handler's currentTopLeaderboard are
 * ignored, and a failure shows a refresh button that requests again.
 */
using DG.Tweening;
using I2.Loc;
using MoreMountains.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// <c>UIScrollViewLBTopLeague</c>
/// Class responsible for handling the UI scroll view of top leagues
/// </summary>
public class UIScrollViewLBTopLeague : ScrollLoopManager
{
    public UILeaderboard uiLeaderboard;

    public List<FakeUserLeaderboardInfo> dataFakeUsers;

    [Header("Info Current Player")]
    public TextMeshProUGUI txtSTT;
    public Image avatar;
    public Text txtName;
    public TextMeshProUGUI txtNumberLeaderboardPilot;

    [Header("Refesh LB")]
    public Button btnRefreshData;
    public RectTransform objectLoadingData;

    /// <summary>
    /// Chooses between the one-time SetupScrollLoopView call and the later resize path.
    /// </summary>
    private bool isInitLoopVew;

    private void Start()
    {
        btnRefreshData.onClick.RemoveAllListeners();
        btnRefreshData.onClick.AddListener(() =>
        {
            GetListLeaderboard();
        });
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        Singleton<FakeLeaderboardHandler>.Instance.OnGotTopLeague += OnGotTopLeague;
        Singleton<FakeLeaderboardHandler>.Instance.OnGetTopLeagueFail += OnGetTopLeagueFail;

        GetListLeaderboard();
    }

    protected override void OnDisable()
    {
        base.OnDisable();

        Singleton<FakeLeaderboardHandler>.Instance.OnGotTopLeague -= OnGotTopLeague;
        Singleton<FakeLeaderboardHandler>.Instance.OnGetTopLeagueFail -= OnGetTopLeagueFail;
    }

    /// <summary>
    /// Requests the list for the currently chosen kind and swaps the refresh button for the loading
    /// object until a reply arrives.
    /// </summary>
    private void GetListLeaderboard()
    {
        Singleton<FakeLeaderboardHandler>.Instance.OpenTopLeague(uiLeaderboard.leaderboardKindGetList);

        btnRefreshData.gameObject.SetActive(false);
        objectLoadingData.gameObject.SetActive(true);
    }

    void OnGotTopLeague(LeaderboardKind lbKind, int arg1, List<FakeUserLeaderboardInfo> arg2)
    {
        // Drops replies for a kind other than the handler's current one, such as a reply arriving
        // after the handler has moved on to another kind.
        if (Singleton<FakeLeaderboardHandler>.Instance.currentTopLeaderboard != lbKind)
        {
            return;
        }

        //Number Rank
        txtSTT.SetText(arg1 > 99999 ? "99999+" : arg1.ToString());

        //Avatar Rank
        avatar.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteAvatarPilots[Singleton<UserInfoHandler>.Instance.UserInfo.idAvatar];
        avatar.SetNativeSize();
        avatar.rectTransform.sizeDelta *= 1.5f;

        //Name
        txtName.text = Singleton<UserInfoHandler>.Instance.UserInfo.name;

        //Score
        txtNumberLeaderboardPilot.SetText(Singleton<FakeLeaderboardHandler>.Instance.GetUserLeaderboardScore(lbKind).score.ToString());

        // The item views read this list through SetItemData, so it is assigned before the loop
        // view is sized or refreshed.
        dataFakeUsers = arg2;

        //Setup View LB
        if (!isInitLoopVew)
        {
            isInitLoopVew = true;
            totalItemCount = dataFakeUsers.Count;
            SetupScrollLoopView();
        }
        else
        {
            totalItemCount = dataFakeUsers.Count;
            mLoopListView.SetListItemCount(dataFakeUsers.Count, false);
            mLoopListView.RefreshAllShownItem();

            // Jumps back to the first item, with no offset, after new data arrives.
            mLoopListView.MovePanelToItemIndex(0, 0);
        }

        objectLoadingData.gameObject.SetActive(false);
    }

    void OnGetTopLeagueFail(LeaderboardKind lbKind)
    {
        if (Singleton<FakeLeaderboardHandler>.Instance.currentTopLeaderboard != lbKind)
        {
            return;
        }

        btnRefreshData.gameObject.SetActive(true);
    }
}

/*
 * Shows the player's league leaderboard in a looped scroll list. Enabling subscribes to
 * FakeLeaderboardHandler's success and failure events and requests the data; disabling
 * unsubscribes. Each request hides the refresh button and shows the loading indicator. The first
 * result builds the list, and later results only resize it and refresh it. A failure brings the
 * refresh button back.
 */
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

public class UIScrollViewLBYourLeague : ScrollLoopManager
{
    public UILeaderboard uiLeaderboard;
    public List<FakeUserLeaderboardInfo> dataFakeUsers;
    [Header("Refesh LB")] 
    public Button btnRefreshData;
    public RectTransform objectLoadingData;
    /// <summary>
    /// True once SetupScrollLoopView has run, so later results reuse the existing list.
    /// </summary>
    private bool isInitLoopVew;
    
    
    void Start()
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
        Singleton<FakeLeaderboardHandler>.Instance.OnGotYourLeague += OnGotYourLeague;
        Singleton<FakeLeaderboardHandler>.Instance.OnGetYourLeagueFail += OnGetYourLeagueFail;
        // Requests the data on every enable, so reopening the view reloads it.
        GetListLeaderboard();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        Singleton<FakeLeaderboardHandler>.Instance.OnGotYourLeague -= OnGotYourLeague;
        Singleton<FakeLeaderboardHandler>.Instance.OnGetYourLeagueFail -= OnGetYourLeagueFail;
    }

    void GetListLeaderboard()
    {
        Singleton<FakeLeaderboardHandler>.Instance.OpenYourLeague(uiLeaderboard.leaderboardKindGetList);
        btnRefreshData.gameObject.SetActive(false);
        objectLoadingData.gameObject.SetActive(true);
    }
    void OnGotYourLeague(LeaderboardKind lbKind, List<FakeUserLeaderboardInfo> arg2)
    {
        // Ignores results for a leaderboard kind other than the handler's current one.
        if (Singleton<FakeLeaderboardHandler>.Instance.currentYourLeaderboard != lbKind)
            return;
        dataFakeUsers = arg2;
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
            // Scrolls back to the first item after new data arrives.
            mLoopListView.MovePanelToItemIndex(0,0);
        }
        objectLoadingData.gameObject.SetActive(false);
    }
    void OnGetYourLeagueFail(LeaderboardKind lbKind)
    {
        if (Singleton<FakeLeaderboardHandler>.Instance.currentYourLeaderboard != lbKind)
            return;
        // Showing the button lets the player make a new request.
        btnRefreshData.gameObject.SetActive(true);
    }
}

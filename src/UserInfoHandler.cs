/*
 * Keeps the player's pilot rank and honor points in step with the stars earned in campaign levels.
 * Honor arrives either directly or as pending temp honor, which is applied when a Menu scene is
 * active or CheckUserData runs. After each addition one rank-up is checked, and a promotion sets a
 * flag that IsGetNewRank hands out once. UserInfo is loaded lazily on first access.
 */
using System;
using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.SceneManagement;

public class UserInfoHandler : Singleton<UserInfoHandler>
{
    private UserInfo _userInfo;
    private int tempHonorPoint;
    private bool isUserGetNewPromote;

    /// <summary>
    /// Starting with empty handlers lets these be invoked without a null check when nobody has
    /// subscribed.
    /// </summary>
    public System.Action OnHonorPointChanged = () => { };
    public System.Action<int> OnPilotRankChanged = (int a) => { };

    public DailyRewardDateServer dailyRewardServer;

    public UserInfo UserInfo
    {
        get
        {
            if (_userInfo == null)
            {
                _userInfo = UserInfoDataWrapper.GetUserInfo();
            }
            return _userInfo;
        }
    }

    private void Start()
    {
        tempHonorPoint = 0;
        isUserGetNewPromote = false;
    }

    /// <summary>
    /// Honor still held plus honor spent on ranks 1 to rank should equal total stars. If stars
    /// exceed that, rank and honor are rebuilt from stars and pending temp honor is dropped, since
    /// it is already counted.
    /// </summary>
    public void UpdateHonorPointWhenStart()
    {
        int numberOfChapter = CampainLevelManager.Instance.totalNormalLevel.Length;
        int totalStar = 0;
        for (int i = 0; i < numberOfChapter; i++)
        {
            totalStar += CampainLevelManager.Instance.totalNormalLevel[i].numberOfStar;
        }

        int userPilotRank = UserInfo.pilotRank;
        int honorPointSpend = 0;
        for (int i = 1; i <= userPilotRank; i++)
        {
            honorPointSpend += PilotRankSheet.Get(i).requiredHonor;
        }
        honorPointSpend += UserInfo.honorPoint;
        // Example: with 10, 20 and 30 honor required for ranks 1 to 3, rank 1 with 5 honor gives
        // 15. Stars of 40 exceed that, so rank and honor are rebuilt.
        if (totalStar > honorPointSpend)
        {
            UpdateHonorPoint();
            tempHonorPoint = 0;
        }

    }

    public void AddTempHonorPoint(int amount)
    {
        tempHonorPoint += amount;
        // Outside a Menu scene the honor stays pending until CheckUserData runs.
        if (SceneManager.GetActiveScene().name.Contains("Menu"))
        {
            CheckUserData();
        }
    }

    public void ChangeUserName(string name)
    {
        UserInfo.ChangeUserName(name);
    }

    public void ChangeAvatar(Sprite avatar)
    {
        UserInfo.ChangeAvatar(avatar);
    }

    public void ChangeAvatar(int id)
    {
        UserInfo.ChangeAvatar(id);
    }

    public void AddHonorPointDirectly(int amount)
    {
        UserInfo.AddHonorPoint(amount);
        // A player left with no honor and rank 0 or below has rank and honor rebuilt from stars.
        if (UserInfo.honorPoint <= 0 && UserInfo.pilotRank <= 0)
        {
            UpdateHonorPoint();
        }
        OnHonorPointChanged();
        CheckUserGetNewRank();
        PersistentSingleton<GameStatistic>.Instance.logForServer += "User Rank";
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
    }

    private void AddHonorPointIndirectly()
    {
        if(tempHonorPoint == 0)
        {
            return;
        }
        AddHonorPointDirectly(tempHonorPoint);
        tempHonorPoint = 0;
    }

    public void CheckUserData()
    {
        AddHonorPointIndirectly();
        // Pending honor is applied first, so the star check sees it already in honorPoint.
        UpdateHonorPointWhenStart();
        CheckUserGetNewRank();
    }

    public void CheckUserGetNewRank()
    {
        // Promotes at most one rank per call, so honor covering two ranks needs another call.
        // TargetHonor is read before AddRank changes the rank.
        if (UserInfo.IsGetNewRank())
        {
            UserInfo.honorPoint -= UserInfo.TargetHonor();
            UserInfo.AddRank();
            OnHonorPointChanged();
            OnPilotRankChanged(UserInfo.pilotRank);
            isUserGetNewPromote = true;
        }
    }

    public bool IsGetNewRank()
    {
        // Clearing the flag means several promotions before this call are reported only once.
        if (isUserGetNewPromote)
        {
            isUserGetNewPromote = false;
            Singleton<ShopHandler>.Instance.UserGetNewRank();
            return true;
        }
        return false;
    }

    #region Private Func

    private void UpdateHonorPoint()
    {
        int numberOfChapter = CampainLevelManager.Instance.totalNormalLevel.Length;
        int totalStar = 0;
        for (int i = 0; i < numberOfChapter; i++)
        {
            totalStar += CampainLevelManager.Instance.totalNormalLevel[i].numberOfStar;
        }

        int numberRank = PilotRankSheet.GetDictionary().Count;
        int honorPointSpend = 0;
        // Visits ranks 1 to Count minus 1. If the running total never passes totalStar, rank and
        // honor stay as they were but are still saved.
        for (int rank = 1; rank < numberRank; rank++)
        {
            honorPointSpend += PilotRankSheet.Get(rank).requiredHonor;
            if (honorPointSpend > totalStar)
            {
                // Example: with 40 stars and 10, 20, 30 required, the sums are 10 and 30, then 60
                // passes 40 at rank 3. Rank becomes 2 and honor 40 minus 30, which is 10.
                UserInfo.pilotRank = rank - 1;
                UserInfo.honorPoint = totalStar - (honorPointSpend - PilotRankSheet.Get(rank).requiredHonor);
                break;
            }
        }
        UserInfo.Save();
    }

    #endregion

    #region NetWork User Behaviour

    public int GetUserCode()
    {
        return AccountManager.Instance.Code;
    }
    #endregion
}

/*
 * Hosts the pilot rank list. Start loads the user info that the rows read, builds the list and
 * jumps to the user's rank; later enables repeat the jump once that info exists.
 */
using MoreMountains.Tools;
using UnityEngine;

public class UIRankingLocal : ScrollLoopManager
{
	[HideInInspector]
	public UserInfo userInfo;

	void Start()
	{
		userInfo = UserInfoDataWrapper.GetUserInfo();
		SetupScrollLoopView();

		JumpPanelToIndex(userInfo.pilotRank,400);
	}

    protected override void OnEnable()
    {
        base.OnEnable();

		if(userInfo != null)
			JumpPanelToIndex(userInfo.pilotRank, 400);
    }

	public void ClosePopUpRankingLocal(Popup input)
	{
		ZUIManager.Instance.ClosePopup(input);
	}
}

/*
 * Shows a pilot profile, either for the local player or for a leaderboard entry held in
 * fakeUserData, as chosen by isProfilePlayer, which must be set before UpdateUIProfiler runs.
 * UpdateUIProfiler fills in the name, rank, aircraft slots, avatar, ID and three achievement rows
 * from the chosen source. Name and avatar edits go to UserInfoHandler, and name edits are also
 * logged to the server. Closing the popup invokes the profile bar's refresh listener.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;
using MoreMountains.Tools;

public class UIProfiler : Popup
{
	[HideInInspector]
	public bool isProfilePlayer;

	[HideInInspector]
	public FakeUserLeaderboardInfo fakeUserData;

	[Header("UI Profiler")]
	public GameObject groupBtnShowNameAvatarCarrer;
	public Image iconAvatarPilot;
	public Text txtName;
	public TextMeshProUGUI txtNameRank;
	public Image iconCurrentRank;
	public Image[] iconSlotAircrafts;
	public TextMeshProUGUI txtIDUser;

	[Header("Popup Avatar")]
	public Popup popupAvatar;
	public RectTransform iconSelectedAvatar;
	public Button[] btnBoxIconAvatars;

	[Header("UI Achievements")]
	public UIAchievementInfo[] uIAchievementInfos;

    /// <summary>
    /// Holds the gold, silver and bronze count labels of one achievement row, in that order.
    /// </summary>
    [System.Serializable]
    public class UIAchievementInfo
    {
		public TextMeshProUGUI[] txtValueAchievements;
    }

	void Start()
	{
		// khi click vào icon Avatar popup
		for (int i = 0, count = btnBoxIconAvatars.Length; i< count; ++i)
		{
			// Copies the loop index so that each listener captures its own value rather than the
			// shared loop variable.
			int index = i;
			btnBoxIconAvatars[index].onClick.RemoveAllListeners();
			btnBoxIconAvatars[index].onClick.AddListener(()=> {
				OnClickSelectedAvatar(index);
			});
		}
	}
	public override void Close()
	{
		base.Close();
		UIBarProfiler.listenRefreshUIBarProfiler.Invoke();
	}

	public void UpdateUIProfiler()
    {
		// The edit button group is shown only on the player's own profile.
		groupBtnShowNameAvatarCarrer.SetActive(this.isProfilePlayer);

		CheckNamePilot();
		CheckRankPilot();
		CheckIconSlot();
		CheckAvatarPilot();
		CheckIDUser();

		if(this.isProfilePlayer == true)
        {
			// Achievement rows use UI indexes 1, 2 and 4, so entries 0 and 3 of uIAchievementInfos
			// are not filled here; a leaderboard entry's three achievements map to these rows in
			// order.
			RefreshUIAchievementInfo(1,FakeLeaderboardHandler.Instance.BombardingAchievement);
			RefreshUIAchievementInfo(2,FakeLeaderboardHandler.Instance.ProtectAchievement);
			RefreshUIAchievementInfo(4,FakeLeaderboardHandler.Instance.EventAchievement);
        }
        else
        {
			RefreshUIAchievementInfo(1,this.fakeUserData.lstAchievenmentInfo[0]);
			RefreshUIAchievementInfo(2,this.fakeUserData.lstAchievenmentInfo[1]);
			RefreshUIAchievementInfo(4,this.fakeUserData.lstAchievenmentInfo[2]);
        }
	}

	public void RefreshUIAchievementInfo(int indexUI,AchievementInfo data)
	{
		uIAchievementInfos[indexUI].txtValueAchievements[0].SetText("{0}", data.numberOfGoldAchievement);
		uIAchievementInfos[indexUI].txtValueAchievements[1].SetText("{0}", data.numberOfSilverAchievement);
		uIAchievementInfos[indexUI].txtValueAchievements[2].SetText("{0}", data.numberOfBronzeAchievement);
	}

	void CheckNamePilot()
	{
		if (isProfilePlayer == true)
		{
			txtName.raycastTarget = true;
			txtName.GetComponent<InputField>().text = Singleton<UserInfoHandler>.Instance.UserInfo.name;
		}
		else
		{
			txtName.raycastTarget = false;
			txtName.GetComponent<InputField>().text = fakeUserData.name;
		}
	}

	void CheckRankPilot()
	{
		int pilotRankCheck = isProfilePlayer == true ? Singleton<UserInfoHandler>.Instance.UserInfo.pilotRank : fakeUserData.pilotRank;
		txtNameRank.SetText(PilotRankSheet.Get(pilotRankCheck).name);
		iconCurrentRank.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconRankUnlockAircraft[pilotRankCheck];
		iconCurrentRank.SetNativeSize();
		// The icon is reset to its native size before scaling by 1.5, so repeated refreshes keep
		// the same size.
		iconCurrentRank.rectTransform.sizeDelta *= 1.5f;
	}

	void CheckIconSlot()
	{
		if (isProfilePlayer == true)
		{
			// Four slots are read. A slot with no aircraft makes its icon fully transparent at
			// once through a zero-duration fade, instead of deactivating the object.
			for (int i = 0; i < 4; i++)
			{
				int j = i;
				SlotInfo slotInfo = Singleton<SlotHandler>.Instance.GetSlot(j);

				if (slotInfo.aircraftHolding.HasValue)
				{
					iconSlotAircrafts[j].DOFade(1f, 0f);
					iconSlotAircrafts[j].sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[(int)slotInfo.aircraftHolding];
					iconSlotAircrafts[j].SetNativeSize();
					iconSlotAircrafts[j].rectTransform.sizeDelta *= 2f;
				}
				else
				{
					iconSlotAircrafts[j].DOFade(0f, 0f);
				}
			}
		}
		else
		{
			for (int i = 0; i < 4; i++)
			{
				int j = i;
				int valueIcon = fakeUserData.aircraftInSlots[i];

				// For leaderboard entries a negative value marks an empty slot, and zero or more
				// indexes iconAircraftKinds.
				if (valueIcon >= 0)
				{
					iconSlotAircrafts[j].DOFade(1f, 0f);
					iconSlotAircrafts[j].sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[valueIcon];
					iconSlotAircrafts[j].SetNativeSize();
					iconSlotAircrafts[j].rectTransform.sizeDelta *= 2f;
				}
				else
				{
					iconSlotAircrafts[j].DOFade(0f, 0f);
				}
			}
		}
	}

	void CheckAvatarPilot()
    {
		if (isProfilePlayer == true)
		{
			iconAvatarPilot.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteAvatarPilots[Singleton<UserInfoHandler>.Instance.UserInfo.idAvatar];
			iconAvatarPilot.SetNativeSize();
			iconAvatarPilot.rectTransform.sizeDelta *= 2f;
		}
		else
		{
			iconAvatarPilot.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteAvatarPilots[fakeUserData.avatarIndex];
			iconAvatarPilot.SetNativeSize();
			iconAvatarPilot.rectTransform.sizeDelta *= 2f;
		}
	}

	void CheckIDUser()
	{
		if (isProfilePlayer == true)
			txtIDUser.SetText("ID: {0}", Singleton<UserInfoHandler>.Instance.GetUserCode());
		else
			txtIDUser.SetText("ID: {0}", fakeUserData.code);
	}

	public void OnClickSelectedAvatar(int index)
	{
		// Moves the selection marker onto the chosen button and reparents it there as the last
		// child, so it draws on top; the choice is then saved and the avatar redrawn.
		iconSelectedAvatar.transform.position = btnBoxIconAvatars[index].transform.position;
		iconSelectedAvatar.transform.SetParent(btnBoxIconAvatars[index].transform);
		iconSelectedAvatar.transform.SetAsLastSibling();

		Singleton<UserInfoHandler>.Instance.UserInfo.ChangeAvatar(index);
		CheckAvatarPilot();
	}

	public void AcceptEditNamePilot()
	{
		if (isProfilePlayer == true)
        {
			// Reads the shown name text, trimmed. An empty result, or one containing any listed
			// character, falls back to the current name, which is still written back and logged.
			string newName = txtName.text.Trim();

			if (string.IsNullOrEmpty(newName) || !ValidateString(newName))
			{
				newName = Singleton<UserInfoHandler>.Instance.UserInfo.name;
			}
			Singleton<UserInfoHandler>.Instance.UserInfo.ChangeUserName(newName);

			PersistentSingleton<GameStatistic>.Instance.logForServer += "Name " + newName;
			PersistentSingleton<GameStatistic>.Instance.UpdateToServer();

			CheckNamePilot();
			Debug.Log($"Edit New Name Pilot : {newName}");
		}
	}

	/// <summary>
	/// Characters that make a name invalid; ValidateString matches them as substrings.
	/// </summary>
	static List<string> invalidChars = new List<string>
	{
		"!",
		"$",
		"%",
		"^",
		"&",
		"*",
		"(",
		")",
		"-",
		"=",
		";",
		":",
		".",
		",",
		"?",
		"@",
	};
	/// <summary>
	/// Returns false at the first listed character found, so "Ace.1" fails on "."; otherwise it
	/// returns true.
	/// </summary>
	public bool ValidateString(string stringTestValid)
	{
		foreach (string invalidCharacter in invalidChars)
		{
			if (stringTestValid.Contains(invalidCharacter))
			{
				Debug.Log($"String contains invalid character: {invalidCharacter}");
				return false;
			}
		}

		Debug.Log("All tests succesful");
		return true;
	}


	//=======BUTTON EVENT EDITOR=========

	// nháº¥n vÃ o nÃºt back, sáº½ trá»Ÿ láº¡i giao diá»‡n trÆ°á»›c
	public void ClosePopup()
    {
		ZUIManager.Instance.Back();
    }

	public void OpenUIRankLocal()
	{
		ZUIManager.Instance.OpenPopup("UI-Ranking");
	}

	public void OpenPopupSelectAvatar()
    {
		ZUIManager.Instance.OpenPopup(popupAvatar);
		// Marks the current avatar through OnClickSelectedAvatar, which also saves that same index
		// back.
		OnClickSelectedAvatar(Singleton<UserInfoHandler>.Instance.UserInfo.idAvatar);
	}
}

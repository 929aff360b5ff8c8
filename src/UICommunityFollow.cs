/*
 * Drives a community popup that pays one-time rewards for social actions and Facebook friend
 * milestones. Start fills the reward labels, wires the like, group, Instagram and Twitter buttons,
 * and subscribes to SocialManager's login and share events, which OnDestroy unsubscribes. Each
 * enable waits a frame, then rebuilds the share and friend-claim buttons for the logged-in or
 * logged-out state. The same handlers run again whenever a login event fires. Payouts are
 * remembered through SocialManager flags or PlayerPrefs keys, so each reward is granted once,
 * while the button keeps opening its social action.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Facebook.Unity;
using JsonFx.Json;
using DG.Tweening;
using MoreMountains.Tools;

public class UICommunityFollow : Popup {

	[Header("Notify Login")]
	public TextMeshProUGUI txtNotify;
	public RawImage avatar;

	[Header("UI Follow")]
	// rewards [0] : coin like fanpage
	// rewards [1] : coin join our group
	// rewards [2] : coin follow instagram
	// rewards [3] : coin follow twitter
	// rewards [4] : coin share facebook
	// rewards [5] : gem 1 friend facebook
	// rewards [6] : gem 5 friend facebook
	// rewards [7] : gem 10 friend facebook
	// rewards [8] : gem 20 friend facebook
	public int[] rewards;

	/// <summary>
	/// Paired with rewards by index, so it needs at least rewards.Length entries. The first five
	/// show coins and the rest show gems.
	/// </summary>
	public TextMeshProUGUI [] txtRewards;

	public Button btnLikeFanpage;
	public Button btnJoinOurGroup;
	public Button btnFollowInstagram;
	public Button btnFollowTwitter;
	public TextMeshProUGUI txtShareFB;
	public Button btnShareFB;

	/// <summary>
	/// The claim logic handles indices 0 to 3, for the 1, 5, 10 and 20 friend milestones paid from
	/// rewards[5] to rewards[8].
	/// </summary>
	public TextMeshProUGUI [] txtClaimFriends;
	public Button [] btnClaimFriends;

	const string TXT_LOGIN_FAIL = "Login";
	const string TXT_LOGIN_CLAIM = "Claim";
	const string TXT_SHARE = "Share";
	const string TXT_DONE = "Done";

	string url = string.Empty;

	/// <summary>
	/// True when the popup was enabled without a Facebook session. SyncAvatarLoginFB then passes a
	/// later successful login to AccountManager.
	/// </summary>
	bool isNotLoginFacebook;
	/// <summary>
	/// Set after the first avatar download, so later login refreshes keep the loaded texture.
	/// </summary>
	bool syncAvatarFB;
	/// <summary>
	/// One PlayerPrefs key per claim button, for example index 2 gives "2ClaimFriendFB". A value of
	/// 1 means claimed.
	/// </summary>
	const string FormatStringClaimFriendDB = "{0}ClaimFriendFB";
	public const string QUERY_DB = "/me?fields=id,name,picture,friends";
	void Start() {
		string txtRewardFormatCoin = "{0} <sprite=2>";
		// Indices 0 to 4 are coin rewards. For example, with nine rewards, indices 5 to 8 take the
		// gem format in the next loop.
		for (int i = 0; i < 5; i++) {
			txtRewards [i].SetText (txtRewardFormatCoin, rewards [i]);
		}

		string txtRewardFormatGem = "{0} <sprite=3>";
		for (int j = 5; j < rewards.Length; j++) {
			txtRewards [j].SetText (txtRewardFormatGem, rewards [j]);
		}

		// Set event for buttons
		btnLikeFanpage.onClick.AddListener (() => {
			// The flag is set before paying, so repeat taps skip the reward but still run the like
			// action below.
			if( !SocialManager.Instance.FBIsAlreadyLike())
			{
				SocialManager.Instance.FBSetAlreadyLike();

				Singleton<GameUnitWrapper>.Instance.AddMoney (rewards [0]);

				// Appends to the statistics log and pushes it. The same pattern follows every
				// payout in this class.
				PersistentSingleton<GameStatistic>.Instance.logForServer += "Gold +" + rewards [0] + " community";
				PersistentSingleton<GameStatistic>.Instance.UpdateToServer ();

				Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold,this.transform.position);
			}

			SocialManager.Instance.FBOnClickBtnLike ();
		});
		// Same once-only pattern as the like button, keyed on the group flag.
		btnJoinOurGroup.onClick.AddListener (() => {

			if( !SocialManager.Instance.FBIsAlreadyJoinGroup())
			{
				SocialManager.Instance.FBSetAlreadyJoinGroup();

				Singleton<GameUnitWrapper>.Instance.AddMoney (rewards [1]);
				PersistentSingleton<GameStatistic>.Instance.logForServer += "Gold +" + rewards [1] + " community";
				PersistentSingleton<GameStatistic>.Instance.UpdateToServer ();

				Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold,this.transform.position);

			}

			SocialManager.Instance.FBOnClickBtnJoinGroup ();
		});
		btnFollowInstagram.onClick.AddListener (() => {
			if( !SocialManager.Instance.InstagramIsAlreadyFollow())
			{
				SocialManager.Instance.InstagramSetAlreadyFollow();

				Singleton<GameUnitWrapper>.Instance.AddMoney (rewards [2]);
				PersistentSingleton<GameStatistic>.Instance.logForServer += "Gold +" + rewards [2] + " community";
				PersistentSingleton<GameStatistic>.Instance.UpdateToServer ();

				Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold,this.transform.position);

			}
			SocialManager.Instance.InstagramOnClickBtnFollow ();
		});
		btnFollowTwitter.onClick.AddListener (() => {
			if( !SocialManager.Instance.TwitterIsAlreadyFollow())
			{
				SocialManager.Instance.TwitterSetAlreadyFollow();

				Singleton<GameUnitWrapper>.Instance.AddMoney (rewards [3]);
				PersistentSingleton<GameStatistic>.Instance.logForServer += "Gold +" + rewards [3] + " community";
				PersistentSingleton<GameStatistic>.Instance.UpdateToServer ();

				Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold,this.transform.position);

			}
			SocialManager.Instance.TwitterOnClickBtnFollow ();
		});

		UICommunityFollow uicommu = this;
		// Removed again in OnDestroy. These handlers also run directly from TimerUpdateFriend.
		SocialManager.Instance.OnFacebookLoginSuccessed += uicommu.OnFBLoginSucess;
		SocialManager.Instance.OnFacebookLoginFail += uicommu.OnFBLoginFail;
		SocialManager.Instance.OnFacebookShareSuccessed += uicommu.OnFBShareSucess;
	}

	void OnDestroy() {
		SocialManager.Instance.OnFacebookLoginSuccessed -= OnFBLoginSucess;
		SocialManager.Instance.OnFacebookLoginFail -= OnFBLoginFail;
		SocialManager.Instance.OnFacebookShareSuccessed -= OnFBShareSucess;
	}

    void OnEnable() {
        // Restarts on every enable, so the buttons match the current session each time the popup
        // shows.
        StartCoroutine(TimerUpdateFriend());
    }

    IEnumerator TimerUpdateFriend()
    {
        // Defers the session check to the end of the current frame, after Start has wired the
        // buttons on the first enable.
        yield return new WaitForEndOfFrame();
        if (!FB.IsLoggedIn)
        {
            isNotLoginFacebook = true;
            OnFBLoginFail();
        }
        else
        {
            isNotLoginFacebook = false;
            OnFBLoginSucess();
        }
    }
	/// <summary>
	/// Switches to logged-in mode. Share posts to Facebook, each claim button tries its milestone,
	/// and the Graph API query then fills the greeting and the avatar.
	/// </summary>
	void OnFBLoginSucess()
	{
		// Clears earlier listeners first. Without this, each enable or login event would add
		// another handler to the same buttons.
		RemoveBtnClaim ();

		txtShareFB.SetText (I2.Loc.LocalizationManager.GetTranslation ("key_share"));

		btnShareFB.onClick.AddListener (() => {
			SocialManager.Instance.FBShare ();
		});

		for (int i = 0; i < btnClaimFriends.Length; i++) {
			// Copies the loop index so each lambda captures its own value rather than the shared
			// loop variable.
			int indexBtnClaim = i;

			btnClaimFriends [indexBtnClaim].onClick.AddListener (() => {
				OnClickClaimFriend (indexBtnClaim);
			});
		}
		GetStateTextBtnClaimFriendFB ();

		FB.API (QUERY_DB, Facebook.Unity.HttpMethod.GET, result =>  {
			FBUser user = JsonReader.Deserialize<FBUser> (result.RawResult);
			// For example, 3 entries select the friend-count message, with %{number} replaced by
			// 3. Zero entries select the share prompt instead.
			int numberFriends = user.friends.data.Count;

			if (numberFriends > 0) {
				string info_friend_count = I2.Loc.LocalizationManager.GetTranslation ("community_info_friend_count").Replace ("%{user_name}", user.name).Replace ("%{number}", numberFriends.ToString ());
				txtNotify.SetText (info_friend_count);
			} else {
				string info_friend_share = I2.Loc.LocalizationManager.GetTranslation ("community_info_friend_share").Replace ("%{user_name}", user.name);
				txtNotify.SetText (info_friend_share);
			}

			// Downloads the picture only once per popup instance. The avatar object is shown
			// before the download finishes.
			if (!syncAvatarFB) {
				StartCoroutine (SyncAvatarLoginFB (user));
			}
				
			avatar.gameObject.SetActive (true);

		});
	}

	IEnumerator SyncAvatarLoginFB(FBUser fbUser) {

		// Starts at 4x4. LoadImageIntoTexture resizes it to the downloaded image.
		Texture2D tex = new Texture2D (4, 4, TextureFormat.DXT1, false);
		url = fbUser.picture.data.url;

		using (WWW www = new WWW (url)) {
			yield return www;
			www.LoadImageIntoTexture (tex);

			avatar.texture = tex;
		}
		syncAvatarFB = true;

		// The flag is true here only when the popup opened logged out and a login event later ran
		// OnFBLoginSucess. That login is then handed to AccountManager.
		if (isNotLoginFacebook) {
			AccountManager.Instance.OnFbLogin (fbUser);
		}

	}
	/// <summary>
	/// Logged-out mode: the share button and every claim button start a Facebook login, and the
	/// avatar is hidden.
	/// </summary>
	void OnFBLoginFail()
	{

		RemoveBtnClaim ();

		txtShareFB.SetText (I2.Loc.LocalizationManager.GetTranslation ("key_login"));

		btnShareFB.onClick.AddListener (() => {
			SocialManager.Instance.FBLogIn ();
		});

		for (int i = 0; i < btnClaimFriends.Length; i++) {
			txtClaimFriends [i].SetText (I2.Loc.LocalizationManager.GetTranslation ("key_login"));
			btnClaimFriends [i].onClick.AddListener (() => {
				SocialManager.Instance.FBLogIn ();
			});
		}

		string info_not_login = I2.Loc.LocalizationManager.GetTranslation ("community_info_status_notLoginFB");

		txtNotify.SetText (info_not_login);
		avatar.gameObject.SetActive (false);

	}

	/// <summary>
	/// Clears only the share and claim listeners. The like, group, Instagram and Twitter listeners
	/// from Start stay in place.
	/// </summary>
	void RemoveBtnClaim() {
		btnShareFB.onClick.RemoveAllListeners ();
		for (int i = 0; i < btnClaimFriends.Length; i++) {
			btnClaimFriends [i].onClick.RemoveAllListeners ();
		}
	}

	/// <summary>
	/// Pays the gem reward only if the key is unclaimed and the friend count meets the button's
	/// threshold. For example, with 7 friends, index 1 (needs 5) pays rewards[6], while index 2
	/// (needs 10) pays nothing.
	/// </summary>
	void OnClickClaimFriend(int indexBtnClaim) {
		string keyClaimFriendSave = string.Format(FormatStringClaimFriendDB, indexBtnClaim);
		int isClaimed = PlayerPrefs.GetInt (keyClaimFriendSave, 0);
		// The count comes from SocialManager, not from the query in OnFBLoginSucess.
		int friendCount = SocialManager.Instance.FBGetNumberOfFriends ();

		switch (indexBtnClaim) {
		case 0:
			if (isClaimed == 0) {
				if (friendCount >= 1) {
					PlayerPrefs.SetInt (keyClaimFriendSave, 1);

					Singleton<GameUnitWrapper>.Instance.AddGem (rewards [5]);

					Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold,this.transform.position);

					PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem +" + rewards [5] + " community";
					PersistentSingleton<GameStatistic>.Instance.UpdateToServer ();
				}
			}
			break;
		case 1:
			if (isClaimed == 0) {
				if (friendCount >= 5) {
					PlayerPrefs.SetInt (keyClaimFriendSave, 1);
					Singleton<GameUnitWrapper>.Instance.AddGem (rewards [6]);

					Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold,this.transform.position);

					PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem +" + rewards [6] + " community";
					PersistentSingleton<GameStatistic>.Instance.UpdateToServer ();
				}
			}
			break;
		case 2:
			if (isClaimed == 0) {
				if (friendCount >= 10) {
					PlayerPrefs.SetInt (keyClaimFriendSave, 1);
					Singleton<GameUnitWrapper>.Instance.AddGem (rewards [7]);

					Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold,this.transform.position);
					PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem +" + rewards [7] + " community";
					PersistentSingleton<GameStatistic>.Instance.UpdateToServer ();
				}
			}
			break;
		case 3:
			if (isClaimed == 0) {
				if (friendCount >= 20) {
					PlayerPrefs.SetInt (keyClaimFriendSave, 1);

					Singleton<GameUnitWrapper>.Instance.AddGem (rewards [8]);

					Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold,this.transform.position);

					PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem +" + rewards [8] + " community";
					PersistentSingleton<GameStatistic>.Instance.UpdateToServer ();
				}
			}
			break;
			// Indices past 3 grant nothing, but the labels are still refreshed below.
			default:
				break;
		}

		// Refreshes the labels so a successful claim shows the done text at once.
		GetStateTextBtnClaimFriendFB ();
	}
		
	/// <summary>
	/// Updates four claim labels: done only when logged in and the key is 1, and claim otherwise.
	/// </summary>
	void GetStateTextBtnClaimFriendFB() {
		int indexBtnClaim = 0;
		for (int i = 0; i < 4; i++) {
			indexBtnClaim = i;
			string keyClaimFriendSave = string.Format(FormatStringClaimFriendDB, indexBtnClaim);
			int isClaimed = PlayerPrefs.GetInt (keyClaimFriendSave, 0);

			if (!FB.IsLoggedIn) {
				txtClaimFriends [indexBtnClaim].SetText (I2.Loc.LocalizationManager.GetTranslation ("key_claim"));
			} else {
				if (isClaimed == 0) {
					txtClaimFriends [indexBtnClaim].SetText (I2.Loc.LocalizationManager.GetTranslation ("key_claim"));
				} else {
					txtClaimFriends [indexBtnClaim].SetText (I2.Loc.LocalizationManager.GetTranslation ("key_done"));
				}
			}
		}
	}

	/// <summary>
	/// Runs on SocialManager's share event. It pays rewards[4] once, guarded by the share flag, so
	/// later shares pay nothing.
	/// </summary>
	void OnFBShareSucess()
	{
		if (!SocialManager.Instance.FBIsAlreadyShare ()) {
			SocialManager.Instance.FBSetAlreadyShare ();
			Singleton<GameUnitWrapper>.Instance.AddMoney (rewards[4]);
			PersistentSingleton<GameStatistic>.Instance.logForServer += "Gold +" + rewards [4] + " community";
			PersistentSingleton<GameStatistic>.Instance.UpdateToServer ();

			Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold,this.transform.position);
		}
	}

	public void ClosePopup() {
		ZUIManager.Instance.Back ();
	}
}

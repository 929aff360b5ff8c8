/*
 * Runs the end-of-level results screen. On start it writes the level title, logs a level complete
 * or fail event and one WavePower event per recorded wave, then plays the victory or defeat
 * banner. When the banner lands, the score counts up and Wait fills the two reward groups: first
 * the Money and Gem slots, then the other rewards 0.1 seconds later. The shared count field links
 * the two fills. Update lets Escape close the rating popup or leave for the menu.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using TMPro;
using MoreMountains.Tools;
using DarkTonic.MasterAudio;
using DG.Tweening;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using com.ootii.Messages;
using Spine.Unity;
using Firebase.Analytics;
using Sirenix.OdinInspector;
using SkyGameKit;

public class EndGame : MonoBehaviour
{
	/// <summary>
	/// Current DOTween sequence. ActiveWin, ActiveLose and both slot fills replace it, while
	/// SetEventNoel and SetCombatEvent append to whichever one is current, so their counters play
	/// after the money and gem text tweens already queued.
	/// </summary>
	private Sequence mySequence;

	/// <summary>
	/// Static flag that Start reads to choose the win or lose path, and RatingGame.Start reads too;
	/// this class only gives it its initial true.
	/// </summary>
	public static bool win = true;

	public GameObject uiVictoryAnim;
	public RectTransform rectIconVictory;

	public GameObject uiDefeatAnim;
	public RectTransform rectIconDefeat;

	public GameObject premiumOffer;

	public TextMeshProUGUI txtLevel;

	public GameObject RingCollect;

	public TextMeshProUGUI txtRing;

	public GameObject combatEnergyCollect;
	public TextMeshProUGUI txtEnergy;

	/// <summary>
	/// Static final score; txtScore counts from 0 up to it over one second once the banner lands.
	/// </summary>
	public static int score;
	public TextMeshProUGUI txtScore;

    private float time_delay_move_icon = 1.5f;

	public GameObject uiRateGame;

	public FullscreenAdHandler fullScreen;

	[TableList]
	public UIGroupSlotReward[] uiGruopSlotRewards;

	[TableList]
	public UIGroupSlotReward1[] uiGruopSlotRewards1;

	[System.Serializable]
	public class UIGroupSlotReward
	{
		public GameObject slotItemObject;
		public Button btnSelectSlotItem;
		public Image iconSlotItemObject;
		public TextMeshProUGUI txtAmountItem;
		public GameObject iconModule;
	}

	[System.Serializable]
	public class UIGroupSlotReward1
	{
		public GameObject slotItemObject;
		public Button btnSelectSlotItem;
		public Image iconSlotItemObject;
		public TextMeshProUGUI txtAmountItem;
		public GameObject iconModule;
	}

	/// <summary>
	/// Delay before the first slot button appears, then the gap after each button, used by
	/// TimingActiveSlotReward.
	/// </summary>
	private WaitForSeconds waitShowSlotReward = new WaitForSeconds(0.08f);
	private WaitForSeconds waitShowNextSlotReward = new WaitForSeconds(0.035f);

	private Coroutine coroutineSlotReward;

	/// <summary>
	/// Number of Money and Gem entries shown by SetupActiveSlotReward1. SetupActiveSlotReward
	/// starts its loop at this index so those entries are not shown twice, so
	/// SetupActiveSlotReward1 must run first.
	/// </summary>
	private int count = 0;

	void Start()
	{
		mySequence = DOTween.Sequence();
		
		InfoLevel();
		if (win)
		{
			// currentlevel is zero-based, so index 4 is logged as level 5, the same number
			// InfoLevel shows.
			FalconFirebaseLogger.LevelComplete(GameDataInfo.ConvertToFireBaseDifficult(CampainLevelManager.Instance.CurrentDifficult), PersistentSingleton<GameStatistic>.Instance.currentlevel + 1);
			ActiveWin();
		}
		else
		{
			FalconFirebaseLogger.LevelFail(GameDataInfo.ConvertToFireBaseDifficult(CampainLevelManager.Instance.CurrentDifficult), PersistentSingleton<GameStatistic>.Instance.currentlevel + 1);
			ActiveLose();
		}
		
		// One WavePower event per recorded wave, each also carrying the level of the aircraft held
		// in slot 0 and the user's pilot rank.
		for (int i = 0, n = PersistentSingleton<GameStatistic>.Instance.listWavePowerInfoFireBase.Count; i < n; i++)
		{
			FalconFirebaseLogger.LogEvent("WavePower", new Parameter("WaveName", PersistentSingleton<GameStatistic>.Instance.listWavePowerInfoFireBase[i].Name),
															new Parameter("HpLost", PersistentSingleton<GameStatistic>.Instance.listWavePowerInfoFireBase[i].Power),
															new Parameter("DeathBullet", PersistentSingleton<GameStatistic>.Instance.listWavePowerInfoFireBase[i].deathBulletNumber),
															new Parameter("Plane", AircraftHandler.Instance.GetAircraftInfo(SlotHandler.Instance.GetSlot(0).aircraftHolding.Value).GetLevel()),
															new Parameter("UserRank", UserInfoDataWrapper.GetUserInfo().pilotRank));
		}
	}

	/// <summary>
	/// Runs after the banner has landed. The first list entries go to the money and gem group, the
	/// event counters are appended to that same sequence, and after 0.1 seconds the rest of the
	/// list fills the general reward slots.
	/// </summary>
	private IEnumerator Wait()
	{
		List<System.Tuple<GameUnit, object>> levelRewardInfo = CampainLevelManager.Instance.rewardToShow.GetListReward();
		SetupActiveSlotReward1(levelRewardInfo);	// hien thi qua ly nguyen bao, coin
		// Event
		if (PersistentSingleton<GameStatistic>.Instance.isOpenEventNoel)
		{
			SetEventNoel();
		}
		if (PersistentSingleton<GameStatistic>.Instance.isOpenEventCombatEnergy)
		{
			SetActiveCombatEvent();
			// SetActiveCombatEvent sets both the panel and the text from the stored energy, then
			// SetCombatEvent sets the panel again from whether the event is running, so the panel
			// follows the second check and the text the first.
			SetCombatEvent();
		}

		yield return new WaitForSeconds(0.1f);
		SetupActiveSlotReward(levelRewardInfo);
	}

	private void SetActiveCombatEvent()
	{
		if (PersistentSingleton<GameStatistic>.Instance.combatEnergy > 0)
		{
			combatEnergyCollect.SetActive(true);
			txtEnergy.gameObject.SetActive(true);
		}
		else
		{
			combatEnergyCollect.SetActive(false);
			txtEnergy.gameObject.SetActive(false);
		}
	}

	private void SetEventNoel()
	{
		if(PersistentSingleton<GameStatistic>.Instance.ring > 0)
		{
			RingCollect.SetActive(true);
			// Counts the ring text from 0 to the ring total at 0.03 seconds per ring, so 50 rings
			// take 1.5 seconds; being appended, it starts only after the tweens already in the
			// sequence.
			mySequence.Append(DOTween.To(() => 0, (int x) => { txtRing.text = x.ToString(); }, PersistentSingleton<GameStatistic>.Instance.ring, PersistentSingleton<GameStatistic>.Instance.ring * 0.03f));
		}
		else
		{
			RingCollect.SetActive(false);
		}
	}

	private void SetCombatEvent()
	{
		if (CombatEventManager.Instance.IsInEvent())
		{
			combatEnergyCollect.SetActive(true);
			mySequence.Append(DOTween.To(delegate (float x)
			{
				txtEnergy.text = string.Format("{0}", (int)x);
			}, 0, PersistentSingleton<GameStatistic>.Instance.combatEnergy, PersistentSingleton<GameStatistic>.Instance.combatEnergy * 0.03f));
		}
		else
		{
			combatEnergyCollect.SetActive(false);
		}
		
	}
	void InfoLevel()
    {
		int realLevel = PersistentSingleton<GameStatistic>.Instance.currentlevel + 1;
		if (txtLevel != null)
		{
			// Example: currentlevel 4 on Medium gives the title with %{number} replaced by 5, then
			// " - " and the medium term; any other difficulty leaves the trailing dash with no
			// suffix.
			string nameLevel = ScriptLocalization.ui_playgame_title.Replace("%{number}", realLevel.ToString()) + " - ";
			switch(CampainLevelManager.Instance.CurrentDifficult)
            {
				case DifficultKind.Easy:
					nameLevel += LocalizationManager.GetTermTranslation("key_difficulty_easy");
					break;
				case DifficultKind.Medium:
					nameLevel += LocalizationManager.GetTermTranslation("key_difficulty_medium");
					break;
				case DifficultKind.Hard:
					nameLevel += LocalizationManager.GetTermTranslation("key_difficulty_hard");
					break;
            }
			txtLevel.SetText(nameLevel);
		}
	}


	private void ActiveWin()
	{
		GameObject gameObjVictory = Instantiate(uiVictoryAnim);
		SkeletonAnimation ske = gameObjVictory.transform.GetComponentInChildren<SkeletonAnimation>();
		// Queues the looping stand animation on track 0 after whatever the prefab starts with;
		// idle is queued the same way once the banner lands.
		ske.state.AddAnimation(0, "stand", true, 0);

		// After 1.5 seconds the banner slides over 0.5 seconds to the icon's height; the fade,
		// score count and reward fills all wait on that completion.
		DOVirtual.DelayedCall(time_delay_move_icon, () => {
			gameObjVictory.transform.DOMoveY(rectIconVictory.transform.position.y, 0.5f).SetEase(Ease.OutQuad).OnComplete(() => {
				ske.state.AddAnimation(0, "idle", true, 0);
				DOTween.Play("FadeOutVictory");

				mySequence = DOTween.Sequence();
				mySequence.Append(DOTween.To(delegate (float x)
				{
					txtScore.text = string.Format("{0}", (int)x);
				}, 0, score, 1));

				StartCoroutine(Wait());
			});
		});

		MasterAudio.PlaySound("UiSfx_Victory");
	}

	private void ActiveLose()
	{
		// Mirror of ActiveWin with the defeat prefab, icon position, FadeOutDefeat id and failure
		// sound.
		GameObject gameObjDefeat = Instantiate(uiDefeatAnim);
		SkeletonAnimation ske = gameObjDefeat.transform.GetComponentInChildren<SkeletonAnimation>();
		ske.state.AddAnimation(0, "stand", true, 0);

		DOVirtual.DelayedCall(time_delay_move_icon, () => {
			gameObjDefeat.transform.DOMoveY(rectIconDefeat.transform.position.y, 0.5f).SetEase(Ease.OutQuad).OnComplete(() => {
				ske.state.AddAnimation(0, "idle", true, 0);
				DOTween.Play("FadeOutDefeat");
				
				mySequence = DOTween.Sequence();
				mySequence.Append(DOTween.To(delegate(float x)
				{
					txtScore.text = string.Format("{0}", (int)x);
				}, 0, score, 1));
				
				StartCoroutine(Wait());
			});
		});

		MasterAudio.PlaySound("UiSfx_Failed");
	}	

	/// <summary>
	/// Shows the rewards SetupActiveSlotReward1 did not handle. Every slot is hidden first, then
	/// entry i fills slot i from index count up, so a list of Money, Gem, HonorPoint and Boost
	/// fills slots 2 and 3 and leaves 0 and 1 hidden. The slot array must be at least as long as
	/// the list.
	/// </summary>
	public void SetupActiveSlotReward(List<System.Tuple<GameUnit, object>> listReward)
	{
		mySequence = DOTween.Sequence();
		for (int i = 0; i < uiGruopSlotRewards.Length; i++)
		{
			uiGruopSlotRewards[i].slotItemObject.SetActive(false);
		}
		// A new fill stops any reveal still running so two coroutines never toggle the buttons
		// together.
		if (coroutineSlotReward != null)
		{
			StopCoroutine(coroutineSlotReward);
		}

		int Count = listReward.Count;
		for (int i=count; i < Count; i++)
        {
			UIGroupSlotReward uiSlotReward = uiGruopSlotRewards[i];
			uiSlotReward.slotItemObject.SetActive(true);

			// HonorPoint and Energy carry a plain int amount; the module and booster kinds carry a
			// KeyValuePair whose key indexes the matching icon array and whose value is the
			// amount.
			switch (listReward[i].Item1)
			{
				case GameUnit.HonorPoint:
					uiSlotReward.txtAmountItem.SetText("{0}", (int)listReward[i].Item2);
					uiSlotReward.iconModule.SetActive(false);
					uiSlotReward.iconSlotItemObject.sprite = ResourceChapter.Instance.sprIconHonorPoint;
					break;
				case GameUnit.Energy:
					uiSlotReward.txtAmountItem.SetText("{0}", (int)listReward[i].Item2);
					uiSlotReward.iconModule.SetActive(false);
					uiSlotReward.iconSlotItemObject.sprite = ResourceChapter.Instance.sprIconEnergy;
					break;
				case GameUnit.ModuleAircraft:
					uiSlotReward.iconModule.SetActive(true);
					KeyValuePair<AircraftKind, int> aircraftModule = (KeyValuePair<AircraftKind, int>)listReward[i].Item2;
					uiSlotReward.iconSlotItemObject.sprite = ResourceChapter.Instance.iconAircraftKinds[(int)aircraftModule.Key];
					uiSlotReward.txtAmountItem.SetText("{0}", aircraftModule.Value);
					break;
				case GameUnit.ModuleWingman:
					uiSlotReward.iconModule.SetActive(true);
					KeyValuePair<WingmanKind, int> wingmanModule = (KeyValuePair<WingmanKind, int>)listReward[i].Item2;
					uiSlotReward.iconSlotItemObject.sprite = ResourceChapter.Instance.iconWingManKinds[(int)wingmanModule.Key];
					uiSlotReward.txtAmountItem.SetText("{0}", wingmanModule.Value);
					break;
				case GameUnit.ModuleDevice:
					uiSlotReward.iconModule.SetActive(true);
					KeyValuePair<DeviceKind, int> deviceModule = (KeyValuePair<DeviceKind, int>)listReward[i].Item2;
					uiSlotReward.iconSlotItemObject.sprite = ResourceChapter.Instance.iconDeviceKinds[(int)deviceModule.Key];
					uiSlotReward.txtAmountItem.SetText("{0}", deviceModule.Value);
					break;
				case GameUnit.Boost:
					KeyValuePair<BoosterKind, int> booster = (KeyValuePair<BoosterKind, int>)listReward[i].Item2;
					uiSlotReward.iconSlotItemObject.sprite = ResourceChapter.Instance.iconBoostKinds[(int)booster.Key];
					uiSlotReward.txtAmountItem.SetText("{0}", booster.Value);
					uiSlotReward.iconModule.SetActive(false);
					break;
			}
			uiSlotReward.iconSlotItemObject.SetNativeSize();
		}
		coroutineSlotReward = StartCoroutine(TimingActiveSlotReward(Count));
	}

	/// <summary>
	/// Fills the money and gem group from at most the first two entries. Money always goes to slot
	/// 0 and Gem to slot 1, whatever their list position, and each raises count. An empty list
	/// returns before any slot is shown or coroutine started.
	/// </summary>
	public void SetupActiveSlotReward1(List<System.Tuple<GameUnit, object>> listReward1)
	{
		mySequence = DOTween.Sequence();

		for (int i = 0; i < uiGruopSlotRewards1.Length; i++)
		{
			uiGruopSlotRewards1[i].slotItemObject.SetActive(false);
		}
		if (coroutineSlotReward != null)
		{
			StopCoroutine(coroutineSlotReward);
		}

		int Count = 2;
		int ListCount = listReward1.Count;

		if (ListCount == 0)
			return;

		if (ListCount == 1)
			Count = 1;


		for (int i = 0; i < Count; i++)
		{

			GameUnit unit = listReward1[i].Item1;
			switch (unit)
			{
				case GameUnit.Money:
					count++;
					uiGruopSlotRewards1[0].slotItemObject.SetActive(true);
					int moneyReward = (int)listReward1[i].Item2;
					// DOText types the amount over one second; being appended, the gem text
					// follows after the money text finishes.
					mySequence.Append(uiGruopSlotRewards1[0].txtAmountItem.DOText(moneyReward.ToString(), 1F, true)); // 1f la thoi gian chay la so
					uiGruopSlotRewards1[0].iconSlotItemObject.sprite = ResourceChapter.Instance.sprIconNewMoney;

					// With a live premium subscription the shown money is raised by 30 percent via
					// Delay(1f): 500 becomes 500 + 150 = 650, written on a fresh sequence with the
					// premium badge shown. Only the displayed text changes here.
					if (SubscriptionOfferWrapper.GetSubscriptionOfferInfo("PremiumStatusSubscription") != null && !SubscriptionOfferWrapper.GetSubscriptionOfferInfo("PremiumStatusSubscription").IsOutOfDateSubscription())
					{
						this.Delay(1f, () =>
						{
							int rateMoneyResult = moneyReward + (int)((moneyReward * 30f) / 100f);
							if (premiumOffer.activeSelf == false)
							{
								premiumOffer.SetActive(true);
                            }
							mySequence = DOTween.Sequence();
							mySequence.Append(uiGruopSlotRewards1[0].txtAmountItem.DOText(rateMoneyResult.ToString(), 1F, true));
						});
					}
					break;

				case GameUnit.Gem:
					count++;
					uiGruopSlotRewards1[1].slotItemObject.SetActive(true);
					mySequence.Append(uiGruopSlotRewards1[1].txtAmountItem.DOText(((int)listReward1[i].Item2).ToString(), 1F, true)); // 1f la thoi gian chay la so
					uiGruopSlotRewards1[1].iconSlotItemObject.sprite = ResourceChapter.Instance.sprIconNewGem;
					break;
			}

			uiGruopSlotRewards1[i].iconSlotItemObject.SetNativeSize();
		}
		coroutineSlotReward = StartCoroutine(TimingActiveSlotReward(Count));

	}

	/// <summary>
	/// Reveals the general slots' select buttons one by one: wait 0.08 s, then each button followed
	/// by a 0.035 s pause, so three buttons appear at about 0.08, 0.115 and 0.15 s.
	/// </summary>
	private IEnumerator TimingActiveSlotReward(int amount)
	{
		yield return waitShowSlotReward;
		for (int i = 0; i <amount; i++)
        {
			uiGruopSlotRewards[i].btnSelectSlotItem.gameObject.SetActive(true);
			yield return waitShowNextSlotReward;
		}
	}

	// Open next scene
	public void OpenNextSceneChapter()
	{
		fullScreen.ShowFullScreen();
		Time.timeScale = 1;
		LoadingManager.Instance.LoadingSceneWithAnimation("Menu");
		AutoNextMenu.keyMenu = 1;
		MasterAudio.PlaySound("UiSfx_Click");
	}
	private void Update()
	{
		// Handle Canceling In device
		if (ZUIManager.Instance.EscIsBack && Input.GetKeyUp(KeyCode.Escape))
		{
			if (uiRateGame.activeInHierarchy)
            {
				uiRateGame.SetActive(false);
            }	
			else
            {
				OpenNextSceneChapter();
			}	
		}
	}
}

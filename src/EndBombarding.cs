/*
 * Builds the result screen for a bombarding level. It credits the static money, claims the level
 * reward, fills the reward slots and milestone ticks, and animates counters. Start must call
 * SlotReward first because that method creates mySequence, which SetEventNoel and SetCombatEvent
 * only append to. The counters therefore roll up in this order: money, score, ring, then combat
 * energy. OpenNextSceneChapter is the public exit to the Menu scene.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using DG.Tweening.Core;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using SkyGameKit;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class EndBombarding : MonoBehaviour
{
	/// <summary>
	/// One row of the inspector table; slot j of uiGruopSlotRewards shows reward entry j.
	/// </summary>
	[System.Serializable]
	public class UIGroupSlotReward
	{
		public Image iconSlotItemObject;

		public TextMeshProUGUI txtProgess;

		public TextMeshProUGUI txtAmountItem;
	}

	public static int score;

	public static int money;

	public TextMeshProUGUI txtScore;

	public Image imgMoney;

	public TextMeshProUGUI txtMoney;

	public TextMeshProUGUI txtTotalDestroy;

	public GameObject RingCollect;

	public TextMeshProUGUI txtRing;

	public GameObject combatEnergyCollect;

	public TextMeshProUGUI txtEnergy;

	/// <summary>
	/// Null until SlotReward assigns it, so nothing may Append before that call.
	/// </summary>
	private Sequence mySequence;

	public Transform[] tick;

	[TableList]
	public UIGroupSlotReward[] uiGruopSlotRewards;

	private void Start()
	{
		SlotReward();
		if (PersistentSingleton<GameStatistic>.Instance.isOpenEventNoel)
		{
			SetEventNoel();
		}
		SetCombatEvent();
		Singleton<CampainLevelManager>.Instance.SetChapter(Singleton<CampainLevelManager>.Instance.HighestChapter);
	}

	private void SetEventNoel()
	{
		if (PersistentSingleton<GameStatistic>.Instance.ring > 0)
		{
			RingCollect.SetActive(true);
			// Rolls from 0 at 0.03 seconds per ring, so 50 rings take 1.5 seconds, queued after
			// the score tween.
			mySequence.Append(DOTween.To(delegate(float x)
			{
				txtRing.text = (int)x + string.Empty;
			}, 0f, PersistentSingleton<GameStatistic>.Instance.ring, PersistentSingleton<GameStatistic>.Instance.ring * 0.03f));
		}
		else
		{
			RingCollect.SetActive(false);
		}
	}

	private void SetCombatEvent()
	{
		if (Singleton<CombatEventManager>.Instance.IsInEvent())
		{
			combatEnergyCollect.SetActive(true);
			// Queued last, after the ring tween when that ran; the duration scales the same way as
			// the ring count.
			mySequence.Append(DOTween.To(delegate(float x)
			{
				txtEnergy.text = (int)x + string.Empty;
			}, 0f, PersistentSingleton<GameStatistic>.Instance.combatEnergy, PersistentSingleton<GameStatistic>.Instance.combatEnergy * 0.03f));
		}
		else
		{
			combatEnergyCollect.SetActive(false);
		}
	}

	private void SlotReward()
	{
		mySequence = DOTween.Sequence();
		List<ItemRewardData> reward = Singleton<BombardingLevelManager>.Instance.GetBombardingLevelInfo().reward;
		int[] numberOfBase = Singleton<BombardingLevelManager>.Instance.GetBombardingLevelInfo().numberOfBase;
		// The reward list and base counts are read before ClaimReward runs; the static money is
		// then credited through GameUnitWrapper.
		Singleton<BombardingLevelManager>.Instance.ClaimReward();
		Singleton<GameUnitWrapper>.Instance.AddMoney(money);
		int numberOfBaseDestroyed = Singleton<BombardingLevelManager>.Instance.GetNumberOfBaseDestroyed();
		txtTotalDestroy.SetText("Building Destroyed: " + numberOfBaseDestroyed);
		imgMoney.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewMoney;
		imgMoney.SetNativeSize();
		// Runs for money × 0.03 seconds, so 200 money takes 6 seconds. Casting to int truncates
		// each frame's value, and the final frame lands on the exact total.
		mySequence.Append(DOTween.To(delegate(float x)
		{
			txtMoney.text = (int)x + string.Empty;
		}, 0f, money, money * 0.03f));
		// The score tween always lasts 1 second whatever its size; its target is the value
		// UpdateScore returns.
		mySequence.Append(DOTween.To(delegate(float x)
		{
			txtScore.text = (int)x + string.Empty;
		}, 0f, Singleton<BombardingLevelManager>.Instance.UpdateScore(), 1f));
		// Ticks up to and including datumPoint are shown: with datumPoint 1 and four ticks, ticks
		// 0 and 1 turn on and ticks 2 and 3 turn off. A negative value leaves the ticks as placed
		// in the scene.
		int datumPoint = Singleton<BombardingLevelManager>.Instance.GetDatumPoint();
		if (datumPoint >= 0)
		{
			for (int i = 0; i < tick.Length; i++)
			{
				tick[i].gameObject.SetActive(i <= datumPoint);
			}
		}
		// Entry j fills slot j with its amount, numberOfBase[j] as progress text, and an icon
		// chosen by kind. Module and boost kinds index an icon array by kindOfModule. A kind not
		// listed keeps the slot's scene sprite and text but is still resized.
		for (int j = 0; j < reward.Count; j++)
		{
			int num = j;
			UIGroupSlotReward uIGroupSlotReward = uiGruopSlotRewards[num];
			switch (reward[num].kind)
			{
			case GameUnit.Money:
				uIGroupSlotReward.txtAmountItem.SetText("{0}", reward[num].amount);
				uIGroupSlotReward.txtProgess.SetText("{0}", numberOfBase[num]);
				uIGroupSlotReward.iconSlotItemObject.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewMoney;
				break;
			case GameUnit.Gem:
				uIGroupSlotReward.txtAmountItem.SetText("{0}", reward[num].amount);
				uIGroupSlotReward.txtProgess.SetText("{0}", numberOfBase[num]);
				uIGroupSlotReward.iconSlotItemObject.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewGem;
				break;
			case GameUnit.ModuleAircraft:
				uIGroupSlotReward.txtAmountItem.SetText("{0}", reward[num].amount);
				uIGroupSlotReward.txtProgess.SetText("{0}", numberOfBase[num]);
				uIGroupSlotReward.iconSlotItemObject.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[reward[num].kindOfModule];
				break;
			case GameUnit.ModuleWingman:
				uIGroupSlotReward.txtAmountItem.SetText("{0}", reward[num].amount);
				uIGroupSlotReward.txtProgess.SetText("{0}", numberOfBase[num]);
				uIGroupSlotReward.iconSlotItemObject.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[reward[num].kindOfModule];
				break;
			case GameUnit.ModuleDevice:
				uIGroupSlotReward.txtAmountItem.SetText("{0}", reward[num].amount);
				uIGroupSlotReward.txtProgess.SetText("{0}", numberOfBase[num]);
				uIGroupSlotReward.iconSlotItemObject.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[reward[num].kindOfModule];
				break;
			case GameUnit.Boost:
				uIGroupSlotReward.txtAmountItem.SetText("{0}", reward[num].amount);
				uIGroupSlotReward.txtProgess.SetText("{0}", numberOfBase[num]);
				uIGroupSlotReward.iconSlotItemObject.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconBoostKinds[reward[j].kindOfModule];
				break;
			}
			uIGroupSlotReward.iconSlotItemObject.SetNativeSize();
		}
		// Tags the log string before UpdateToServer sends the statistics.
		PersistentSingleton<GameStatistic>.Instance.logForServer += "end bombarding";
		PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
	}

	public void OpenNextSceneChapter()
	{
		// Resets the time scale so anything running on scaled time moves at normal speed during
		// loading.
		Time.timeScale = 1f;
		Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation("Menu");
		AutoNextMenu.keyMenu = 1;
		MasterAudio.PlaySound("UiSfx_Click");
	}
}

/*
 * Builds the result screen for a protection level. It credits the static money, claims the level
 * reward, and reports the supply aircraft's remaining health as a percentage. That percentage also
 * decides between the fail and complete titles. Start calls SlotReward first because it creates
 * mySequence; the optional ring and combat-energy tweens are then appended after the money and
 * score tweens. The statistics log is tagged and pushed when setup ends.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using DG.Tweening.Core;
using I2.Loc;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using SkyGameKit;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class EndProtect : MonoBehaviour
{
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

	public TextMeshProUGUI txtTitle;

	public GameObject RingCollect;

	public TextMeshProUGUI txtRing;

	public GameObject combatEnergyCollect;

	public TextMeshProUGUI txtEnergy;

	/// <summary>
	/// Assigned in SlotReward; SetEventNoel and SetCombatEvent append to it, so both depend on that
	/// call running first.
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
			// Runs for ring × 0.03 seconds, so 40 rings take 1.2 seconds; the int cast keeps the
			// display to whole numbers.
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
			// Added only while CombatEventManager reports an active event; otherwise the energy
			// panel is hidden and nothing is queued.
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
		List<ItemRewardData> reward = Singleton<ProtectionLevelManager>.Instance.GetProtectionLevelInfo().reward;
		int[] rationHpRemain = Singleton<ProtectionLevelManager>.Instance.GetProtectionLevelInfo().rationHpRemain;
		// Rewards and thresholds are read before ClaimReward is called; the static money is
		// credited right after.
		Singleton<ProtectionLevelManager>.Instance.ClaimReward();
		Singleton<GameUnitWrapper>.Instance.AddMoney(money);
		float remainHp = Singleton<ProtectionLevelManager>.Instance.GetRemainHp();
		float startHp = Singleton<ProtectionLevelManager>.Instance.GetStartHp();
		// The health ratio is truncated to a whole percent: 37.5 remaining of 50 gives 75, and 0.4
		// of 50 gives 0.8, which truncates to 0.
		int num = (int)(remainHp / startHp * 100f);
		txtTotalDestroy.SetText("Supply Aircraft Health: " + num + "%");
		// Any result of 0 or below, including a partial percent truncated to 0, shows the failure
		// title; every positive percent shows the completion title.
		if (num <= 0)
		{
			txtTitle.SetText(LocalizationManager.GetTermTranslation("key_mission_fail"));
		}
		else
		{
			txtTitle.SetText(LocalizationManager.GetTermTranslation("key_mission_complete"));
		}
		imgMoney.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewMoney;
		imgMoney.SetNativeSize();
		// Counts from 0 over money × 0.03 seconds, so 100 money takes 3 seconds, and it plays
		// before the 1-second score tween.
		mySequence.Append(DOTween.To(delegate(float x)
		{
			txtMoney.text = (int)x + string.Empty;
		}, 0f, money, money * 0.03f));
		mySequence.Append(DOTween.To(delegate(float x)
		{
			txtScore.text = (int)x + string.Empty;
		}, 0f, Singleton<ProtectionLevelManager>.Instance.UpdateScore(), 1f));
		// Ticks 0 through datumPoint are shown and the rest hidden; a negative datumPoint leaves
		// them untouched.
		int datumPoint = Singleton<ProtectionLevelManager>.Instance.GetDatumPoint();
		if (datumPoint >= 0)
		{
			for (int i = 0; i < tick.Length; i++)
			{
				tick[i].gameObject.SetActive(i <= datumPoint);
			}
		}
		// Each entry shows its amount and its health threshold with a percent sign. Golden module
		// kinds use one fixed sprite each, and Boost picks from iconBoostKinds by kindOfModule.
		// Kinds not listed keep the slot's scene sprite.
		for (int j = 0; j < reward.Count; j++)
		{
			UIGroupSlotReward uIGroupSlotReward = uiGruopSlotRewards[j];
			switch (reward[j].kind)
			{
			case GameUnit.Money:
				uIGroupSlotReward.txtAmountItem.SetText("{0}", reward[j].amount);
				uIGroupSlotReward.txtProgess.SetText("{0}%", rationHpRemain[j]);
				uIGroupSlotReward.iconSlotItemObject.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewMoney;
				break;
			case GameUnit.Gem:
				uIGroupSlotReward.txtAmountItem.SetText("{0}", reward[j].amount);
				uIGroupSlotReward.txtProgess.SetText("{0}%", rationHpRemain[j]);
				uIGroupSlotReward.iconSlotItemObject.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewGem;
				break;
			case GameUnit.ModuleGoldenAircraft:
				uIGroupSlotReward.txtAmountItem.SetText("{0}", reward[j].amount);
				uIGroupSlotReward.txtProgess.SetText("{0}%", rationHpRemain[j]);
				uIGroupSlotReward.iconSlotItemObject.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenAircraftModule;
				break;
			case GameUnit.ModuleGoldenWingman:
				uIGroupSlotReward.txtAmountItem.SetText("{0}", reward[j].amount);
				uIGroupSlotReward.txtProgess.SetText("{0}%", rationHpRemain[j]);
				uIGroupSlotReward.iconSlotItemObject.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenWingmanModule;
				break;
			case GameUnit.ModuleGoldenDevice:
				uIGroupSlotReward.txtAmountItem.SetText("{0}", reward[j].amount);
				uIGroupSlotReward.txtProgess.SetText("{0}%", rationHpRemain[j]);
				uIGroupSlotReward.iconSlotItemObject.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenDeviceModule;
				break;
			case GameUnit.Boost:
				uIGroupSlotReward.txtAmountItem.SetText("{0}", reward[j].amount);
				uIGroupSlotReward.txtProgess.SetText("{0}%", rationHpRemain[j]);
				uIGroupSlotReward.iconSlotItemObject.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconBoostKinds[reward[j].kindOfModule];
				break;
			}
			uIGroupSlotReward.iconSlotItemObject.SetNativeSize();
		}
		// The tag is appended to the log string before UpdateToServer sends it.
		PersistentSingleton<GameStatistic>.Instance.logForServer += "end protect";
		PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
	}

	public void OpenNextSceneChapter()
	{
		// Returns scaled time to normal before handing off to the loading animation for Menu.
		Time.timeScale = 1f;
		Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation("Menu");
		AutoNextMenu.keyMenu = 1;
		MasterAudio.PlaySound("UiSfx_Click");
	}
}

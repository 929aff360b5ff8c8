/*
 * Runs a popup that opens reward containers bought from the shop. It asks ShopHandler.BuyCombo for
 * a reward list, fills a grid of item slots, and plays a Spine box animation chosen by the
 * container index. The animation's "open" event reveals the first reward card. Each press of
 * OpenCardReward reveals the next card with pooled particles, and once every card is shown the
 * next press shows the whole grid and the close button. Back grants event bonuses, then reopens
 * the same container while loops remain, then takes queued containers in FIFO order, and closes
 * through ZUIManager when none are left.
 */
using SkyGameKit;
using System;
using System.Collections;
using System.Collections.Generic;
using MEC;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
using TMPro;
using MoreMountains.Tools;
using MoreMountains.SimpleAircraftConquest;
using ItchyOwl.ObjectPooling;

public class PopupReceiveRewardContainer : MonoBehaviour {
	/// <summary>
	/// Container index 0 to 4. It selects the box animation, the particle target and the event
	/// mission key; any other value matches no case in those switches.
	/// </summary>
	private int indexShopGetReward;
	/// <summary>
	/// Number of batches still to open from the current container. Back decrements it before
	/// testing whether to reopen.
	/// </summary>
	private int loopOpenShop;

	public GameObject btnOpenReceiveItem, btnButtonClose;

	[Header ("Animation Received Once Card Reward")]
	public Animator animCardReward;
	public TextMeshProUGUI txtAmountCardReward;
	public Image iconCardReward;

	public SkeletonGraphic skeBoxSpine;

	[Header ("Rect Particle")]
	public RectTransform rectParticleFrontIconBox; //used class GameObjectPooler for showing particle on UIMenu

	public RectTransform rectParticleBackCardReward; //used class GameObjectPooler for showing particle on UIMenu
	public RectTransform rectParticleFrontCardReward; //used class GameObjectPooler for showing particle on UIMenu

	#region Particle Container - Box

	[Header ("Transform Particle Container - Box")]
	public RectTransform targetGreenContainer;

	public RectTransform targetRedContainer;
	public RectTransform targetGoldContainer;
	public RectTransform targetAdsContainer;
	public RectTransform targetChapterContainer;
	private RectTransform cacheTargetContainer;

	[Header ("Particle Container - Box")]
	public Transform particleGemBox;

	public Transform particleMoneyBox;
	public Transform particleBoosterBox;
	public Transform particleNormalModuleBox;
	public Transform particleGoldenModuleBox;
	public Transform particleCraftBox;
	#endregion
	#region Particle Container - Card

	[Header ("Particle Container - Card - Back")]
	public RectTransform particleGemCardBack;

	public RectTransform particleMoneyCardBack;
	public RectTransform particleBoosterBack;
	public RectTransform particleNormalModuleBack;
	public RectTransform particleGoldenModuleBack;
	public RectTransform particleCraftBack;

	[Header ("Particle Container - Card - Front")]
	public RectTransform particleGemCardFront;

	public RectTransform particleMoneyCardFront;
	public RectTransform particleBoosterFront;
	public RectTransform particleNormalModuleFront;
	public RectTransform particleGoldenModuleFront;
	public RectTransform particleCraftFront;
	#endregion

	#region Animation Handling And Configs

	private WaitForSeconds TimerAnim = new WaitForSeconds(0.07f);
	private const string tagTimerFireParticleCard = "TimerFireParticleCard";
	/// <summary>
	/// Seconds between revealing a card and spawning its back and front card particles.
	/// </summary>
	public float delayFireParticleCard = 1.0f;
	#endregion

	#region UI Item Reward

	[Header ("UI List Item Reward")]
	public TextMeshProUGUI txtCountItem;
	public ItemReward[] itemRewards;
	/// <summary>
	/// Slot count, cached from itemRewards in Awake and used as the loop bound for hiding and
	/// showing slots.
	/// </summary>
	private int countItem;

	#endregion

	/// <summary>
	/// Resolved once in Start from the skeleton data, so incoming Spine events can be matched
	/// against the "open" event.
	/// </summary>
	private Spine.EventData eventOpenBox;
	private int countReward;
	private List<ItemRewardData> lstRewards;
	/// <summary>
	/// Index into lstRewards of the next card to reveal. SetupReward resets it to 0, and
	/// NextCardReward increments it after showing a card.
	/// </summary>
	private int keyCardRewardOpen;

	ItemRewardData currentRewardData;

	private GameObject cacheParticleBox;
	private GameObject cacheParticleCardBack;
	private GameObject cacheParticleCardFront;

	private const string tagTriggerItemReward = "RunAnim";

	/// <summary>
	/// One queued open request: which container to use and how many times in a row to open it.
	/// </summary>
	[System.Serializable]
	public class StoreNextIndexContainer {
		public int indexShopGetReward;
		public int countLoop;
	}

	/// <summary>
	/// FIFO queue of pending containers. Back reads it only after loopOpenShop runs out.
	/// </summary>
	private List<StoreNextIndexContainer> storeNextIndexContainer = new List<StoreNextIndexContainer> ();

	/// <summary>
	/// Entry point that opens a container right away. For example, ForceOpenShop(2, 3) buys and
	/// shows a batch from container 2, and the next two Back calls buy and show two more before the
	/// queue is checked.
	/// </summary>
	public void ForceOpenShop (int indexContainer, int countLoop) {
		indexShopGetReward = indexContainer;
		loopOpenShop = countLoop;
		SetupReward (Singleton<ShopHandler>.Instance.BuyCombo (indexContainer));
	}

	/// <summary>
	/// Only queues a request. Nothing opens until Back drains the current loop and reaches this
	/// entry.
	/// </summary>
	public void AddStoreNextIndexContainer (int indexContainer, int countLoop) {
		storeNextIndexContainer.Add (new StoreNextIndexContainer () {
			indexShopGetReward = indexContainer,
				countLoop = countLoop
		});
	}

	/// <summary>
	/// Prewarms the pool with each particle prefab under one of three UI parents: box particles
	/// under the front icon rect, and card particles under the back or front card rect. Counts are
	/// one or two per prefab.
	/// </summary>
	private void Awake () {
		countItem = itemRewards.Length;

		//Fire Particle Box
		GameObjectPooler.Prefabricate (particleGemBox.gameObject, 1, rectParticleFrontIconBox, true);
		GameObjectPooler.Prefabricate (particleMoneyBox.gameObject, 1, rectParticleFrontIconBox, true);
		GameObjectPooler.Prefabricate (particleBoosterBox.gameObject, 2, rectParticleFrontIconBox, true);
		GameObjectPooler.Prefabricate (particleNormalModuleBox.gameObject, 2, rectParticleFrontIconBox, true);
		GameObjectPooler.Prefabricate (particleGoldenModuleBox.gameObject, 2, rectParticleFrontIconBox, true);
		GameObjectPooler.Prefabricate (particleCraftBox.gameObject, 2, rectParticleFrontIconBox, true);
		//Fire Particle Card
		GameObjectPooler.Prefabricate (particleGemCardBack.gameObject, 1, rectParticleBackCardReward, true);
		GameObjectPooler.Prefabricate (particleMoneyCardBack.gameObject, 1, rectParticleBackCardReward, true);
		GameObjectPooler.Prefabricate (particleBoosterBack.gameObject, 1, rectParticleBackCardReward, true);
		GameObjectPooler.Prefabricate (particleNormalModuleBack.gameObject, 2, rectParticleBackCardReward, true);
		GameObjectPooler.Prefabricate (particleGoldenModuleBack.gameObject, 2, rectParticleBackCardReward, true);
		GameObjectPooler.Prefabricate (particleCraftBack.gameObject, 2, rectParticleBackCardReward, true);

		GameObjectPooler.Prefabricate (particleGemCardFront.gameObject, 1, rectParticleFrontCardReward, true);
		GameObjectPooler.Prefabricate (particleMoneyCardFront.gameObject, 1, rectParticleFrontCardReward, true);
		GameObjectPooler.Prefabricate (particleBoosterFront.gameObject, 2, rectParticleFrontCardReward, true);
		GameObjectPooler.Prefabricate (particleNormalModuleFront.gameObject, 2, rectParticleFrontCardReward, true);
		GameObjectPooler.Prefabricate (particleGoldenModuleFront.gameObject, 2, rectParticleFrontCardReward, true);
		GameObjectPooler.Prefabricate (particleCraftFront.gameObject, 2, rectParticleFrontCardReward, true);
	}

	private void Start () {
		// Event subscription goes on the skeleton's AnimationState. OnDestroy removes it, so the
		// handler is not left attached after this component is gone.
		skeBoxSpine.AnimationState.Event += HandleAnimationStateEvent;
		eventOpenBox = skeBoxSpine.Skeleton.Data.FindEvent ("open");
	}

	private void OnDestroy () {
		skeBoxSpine.AnimationState.Event -= HandleAnimationStateEvent;
	}

	/// <summary>
	/// Hides every slot, whatever the reward count, so slots from a larger earlier batch do not
	/// stay visible.
	/// </summary>
	public void DeactiveAllItem () {
		for (int i = 0; i < countItem; i++) {
			itemRewards[i].itemObject.SetActive (false);
		}
	}

	/// <summary>
	/// Resets the popup for a new batch and fills the slots. The list must have no more entries
	/// than itemRewards has slots, or the slot indexing goes out of range.
	/// </summary>
	private void SetupReward (List<ItemRewardData> listReward) {
		ClearCacheParticle ();
		DeactiveAllItem ();
		skeBoxSpine.gameObject.SetActive (true);
		keyCardRewardOpen = 0;
		animCardReward.gameObject.SetActive (false);
		btnOpenReceiveItem.SetActive (false);
		btnButtonClose.SetActive (false);

		// Copies the list, so later changes to the caller's list do not alter the reveal order.
		lstRewards = new List<ItemRewardData> (listReward);
		countReward = listReward.Count;
		// Counter text shows remaining/total with the localized tip in a smaller size underneath.
		// With five rewards it starts at "5/5".
		txtCountItem.SetText ("{0}/{1}\n<size=35>" + I2.Loc.ScriptLocalization.shop_container_open_tip + "</size>", countReward, countReward);

		for (int i = 0; i < countReward; i++) {
			int index = i;
			ItemRewardData itemReward = listReward[index];
			itemRewards[index].txtAmountItem.SetText ("{0}", itemReward.amount);

			Singleton<EzDataBindingMenu>.Instance.SetupImageWithUnitKind (itemRewards[index].Icon,
				itemReward.kind, itemReward.kindOfModule);

			// Sets icon size and overlay badge by reward kind. Sizes are multiplied from the
			// icon's current sizeDelta: currencies ×3, boosts ×1.4, modules and crafts ×2. Modules
			// show the module badge and crafts show the craft badge. Kinds not listed keep their
			// badges as they were.
			switch (itemReward.kind) {
				case GameUnit.Energy:
				case GameUnit.Money:
				case GameUnit.Gem:
					itemRewards[index].iconCraft.SetActive (false);
					itemRewards[index].iconModule.SetActive (false);
					itemRewards[index].Icon.rectTransform.sizeDelta *= 3;
					break;
				case GameUnit.Boost:
					itemRewards[index].Icon.rectTransform.sizeDelta *= 1.4f;
					itemRewards[index].iconCraft.SetActive (false);
					itemRewards[index].iconModule.SetActive (false);
					break;
				case GameUnit.ModuleAircraft:
				case GameUnit.ModuleWingman:
				case GameUnit.ModuleDevice:
					itemRewards[index].Icon.rectTransform.sizeDelta *= 2;
					itemRewards[index].iconCraft.SetActive (false);
					itemRewards[index].iconModule.SetActive (true);
					break;
				case GameUnit.ModuleGoldenAircraft:
				case GameUnit.ModuleGoldenWingman:
				case GameUnit.ModuleGoldenDevice:
					itemRewards[index].Icon.rectTransform.sizeDelta *= 2;
					itemRewards[index].iconCraft.SetActive (false);
					itemRewards[index].iconModule.SetActive (true);
					break;
				case GameUnit.CraftAircraft:
				case GameUnit.CraftWingman:
				case GameUnit.CraftDevice:
					itemRewards[index].Icon.rectTransform.sizeDelta *= 2;
					itemRewards[index].iconCraft.SetActive (true);
					itemRewards[index].iconModule.SetActive (false);
					break;
			}
		}

		// Plays the box-opening animation for this container once, then queues its looping idle
		// animation on the same track. The "open" event fired during the first animation is what
		// later triggers HandleAnimationStateEvent.
		switch (indexShopGetReward) {
			case 0: //XANH
				skeBoxSpine.AnimationState.SetAnimation (0, "open2", false);
				skeBoxSpine.AnimationState.AddAnimation (0, "open_idle2", true, 0f);

				cacheTargetContainer = targetGreenContainer;
				break;
			case 1: //DO
				skeBoxSpine.AnimationState.SetAnimation (0, "open4", false);
				skeBoxSpine.AnimationState.AddAnimation (0, "open_idle4", true, 0f);

				cacheTargetContainer = targetRedContainer;
				break;
			case 2: //VANG
				skeBoxSpine.AnimationState.SetAnimation (0, "open5", false);
				skeBoxSpine.AnimationState.AddAnimation (0, "open_idle5", true, 0f);

				cacheTargetContainer = targetGoldContainer;
				break;
			case 3: //ADS
				skeBoxSpine.AnimationState.SetAnimation (0, "open", false);
				skeBoxSpine.AnimationState.AddAnimation (0, "open_idle", true, 0f);

				cacheTargetContainer = targetAdsContainer;
				break;
			case 4: //CAMPAIGN
				skeBoxSpine.AnimationState.SetAnimation (0, "open3", false);
				skeBoxSpine.AnimationState.AddAnimation (0, "open_idle3", true, 0f);

				cacheTargetContainer = targetChapterContainer;
				break;
		}
	}

	/// <summary>
	/// Bound to the open button. While cards remain, it recycles the previous card's particles and
	/// rebinds the animator so the card animation replays from its start. After the last card, the
	/// next press shows the whole grid.
	/// </summary>
	public void OpenCardReward () {
		if (keyCardRewardOpen < countReward) {
			ClearCacheParticle ();
			animCardReward.Rebind ();
			NextCardReward ();
		} else {
			OnclickForceShowAllItem ();
		}
	}

	/// <summary>
	/// Skips any unrevealed cards: hides the box, card and open button, then shows the grid.
	/// </summary>
	public void OnclickForceShowAllItem () {
		btnOpenReceiveItem.SetActive (false);
		animCardReward.gameObject.SetActive (false);
		skeBoxSpine.gameObject.SetActive (false);
		ShowAllItemReward ();
	}

	/// <summary>
	/// Reacts only to the box's "open" event. It shows the card and open button and reveals
	/// lstRewards[0], since SetupReward has just reset the index to 0.
	/// </summary>
	void HandleAnimationStateEvent (TrackEntry trackEntry, Spine.Event e) {
		if (e.Data.Equals (eventOpenBox)) {
			animCardReward.gameObject.SetActive (true);
			btnOpenReceiveItem.SetActive (true);
			NextCardReward ();
		}
	}

	private void ClearCacheParticle () {
		// The pending card-particle timer is killed first, so a delayed spawn cannot land after
		// this card's particles have been recycled.
		Timing.KillCoroutines (tagTimerFireParticleCard);
		if (cacheParticleBox != null) GameObjectPooler.Recycle (cacheParticleBox);
		if (cacheParticleCardBack != null) GameObjectPooler.Recycle (cacheParticleCardBack);
		if (cacheParticleCardFront != null) GameObjectPooler.Recycle (cacheParticleCardFront);
	}

	/// <summary>
	/// Reveals the card at keyCardRewardOpen. The counter shows how many remain after this one;
	/// with three rewards, keys 0 and 1 show "2/3" and "1/3", and key 2 shows the localized
	/// congratulation text instead.
	/// </summary>
	private void NextCardReward () {
		currentRewardData = lstRewards[keyCardRewardOpen];
		txtAmountCardReward.SetText ("{0}", currentRewardData.amount);
		if (keyCardRewardOpen < countReward - 1) {
			txtCountItem.SetText ("{0}/{1}\n<size=35>" + I2.Loc.ScriptLocalization.shop_container_open_tip + "</size>",
				(countReward - (keyCardRewardOpen + 1)), countReward);
		} else {
			txtCountItem.SetText ("\n" + I2.Loc.ScriptLocalization.key_congratulation);
		}

		Singleton<EzDataBindingMenu>.Instance.SetupImageWithUnitKind (iconCardReward, currentRewardData.kind, currentRewardData.kindOfModule);
		// Spawns the box particle matching the reward kind. Energy shares the gem particle. The
		// card icon is doubled for money, normal modules and crafts.
		switch (currentRewardData.kind) {
			case GameUnit.Money:
				cacheParticleBox = GameObjectPooler.Spawn (particleMoneyBox.gameObject, null);
				iconCardReward.rectTransform.sizeDelta *= 2.0f;
				break;
			case GameUnit.Energy:
			case GameUnit.Gem:
				cacheParticleBox = GameObjectPooler.Spawn (particleGemBox.gameObject, null);
				break;
			case GameUnit.Boost:
				cacheParticleBox = GameObjectPooler.Spawn (particleBoosterBox.gameObject, null);
				break;
			case GameUnit.ModuleAircraft: //blue
			case GameUnit.ModuleWingman:
			case GameUnit.ModuleDevice:
				cacheParticleBox = GameObjectPooler.Spawn (particleNormalModuleBox.gameObject, null);
				iconCardReward.rectTransform.sizeDelta *= 2.0f;
				break;
			case GameUnit.ModuleGoldenAircraft:
			case GameUnit.ModuleGoldenWingman:
			case GameUnit.ModuleGoldenDevice:
				cacheParticleBox = GameObjectPooler.Spawn (particleGoldenModuleBox.gameObject, null);
				break;
			case GameUnit.CraftAircraft:
			case GameUnit.CraftWingman:
			case GameUnit.CraftDevice:
				cacheParticleBox = GameObjectPooler.Spawn (particleCraftBox.gameObject, null);
				iconCardReward.rectTransform.sizeDelta *= 2.0f;
				break;
		}

		// Moves the box particle onto the target transform for the current container index.
		switch (indexShopGetReward) {
			case 0: //XANH
				{
					cacheParticleBox.transform.position =
						targetGreenContainer.transform.position;
					break;
				}
			case 1: //DO
				{
					cacheParticleBox.transform.position =
						targetRedContainer.transform.position;
					break;
				}
			case 2: //VANG
				{
					cacheParticleBox.transform.position =
						targetGoldContainer.transform.position;
					break;
				}
			case 3: //ADS
				{
					cacheParticleBox.transform.position =
						targetAdsContainer.transform.position;
					break;
				}
			case 4: //CAMPAIGN
				{
					cacheParticleBox.transform.position =
						targetChapterContainer.transform.position;
					break;
				}
		}

		// Resets scale, since a pooled instance may come back with whatever scale it had before.
		cacheParticleBox.transform.localScale = Vector3.one;

		// The timer is tagged so ClearCacheParticle can kill it by name, and CancelWith ties it to
		// this GameObject. The index is advanced only after currentRewardData is stored, so the
		// timer still reads the card just shown.
		Timing.RunCoroutine (_TimerFireParticleCard ().CancelWith (gameObject), tagTimerFireParticleCard);
		keyCardRewardOpen++;
	}

	/// <summary>
	/// Waits delayFireParticleCard, then spawns the back and front card particles for
	/// currentRewardData's kind at local origin and unit scale. It reads the field when it fires
	/// rather than when it starts; this matches the shown card because revealing another card first
	/// kills any pending timer.
	/// </summary>
	IEnumerator<float> _TimerFireParticleCard () {
		yield return Timing.WaitForSeconds (delayFireParticleCard);
		switch (currentRewardData.kind) {
			case GameUnit.Money:
				cacheParticleCardBack = GameObjectPooler.Spawn (particleMoneyCardBack.gameObject, null);
				cacheParticleCardFront = GameObjectPooler.Spawn (particleMoneyCardFront.gameObject, null);
				break;
			case GameUnit.Energy:
			case GameUnit.Gem:
				cacheParticleCardBack = GameObjectPooler.Spawn (particleGemCardBack.gameObject, null);
				cacheParticleCardFront = GameObjectPooler.Spawn (particleGemCardFront.gameObject, null);
				break;
			case GameUnit.Boost:
				cacheParticleCardBack = GameObjectPooler.Spawn (particleBoosterBack.gameObject, null);
				cacheParticleCardFront = GameObjectPooler.Spawn (particleBoosterFront.gameObject, null);
				break;
			case GameUnit.ModuleAircraft:
			case GameUnit.ModuleWingman:
			case GameUnit.ModuleDevice:
				cacheParticleCardBack = GameObjectPooler.Spawn (particleNormalModuleBack.gameObject, null);
				cacheParticleCardFront = GameObjectPooler.Spawn (particleNormalModuleFront.gameObject, null);
				break;
			case GameUnit.ModuleGoldenAircraft:
			case GameUnit.ModuleGoldenWingman:
			case GameUnit.ModuleGoldenDevice:
				cacheParticleCardBack = GameObjectPooler.Spawn (particleGoldenModuleBack.gameObject, null);
				cacheParticleCardFront = GameObjectPooler.Spawn (particleGoldenModuleFront.gameObject, null);
				break;
			case GameUnit.CraftAircraft:
			case GameUnit.CraftWingman:
			case GameUnit.CraftDevice:
				cacheParticleCardBack = GameObjectPooler.Spawn (particleCraftBack.gameObject, null);
				cacheParticleCardFront = GameObjectPooler.Spawn (particleCraftFront.gameObject, null);
				break;
		}

		cacheParticleCardBack.transform.localPosition = Vector3.zero;
		cacheParticleCardBack.transform.localScale = Vector3.one;

		cacheParticleCardFront.transform.localPosition = Vector3.zero;
		cacheParticleCardFront.transform.localScale = Vector3.one;

	}

	private void ShowAllItemReward () {
		StartCoroutine (TimerAnimItemReward ());
	}

	/// <summary>
	/// Clears the counter text, activates only the first countReward slots, and waits 0.4 s before
	/// enabling the close button, so the popup cannot be closed before the items appear.
	/// </summary>
	IEnumerator TimerAnimItemReward () {
		txtCountItem.SetText (string.Empty);
		for (int i = 0; i < countItem; i++) {
			if (i < countReward) itemRewards[i].itemObject.SetActive (true);
		}
		yield return new WaitForSeconds (0.4f);
		btnButtonClose.SetActive (true);
	}

	/// <summary>
	/// Passes the flag straight to ZUIManager's EscIsBack setting.
	/// </summary>
	public void BlockZUIBack (bool isActive) {
		ZUIManager.Instance.EscIsBack = isActive;
	}

	/// <summary>
	/// Close handler. Example: ForceOpenShop(0, 2) with (3, 1) queued. The first Back drops the
	/// loop to 1 and reopens container 0. The second drops it to 0 and switches to container 3 with
	/// one loop. The third finds the queue empty and closes. Bonuses are granted on every call, for
	/// the container index in effect before any switch.
	/// </summary>
	public void Back () {
		RewardBonusItemEvent ();
		loopOpenShop--;
		if (loopOpenShop > 0) {
			SetupReward (Singleton<ShopHandler>.Instance.BuyCombo (indexShopGetReward));
		} else {
			if (storeNextIndexContainer.Count > 0) {
				var nextContainer = storeNextIndexContainer[0];
				indexShopGetReward = nextContainer.indexShopGetReward;
				loopOpenShop = nextContainer.countLoop;
				storeNextIndexContainer.RemoveAt (0);
				SetupReward (Singleton<ShopHandler>.Instance.BuyCombo (indexShopGetReward));
			} else {
				// Stores 0 so no leftover count carries into the next ForceOpenShop or queued
				// entry.
				loopOpenShop = 0;
				ZUIManager.Instance.Back ();
			}
		}
	}

	/// <summary>
	/// Grants per-container event bonuses. During the Xmas event, it spawns a bell animation at the
	/// popup's position and adds the bell count for the container's mission key. During the combat
	/// event, it spawns an energy animation and adds event energy, using the same per-key count
	/// lookup. Both apply if both events are active.
	/// </summary>
	private void RewardBonusItemEvent () {
		if (Singleton<XmasEventManager>.Instance.IsInEvent ()) {
			Singleton<AnimationSpawnItemUI>.Instance.PoolItem (
				AnimationSpawnItemUI.TypeItem.ItemBell,
				transform.position
			);
			switch (indexShopGetReward)
            {
				case 0: //XANH
					Singleton<XmasEventManager>.Instance.PlusBell (
						XmasEventInfoWrapper.GetNumberOfBellWhenCompleteMission ("IronChest"), false);
					break;
				case 1: //DO
					Singleton<XmasEventManager>.Instance.PlusBell (
						XmasEventInfoWrapper.GetNumberOfBellWhenCompleteMission ("SteelChest"), false);
					break;
				case 2: //VANG
					Singleton<XmasEventManager>.Instance.PlusBell (
						XmasEventInfoWrapper.GetNumberOfBellWhenCompleteMission ("GoldenChest"), false);
					break;
				case 3: //ADS
					Singleton<XmasEventManager>.Instance.PlusBell (
						XmasEventInfoWrapper.GetNumberOfBellWhenCompleteMission ("FreeChest"), false);
					break;
				case 4: //CAMPAIGN
					Singleton<XmasEventManager>.Instance.PlusBell (
						XmasEventInfoWrapper.GetNumberOfBellWhenCompleteMission ("CampaignChest"), false);
					break;
			}
		}
		if (Singleton<CombatEventManager>.Instance.IsInEvent ()) {
            Singleton<AnimationSpawnItemUI>.Instance.PoolItem (
                AnimationSpawnItemUI.TypeItem.ItemEnergy,
                transform.position
            );
            switch (indexShopGetReward)
            {
				case 0: //XANH
					Singleton<CombatEventManager>.Instance.PlusEventEnergy (
						XmasEventInfoWrapper.GetNumberOfBellWhenCompleteMission ("IronChest"), false);
					break;
				case 1: //DO
					Singleton<CombatEventManager>.Instance.PlusEventEnergy (
						XmasEventInfoWrapper.GetNumberOfBellWhenCompleteMission ("SteelChest"), false);
					break;
				case 2: //VANG
					Singleton<CombatEventManager>.Instance.PlusEventEnergy (
						XmasEventInfoWrapper.GetNumberOfBellWhenCompleteMission ("GoldenChest"), false);
					break;
				case 3: //ADS
					Singleton<CombatEventManager>.Instance.PlusEventEnergy (
						XmasEventInfoWrapper.GetNumberOfBellWhenCompleteMission ("FreeChest"), false);
					break;
				case 4: //CAMPAIGN
					Singleton<CombatEventManager>.Instance.PlusEventEnergy (
						XmasEventInfoWrapper.GetNumberOfBellWhenCompleteMission ("CampaignChest"), false);
					break;
			}
		}
	}

	/// <summary>
	/// Forwards the flag to UIMenuManager's scroll blocking.
	/// </summary>
	public void BlockUIMenuManager (bool isActive) {
		Singleton<UIMenuManager>.Instance.BlockScrollMenu (isActive);
	}

}

/*
 * Drives one item of a horizontally wrapping wingman carousel. Each item compares its anchored x
 * with posXMiddle to decide its role. The item sitting exactly at the middle becomes the
 * selection: it writes its index into uiSelectWingmanManager, rebinds the manager's shared
 * buttons, and fills the detail panel. Items off the middle only pick the previous or next index
 * relative to that selection and show the matching spine object. All items subscribe to
 * WingmanHandler.OnUpgradeSuccess, but only the middle one redraws stats, plays the upgrade effect
 * and shakes the manager's panel.
 */
using System;
using DG.Tweening;
using I2.Loc;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Several instances share one manager, so every button, text and slider touched here is shared
/// state that the middle item owns until another item reaches the middle.
/// </summary>
public class ItemWingmanWrap : MonoBehaviour
{
    #region Vars

    /// <summary>
    /// Holds the selected index, the cached wingman list, and the panel widgets that SetupUIGlobal
    /// rebinds.
    /// </summary>
    public UISelectWingmanManager uiSelectWingmanManager;
    private RectTransform itemRect;
    /// <summary>
    /// Anchored x that marks the selected slot. Every check uses exact == or != on floats, so an
    /// item counts as middle only when placed exactly at 750.
    /// </summary>
    private float posXMiddle = 750;

    #region Global

    [DisplayAsString]
    [LabelText("Index Wingman")]
    public int tempIndexWingman;

    /// <summary>
    /// Chooses what the upgrade listener does at click time: true upgrades directly, false opens
    /// the promote popup. The listener reads the field rather than a captured value, so
    /// OnUpgradedSuccess can switch the behaviour without rebinding.
    /// </summary>
    private bool upgradeByMoney = true;
    /// <summary>
    /// Non-null while a panel shake runs, so a new upgrade cannot start a second shake on top of
    /// it.
    /// </summary>
    private Tweener tweenShakeTab;
    #endregion

    #region Spine Wingman

    [Header("Slot Resourse Wingman Spine")]
    public RectTransform rootStorePlane;

    public RectTransform[] spinePlane;
    /// <summary>
    /// Spine object currently active for this item. SetupUISelf hides it before activating the next
    /// one.
    /// </summary>
    private RectTransform tempWingman;

    #endregion
    #endregion
    
    #region Awake Destroy

    private void Awake()
    {
        itemRect = GetComponent<RectTransform>();
        tempIndexWingman = -1;
        // Paired with the removal in OnDestroy so a destroyed item is not called back.
        WingmanHandler.OnUpgradeSuccess += OnUpgradedSuccess;
    }

    private void OnDestroy()
    {
        WingmanHandler.OnUpgradeSuccess -= OnUpgradedSuccess;
    }

    #endregion
    
    #region Reset Index Wrap

    /// <summary>
    /// A middle item takes over the selection only when its index differs from the current one,
    /// which avoids rebinding on a repeated reset. Off-middle items defer to the delayed path.
    /// </summary>
    public void ResetIndexWrap()
    {
        if (itemRect.anchoredPosition3D.x == posXMiddle)
        {
            if (uiSelectWingmanManager.indexSelectWingman != tempIndexWingman)
            {
                uiSelectWingmanManager.indexSelectWingman = tempIndexWingman;
                SetupUIGlobal();
                // Registers this wrap in the manager's slot 2 whenever it becomes the selection.
                uiSelectWingmanManager.itemCraftWrap[2] = this;
            }
            return;
        }

        ActiveDelayResetIndexWrap();
    }

    /// <summary>
    /// The 0.03 s delay means indexSelectWingman is read later. If the middle item is reset in the
    /// same pass, its update is already in place when this read happens.
    /// </summary>
    public void ActiveDelayResetIndexWrap()
    {
        DOVirtual.DelayedCall(0.03f, () => { DelayResetIndexWrap(); });
    }

    void DelayResetIndexWrap()
    {
        // Left of the middle shows the previous wingman and right shows the next, both wrapping
        // around. With 5 wingmen and selection 0, the left item gets index 4. With selection 4,
        // the right item gets 0. An item exactly at the middle keeps its index.
        if (itemRect.anchoredPosition3D.x < posXMiddle)
        {
            int index = uiSelectWingmanManager.indexSelectWingman - 1;
            if (index < 0)
            {
                index = uiSelectWingmanManager.listWingmanInfoCache.Count - 1;
            }
            tempIndexWingman = index;
        }
        else if (itemRect.anchoredPosition3D.x > posXMiddle)
        {
            int index = uiSelectWingmanManager.indexSelectWingman + 1;
            if (index >= uiSelectWingmanManager.listWingmanInfoCache.Count)
            {
                index = 0;
            }
            tempIndexWingman = index;
        }
        SetupUISelf();
    }

    #endregion
    
    
    #region Setup UI

    /// <summary>
    /// Every shared button is cleared first, so calling this again (for example after a purchase)
    /// replaces the handlers instead of stacking them.
    /// </summary>
    public void SetupUIGlobal()
    {
        uiSelectWingmanManager.btnPreviewAttack.onClick.RemoveAllListeners();
        uiSelectWingmanManager.btnTryItNow.onClick.RemoveAllListeners();
        uiSelectWingmanManager.btnUpgrade.onClick.RemoveAllListeners();
        uiSelectWingmanManager.btnUseWingman.onClick.RemoveAllListeners();
        uiSelectWingmanManager.btnBuyPlaneByGem.onClick.RemoveAllListeners();
        uiSelectWingmanManager.btnBuyPlaneByGold.onClick.RemoveAllListeners();
        uiSelectWingmanManager.btnCraftPlane.onClick.RemoveAllListeners();

        // Stats for the current level and the next level are both fetched so the panel can show
        // the gain. GetGameUnitToUpgrade for the next level decides whether the upgrade costs
        // money or promote modules.
        var wingmanInfo = uiSelectWingmanManager.listWingmanInfoCache[tempIndexWingman];
        WingmanKind wingmanKind = wingmanInfo.id;
        int currentLevelUpgrade = wingmanInfo.GetLevel();
        int[] dataLevelCurrent = WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfoFake(wingmanKind, currentLevelUpgrade);
        int[] dataLevelNext = WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfoFake(wingmanKind, currentLevelUpgrade + 1);
        Tuple<GameUnit, int> dataUpgrade = WingmanUpgradeInfoWrapper.GetGameUnitToUpgrade(currentLevelUpgrade + 1);
        var rank = wingmanInfo.GetRank();
        #region Upgrade Skill New

        // Rank unlocks the extra skill icons in steps. Rank 7 and up unlocks images 1–3, rank 5–6
        // unlocks 1–2, rank 3–4 unlocks only 1, and lower ranks lock all three. iconLockSkills[k]
        // matches imgNewUpgradeSkills[k+1].
        if (rank >= 7)
        {
            uiSelectWingmanManager.imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[5];
            uiSelectWingmanManager.imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[4];
            uiSelectWingmanManager.imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[5];
            uiSelectWingmanManager.iconLockSkills[0].gameObject.SetActive(false);
            uiSelectWingmanManager.iconLockSkills[1].gameObject.SetActive(false);
            uiSelectWingmanManager.iconLockSkills[2].gameObject.SetActive(false);
        }
        else if (rank >= 5)
        {
            uiSelectWingmanManager.imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[5];
            uiSelectWingmanManager.imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[4];
            uiSelectWingmanManager.imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[5];
            uiSelectWingmanManager.iconLockSkills[0].gameObject.SetActive(false);
            uiSelectWingmanManager.iconLockSkills[1].gameObject.SetActive(false);
            uiSelectWingmanManager.iconLockSkills[2].gameObject.SetActive(true);
        }
        else if (rank >= 3)
        {
            uiSelectWingmanManager.imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[5];
            uiSelectWingmanManager.imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[4];
            uiSelectWingmanManager.imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[5];
            uiSelectWingmanManager.iconLockSkills[0].gameObject.SetActive(false);
            uiSelectWingmanManager.iconLockSkills[1].gameObject.SetActive(true);
            uiSelectWingmanManager.iconLockSkills[2].gameObject.SetActive(true);
        }
        else
        {
            uiSelectWingmanManager.imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[5];
            uiSelectWingmanManager.imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[4];
            uiSelectWingmanManager.imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[5];
            uiSelectWingmanManager.iconLockSkills[0].gameObject.SetActive(true);
            uiSelectWingmanManager.iconLockSkills[1].gameObject.SetActive(true);
            uiSelectWingmanManager.iconLockSkills[2].gameObject.SetActive(true);
        }

        #endregion
        // Image 0 gets the unlocked sprite at every rank. All four images are resized afterwards
        // because their sprites may have changed.
        uiSelectWingmanManager.imgNewUpgradeSkills[0].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[4];
        uiSelectWingmanManager.imgNewUpgradeSkills[0].image.SetNativeSize();
        uiSelectWingmanManager.imgNewUpgradeSkills[1].image.SetNativeSize();
        uiSelectWingmanManager.imgNewUpgradeSkills[2].image.SetNativeSize();
        uiSelectWingmanManager.imgNewUpgradeSkills[3].image.SetNativeSize();
        
        #region New Skills PopupMini

        var kindSkill = "Wingman";
        // Builds one action per skill image that shows that skill's info at the image's position.
        // Clicking any image hands the whole set to the mini popup.
        Action funcOpenNewSkillToPopupMini = () =>
        {
            Action[] lstAct = new Action[uiSelectWingmanManager.imgNewUpgradeSkills.Length];
            Vector3[] lstPos = new Vector3[lstAct.Length];
            for (int i = 0; i < lstAct.Length; i++)
            {
                // A per-iteration copy, so each closure keeps its own index. Capturing i directly
                // would leave every action with the final value, which equals the array length and
                // is out of range.
                int index = i;
                lstPos[i] = uiSelectWingmanManager.imgNewUpgradeSkills[i].transform.position;
                lstAct[i] = () =>
                {
                    UIPopupInfoMini.Instance.ShowInfoSkill(kindSkill,index, lstPos[index], true);
                };
            }
            UIPopupInfoMini.Instance.OnClickBtnOpenNewSkill(lstAct, lstPos);
        };
        for (int i = 0; i < uiSelectWingmanManager.imgNewUpgradeSkills.Length; i++)
        {
            int tempIndex = i;
            uiSelectWingmanManager.imgNewUpgradeSkills[tempIndex].onClick.RemoveAllListeners();
            // A click force-opens the popup and shows the clicked skill before passing in the full
            // action list.
            uiSelectWingmanManager.imgNewUpgradeSkills[tempIndex].onClick.AddListener(() =>
            {
                UIPopupInfoMini.ForceOpen();
                UIPopupInfoMini.Instance.ShowInfoSkill(kindSkill, tempIndex, uiSelectWingmanManager.imgNewUpgradeSkills[tempIndex].transform.position, true);
                funcOpenNewSkillToPopupMini();
            });
        }

        #endregion
        
        // CheckPreviewAttackKind returns 0 for focus attack. Any other value is treated as spread.
        if (uiSelectWingmanManager.CheckPreviewAttackKind(wingmanKind) == 0)
        {
            uiSelectWingmanManager.txtPreviewAttack.SetText(ScriptLocalization.key_focus_attack);
        }
        else
        {
            uiSelectWingmanManager.txtPreviewAttack.SetText(ScriptLocalization.key_spread_attack);
        }

        //0 Focus || 1 Spread
        #region Button Preview Attack
        uiSelectWingmanManager.btnPreviewAttack.onClick.AddListener(delegate
        {
            if (uiSelectWingmanManager.CheckPreviewAttackKind(wingmanKind) == 0)
            {
                uiSelectWingmanManager.uiSlotUpgrade.txtTitlePreview.SetText(ScriptLocalization.key_focus_attack);
                uiSelectWingmanManager.uiSlotUpgrade.txtDescriptionPreview.SetText(
                    ScriptLocalization.key_focus_attack_des);
            }
            else
            {
                uiSelectWingmanManager.uiSlotUpgrade.txtTitlePreview.SetText(ScriptLocalization.key_spread_attack);
                uiSelectWingmanManager.uiSlotUpgrade.txtDescriptionPreview.SetText(
                    ScriptLocalization.key_spread_attack_des);
            }

            // The preview reads these static fields, so they must be set before
            // LoadingPreviewSpreadAttack is called.
            PreivewSpreadAttack.wingmanKind = wingmanKind;
            PreivewSpreadAttack.typePreview = PreivewSpreadAttack.TypePreview.Wingman;
            // Loading Values Time Interval Wingman with Model;
            uiSelectWingmanManager.uiSlotUpgrade.LoadingPreviewSpreadAttack();
        });
        #endregion

        
        uiSelectWingmanManager.txtNameWingman.SetText(wingmanInfo.name);
        // At max level only the current values are shown, and no upgrade or try handler is bound.
        if (wingmanInfo.isMaxLevel())
        {
            
            uiSelectWingmanManager.txtValueInfo1.SetText("{0}",dataLevelCurrent[0]);
            uiSelectWingmanManager.txtValueInfo2.SetText("{0}", dataLevelCurrent[2]);
            uiSelectWingmanManager.txtValueInfo3.SetText("{0}", dataLevelCurrent[1]);
            uiSelectWingmanManager.sliderBarStar.value = wingmanInfo.GetRank();
            uiSelectWingmanManager.sliderBarLevel.value = wingmanInfo.GetSubrank();

            uiSelectWingmanManager.txtValueUpgrade.SetText(ScriptLocalization.key_max_upgrade);
        }
        else
        {
            // Stat arrays map [0] to info1, [2] to info2 and [1] to info3. If current is
            // {100,5,20} and next is {120,5,25}, the texts read 100+20, 20+5 and 5+0.
            uiSelectWingmanManager.txtValueInfo1.SetText("{0}<color=#C9F47C>+{1}</color>",dataLevelCurrent[0],dataLevelNext[0]-dataLevelCurrent[0]);
            uiSelectWingmanManager.txtValueInfo2.SetText("{0}<color=#C9F47C>+{1}</color>", dataLevelCurrent[2], dataLevelNext[2] - dataLevelCurrent[2]);
            uiSelectWingmanManager.txtValueInfo3.SetText("{0}<color=#C9F47C>+{1}</color>", dataLevelCurrent[1], dataLevelNext[1] - dataLevelCurrent[1]);
            uiSelectWingmanManager.sliderBarStar.value = wingmanInfo.GetRank();
            uiSelectWingmanManager.sliderBarLevel.value = wingmanInfo.GetSubrank();

	        // Upgrade and try buttons are configured only when the manager's slot is unlocked.
	        if (uiSelectWingmanManager.slotInfo.isUnlocked)
	        {
		        if (wingmanInfo.state == EquipmentState.Bought)
		        {
			        uiSelectWingmanManager.btnUpgrade.onClick.AddListener(() =>
			        {
				        if (upgradeByMoney)
				        {
					        // Upgrade reports success. Only then is the slot notified; the panel
					        // itself is redrawn by OnUpgradedSuccess.
					        if (WingmanHandler.Instance.Upgrade(wingmanKind))
					        {
						        uiSelectWingmanManager.uiSlotUpgrade.SlotNotify(null);
					        }
				        }
				        else
				        {
					        ZUIManager.Instance.OpenPopup("UI-Promote");
					        // The promote popup is set up for this wingman. The manager's own
					        // object is cached and then hidden, so the popup can return to it.
					        UIPromote uiPromote = ZUIManager.Instance.CurActivePopup.GetComponent<UIPromote>();
					        uiPromote.SetupUIPromoteByWingman(wingmanInfo);
					        uiPromote.cacheObjectTabUpgrade = uiSelectWingmanManager.gameObject;
					        uiSelectWingmanManager.gameObject.SetActive(false);
				        }
			        });

			        // The cost unit fixes both the click behaviour and the price text. Money uses
			        // the gold sprite; anything else is treated as promote modules.
			        if (dataUpgrade.Item1 == GameUnit.Money)
			        {
				        upgradeByMoney = true;
				        uiSelectWingmanManager.txtValueUpgrade.SetText(ScriptLocalization.key_price_upgrade_gold
					        .Replace("%{icon_gold}", "<sprite=2> ").Replace("%{number}", dataUpgrade.Item2.ToString()));
			        }
			        else
			        {
				        upgradeByMoney = false;
				        uiSelectWingmanManager.txtValueUpgrade.SetText(ScriptLocalization.key_price_upgrade_promote
					        .Replace("%{icon_module}", "<sprite=8>").Replace("%{number}", dataUpgrade.Item2.ToString()));
			        }

                    uiSelectWingmanManager.btnUpgrade.gameObject.SetActive(true);
			        uiSelectWingmanManager.btnTryItNow.gameObject.SetActive(false);
		        }
		        else
		        {
                    // A wingman not yet bought can be tried in a gameplay scene instead of
                    // upgraded.
                    uiSelectWingmanManager.btnUpgrade.gameObject.SetActive(false);
			        uiSelectWingmanManager.btnTryItNow.gameObject.SetActive(true);
			        uiSelectWingmanManager.btnTryItNow.onClick.AddListener(() =>
			        {
				        LoadingManager.Instance.LoadingSceneWithAnimation(
					        PersistentSingleton<GameStatistic>.Instance.TryEquipment(TryEquipment.TryWingman,(int)wingmanKind));
			        });

		        }
	        }
        }
        // Module counts are written even when the slot is locked. The early return below skips
        // only the buy, craft and use states.
        uiSelectWingmanManager.txtCountModule.SetText("{0}",wingmanInfo.moduleNumber);
        uiSelectWingmanManager.txtCountGoldenModule.SetText("{0}", Singleton<GameUnitWrapper>.Instance.ModuleGoldenWingman);

        if(!uiSelectWingmanManager.slotInfo.isUnlocked) return;

        switch (wingmanInfo.state)
        {
            case EquipmentState.Locking:
                uiSelectWingmanManager.CheckStatePlane(StatePlaneUpgrade.Lock);
                
                // hien thi rank yeu cau tu & icon
                uiSelectWingmanManager.imgRankUnlockWingman.sprite =
                    ResourceChapter.Instance.sprIconRankUnlockAircraft[wingmanInfo.GetUserRankToUnlock()];
                uiSelectWingmanManager.imgRankUnlockWingman.SetNativeSize();
                break;
            case EquipmentState.Unlocked:
                if (wingmanInfo.GetBuildState() == EquipmentBuildState.Buy)
                {
                    uiSelectWingmanManager.CheckStatePlane(StatePlaneUpgrade.Sell);
                    // Prices are captured when handlers are bound, so a click charges the amount
                    // shown at setup time.
                    int priceGem = wingmanInfo.GetGemToBuy();
                    int priceGold = wingmanInfo.GetMoneyToBuy();
                    uiSelectWingmanManager.txtValueBuyGem.SetText("{0} <sprite=3>",priceGem);
                    uiSelectWingmanManager.txtValueBuyGold.SetText("{0} <sprite=2>",priceGold);
                    uiSelectWingmanManager.btnBuyPlaneByGem.onClick.AddListener(() =>
                    {
                        // MinusGem returns whether the charge succeeded. On success the wingman is
                        // bought, the panel is rebuilt for its new state, the slot list is
                        // refreshed, and the purchase is appended to the server log and sent. On
                        // failure the not-enough popup opens.
                        if (Singleton<GameUnitWrapper>.Instance.MinusGem(priceGem))
                        {
                            WingmanHandler.Instance.Buy(wingmanKind);
                            BuySuccessWingman();
                            SelectedWingman(wingmanKind);
                            PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem -" + priceGem + " buy W " + wingmanKind; 
                            PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
                        }
                        else
                        {
                            uiSelectWingmanManager.uiSlotUpgrade.AutoOpenPopupNotEnough(GameUnit.Gem);
                        }
                    });
                    // Same flow as the gem button, charged in money.
                    uiSelectWingmanManager.btnBuyPlaneByGold.onClick.AddListener(() =>
                    {
                        if (Singleton<GameUnitWrapper>.Instance.MinusMoney(priceGold))
                        {
                            WingmanHandler.Instance.Buy(wingmanKind);
                            BuySuccessWingman();
                            SelectedWingman(wingmanKind);
                            PersistentSingleton<GameStatistic>.Instance.logForServer += "Gold -" + priceGold + " buy W " + wingmanKind; 
                            PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
                        }
                        else
                        {
                            uiSelectWingmanManager.uiSlotUpgrade.AutoOpenPopupNotEnough(GameUnit.Money);
                        }
                    });
                }
                else if (wingmanInfo.GetBuildState() == EquipmentBuildState.Craft)
                {
                    uiSelectWingmanManager.CheckStatePlane(StatePlaneUpgrade.Craft);
                    uiSelectWingmanManager.txtValueModuleCraft.SetText("{0}/{1} <sprite=5>",wingmanInfo.craftNumber,wingmanInfo.GetCraftToCombine());
                    // Craft count is checked at click time against the required total. Showing
                    // 7/10, for example, leads to the not-enough popup.
                    uiSelectWingmanManager.btnCraftPlane.onClick.AddListener(()=>
                    {
                        if (wingmanInfo.craftNumber >= wingmanInfo.GetCraftToCombine())
                        {
                            Debug.Log("Buy Wingman By Craft " + wingmanInfo.craftNumber);
                            WingmanHandler.Instance.Buy(wingmanKind);
                            BuySuccessWingman();
                            SelectedWingman(wingmanKind);
                        }
                        else
                        {
	                        uiSelectWingmanManager.uiSlotUpgrade.AutoOpenPopupNotEnough(GameUnit.CraftWingman);
                        }
                    });
                }
                else
                {
                    // Unlocked wingmen that can be neither bought nor crafted show the event
                    // state.
                    uiSelectWingmanManager.CheckStatePlane(StatePlaneUpgrade.Event);
                }
                break;
            case EquipmentState.Bought:
                // A wingman already equipped in this slot shows as selected with no use handler.
                // Otherwise the use button equips it.
                if (uiSelectWingmanManager.slotInfo.CheckUsingWingmanKind(wingmanKind))
                {
                    uiSelectWingmanManager.CheckStatePlane(StatePlaneUpgrade.Selected);
                }
                else
                {
                    uiSelectWingmanManager.CheckStatePlane(StatePlaneUpgrade.Bought);
                    uiSelectWingmanManager.btnUseWingman.onClick.AddListener(() =>
                    {
                        Debug.Log("Used Wingman : "+wingmanInfo.id);
                        // Effect
                        uiSelectWingmanManager.uiSlotUpgrade.PoolEffectUsePlane();
                        // Active UI Bounce Text
                        PopupBounce.Instance.SetContentPopupBounce("Wingman Selected");
                        // The button flips to selected at once, then the equip is saved for this
                        // slot id and the slot items refresh.
                        uiSelectWingmanManager.CheckStatePlane(StatePlaneUpgrade.Selected);
                        
                        // Setup Data Save
                        SlotHandler.Instance.EquipWingman(uiSelectWingmanManager.slotInfo.id,wingmanKind);
                        SelectedWingman(wingmanKind);
                    });
                }
                break;
        }
    }

    #endregion
    #region Event

    /// <summary>
    /// Every carousel item receives the event, but only the middle one redraws, so the panel is
    /// updated once.
    /// </summary>
    private void OnUpgradedSuccess(WingmanKind wingmanKind)
    {
        if (itemRect.anchoredPosition3D.x != posXMiddle) return;
        var wingmanInfo = WingmanHandler.Instance.GetWingmanInfo(wingmanKind);
        int currentLevelUpgrade = wingmanInfo.GetLevel();
        int[] dataLevelCurrent = WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfoFake(wingmanKind, currentLevelUpgrade);
        int[] dataLevelNext = WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfoFake(wingmanKind, currentLevelUpgrade + 1);
        Tuple<GameUnit, int> dataUpgrade = WingmanUpgradeInfoWrapper.GetGameUnitToUpgrade(currentLevelUpgrade + 1);
        if (wingmanInfo.isMaxLevel())
        {
            // Once max level is reached the upgrade handler is removed, so further clicks do
            // nothing.
            uiSelectWingmanManager.btnUpgrade.onClick.RemoveAllListeners();
            uiSelectWingmanManager.txtValueInfo1.SetText("{0}",dataLevelCurrent[0]);
            uiSelectWingmanManager.txtValueInfo2.SetText("{0}", dataLevelCurrent[2]);
            uiSelectWingmanManager.txtValueInfo3.SetText("{0}", dataLevelCurrent[1]);
            uiSelectWingmanManager.sliderBarStar.value = wingmanInfo.GetRank();
            uiSelectWingmanManager.sliderBarLevel.value = wingmanInfo.GetSubrank();

			uiSelectWingmanManager.txtValueUpgrade.SetText(ScriptLocalization.key_max_upgrade);
			
			// PlayEffUpgradeSuccess
			uiSelectWingmanManager.uiSlotUpgrade.PoolEffectUpgrade(1);
        }
        else
        {
            uiSelectWingmanManager.txtValueInfo1.SetText("{0}<color=#C9F47C>+{1}</color>",dataLevelCurrent[0],dataLevelNext[0]-dataLevelCurrent[0]);
            uiSelectWingmanManager.txtValueInfo2.SetText("{0}<color=#C9F47C>+{1}</color>", dataLevelCurrent[2], dataLevelNext[2] - dataLevelCurrent[2]);
            uiSelectWingmanManager.txtValueInfo3.SetText("{0}<color=#C9F47C>+{1}</color>", dataLevelCurrent[1], dataLevelNext[1] - dataLevelCurrent[1]);
            uiSelectWingmanManager.sliderBarStar.value = wingmanInfo.GetRank();
            uiSelectWingmanManager.sliderBarLevel.value = wingmanInfo.GetSubrank();

	        // upgradeByMoney still holds the unit of the upgrade that just finished, so the effect
	        // plays only for money upgrades. The flag is then recomputed for the next level.
	        if (upgradeByMoney)
	        {
		        // PlayEffUpgradeSuccess
		        uiSelectWingmanManager.uiSlotUpgrade.PoolEffectUpgrade(1);
	        }
	        if (dataUpgrade.Item1 == GameUnit.Money)
	        {
		        upgradeByMoney = true;
		        uiSelectWingmanManager.txtValueUpgrade.SetText(ScriptLocalization.key_price_upgrade_gold
			        .Replace("%{icon_gold}", "<sprite=2> ").Replace("%{number}", dataUpgrade.Item2.ToString()));
	        }
	        else
	        {
		        upgradeByMoney = false;
		        uiSelectWingmanManager.txtValueUpgrade.SetText(ScriptLocalization.key_price_upgrade_promote
			        .Replace("%{icon_module}", "<sprite=8>").Replace("%{number}", dataUpgrade.Item2.ToString()));
	        }
        }

        // The shake starts only when none is running. OnComplete clears the field, so the next
        // upgrade can shake again. It lasts 0.3 s, moves up to 15 units on x and y, uses vibrato
        // 40 and no randomness.
        if (tweenShakeTab == null)
        {
	        tweenShakeTab.ForceInit();
	        tweenShakeTab = uiSelectWingmanManager.transform
		        .DOShakePosition(0.3f, new Vector3(15,15,0), 40, 0, false)
		        .OnComplete(() => tweenShakeTab = null);
        }
    }

    /// <summary>
    /// Rebuilding the whole panel switches it from the buy or craft layout to the bought one and
    /// rebinds the buttons.
    /// </summary>
    private void BuySuccessWingman()
    {
        Debug.Log("Buy Wingman Successfully");
        SetupUIGlobal();
    }

    /// <summary>
    /// Each slot item re-reads its state and marks the wingman kind passed in as selected.
    /// </summary>
    private void SelectedWingman(WingmanKind wingmanKind)
    {
        var lenSlots = uiSelectWingmanManager.lstItemSlotWingman.Count;
        if (lenSlots > 0)
        {
            for (int i = 0; i < lenSlots; i++)
            {
                uiSelectWingmanManager.lstItemSlotWingman[i].SetupStateWingman();
                uiSelectWingmanManager.lstItemSlotWingman[i].SetupSlotSelected(wingmanKind);
            }
        }
    }

    #endregion
    
    #region Setup UI

    /// <summary>
    /// Only an off-middle item accepts a forced index, so the middle item's selection is not
    /// overwritten here.
    /// </summary>
    public void ForceChangeUI(int index)
    {
        if (itemRect.anchoredPosition3D.x != posXMiddle)
        {
            tempIndexWingman = index;
            SetupUISelf();
        }
    }
    /// <summary>
    /// The wingman id is cast to an index into spinePlane, so that array must be ordered by
    /// WingmanKind values and cover them all. tempWingman is null on first use, so nothing is
    /// hidden then.
    /// </summary>
    public void SetupUISelf()
    {
        if (tempWingman != null)
        {
            tempWingman.gameObject.SetActive(false);
        }
        var type = uiSelectWingmanManager.listWingmanInfoCache[tempIndexWingman].id;
        tempWingman = spinePlane[(int) type];
        tempWingman.gameObject.SetActive(true);
    }

    #endregion
}

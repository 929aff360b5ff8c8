/*
 * Drives one item of a scrolling aircraft carousel: the item whose anchored x equals posXMiddle is
 * the centred one, and the items on either side show the previous and next aircraft in
 * listAircraftInfoCache, wrapping at both ends. ResetIndexWrap is the entry point. The centred
 * item writes its index into uiSelectAircraftManager.indexSelectAircraft and rebuilds the
 * manager's shared panel through SetupUIGlobal. The side items recompute their index after a short
 * delay and only swap their displayed spine through SetupUISelf. Upgrade results arrive through
 * the static AircraftHandler.OnUpgradedSuccess event, which only the centred item acts on. Buy and
 * equip clicks refresh every slot item through SelectedAircraft.
 */
using DG.Tweening;
using I2.Loc;
using MoreMountains.Tools;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemAircraftWrap : MonoBehaviour
{
    /// <summary>
    /// Shared panel that every wrap item writes into; its buttons and texts are common to all
    /// items, so whichever item last ran SetupUIGlobal owns their listeners.
    /// </summary>
    public UISelectAircraftManager uiSelectAircraftManager;
    [Sirenix.OdinInspector.DisplayAsString]
    [Sirenix.OdinInspector.LabelText("Index Aircraft")]
    public int tempIndexAircraft;

    private RectTransform itemRect;
    /// <summary>
    /// Anchored x of the centre position. Every check against it is an exact float comparison, so
    /// only an item resting exactly at 750 counts as centred, and left or right is decided by which
    /// side of 750 it sits.
    /// </summary>
    private float posXMiddle = 750;

    /// <summary>
    /// True when the next upgrade is paid with money, false when it goes through the promote popup.
    /// The upgrade button listener reads it at click time, so SetupUIGlobal and OnUpgradedSuccess
    /// can change the payment path without rebuilding that listener.
    /// </summary>
    private bool upgradeByMoney = true;

    /// <summary>
    /// Non-null while the panel shake started in OnUpgradedSuccess is running. The OnComplete
    /// callback clears it, so a new shake can start only after the previous one ends.
    /// </summary>
    private Tweener tweenShakeTab;

    #region Slot Resourse Aircraft Spine
    [Header("Slot Resourse Aircraft Spine")]
    public RectTransform rootStorePlane;
    /// <summary>
    /// Spine roots indexed by the integer value of AircraftKind, so the order must match the enum
    /// and the array must cover every kind that appears in listAircraftInfoCache.
    /// </summary>
    public RectTransform[] spinePlane;

    /// <summary>
    /// Spine currently shown by this item, kept so SetupUISelf can hide it before showing the next
    /// one.
    /// </summary>
    private RectTransform tempAircraft;
    #endregion

    private void Awake()
    {
        itemRect = GetComponent<RectTransform>();
        tempIndexAircraft = -1;
        // A static event, so every wrap item receives every upgrade. OnUpgradedSuccess filters to
        // the centred item, and OnDestroy unsubscribes so a destroyed item is no longer called.
        AircraftHandler.OnUpgradedSuccess += OnUpgradedSuccess;
    }

    private void OnDestroy()
    {
        AircraftHandler.OnUpgradedSuccess -= OnUpgradedSuccess;
    }

    /// <summary>
    /// Called on each item after the carousel moves. The centred item claims the selection, and an
    /// off-centre item defers to DelayResetIndexWrap.
    /// </summary>
    public void ResetIndexWrap()
    {
        // check center -> setup ui slot;
        if(itemRect.anchoredPosition3D.x == posXMiddle)
        {
            // Skipping when the index is unchanged keeps a repeated call on the centred item from
            // clearing and re-adding every button listener.
            if(uiSelectAircraftManager.indexSelectAircraft != tempIndexAircraft)
            {
                uiSelectAircraftManager.indexSelectAircraft = tempIndexAircraft;
                //setup UI
                SetupUIGlobal();

                // Slot 2 of the manager's itemCraftWrap array is where the centred item is
                // recorded.
                uiSelectAircraftManager.itemCraftWrap[2] = this;
            }
        }
        else
        {
            ActiveDelayResetIndexWrap();
        }
    }

    /// <summary>
    /// need delay reset in some case specify
    /// </summary>
    public void ActiveDelayResetIndexWrap()
    {
        // The neighbour index is derived from indexSelectAircraft, so it is read 0.03 s later. If
        // the centred item updates the selection in the same frame, the side items then see the
        // new value.
        DOVirtual.DelayedCall(delay: .03f, callback: () =>
        {
            DelayResetIndexWrap();
        });
    }

    /// <summary>
    /// Picks the neighbour index relative to the current selection, wrapping around the list. For
    /// example, with 5 aircraft and selection 0, the left item gets 4; with selection 4, the right
    /// item gets 0. An item exactly at the centre keeps its index, but SetupUISelf still runs.
    /// </summary>
    private void DelayResetIndexWrap()
    {
        if (itemRect.anchoredPosition3D.x < posXMiddle)
        {
            int index = uiSelectAircraftManager.indexSelectAircraft - 1;
            if (index < 0)
            {
                index = uiSelectAircraftManager.listAircraftInfoCache.Count - 1;
            }
            tempIndexAircraft = index;
        }
        else if (itemRect.anchoredPosition3D.x > posXMiddle)
        {
            int index = uiSelectAircraftManager.indexSelectAircraft + 1;
            if (index >= uiSelectAircraftManager.listAircraftInfoCache.Count)
            {
                index = 0;
            }
            tempIndexAircraft = index;
        }
        SetupUISelf();
    }

    /// <summary>
    /// Rebuilds the manager's shared panel for tempIndexAircraft: skill icons, preview button,
    /// stats, upgrade or try button, and the state-specific buy, craft or use buttons. Each shared
    /// button is cleared first, because otherwise handlers bound by a previously centred item would
    /// stay attached and act on the wrong aircraft.
    /// </summary>
    public void SetupUIGlobal()
    {
        uiSelectAircraftManager.btnPreviewAttack.onClick.RemoveAllListeners();
        uiSelectAircraftManager.btnTryItNow.onClick.RemoveAllListeners();
        uiSelectAircraftManager.btnUpgrade.onClick.RemoveAllListeners();
        uiSelectAircraftManager.btnUseAircraft.onClick.RemoveAllListeners();
        uiSelectAircraftManager.btnBuyPlaneByGem.onClick.RemoveAllListeners();
        uiSelectAircraftManager.btnBuyPlaneByGold.onClick.RemoveAllListeners();
        uiSelectAircraftManager.btnCraftPlane.onClick.RemoveAllListeners();

        AircraftInfo aircraftInfo = uiSelectAircraftManager.listAircraftInfoCache[tempIndexAircraft];
        AircraftKind aircraftKind = aircraftInfo.id;

        int currentLevel = aircraftInfo.GetLevel();
        // Stats for the current level and the next level. The difference between them is shown as
        // the gain from upgrading; the next-level values are only read when the aircraft is not at
        // max level.
        var AircraftUpgradeInfoFakeCurrent = AircraftUpgradeInfoWrapper.GetAircraftInfoFake(aircraftKind, currentLevel);
        var AircraftUpgradeInfoFakeNext = AircraftUpgradeInfoWrapper.GetAircraftInfoFake(aircraftKind, currentLevel + 1);
        // Item1 is the currency of the next upgrade (money or something else), and Item2 is the
        // amount shown in the price text.
        var priceUpgradeAircraft = AircraftUpgradeInfoWrapper.GetGameUnitToUpgrade(currentLevel + 1);

        int startsRank = aircraftInfo.GetRank();

        // Rank unlocks skill icons 1 to 3 in steps: rank 3 and up unlocks icon 1, 5 and up adds
        // icon 2, and 7 and up adds icon 3. iconLockSkills[k] is the lock over icon k+1. For
        // example, rank 5 gives unlocked sprites for icons 1 and 2, the locked sprite for icon 3,
        // and only lock icon 2 shown.
        if(startsRank >= 7)
        {
            uiSelectAircraftManager.imgNewUpgradeSkills[1].image.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkills[1];
            uiSelectAircraftManager.imgNewUpgradeSkills[2].image.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkills[2];
            uiSelectAircraftManager.imgNewUpgradeSkills[3].image.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkills[3];
            //close lock icon
            uiSelectAircraftManager.iconLockSkills[0].gameObject.SetActive(false);
            uiSelectAircraftManager.iconLockSkills[1].gameObject.SetActive(false);
            uiSelectAircraftManager.iconLockSkills[2].gameObject.SetActive(false);
        }
        else if(startsRank >= 5)
        {
            uiSelectAircraftManager.imgNewUpgradeSkills[1].image.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkills[1];
            uiSelectAircraftManager.imgNewUpgradeSkills[2].image.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkills[2];
            uiSelectAircraftManager.imgNewUpgradeSkills[3].image.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkillLocks[3];
            //close lock icon
            uiSelectAircraftManager.iconLockSkills[0].gameObject.SetActive(false);
            uiSelectAircraftManager.iconLockSkills[1].gameObject.SetActive(false);
            uiSelectAircraftManager.iconLockSkills[2].gameObject.SetActive(true);
        }
        else if(startsRank >= 3)
        {
            uiSelectAircraftManager.imgNewUpgradeSkills[1].image.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkills[1];
            uiSelectAircraftManager.imgNewUpgradeSkills[2].image.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkillLocks[2];
            uiSelectAircraftManager.imgNewUpgradeSkills[3].image.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkillLocks[3];
            //close lock icon
            uiSelectAircraftManager.iconLockSkills[0].gameObject.SetActive(false);
            uiSelectAircraftManager.iconLockSkills[1].gameObject.SetActive(true);
            uiSelectAircraftManager.iconLockSkills[2].gameObject.SetActive(true);
        }
        else
        {
            uiSelectAircraftManager.imgNewUpgradeSkills[1].image.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkillLocks[1];
            uiSelectAircraftManager.imgNewUpgradeSkills[2].image.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkillLocks[2];
            uiSelectAircraftManager.imgNewUpgradeSkills[3].image.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkillLocks[3];
            //open lock icon
            uiSelectAircraftManager.iconLockSkills[0].gameObject.SetActive(true);
            uiSelectAircraftManager.iconLockSkills[1].gameObject.SetActive(true);
            uiSelectAircraftManager.iconLockSkills[2].gameObject.SetActive(true);
        }

        // Icon 0 always uses its unlocked sprite, whatever the rank.
        uiSelectAircraftManager.imgNewUpgradeSkills[0].image.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkills[0];


        // Locked and unlocked sprites can differ in size, so each image is resized to its new
        // sprite.
        uiSelectAircraftManager.imgNewUpgradeSkills[0].image.SetNativeSize();
        uiSelectAircraftManager.imgNewUpgradeSkills[1].image.SetNativeSize();
        uiSelectAircraftManager.imgNewUpgradeSkills[2].image.SetNativeSize();
        uiSelectAircraftManager.imgNewUpgradeSkills[3].image.SetNativeSize();

        string kindSkill = "Aircraft";
        // Builds one action per skill icon, with each icon's world position read when the popup
        // opens, and hands them to the mini popup together with the positions.
        Action funcOpenNewSkillToPopupMini = () =>
        {
            Action[] listAction = new Action[uiSelectAircraftManager.imgNewUpgradeSkills.Length];
            Vector3[] listPos = new Vector3[listAction.Length];
            for (int i = 0; i < listAction.Length; i++)
            {
                // A per-iteration copy, so each lambda captures its own index instead of the loop
                // variable's final value.
                var n = i;
                listPos[n] = uiSelectAircraftManager.imgNewUpgradeSkills[n].transform.position;
                listAction[n] = () =>
                {
                    Singleton<UIPopupInfoMini>.Instance.ShowInfoSkill(kindSkill, n, listPos[n], true);
                };
            }

            Singleton<UIPopupInfoMini>.Instance.OnClickBtnOpenNewSkill(listAction, listPos);
        };

        for (int i = 0; i < uiSelectAircraftManager.imgNewUpgradeSkills.Length; i++)
        {
            var n = i;
            uiSelectAircraftManager.imgNewUpgradeSkills[n].onClick.RemoveAllListeners();
            // Listeners are cleared per icon first because these icons are shared by all wrap
            // items and this method runs again on every selection change.
            uiSelectAircraftManager.imgNewUpgradeSkills[n].onClick.AddListener(() =>
            {
                // Forces the mini popup open and shows the clicked skill at the icon's current
                // position, then registers every icon's action with the popup.
                UIPopupInfoMini.ForceOpen();
                Singleton<UIPopupInfoMini>.Instance.ShowInfoSkill(kindSkill, n, uiSelectAircraftManager.imgNewUpgradeSkills[n].transform.position, true);

                funcOpenNewSkillToPopupMini();

            });
        }


        //btn preview Attack - Setup txt
        if (uiSelectAircraftManager.CheckPreviewAttackKind(aircraftKind) == 0)
        {
            uiSelectAircraftManager.txtPreviewAttack.SetText(ScriptLocalization.key_focus_attack);
        }
        else
        {
            uiSelectAircraftManager.txtPreviewAttack.SetText(ScriptLocalization.key_spread_attack);
        }

        uiSelectAircraftManager.btnPreviewAttack.onClick.AddListener(() =>
        {
            // The attack kind is checked again at click time to fill the preview title and
            // description, mirroring the button label set above: 0 means focus attack, anything
            // else means spread attack.
            if (uiSelectAircraftManager.CheckPreviewAttackKind(aircraftKind) == 0)
            {
                uiSelectAircraftManager.uiSlotUpgrade.txtTitlePreview.SetText(ScriptLocalization.key_focus_attack);
                uiSelectAircraftManager.uiSlotUpgrade.txtDescriptionPreview.SetText(ScriptLocalization.key_focus_attack_des);
            }
            else
            {
                uiSelectAircraftManager.uiSlotUpgrade.txtTitlePreview.SetText(ScriptLocalization.key_spread_attack);
                uiSelectAircraftManager.uiSlotUpgrade.txtDescriptionPreview.SetText(ScriptLocalization.key_spread_attack_des);
            }

            // The preview reads its aircraft and type from these static fields, so they are set
            // before LoadingPreviewSpreadAttack runs.
            PreivewSpreadAttack.aircraftKind = aircraftKind;
            PreivewSpreadAttack.typePreview = PreivewSpreadAttack.TypePreview.Aircraft;
            uiSelectAircraftManager.uiSlotUpgrade.LoadingPreviewSpreadAttack();
        });

        uiSelectAircraftManager.txtNameAircraft.SetText(aircraftInfo.name);

        // At max level only current values are shown. Otherwise each stat shows the current value
        // plus the next-level gain in green; for example, power 100 now and 120 next shows as
        // 100+20.
        if (aircraftInfo.isMaxLevel())
        {
            uiSelectAircraftManager.txtValueInfo1.SetText("{0}", AircraftUpgradeInfoFakeCurrent.power);
            uiSelectAircraftManager.txtValueInfo2.SetText("{0}", AircraftUpgradeInfoFakeCurrent.dmg);
            uiSelectAircraftManager.txtValueInfo3.SetText("{0}", AircraftUpgradeInfoFakeCurrent.dps);
            uiSelectAircraftManager.txtValueInfo4.SetText("{0}", AircraftUpgradeInfoFakeCurrent.hp);
            uiSelectAircraftManager.sliderBarStar.value = aircraftInfo.GetRank();
            uiSelectAircraftManager.sliderBarLevel.value = aircraftInfo.GetSubrank();
            uiSelectAircraftManager.txtValueUpgrade.SetText(ScriptLocalization.key_max_upgrade);
        }
        else
        {
            uiSelectAircraftManager.txtValueInfo1.SetText("{0}<color=#C9F47C>+{1}</color>", AircraftUpgradeInfoFakeCurrent.power, AircraftUpgradeInfoFakeNext.power - AircraftUpgradeInfoFakeCurrent.power);
            uiSelectAircraftManager.txtValueInfo2.SetText("{0}<color=#C9F47C>+{1}</color>", AircraftUpgradeInfoFakeCurrent.dmg, AircraftUpgradeInfoFakeNext.dmg - AircraftUpgradeInfoFakeCurrent.dmg);
            uiSelectAircraftManager.txtValueInfo3.SetText("{0}<color=#C9F47C>+{1}</color>", AircraftUpgradeInfoFakeCurrent.dps, AircraftUpgradeInfoFakeNext.dps - AircraftUpgradeInfoFakeCurrent.dps);
            uiSelectAircraftManager.txtValueInfo4.SetText("{0}<color=#C9F47C>+{1}</color>", AircraftUpgradeInfoFakeCurrent.hp, AircraftUpgradeInfoFakeNext.hp - AircraftUpgradeInfoFakeCurrent.hp);
            uiSelectAircraftManager.sliderBarStar.value = aircraftInfo.GetRank();
            uiSelectAircraftManager.sliderBarLevel.value = aircraftInfo.GetSubrank();

            // The upgrade and try buttons are bound only when the manager's slot is unlocked.
            // Otherwise both keep whatever active state they already had, with their listeners
            // cleared.
            if (uiSelectAircraftManager.slotInfo.isUnlocked)
            {
                if (aircraftInfo.state == EquipmentState.Bought)
                {
                    uiSelectAircraftManager.btnUpgrade.onClick.AddListener(() =>
                    {
                        // A successful money upgrade notifies the slot UI. The stat refresh itself
                        // comes through OnUpgradedSuccess. The other path opens the promote popup,
                        // hands it this aircraft and the panel object to restore, and hides the
                        // panel.
                        if (upgradeByMoney)
                        {
                            if (Singleton<AircraftHandler>.Instance.Upgrade(aircraftKind))
                            {
                                uiSelectAircraftManager.uiSlotUpgrade.SlotNotify(null);
                            }
                        }
                        else
                        {
                            ZUIManager.Instance.OpenPopup("UI-Promote");
                            UIPromote uiPromote = ZUIManager.Instance.CurActivePopup.GetComponent<UIPromote>();
                            uiPromote.SetupUIPromoteByAircraft(aircraftInfo);
                            uiPromote.cacheObjectTabUpgrade = uiSelectAircraftManager.gameObject;
                            uiSelectAircraftManager.gameObject.SetActive(false);
                        }
                    });

                    // Chooses the price text and payment path from the next level's upgrade
                    // currency. The sprite tags and number replace the placeholders in the
                    // localized string.
                    if (priceUpgradeAircraft.Item1 == GameUnit.Money)
                    {
                        upgradeByMoney = true;
                        uiSelectAircraftManager.txtValueUpgrade.SetText(ScriptLocalization.key_price_upgrade_gold.Replace("%{icon_gold}", "<sprite=2> ").Replace("%{number}", priceUpgradeAircraft.Item2.ToString()));
                    }
                    else
                    {
                        upgradeByMoney = false;
                        uiSelectAircraftManager.txtValueUpgrade.SetText(ScriptLocalization.key_price_upgrade_promote.Replace("%{icon_module}", "<sprite=8>").Replace("%{number}", priceUpgradeAircraft.Item2.ToString()));
                    }

                    //active btn upgrade
                    uiSelectAircraftManager.btnUpgrade.gameObject.SetActive(true);
                    uiSelectAircraftManager.btnTryItNow.gameObject.SetActive(false);
                }
                else
                {
                    //btn deactive
                    uiSelectAircraftManager.btnUpgrade.gameObject.SetActive(false);
                    uiSelectAircraftManager.btnTryItNow.gameObject.SetActive(true);

                    //add listen click
                    uiSelectAircraftManager.btnTryItNow.onClick.AddListener(() =>
                    {
                        // An aircraft not yet bought can only be tried: this loads a scene set up
                        // by GameStatistic to use this aircraft kind.
                        Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation(PersistentSingleton<GameStatistic>.Instance.TryEquipment(TryEquipment.TryAircraft, (int)aircraftKind));
                    });
                }
            }
        }



        // Module counts are refreshed for every state, including max level and a locked slot.
        uiSelectAircraftManager.txtCountModule.SetText("{0}", aircraftInfo.moduleNumber);
        uiSelectAircraftManager.txtCountGoldenModule.SetText("{0}", Singleton<GameUnitWrapper>.Instance.ModuleGoldenAircraft);

        if (uiSelectAircraftManager.slotInfo.isUnlocked)
        {
            switch (aircraftInfo.state)
            {
                // A locked aircraft shows the user rank needed to unlock it, and the icon is
                // picked by that rank as an index into sprIconRankUnlockAircraft.
                case EquipmentState.Locking:
                    //setup ui
                    //bg info
                    uiSelectAircraftManager.CheckStatePlane(StatePlaneUpgrade.Lock);
                    //set img rank unlock
                    uiSelectAircraftManager.imgRankUnlockAircaft.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconRankUnlockAircraft[aircraftInfo.GetUserRankToUnlock()];
                    uiSelectAircraftManager.imgRankUnlockAircaft.SetNativeSize();
                    break;
                case EquipmentState.Unlocked:
                    // An unlocked aircraft that is not owned yet is obtained by buying (Buy), by
                    // collecting craft modules (Craft), or by any other build state, which falls
                    // through to the event panel.
                    if (aircraftInfo.GetBuildState() == EquipmentBuildState.Buy)
                    {
                        uiSelectAircraftManager.CheckStatePlane(StatePlaneUpgrade.Sell);

                        //buy aircraft done feature Buy Plane
                        int priceGem = aircraftInfo.GetGemToBuy();
                        int priceGold = aircraftInfo.GetMoneyToBuy();
                        uiSelectAircraftManager.txtValueBuyGem.SetText("{0} <sprite=3>", priceGem);
                        uiSelectAircraftManager.txtValueBuyGold.SetText("{0} <sprite=2>", priceGold);

                        uiSelectAircraftManager.btnBuyPlaneByGem.onClick.AddListener(() =>
                        {
                            // MinusGem returns whether the gem charge went through. Only on
                            // success is the aircraft bought, the panel rebuilt and the slot items
                            // refreshed; a failed charge opens the not-enough popup for gems
                            // instead.
                            if (Singleton<GameUnitWrapper>.Instance.MinusGem(priceGem))
                            {
                                Singleton<AircraftHandler>.Instance.Buy(aircraftKind);
                                BuySuccessAircraft();
                                SelectedAircraft(aircraftKind);
                                // Appends a record of the purchase to the log and pushes it to the
                                // server right after the purchase.
                                PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem -" + priceGem.ToString() + " buy A " + aircraftKind.ToString();
                                PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
                            }
                            else
                            {
                                uiSelectAircraftManager.uiSlotUpgrade.AutoOpenPopupNotEnough(GameUnit.Gem);
                            }
                        });

                        uiSelectAircraftManager.btnBuyPlaneByGold.onClick.AddListener(() =>
                        {
                            // Same flow as the gem purchase, paid with money through MinusMoney.
                            if (Singleton<GameUnitWrapper>.Instance.MinusMoney(priceGold))
                            {
                                Singleton<AircraftHandler>.Instance.Buy(aircraftKind);
                                BuySuccessAircraft();
                                SelectedAircraft(aircraftKind);
                                PersistentSingleton<GameStatistic>.Instance.logForServer += "Gold -" + priceGold.ToString() + " buy A " + aircraftKind.ToString();
                                PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
                            }
                            else
                            {
                                uiSelectAircraftManager.uiSlotUpgrade.AutoOpenPopupNotEnough(GameUnit.Money);
                            }
                        });

                    }
                    else if (aircraftInfo.GetBuildState() == EquipmentBuildState.Craft)
                    {
                        //setup ui craft
                        uiSelectAircraftManager.CheckStatePlane(StatePlaneUpgrade.Craft);
                        
                        //set text module crafted
                        uiSelectAircraftManager.txtValueModuleCraft.SetText("{0}/{1} <sprite=5>", aircraftInfo.craftNumber, aircraftInfo.GetCraftToCombine());
                        // The module count is compared at click time. For example, 8 of 10 modules
                        // opens the not-enough popup, and 10 of 10 buys the aircraft without
                        // deducting any currency here.
                        uiSelectAircraftManager.btnCraftPlane.onClick.AddListener(() =>
                        {
                            // if player has enough module number to craft
                            if (aircraftInfo.craftNumber >= aircraftInfo.GetCraftToCombine())
                            {
                                // if craft success -> call buySuccessFul;
                                Debug.Log("Buy Aircraft By Craft " + aircraftInfo.craftNumber);
                                Singleton<AircraftHandler>.Instance.Buy(aircraftKind);
                                BuySuccessAircraft();
                                SelectedAircraft(aircraftKind);
                            }
                            else
                            {
                                uiSelectAircraftManager.uiSlotUpgrade.AutoOpenPopupNotEnough(GameUnit.CraftAircraft);
                            }
                        });
                    }
                    else
                    {
                        //setup ui event
                        uiSelectAircraftManager.CheckStatePlane(StatePlaneUpgrade.Event);
                    }
                    break;
                case EquipmentState.Bought:
                    // An owned aircraft already used by the current slot shows the Selected state.
                    // Any other owned aircraft gets a use button that equips it to this slot.
                    if (uiSelectAircraftManager.slotInfo.CheckUsingAircraftKind(aircraftKind))
                    {
                        //active aircraft in slot
                        uiSelectAircraftManager.CheckStatePlane(StatePlaneUpgrade.Selected);
                    }
                    else
                    {
                        //active aircraft not in slot
                        uiSelectAircraftManager.CheckStatePlane(StatePlaneUpgrade.Bought);

                        //use one channel
                        uiSelectAircraftManager.btnUseAircraft.onClick.AddListener(() =>
                        {
                            //fx select
                            Debug.Log("Used Aircraft : " + aircraftInfo.id);
                            // Plays the use effect and shows the popup, switches the panel to
                            // Selected, then equips the aircraft through SlotHandler and refreshes
                            // every slot item.
                            uiSelectAircraftManager.uiSlotUpgrade.PoolEffectUsePlane();
                            //popup notify use Aircraft
                            Singleton<PopupBounce>.Instance.SetContentPopupBounce("Aircraft Selected");
                            //move to new channel equip
                            uiSelectAircraftManager.CheckStatePlane(StatePlaneUpgrade.Selected);

                            Singleton<SlotHandler>.Instance.EquipAircraft(uiSelectAircraftManager.slotInfo.id, aircraftKind);
                            SelectedAircraft(aircraftKind);
                        });
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Refreshes the stats and price after an upgrade of the given kind. Only the centred item
    /// reacts; the side items return at once. The aircraft info is fetched again from
    /// AircraftHandler so the new level is read.
    /// </summary>
    private void OnUpgradedSuccess(AircraftKind aircraftKind)
    {
        if (itemRect.anchoredPosition3D.x != posXMiddle) return;

        AircraftInfo aircraftInfo = Singleton<AircraftHandler>.Instance.GetAircraftInfo(aircraftKind);
        int currentLevel = aircraftInfo.GetLevel();
        var curAIInfo = AircraftUpgradeInfoWrapper.GetAircraftInfoFake(aircraftKind, currentLevel);
        var nextAIInfo = AircraftUpgradeInfoWrapper.GetAircraftInfoFake(aircraftKind, currentLevel + 1);
        var priceUpgradeAircraft = AircraftUpgradeInfoWrapper.GetGameUnitToUpgrade(currentLevel + 1);

        if (aircraftInfo.isMaxLevel())
        {
            // At max level the upgrade button's listeners are removed, so further clicks do
            // nothing until SetupUIGlobal rebinds them.
            uiSelectAircraftManager.btnUpgrade.onClick.RemoveAllListeners();
            uiSelectAircraftManager.txtValueInfo1.SetText("{0}", curAIInfo.power);
            uiSelectAircraftManager.txtValueInfo2.SetText("{0}", curAIInfo.dmg);
            uiSelectAircraftManager.txtValueInfo3.SetText("{0}", curAIInfo.dps);
            uiSelectAircraftManager.txtValueInfo4.SetText("{0}", curAIInfo.hp);
            uiSelectAircraftManager.sliderBarStar.value = aircraftInfo.GetRank();
            uiSelectAircraftManager.sliderBarLevel.value = aircraftInfo.GetSubrank();
            uiSelectAircraftManager.txtValueUpgrade.SetText(ScriptLocalization.key_max_upgrade);

            uiSelectAircraftManager.uiSlotUpgrade.PoolEffectUpgrade(0);
        }
        else
        {
            uiSelectAircraftManager.txtValueInfo1.SetText("{0}<color=#C9F47C>+{1}</color>", curAIInfo.power, nextAIInfo.power - curAIInfo.power);
            uiSelectAircraftManager.txtValueInfo2.SetText("{0}<color=#C9F47C>+{1}</color>", curAIInfo.dmg, nextAIInfo.dmg - curAIInfo.dmg);
            uiSelectAircraftManager.txtValueInfo3.SetText("{0}<color=#C9F47C>+{1}</color>", curAIInfo.dps, nextAIInfo.dps - curAIInfo.dps);
            uiSelectAircraftManager.txtValueInfo4.SetText("{0}<color=#C9F47C>+{1}</color>", curAIInfo.hp, nextAIInfo.hp - curAIInfo.hp);

            uiSelectAircraftManager.sliderBarStar.value = aircraftInfo.GetRank();
            uiSelectAircraftManager.sliderBarLevel.value = aircraftInfo.GetSubrank();

            // upgradeByMoney still holds the payment path of the upgrade that just finished,
            // because it is updated only below, so the effect plays after a money upgrade.
            if (upgradeByMoney)
                uiSelectAircraftManager.uiSlotUpgrade.PoolEffectUpgrade(0);

            // Sets the payment path and price text for the following level, which the existing
            // upgrade listener reads on its next click.
            if (priceUpgradeAircraft.Item1 == GameUnit.Money)
            {
                upgradeByMoney = true;
                uiSelectAircraftManager.txtValueUpgrade.SetText(ScriptLocalization.key_price_upgrade_gold.Replace("%{icon_gold}", "<sprite=2> ").Replace("%{number}", priceUpgradeAircraft.Item2.ToString()));
            }
            else
            {
                upgradeByMoney = false;
                uiSelectAircraftManager.txtValueUpgrade.SetText(ScriptLocalization.key_price_upgrade_promote.Replace("%{icon_module}", "<sprite=8>").Replace("%{number}", priceUpgradeAircraft.Item2.ToString()));
            }
        }

        // Starts a short shake of the whole panel (0.3 s, up to 15 units on x and y) only when no
        // shake is running, so quick repeated upgrades don't stack shakes.
        if (tweenShakeTab == null)
        {
            tweenShakeTab.ForceInit();
            tweenShakeTab = uiSelectAircraftManager.transform.DOShakePosition(0.3f, new Vector3(15, 15, 0), 40).OnComplete(() =>
            {
                tweenShakeTab = null;
            });
        }
    }

    /// <summary>
    /// After a purchase the aircraft's state has changed, so the whole shared panel is rebuilt to
    /// show the buttons for the new state.
    /// </summary>
    private void BuySuccessAircraft()
    {
        Debug.Log("Buy Aircraft Successfully");
        SetupUIGlobal();
    }

    /// <summary>
    /// Every slot item recomputes its aircraft state and then marks the given kind as selected, so
    /// the slot list matches a purchase or equip.
    /// </summary>
    private void SelectedAircraft(AircraftKind aircraftKind)
    {
        int totalSlot = uiSelectAircraftManager.lstItemSlotAircraft.Count;
        if(totalSlot > 0)
        {
            for (int i = 0; i < totalSlot; i++)
            {
                uiSelectAircraftManager.lstItemSlotAircraft[i].SetupStateAircraft();
                uiSelectAircraftManager.lstItemSlotAircraft[i].SetupSlotSelected(aircraftKind);
            }
        }
    }

    // check if is not center , force change ui to new state
    public void ForceChangeUI(int index)
    {
        // Only off-centre items accept the forced index. The centred item's index is managed
        // through ResetIndexWrap, which also rebuilds the shared panel.
        if (itemRect.anchoredPosition3D.x != posXMiddle)
        {
            tempIndexAircraft = index;
            SetupUISelf();
        }
    }

    /// <summary>
    /// Select resource spine plane
    /// </summary>
    public void SetupUISelf()
    {
        
        if (tempAircraft != null)
        {
            tempAircraft.gameObject.SetActive(false);
        }

        AircraftKind aircraftKind = uiSelectAircraftManager.listAircraftInfoCache[tempIndexAircraft].id;

        tempAircraft = spinePlane[(int)aircraftKind];

        tempAircraft.gameObject.SetActive(true);
    }
}

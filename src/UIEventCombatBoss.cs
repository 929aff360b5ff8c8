/*
 * Runs a popup for a combat boss event. It shows the event timer and the energy count, three
 * reward chests, a mission pager, and a claim overlay that steps through rewards one click at a
 * time. SetupUI wires the buttons and fills three groups of four reward rows and four enemies, so
 * it must run before a chest button can call OpenPopupReward. Open resets the chest buttons and
 * reveals them one after another, pays out pending combat gold and gems, then calls
 * CheckReceivedReward. That call starts the claim sequence, which OnClickReceivedReward and
 * NextItemRewardOrNextIDReward advance through shared cursor fields, while a per-frame
 * subscription keeps Esc-back off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using MoreMountains.Tools;
using SkyGameKit;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

public class UIEventCombatBoss : Popup
{
    /// <summary>
    /// Given the event end date in SetupUI.
    /// </summary>
    public ClockCountDownToTargetDayUseUTC textTimerEvent;

    public TMPro.TextMeshProUGUI txtCurrentItem;

    /// <summary>
    /// SetupUI reads indices 0, 1 and 2 directly, so the array needs at least three buttons.
    /// </summary>
    public Button[] btnGoMissions;

    public Button btnPlay;

    [Header("Group Button Reward")]
    public RectTransform fxShineBtnOpenRewards;

    /// <summary>
    /// After Open's delay, overlay j is shown only when j is below the current compartment, so it
    /// marks a chest that has been passed.
    /// </summary>
    public RectTransform[] overlayBtnClaimedRewards;

    /// <summary>
    /// The button's index is the chest index passed to OpenPopupReward, and it also selects which
    /// of lstRowReward1..3 and lstEnemyState1..3 are shown.
    /// </summary>
    public Button[] btnOpenRewards;

    /// <summary>
    /// Open animates entries 0 to 2 in sequence, each intro followed by a looping idle.
    /// </summary>
    public Spine.Unity.SkeletonGraphic[] skeGraphicOpenRewards;

    [Header("Popup Info Rewards")]
    public Popup popupReward;

    public TMPro.TextMeshProUGUI txtNameRewardEpic;

    public Image iconRewardEpic;

    public TMPro.TextMeshProUGUI txtAmountRewardEpic;

    public Slider starRewardEpic;

    public RectTransform iconModuleRWEpic;

    /// <summary>
    /// Three small slots for reward rows 0 to 2. Each icon's parent carries the Button that opens
    /// the mini info popup, and its child at index 2 is toggled from the enemy's isCollectReward.
    /// </summary>
    public Image[] iconRWs;

    public TMPro.TextMeshProUGUI[] txtAmountRWs;

    [Header("Popup Mission")]
    public Popup popupMission;

    public ScrollSnapExtension.ScrollSnapMenu scrollMission;

    [Header("Popup Receive Reward")]
    public RectTransform popupReceivedReward;

    public RectTransform iconGoldenModule;

    public RectTransform iconLocalModule;

    public Image iconRReward;

    public TMPro.TextMeshProUGUI txtAmountRReward;

    public Button btnClaimRReward;

    [Header("Popup Not Enough Item")]
    public Popup popupNotEnoughItem;

    public Button btnBuyEnergy;

    public GameObject notEnoughGemText;

    /// <summary>
    /// SetupUI fills lstEnemyState1..3 with boss enemies 0 to 3, 4 to 7 and 8 to 11. Entry 3 of
    /// each list pairs with the large reward slot.
    /// </summary>
    private List<CombatEventManager.EnemyInBossInfo> lstEnemyState1 = new List<CombatEventManager.EnemyInBossInfo>();

    private List<CombatEventManager.EnemyInBossInfo> lstEnemyState2 = new List<CombatEventManager.EnemyInBossInfo>();

    private List<CombatEventManager.EnemyInBossInfo> lstEnemyState3 = new List<CombatEventManager.EnemyInBossInfo>();

    /// <summary>
    /// Filled in the same index ranges as the enemy lists. Rows 0 to 2 fill the small slots and row
    /// 3 fills the large slot.
    /// </summary>
    private List<XmasReward> lstRowReward1 = new List<XmasReward>();

    private List<XmasReward> lstRowReward2 = new List<XmasReward>();

    private List<XmasReward> lstRowReward3 = new List<XmasReward>();

    /// <summary>
    /// A position in listIDReward, not a reward ID. It reaches listIDReward.Count when the claim
    /// sequence is finished.
    /// </summary>
    private int currentIDReward;

    /// <summary>
    /// Position within itemRewardData for the reward currently shown. It is reset to 0 whenever the
    /// sequence moves to the next ID.
    /// </summary>
    private int countItem;

    private List<int> listIDReward;

    /// <summary>
    /// While true, the EveryUpdate subscription reapplies the Esc and scroll lock every frame.
    /// </summary>
    private bool runningReceivedReward;

    /// <summary>
    /// Set when the item just displayed is a chest, so the next click opens the container popup for
    /// it.
    /// </summary>
    private bool rewardChest;

    /// <summary>
    /// Amount and module kind of the last chest displayed. They are handed to ForceOpenShop on the
    /// following click.
    /// </summary>
    private int maxItemChestOpen;
    private int kindItemChestOpen;

    /// <summary>
    /// Items returned by ClaimReward for the current ID. When it is null, the next click on the
    /// overlay closes it.
    /// </summary>
    private List<ItemRewardData> itemRewardData;

    /// <summary>
    /// Guards ClaimReward so each ID in listIDReward is claimed once, no matter how many clicks it
    /// takes to show all its items.
    /// </summary>
    private bool getNewRewardData;

    /// <summary>
    /// DOTween id restarted each time a new item is shown in the claim overlay.
    /// </summary>
    private const string tagAnimItemReward = "ZoomGroupIconReceivedReward";

    /// <summary>
    /// Holds the per-frame lock subscription. It is cleared when the claim sequence ends.
    /// </summary>
    private CompositeDisposable iDisReceivedReward = new CompositeDisposable();

    /// <summary>
    /// Fills the reward info popup for chest indexReward, which is expected to be 0, 1 or 2 as
    /// passed by btnOpenRewards. Rows 0 to 2 set icon, amount and click handler on the small slots,
    /// and row 3 sets name, icon, star or module marker and amount on the large slot. A second pass
    /// then toggles the collected markers from the matching enemies.
    /// </summary>
    private void OpenPopupReward(int indexReward)
    {
        ZUIManager.Instance.OpenPopup(popupReward);
        XmasReward dataRowReward = null;
        for (int i = 0; i < 4; i++)
        {
            // The loop variable is copied because the click delegates run later; capturing i
            // itself would make them all see its final value.
            int rowIndex = i;
            switch (indexReward)
            {
                case 0:
                    dataRowReward = lstRowReward1[i];
                    break;
                case 1:
                    dataRowReward = lstRowReward2[i];
                    break;
                case 2:
                    dataRowReward = lstRowReward3[i];
                    break;
            }
            if (i < 3)
            {
                // The reward kind is chosen by a substring test on kindOfEnum. In this branch
                // kindOfReward is cast to GameUnit.
                if (dataRowReward.kindOfEnum.Contains("GameUnit"))
                {
                    Singleton<EzDataBindingMenu>.Instance.SetupImageWithGameUnit(iconRWs[i], (GameUnit)dataRowReward.kindOfReward);
                    // The icon is enlarged to twice the size that SetupImageWithGameUnit leaves.
                    iconRWs[i].rectTransform.sizeDelta *= 2f;
                    Button buttonIconRW = iconRWs[i].transform.parent.GetComponent<Button>();
                    // The previous handler is removed first so that reopening the popup does not
                    // stack click handlers on the same slot.
                    buttonIconRW.onClick.RemoveAllListeners();
                    buttonIconRW.onClick.AddListener(delegate
                    {
                        UIPopupInfoMini.ForceOpen();
                        // Chest 0 opens golden module info and chest 1 opens random module info,
                        // chosen by row. Chest 2 has no case here, so for it the click only calls
                        // ForceOpen.
                        switch (indexReward)
                        {
                            case 0:
                                switch (rowIndex)
                                {
                                    case 0:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenAircraftModule);
                                        break;
                                    case 1:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenWingmanModule);
                                        break;
                                    case 2:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenDeviceModule);
                                        break;
                                }
                                break;
                            case 1:
                                switch (rowIndex)
                                {
                                    case 0:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomAircraftModule);
                                        break;
                                    case 1:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomWingmanModule);
                                        break;
                                    case 2:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomDeviceModule);
                                        break;
                                }
                                break;
                        }
                    });
                }
                else if (dataRowReward.kindOfEnum.Contains("Chest"))
                {
                    // For chest rows, kindOfReward is used as an index into sprIconContainer. The
                    // icon is reset to native size before it is scaled, so the size does not grow
                    // on reopen.
                    iconRWs[i].sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconContainer[dataRowReward.kindOfReward];
                    iconRWs[i].SetNativeSize();
                    iconRWs[i].rectTransform.sizeDelta *= 3f;
                    Button buttonIconRW2 = iconRWs[i].transform.parent.GetComponent<Button>();
                    buttonIconRW2.onClick.RemoveAllListeners();
                    buttonIconRW2.onClick.AddListener(delegate
                    {
                        UIPopupInfoMini.ForceOpen();
                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Container);
                    });
                }
                txtAmountRWs[i].SetText("{0}", dataRowReward.number);
            }
            else
            {
                if (dataRowReward.kindOfEnum.Contains("DeviceKind"))
                {
                    // A negative kindOfDeterminedModule means the reward is the device itself,
                    // shown with the star and named from kindOfReward. Zero or more means a module
                    // for that device kind, shown with the module icon and the localized module
                    // suffix. For example, -1 shows the star and the device name.
                    if (dataRowReward.kindOfDeterminedModule < 0)
                    {
                        starRewardEpic.gameObject.SetActive(true);
                        iconModuleRWEpic.gameObject.SetActive(false);
                        txtNameRewardEpic.SetText(Singleton<DeviceHandler>.Instance.GetDeviceInfo((DeviceKind)dataRowReward.kindOfReward).name);
                        iconRewardEpic.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[dataRowReward.kindOfReward];
                        iconRewardEpic.SetNativeSize();
                        iconRewardEpic.rectTransform.sizeDelta *= 3f;
                        Button buttonIconRewardEpic = iconRewardEpic.transform.parent.GetComponent<Button>();
                        buttonIconRewardEpic.onClick.RemoveAllListeners();
                        buttonIconRewardEpic.onClick.AddListener(delegate
                        {
                            UIPopupInfoMini.ForceOpen();
                            Singleton<UIPopupInfoMini>.Instance.deviceKind = (DeviceKind)dataRowReward.kindOfReward;
                            Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.DevicePlatinumTools);
                        });
                    }
                    else
                    {
                        starRewardEpic.gameObject.SetActive(false);
                        iconModuleRWEpic.gameObject.SetActive(true);
                        // The name is the device name followed by " - " and the localized module
                        // title.
                        txtNameRewardEpic.SetText(Singleton<DeviceHandler>.Instance.GetDeviceInfo((DeviceKind)dataRowReward.kindOfDeterminedModule).name + " - " + LocalizationManager.GetTermTranslation("shop_module_device_title"));
                        iconRewardEpic.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[dataRowReward.kindOfDeterminedModule];
                        iconRewardEpic.SetNativeSize();
                        iconRewardEpic.rectTransform.sizeDelta *= 3f;
                        Button buttonIconRewardEpic2 = iconRewardEpic.transform.parent.GetComponent<Button>();
                        buttonIconRewardEpic2.onClick.RemoveAllListeners();
                        buttonIconRewardEpic2.onClick.AddListener(delegate
                        {
                            UIPopupInfoMini.ForceOpen();
                            Singleton<UIPopupInfoMini>.Instance.deviceKind = (DeviceKind)dataRowReward.kindOfDeterminedModule;
                            Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.XDeviceModule);
                        });
                    }
                }
                else if (dataRowReward.kindOfEnum.Contains("WingmanKind"))
                {
                    if (dataRowReward.kindOfDeterminedModule < 0)
                    {
                        starRewardEpic.gameObject.SetActive(true);
                        iconModuleRWEpic.gameObject.SetActive(false);
                        txtNameRewardEpic.SetText(Singleton<WingmanHandler>.Instance.GetWingmanInfo((WingmanKind)dataRowReward.kindOfReward).name);
                        iconRewardEpic.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[dataRowReward.kindOfReward];
                        iconRewardEpic.SetNativeSize();
                        // Wingman icons are scaled 2x, while device and aircraft icons use 3x.
                        iconRewardEpic.rectTransform.sizeDelta *= 2f;
                        Button buttonIconRewardEpic3 = iconRewardEpic.transform.parent.GetComponent<Button>();
                        buttonIconRewardEpic3.onClick.RemoveAllListeners();
                        buttonIconRewardEpic3.onClick.AddListener(delegate
                        {
                            UIPopupInfoMini.ForceOpen();
                            Singleton<UIPopupInfoMini>.Instance.wingmanKind = (WingmanKind)dataRowReward.kindOfReward;
                            Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.WingmanPlatinumTools);
                        });
                    }
                    else
                    {
                        starRewardEpic.gameObject.SetActive(false);
                        iconModuleRWEpic.gameObject.SetActive(true);
                        txtNameRewardEpic.SetText(Singleton<WingmanHandler>.Instance.GetWingmanInfo((WingmanKind)dataRowReward.kindOfDeterminedModule).name + " - " + LocalizationManager.GetTermTranslation("shop_module_wingman_title"));
                        iconRewardEpic.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[dataRowReward.kindOfDeterminedModule];
                        iconRewardEpic.SetNativeSize();
                        iconRewardEpic.rectTransform.sizeDelta *= 2f;
                        Button buttonIconRewardEpic4 = iconRewardEpic.transform.parent.GetComponent<Button>();
                        buttonIconRewardEpic4.onClick.RemoveAllListeners();
                        buttonIconRewardEpic4.onClick.AddListener(delegate
                        {
                            UIPopupInfoMini.ForceOpen();
                            Singleton<UIPopupInfoMini>.Instance.wingmanKind = (WingmanKind)dataRowReward.kindOfDeterminedModule;
                            Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.XWingmanModule);
                        });
                    }
                }
                else if (dataRowReward.kindOfEnum.Contains("AircraftKind"))
                {
                    if (dataRowReward.kindOfDeterminedModule < 0)
                    {
                        starRewardEpic.gameObject.SetActive(true);
                        iconModuleRWEpic.gameObject.SetActive(false);
                        txtNameRewardEpic.SetText(Singleton<AircraftHandler>.Instance.GetAircraftInfo((AircraftKind)dataRowReward.kindOfReward).name);
                        iconRewardEpic.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[dataRowReward.kindOfReward];
                        iconRewardEpic.SetNativeSize();
                        iconRewardEpic.rectTransform.sizeDelta *= 3f;
                        Button buttonIconRewardEpic5 = iconRewardEpic.transform.parent.GetComponent<Button>();
                        buttonIconRewardEpic5.onClick.RemoveAllListeners();
                        buttonIconRewardEpic5.onClick.AddListener(delegate
                        {
                            UIPopupInfoMini.ForceOpen();
                            Singleton<UIPopupInfoMini>.Instance.aircraftKind = (AircraftKind)dataRowReward.kindOfReward;
                            Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.AircraftPlatinumTools);
                        });
                    }
                    else
                    {
                        starRewardEpic.gameObject.SetActive(false);
                        iconModuleRWEpic.gameObject.SetActive(true);
                        txtNameRewardEpic.SetText(Singleton<AircraftHandler>.Instance.GetAircraftInfo((AircraftKind)dataRowReward.kindOfDeterminedModule).name + " - " + LocalizationManager.GetTermTranslation("shop_module_aircraft_title"));
                        iconRewardEpic.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[dataRowReward.kindOfDeterminedModule];
                        iconRewardEpic.SetNativeSize();
                        iconRewardEpic.rectTransform.sizeDelta *= 3f;
                        Button buttonIconRewardEpic6 = iconRewardEpic.transform.parent.GetComponent<Button>();
                        buttonIconRewardEpic6.onClick.RemoveAllListeners();
                        buttonIconRewardEpic6.onClick.AddListener(delegate
                        {
                            UIPopupInfoMini.ForceOpen();
                            Singleton<UIPopupInfoMini>.Instance.aircraftKind = (AircraftKind)dataRowReward.kindOfDeterminedModule;
                            Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.XAircraftModule);
                        });
                    }
                }
                // The amount is written for every kind of row 3, even when none of the three kind
                // tests matched.
                txtAmountRewardEpic.SetText("{0}", dataRowReward.number);
            }
        }
        // Second pass: each slot's collected marker follows the isCollectReward flag of the enemy
        // at the same position in the chosen group.
        CombatEventManager.EnemyInBossInfo enemyInfo = null;
        for (int j = 0; j < 4; j++)
        {
            switch (indexReward)
            {
                case 0:
                    enemyInfo = lstEnemyState1[j];
                    break;
                case 1:
                    enemyInfo = lstEnemyState2[j];
                    break;
                case 2:
                    enemyInfo = lstEnemyState3[j];
                    break;
            }
            if (j < 3)
            {
                for (int num = 0; num < 3; num++)
                {
                    // Child 2 of each small slot's parent is shown exactly when the matching
                    // enemy's isCollectReward is true.
                    iconRWs[j].transform.parent.GetChild(2).gameObject.SetActive(enemyInfo.isCollectReward);
                }
            }
            else
            {
                // The large slot uses its parent's child 4 as the marker instead.
                iconRewardEpic.transform.parent.GetChild(4).gameObject.SetActive(enemyInfo.isCollectReward);
            }
        }
    }

    /// <summary>
    /// Refreshes the popup every time it is shown: labels, chest animations and pending payouts,
    /// and then it starts the claim overlay if any rewards can be claimed.
    /// </summary>
    public override void Open()
    {
        base.Open();
        // The coroutine waits one frame before it may open the mission popup on first launch.
        StartCoroutine(CoroutineFirstOpenUIEventCombarBoss());
        txtCurrentItem.SetText("{0}", Singleton<CombatEventManager>.Instance.NumberOfEventEnergy);
        // The Play label is the localized play text followed by a fixed " 1000".
        btnPlay.transform.GetChild(0).GetComponent<TMPro.TextMeshProUGUI>().SetText(ScriptLocalization.key_play + " " + 1000);

        // Captured by the delayed delegate below, so the value read now is the one used after the
        // delay.
        var compartment = Singleton<CombatEventManager>.Instance.CombatEventBoss.currentCompartment;
        fxShineBtnOpenRewards.gameObject.SetActive(false);
        for (int i = 0; i < overlayBtnClaimedRewards.Length; i++)
        {
            overlayBtnClaimedRewards[i].gameObject.SetActive(false);
        }
        // After the given delay, the shine moves onto the current compartment's button (only when
        // it is below 3), and overlays below that index are turned on. For example, with
        // compartment 2 the shine sits on button 2 and overlays 0 and 1 show.
        Action<float> actionActiveBtnShine = delegate (float delayActiveClaimed)
        {
            this.Delay(delayActiveClaimed, delegate
            {
                if (compartment < 3)
                {
                    fxShineBtnOpenRewards.transform.position = btnOpenRewards[compartment].transform.position;
                    fxShineBtnOpenRewards.gameObject.SetActive(true);
                }
                for (int j = 0; j < overlayBtnClaimedRewards.Length; j++)
                {
                    overlayBtnClaimedRewards[j].gameObject.SetActive(j < compartment);
                }
            }, false);
        };
        // The delays line up with the staggered reveal below: 1.1 s for button 0, 2.2 s (1.1 +
        // 1.1) for button 1 and 3.4 s (1.1 + 1.1 + 1.2) for button 2. For a compartment of 3 or
        // more there is no case, so the shine stays hidden and the overlays stay off from the
        // reset above.
        switch (compartment)
        {
            case 0:
                actionActiveBtnShine(1.1f);
                break;
            case 1:
                actionActiveBtnShine(2.2f);
                break;
            case 2:
                actionActiveBtnShine(3.4f);
                break;
        }

        // Pending combat gold is added to the wallet and then zeroed, so a later Open does not pay
        // it out again.
        int goldChest = PersistentSingleton<GameStatistic>.Instance.combatMoney;
        if (goldChest > 0)
        {
            Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGold, Vector3.zero);
            Singleton<GameUnitWrapper>.Instance.AddMoney(goldChest);
            PersistentSingleton<GameStatistic>.Instance.combatMoney = 0;
        }

        // Gems follow the same pay-then-zero rule as gold.
        int gemChest = PersistentSingleton<GameStatistic>.Instance.combatGem;
        if (gemChest > 0)
        {
            Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGem, Vector3.zero);
            Singleton<GameUnitWrapper>.Instance.AddGem(gemChest);
            PersistentSingleton<GameStatistic>.Instance.combatGem = 0;
        }

        // All chest buttons are hidden first and then revealed one by one by the delay chain
        // below.
        for (int i = 0; i < btnOpenRewards.Length; i++)
        {
            btnOpenRewards[i].gameObject.SetActive(false);
        }
        // Every skeleton starts on "off". Skeleton 0 then queues its intro and looping idle right
        // away, while 1 and 2 start theirs inside the delays.
        skeGraphicOpenRewards[0].AnimationState.SetAnimation(0, "off", false);
        skeGraphicOpenRewards[1].AnimationState.SetAnimation(0, "off", false);
        skeGraphicOpenRewards[2].AnimationState.SetAnimation(0, "off", false);
        skeGraphicOpenRewards[0].AnimationState.AddAnimation(0, "animation", false, 0);
        skeGraphicOpenRewards[0].AnimationState.AddAnimation(0, "animation idle", true, 0);
        // Each step shows the previous chest's button and starts the next skeleton, at 1.1 s, 2.2
        // s and 3.4 s from now.
        this.Delay(1.1f, delegate
        {
            btnOpenRewards[0].gameObject.SetActive(true);
            skeGraphicOpenRewards[1].AnimationState.SetAnimation(0, "animation", false);
            skeGraphicOpenRewards[1].AnimationState.AddAnimation(0, "animation idle", true, 0);
            this.Delay(1.1f, delegate
            {
                btnOpenRewards[1].gameObject.SetActive(true);
                skeGraphicOpenRewards[2].AnimationState.SetAnimation(0, "animation", false);
                skeGraphicOpenRewards[2].AnimationState.AddAnimation(0, "animation idle", true, 0);
                this.Delay(1.2f, delegate
                {
                    btnOpenRewards[2].gameObject.SetActive(true);
                }, false);
            }, false);
        }, false);

        // Runs last, so the claim overlay starts after the chest state has been reset.
        CheckReceivedReward();
    }

    /// <summary>
    /// Opens the mission popup only on the very first visit, tracked by a saved bool. A missing key
    /// counts as not yet opened.
    /// </summary>
    private IEnumerator CoroutineFirstOpenUIEventCombarBoss()
    {
        // Waiting one frame lets Open finish before the mission popup is stacked on top.
        yield return null;
        bool isOpenFirstUIEventCombatBoss = SaveLoadHandler.Exist("OpenFistUIEventCombatBoss") ? SaveLoadHandler.Load<bool>("OpenFistUIEventCombatBoss") : false;
        if (!isOpenFirstUIEventCombatBoss)
        {
            SaveLoadHandler.Save<bool>("OpenFistUIEventCombatBoss", true);
            OpenPopupMission();
        }
    }

    public void OpenPopupMission()
    {
        ZUIManager.Instance.OpenPopup(popupMission);
    }

    /// <summary>
    /// Intended to be called once: the lists are appended to and several buttons get AddListener
    /// without a prior removal. OpenPopupReward reads entries 0 to 3 of each list, which this call
    /// fills.
    /// </summary>
    public void SetupUI()
    {
        textTimerEvent.SetTargetDate(Singleton<CombatEventManager>.Instance.GetEndDate());
        btnPlay.onClick.AddListener(delegate
        {
            // FightBoss decides whether the fight can start. When it returns false, the not-enough
            // popup offers to pay gems instead.
            if (Singleton<CombatEventManager>.Instance.FightBoss())
            {
                Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation("CombatBossEventA");
            }
            else
            {
                ZUIManager.Instance.OpenPopup(popupNotEnoughItem);
                notEnoughGemText.SetActive(false);
                btnBuyEnergy.onClick.RemoveAllListeners();
                // The buy handler is replaced each time the popup is opened, so only one gem
                // charge runs per click.
                btnBuyEnergy.onClick.AddListener(delegate
                {
                    // MinusGem(150) either spends the gems and loads the boss scene, or leaves
                    // them and shows the not-enough-gem text.
                    if (Singleton<GameUnitWrapper>.Instance.MinusGem(150))
                    {
                        Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation("CombatBossEventA");
                    }
                    else
                    {
                        notEnoughGemText.SetActive(true);
                    }
                });
            }
        });

        for (int i = 0; i < btnOpenRewards.Length; i++)
        {
            // The index is copied so each button's delegate opens its own chest rather than the
            // loop's final value.
            int index = i;
            btnOpenRewards[index].onClick.RemoveAllListeners();
            btnOpenRewards[index].onClick.AddListener(delegate
            {
                OpenPopupReward(index);
            });
        }

        // Button 0 closes this popup, moves the menu scroll to index 2 and opens the chapter
        // select menu. Buttons 1 and 2 snap to menu pages 1 and 0, and button 2 also opens shop
        // tab 1.
        btnGoMissions[0].onClick.AddListener(delegate
        {
            Back();
            Singleton<UIMenuManager>.Instance.scrollSnap.MoveToIndex(2);
            ZUIManager.Instance.OpenMenu("UISelectChapterManager");
        });

        btnGoMissions[1].onClick.AddListener(delegate
        {
            Back();
            Singleton<UIMenuManager>.Instance.scrollSnap.SnapToIndex(1);
        });

        btnGoMissions[2].onClick.AddListener(delegate
        {
            Back();
            Singleton<UIMenuManager>.Instance.scrollSnap.SnapToIndex(0);
            Singleton<UIMenuManager>.Instance.uiShop.GetComponent<PanelShop>().ForceOpenTabShop(1);
        });

        scrollMission.SetupSnap();

        // Rewards and enemies 0 to 3 form chest 0, 4 to 7 chest 1 and 8 to 11 chest 2, so
        // listEnemies needs at least 12 entries.
        for (int i = 0; i < 4; i++)
        {
            int index = i;
            lstRowReward1.Add(CombatEventWrapper.GetReward(index));
            lstEnemyState1.Add(Singleton<CombatEventManager>.Instance.CombatEventBoss.listEnemies[index]);
        }

        for (int i = 4; i < 8; i++)
        {
            int index = i;
            lstRowReward2.Add(CombatEventWrapper.GetReward(index));
            lstEnemyState2.Add(Singleton<CombatEventManager>.Instance.CombatEventBoss.listEnemies[index]);
        }

        for (int i = 8; i < 12; i++)
        {
            int index = i;
            lstRowReward3.Add(CombatEventWrapper.GetReward(index));
            lstEnemyState3.Add(Singleton<CombatEventManager>.Instance.CombatEventBoss.listEnemies[index]);
        }

        // Each click on the claim button advances the claim overlay by one item.
        btnClaimRReward.onClick.AddListener(delegate
        {
            OnClickReceivedReward();
        });
    }

    /// <summary>
    /// The mission scroll's lerp is driven by hand, and only while its popup is active.
    /// </summary>
    private void LateUpdate()
    {
        if (popupMission.gameObject.activeSelf)
        {
            scrollMission.UpdateLerp();
        }
    }

    /// <summary>
    /// The scroll's child 3 is visible only while actualIndex is 3.
    /// </summary>
    public void CheckAutoClosePopupMission()
    {
        if (scrollMission.actualIndex == 3)
        {
            scrollMission.transform.GetChild(3).gameObject.SetActive(true);
        }
        else
        {
            scrollMission.transform.GetChild(3).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fetches the claimable reward IDs. If there are none, nothing happens. Otherwise it resets
    /// the cursors, shows the overlay, starts the per-frame lock and shows the first item right
    /// away.
    /// </summary>
    private void CheckReceivedReward()
    {
        listIDReward = new List<int>();
        listIDReward = Singleton<CombatEventManager>.Instance.GetListRewardIDCanClaim();
        if (listIDReward.Count > 0)
        {
            currentIDReward = 0;
            countItem = 0;
            rewardChest = false;
            popupReceivedReward.gameObject.SetActive(true);
            runningReceivedReward = true;
            getNewRewardData = false;
            // While the sequence runs, each frame sets EscIsBack to false and calls
            // BlockScrollMenu(false), overriding any other code that changes them. The end of the
            // sequence restores both.
            Observable.EveryUpdate().Subscribe(delegate
            {
                if (runningReceivedReward)
                {
                    ZUIManager.Instance.EscIsBack = false;
                    Singleton<UIMenuManager>.Instance.BlockScrollMenu(false);
                }
            }).AddTo(iDisReceivedReward);
            OnClickReceivedReward();
        }
    }

    /// <summary>
    /// Shows one item per call. For example, with IDs [5, 9] where ID 5 returns two items: the
    /// first call claims ID 5 and shows item 0. The second call shows item 1 and moves to index 1.
    /// The third call claims ID 9. Once currentIDReward reaches the count, no claim is made,
    /// itemRewardData stays null and the overlay closes.
    /// </summary>
    private void OnClickReceivedReward()
    {
        // rewardChest is set by the previous click when it displayed a chest, so the container
        // popup opens on the following click, after the player has seen the chest. Then
        // kindItemChestOpen and maxItemChestOpen still hold that chest's kind and amount.
        if (rewardChest)
        {
            ZUIManager.Instance.OpenPopup("Popup_UIPanelOpenShopContainer");
            PopupReceiveRewardContainer popupReceiveRewardContainer = ZUIManager.Instance.CurActivePopup.GetComponent<PopupReceiveRewardContainer>();
            popupReceiveRewardContainer.ForceOpenShop(kindItemChestOpen, maxItemChestOpen);
        }
        // ClaimReward runs once per ID, on the first call after the cursor moves to it.
        if (!getNewRewardData)
        {
            getNewRewardData = true;
            if (currentIDReward < listIDReward.Count)
            {
                itemRewardData = Singleton<CombatEventManager>.Instance.ClaimReward(listIDReward[currentIDReward]);
            }
        }
        // Cleared here so that it is set again only if the item shown in this call is a chest.
        rewardChest = false;
        if (itemRewardData != null)
        {
            // Display data comes from the reward table entry for the same ID that was claimed.
            XmasReward rewardUI = CombatEventWrapper.GetReward(listIDReward[currentIDReward]);
            // An empty claim result shows the configured amount and the kind icon from the table.
            // NextItemRewardOrNextIDReward then moves straight to the next ID, because 1 >= 0.
            if (itemRewardData.Count == 0)
            {
                if (rewardUI.kindOfEnum.Contains("DeviceKind"))
                {
                    txtAmountRReward.SetText("{0}", rewardUI.number);
                    iconRReward.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[rewardUI.kindOfReward];
                    iconRReward.SetNativeSize();
                    iconRReward.rectTransform.sizeDelta *= 3f;
                    iconGoldenModule.gameObject.SetActive(false);
                    iconLocalModule.gameObject.SetActive(false);
                }
                else if (rewardUI.kindOfEnum.Contains("WingmanKind"))
                {
                    txtAmountRReward.SetText("{0}", rewardUI.number);
                    iconRReward.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[rewardUI.kindOfReward];
                    iconRReward.SetNativeSize();
                    iconRReward.rectTransform.sizeDelta *= 3f;
                    iconGoldenModule.gameObject.SetActive(false);
                    iconLocalModule.gameObject.SetActive(false);
                }
                else if (rewardUI.kindOfEnum.Contains("AircraftKind"))
                {
                    txtAmountRReward.SetText("{0}", rewardUI.number);
                    iconRReward.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[rewardUI.kindOfReward];
                    iconRReward.SetNativeSize();
                    iconRReward.rectTransform.sizeDelta *= 3f;
                    iconGoldenModule.gameObject.SetActive(false);
                    iconLocalModule.gameObject.SetActive(false);
                }
                NextItemRewardOrNextIDReward();
            }
            else if (countItem < itemRewardData.Count)
            {
                var itemData = itemRewardData[countItem];
                // When the reward entry is a chest, every item it returned is displayed as a
                // chest, with its kind and amount kept for the next click.
                if (rewardUI.kindOfEnum.Contains("Chest"))
                {
                    rewardChest = true;
                    txtAmountRReward.SetText("{0}", itemData.amount);
                    maxItemChestOpen = itemData.amount;
                    kindItemChestOpen = itemData.kindOfModule;
                    iconRReward.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconContainer[itemData.kindOfModule];
                    iconRReward.SetNativeSize();
                    iconRReward.rectTransform.sizeDelta *= 4f;
                    iconGoldenModule.gameObject.SetActive(false);
                    iconLocalModule.gameObject.SetActive(false);
                }
                else
                {
                    txtAmountRReward.SetText("{0}", itemData.amount);

                    // The icon and marker follow the item's GameUnit. Specific modules show the
                    // local marker and golden modules show the golden marker. Any other kind
                    // leaves the previous icon and markers unchanged.
                    switch (itemData.kind)
                    {
                        case GameUnit.ModuleAircraft:
                            iconRReward.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[itemData.kindOfModule];
                            iconRReward.SetNativeSize();
                            iconRReward.rectTransform.sizeDelta *= 3f;
                            iconGoldenModule.gameObject.SetActive(false);
                            iconLocalModule.gameObject.SetActive(true);
                            break;
                        case GameUnit.ModuleWingman:
                            iconRReward.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[itemData.kindOfModule];
                            iconRReward.SetNativeSize();
                            iconRReward.rectTransform.sizeDelta *= 3f;
                            iconGoldenModule.gameObject.SetActive(false);
                            iconLocalModule.gameObject.SetActive(true);
                            break;
                        case GameUnit.ModuleDevice:
                            iconRReward.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[itemData.kindOfModule];
                            iconRReward.SetNativeSize();
                            iconRReward.rectTransform.sizeDelta *= 3f;
                            iconGoldenModule.gameObject.SetActive(false);
                            iconLocalModule.gameObject.SetActive(true);
                            break;
                        case GameUnit.ModuleGoldenAircraft:
                            iconRReward.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenAircraftModule;
                            iconRReward.SetNativeSize();
                            iconRReward.rectTransform.sizeDelta *= 3f;
                            iconGoldenModule.gameObject.SetActive(true);
                            iconLocalModule.gameObject.SetActive(false);
                            break;
                        case GameUnit.ModuleGoldenWingman:
                            iconRReward.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenWingmanModule;
                            iconRReward.SetNativeSize();
                            iconRReward.rectTransform.sizeDelta *= 3f;
                            iconGoldenModule.gameObject.SetActive(true);
                            iconLocalModule.gameObject.SetActive(false);
                            break;
                        case GameUnit.ModuleGoldenDevice:
                            iconRReward.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenDeviceModule;
                            iconRReward.SetNativeSize();
                            iconRReward.rectTransform.sizeDelta *= 3f;
                            iconGoldenModule.gameObject.SetActive(true);
                            iconLocalModule.gameObject.SetActive(false);
                            break;
                    }
                }
                NextItemRewardOrNextIDReward();
            }
        }
        else
        {
            // The end of the sequence. If the previous item was a chest, its container popup was
            // already opened at the top of this same call.
            iDisReceivedReward.Clear();
            popupReceivedReward.gameObject.SetActive(false);
            runningReceivedReward = false;
            if (!rewardChest)
            {
                // Restores the menu scroll and Esc behaviour that the per-frame subscription was
                // holding.
                Singleton<UIMenuManager>.Instance.BlockScrollMenu(true);
                ZUIManager.Instance.EscIsBack = true;
            }
        }
    }

    /// <summary>
    /// Replays the item animation and advances the cursors. For example, with 3 items, countItem
    /// goes 0 to 1 to 2 to 3, and at 3 it resets to 0, the next ID is selected and itemRewardData
    /// is set to null so the next click claims again.
    /// </summary>
    private void NextItemRewardOrNextIDReward()
    {
        DOTween.Restart(tagAnimItemReward);
        countItem++;
        if (countItem >= itemRewardData.Count)
        {
            countItem = 0;
            currentIDReward++;
            getNewRewardData = false;
            itemRewardData = null;
        }
    }

    /// <summary>
    /// Used by the mission buttons before they switch menus.
    /// </summary>
    public void Back()
    {
        ZUIManager.Instance.Back();
    }

    /// <summary>
    /// Opens the energy shop popup by name.
    /// </summary>
    public void OpenShopEnergy()
    {
        ZUIManager.Instance.OpenPopup("UI-ShopEnergy");
    }

    /// <summary>
    /// Opens the shop panel and then selects tab 3 on the popup that has just become active.
    /// </summary>
    public void OpenShop()
    {
        ZUIManager.Instance.OpenPopup("UI-PanelShop");
        ZUIManager.Instance.CurActivePopup.GetComponent<PanelShop>().ForceOpenTabShop(3);
    }
}

/*
 * Drives the game-mode popup. SetupUIGameMode fills the artwork, texts, rank icons and play button
 * for one mode, then forces difficulty 0 through OnSelectedDifficulty, which rebuilds the reward
 * rows. The mode is cached in cacheGameModeKind and the difficulty in cacheIndexDifficulty. Reward
 * rows are rebuilt only when the selected difficulty differs from the cached one. A language
 * change re-runs the parent popup's open event and the setup for the cached mode.
 */
using System;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using MoreMountains.Tools;
using TMPro;

public class UIModeGame : MonoBehaviour
{
    /// <summary>
    /// Values index sprArtWorks, so the artwork array must follow this order.
    /// </summary>
    public enum GameModeKind
    {
        Bombarding,
        Protect,
        Special,
        Stealth,
    }

    [Serializable]
    public class ItemReward
    {
        public Image imgIcon;
        public TextMeshProUGUI txtProgress;
        public TextMeshProUGUI txtAmount;
    }
    
    [Header("UI")]
    public RectTransform overlayPopup;
    public ScrollRect scrollUIGameMode;
    public Toggle[] toggleDifficultys;
    public Button btnPlayGame;
    public Image imgArtwork;
    public TextMeshProUGUI txtTitleModeGame;
    public TextMeshProUGUI txtDescriptionReward;
    public TextMeshProUGUI txtCountTurnPlayGame;
    public Image[] iconRankDifficultys;
    public Transform cacheRootParentGroupReward;
    public ItemReward[] itemRewardGameModes;

    /// <summary>
    /// -1 means no difficulty has been shown yet, so the first selection always rebuilds the
    /// rewards.
    /// </summary>
    private int cacheIndexDifficulty = -1;
    private GameModeKind cacheGameModeKind;

    [Header("Resourses")]
    public Sprite[] sprArtWorks;

    private void Start()
    {
        var rectNewSize = scrollUIGameMode.GetComponent<RectTransform>().rect;
        // Makes each grid cell exactly the size of the scroll viewport, so one mode page fills the
        // view.
        scrollUIGameMode.content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(rectNewSize.width, rectNewSize.height);
    }

    private void OnEnable()
    {
        // Subscribed only while enabled and removed in OnDisable, so a hidden popup ignores
        // language changes and holds no stale handler.
        LocalizationManager.OnLocalizeEvent += ForceOpenUIModeGame;
    }

    private void OnDisable()
    {
        LocalizationManager.OnLocalizeEvent -= ForceOpenUIModeGame;
    }

    private void ForceOpenUIModeGame()
    {
        // The parent must carry a Popup component, or this throws before the setup runs.
        transform.parent.GetComponent<Popup>().eventOpen.Invoke();
        // Rebuilds with the cached mode so the title, description and play text are set again in
        // the new language.
        SetupUIGameMode(cacheGameModeKind);
    }

    public void SetupUIGameMode(GameModeKind gameModeKindInput)
    {
        cacheGameModeKind = gameModeKindInput;
        
        // The mode's enum value picks the sprite. After SetNativeSize the size is scaled by 1.5,
        // so a 200 by 100 sprite ends at 300 by 150.
        imgArtwork.sprite = sprArtWorks[(int) gameModeKindInput];
        imgArtwork.SetNativeSize();
        imgArtwork.rectTransform.sizeDelta *= 1.5f;
        
        // Clears the previous mode's handler. Without this, every setup would stack another
        // listener, and one tap would start several modes.
        btnPlayGame.onClick.RemoveAllListeners();

        switch (gameModeKindInput)
        {
            case GameModeKind.Bombarding:
                
                txtTitleModeGame.SetText(ScriptLocalization.modegame_bombarding_title);
                txtDescriptionReward.SetText(ScriptLocalization.modegame_bombarding_des_mission);
                // Each difficulty toggle gets the rank icon for the pilot rank returned for that
                // difficulty, at twice its native size.
                for (int i = 0; i < iconRankDifficultys.Length; i++)
                {
                    iconRankDifficultys[i].sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconRankUnlockAircraft[BombardingLevelInfoWrapper.GetPilotRankByDifficult(i)];
                    iconRankDifficultys[i].SetNativeSize();
                    iconRankDifficultys[i].rectTransform.sizeDelta *= 2;
                }
                
                Singleton<BombardingLevelManager>.Instance.CheckBombarding();
                
                //Add event for btn Play
                btnPlayGame.onClick.AddListener(() =>
                {
                    // A free turn is used first. Gems are charged only when no free play is left,
                    // and if neither works the shake tween with that id restarts.
                    if (Singleton<BombardingLevelManager>.Instance.CheckCanPlayFree())
                    {
                        Singleton<BombardingLevelManager>.Instance.PlayBombarding();
                        Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation("Bombarding");
                    }
                    else if(Singleton<BombardingLevelManager>.Instance.CheckCanPlayByGem())
                    {
                        Singleton<GameUnitWrapper>.Instance.MinusGem(Singleton<BombardingLevelManager>.Instance.GetGemToPlay());
                        Singleton<BombardingLevelManager>.Instance.PlayBombarding();
                        
                        Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation("Bombarding");
                        
                        //logForServer
                        PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem -"+ Singleton<BombardingLevelManager>.Instance.GetGemToPlay() +" Bombarding, ";
                    }
                    else
                    {
                        DOTween.Restart("ShakeBtnPlayModeGame");
                    }
                });
                
                
                //Setup daily session
                if (Singleton<BombardingLevelManager>.Instance.GetTurnRemain() > 0)
                {
                    txtCountTurnPlayGame.SetText(ScriptLocalization.key_play + "({0})",
                        Singleton<BombardingLevelManager>.Instance.GetTurnRemain());
                }
                else
                {
                    txtCountTurnPlayGame.SetText(ScriptLocalization.key_play + " <sprite=3>{0}",
                        Singleton<BombardingLevelManager>.Instance.GetGemToPlay());
                }
                break;
            
            case GameModeKind.Protect:
                
                txtTitleModeGame.SetText(ScriptLocalization.modegame_protect_title);
                txtDescriptionReward.SetText(ScriptLocalization.modegame_protect_des_mission);
                for (int i = 0; i < iconRankDifficultys.Length; i++)
                {
                    iconRankDifficultys[i].sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconRankUnlockAircraft[ProtectionLevelInfoWrapper.GetPilotRankByDifficult(i)];
                    iconRankDifficultys[i].SetNativeSize();
                    iconRankDifficultys[i].rectTransform.sizeDelta *= 2;
                }
                
                Singleton<ProtectionLevelManager>.Instance.CheckProtect();
                
                //Add event for btn Play
                btnPlayGame.onClick.AddListener(() =>
                {
                    // Protection follows the same order as bombarding: free turn, then gems, then
                    // the shake tween.
                    if (Singleton<ProtectionLevelManager>.Instance.CheckCanPlayFree())
                    {
                        Singleton<ProtectionLevelManager>.Instance.PlayBombarding();
                        Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation("Protect");
                    }
                    else if(Singleton<ProtectionLevelManager>.Instance.CheckCanPlayByGem())
                    {
                        Singleton<GameUnitWrapper>.Instance.MinusGem(Singleton<ProtectionLevelManager>.Instance.GetGemToPlay());
                        Singleton<ProtectionLevelManager>.Instance.PlayBombarding();
                        
                        Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation("Protect");
                        
                        //logForServer
                        PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem -"+ Singleton<ProtectionLevelManager>.Instance.GetGemToPlay() +" Protect, ";
                    }
                    else
                    {
                        DOTween.Restart("ShakeBtnPlayModeGame");
                    }
                });
                
                //Setup daily session
                if (Singleton<ProtectionLevelManager>.Instance.GetTurnRemain() > 0)
                {
                    txtCountTurnPlayGame.SetText(ScriptLocalization.key_play + "({0})",
                        Singleton<ProtectionLevelManager>.Instance.GetTurnRemain());
                }
                else
                {
                    txtCountTurnPlayGame.SetText(ScriptLocalization.key_play + " <sprite=3>{0}",
                        Singleton<ProtectionLevelManager>.Instance.GetGemToPlay());
                }
                break;
            
            // Special and Stealth only rewire the play button to their scene. The title,
            // description, rank icons and turn text keep whatever they showed before.
            case GameModeKind.Special:
                btnPlayGame.onClick.AddListener(() =>
                {
                    Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation("ModeSpecial");
                });
                break;
                
            case GameModeKind.Stealth:
                btnPlayGame.onClick.AddListener(() =>
                {
                    Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation("ModeStealth");
                });
                break;
        }

        // A duration of 0 jumps straight to the first page with no animation.
        scrollUIGameMode.DOHorizontalNormalizedPos(0, 0, false);
        // Setting isOn to a value it already has raises no change event, so the direct call below
        // is what refreshes the rewards for difficulty 0.
        toggleDifficultys[0].isOn = true;

        OnSelectedDifficulty(true);
    }

    public void ScrollUIGameMode(int endValue)
    {
        // endValue is a normalized position, so 0 scrolls to the first page and 1 to the last.
        // OutBack overshoots slightly before settling over 0.3 seconds.
        scrollUIGameMode.DOHorizontalNormalizedPos(endValue, 0.3f).SetEase(Ease.OutBack);
    }

    public void OnSelectedDifficulty(bool state)
    {
        // A false state is ignored, so only a toggle turning on leads to any work.
        if (state)
        {
            int cacheIndexToggle = 0;
            // Takes the last toggle that is on; if none is on, difficulty 0 is assumed.
            for (int i = 0; i < toggleDifficultys.Length; i++)
            {
                if (toggleDifficultys[i].isOn)
                {
                    cacheIndexToggle = i;
                }
            }

            // Skips the rebuild when the difficulty is unchanged, so selecting the same toggle
            // again leaves the rows untouched.
            if (cacheIndexDifficulty != cacheIndexToggle)
            {
                cacheIndexDifficulty = cacheIndexToggle;
                Debug.Log("Change Rewards !!!");

                switch (cacheGameModeKind)
                {
                    case GameModeKind.Bombarding:
                        // SetDifficult returns that difficulty's table. numberOfBase and reward
                        // run in parallel, and itemRewardGameModes needs at least as many rows as
                        // numberOfBase has entries.
                        PrePlayBombardingLevelInfo dataBombarding = Singleton<BombardingLevelManager>.Instance.SetDifficult(cacheIndexDifficulty);
                        int lengthBombarding = dataBombarding.numberOfBase.Length;

                        for (int i = 0; i < lengthBombarding; i++)
                        {
                            // A per-iteration copy: a for loop's variable is shared by all
                            // iterations, so closures capturing i would all see its final value
                            // and index past the end.
                            int cacheIndex = i;
                            // Progress shows the row's numberOfBase value, such as 3. The amount
                            // reads "min-max", such as "100-200".
                            itemRewardGameModes[cacheIndex].txtProgress.SetText("{0}", dataBombarding.numberOfBase[cacheIndex]);
                            itemRewardGameModes[cacheIndex].txtAmount.SetText("{0}-{1}", dataBombarding.reward[cacheIndex].min, dataBombarding.reward[cacheIndex].max);
                            
                            Singleton<EzDataBindingMenu>.Instance.SetupImageWithGameUnit(itemRewardGameModes[cacheIndex].imgIcon, dataBombarding.reward[cacheIndex].kind);
                            
                            // Money and gem icons are doubled after SetupImageWithGameUnit has set
                            // their image.
                            if (dataBombarding.reward[cacheIndex].kind == GameUnit.Money)
                            {
                                itemRewardGameModes[cacheIndex].imgIcon.rectTransform.sizeDelta *= 2;
                            }
                            
                            if (dataBombarding.reward[cacheIndex].kind == GameUnit.Gem)
                            {
                                itemRewardGameModes[cacheIndex].imgIcon.rectTransform.sizeDelta *= 2;
                            }
                            
                            Button btnItemReward = itemRewardGameModes[cacheIndex].imgIcon.GetComponent<Button>();
                            // Drops the handler bound for the previous difficulty, so one tap
                            // opens one popup. The new closure captures this difficulty's table
                            // and row index.
                            btnItemReward.onClick.RemoveAllListeners();
                            btnItemReward.onClick.AddListener(()=> {
                                UIPopupInfoMini.ForceOpen();
                                // Kinds with no case still get ForceOpen but no ShowPopupMini
                                // call.
                                switch (dataBombarding.reward[cacheIndex].kind)
                                {
                                    case GameUnit.Money:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Money);
                                        break;
                                    case GameUnit.Gem:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Gems);
                                        break;
                                    case GameUnit.Boost:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomBooster);
                                        break;
                                    case GameUnit.ModuleAircraft:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomAircraftModule);
                                        break;
                                    case GameUnit.ModuleWingman:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomWingmanModule);
                                        break;
                                    case GameUnit.ModuleDevice:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomDeviceModule);
                                        break;
                                }
                            });
                        }
                        break;
                    case GameModeKind.Protect:
                        PreProtectionLevelInfo dataProtect = Singleton<ProtectionLevelManager>.Instance.SetDifficult(cacheIndexDifficulty);
                        // Protection rows are keyed by remaining HP ratios shown as percentages,
                        // so a value of 50 reads "50%".
                        int lengthProtect = dataProtect.rationHpRemain.Length;

                        for (int i = 0; i < lengthProtect; i++)
                        {
                            int cacheIndex = i;
                            itemRewardGameModes[cacheIndex].txtProgress.SetText("{0}%", dataProtect.rationHpRemain[cacheIndex]);
                            itemRewardGameModes[cacheIndex].txtAmount.SetText("{0}-{1}", dataProtect.reward[cacheIndex].min, dataProtect.reward[cacheIndex].max);
                            
                            Singleton<EzDataBindingMenu>.Instance.SetupImageWithGameUnit(itemRewardGameModes[cacheIndex].imgIcon, dataProtect.reward[cacheIndex].kind);
                            
                            if (dataProtect.reward[cacheIndex].kind == GameUnit.Money)
                            {
                                itemRewardGameModes[cacheIndex].imgIcon.rectTransform.sizeDelta *= 2;
                            }
                            
                            if (dataProtect.reward[cacheIndex].kind == GameUnit.Gem)
                            {
                                itemRewardGameModes[cacheIndex].imgIcon.rectTransform.sizeDelta *= 2;
                            }
                            
                            Button btnItemReward = itemRewardGameModes[cacheIndex].imgIcon.GetComponent<Button>();
                            btnItemReward.onClick.RemoveAllListeners();
                            btnItemReward.onClick.AddListener(()=> {
                                UIPopupInfoMini.ForceOpen();
                                // Protection maps the golden module kinds; bombarding maps the
                                // random module kinds instead.
                                switch (dataProtect.reward[cacheIndex].kind)
                                {
                                    case GameUnit.Money:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Money);
                                        break;
                                    case GameUnit.Gem:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.Gems);
                                        break;
                                    case GameUnit.Boost:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.RandomBooster);
                                        break;
                                    case GameUnit.ModuleGoldenAircraft:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenAircraftModule);
                                        break;
                                    case GameUnit.ModuleGoldenWingman:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenWingmanModule);
                                        break;
                                    case GameUnit.ModuleGoldenDevice:
                                        Singleton<UIPopupInfoMini>.Instance.ShowPopupMini(UIPopupInfoMini.PopupMiniKind.GoldenDeviceModule);
                                        break;
                                }
                            });
                        }
                        break;
                }

                // Turns the reward group off now and back on after 0.15 seconds, so its children
                // get OnDisable and OnEnable again. The true argument makes the delay ignore
                // Time.timeScale.
                cacheRootParentGroupReward.gameObject.SetActive(false);
                DOVirtual.DelayedCall(0.15f, () =>
                {
                    cacheRootParentGroupReward.gameObject.SetActive(true);
                }, true);
            }
        }
    }

    /// <summary>
    /// Turns every toggle off and resets the cached difficulty to -1, so the next SetupUIGameMode
    /// rebuilds the rewards even for the difficulty shown last.
    /// </summary>
    public void CloseModeGame()
    {
        for (int i = 0; i < toggleDifficultys.Length; i++)
        {
            toggleDifficultys[i].isOn = false;
        }

        cacheIndexDifficulty = -1;
    }

    public void ClosePoupup()
    {
        // Closing goes through ZUIManager's back navigation instead of deactivating this object
        // directly.
        ZUIManager.Instance.Back();
    }
}

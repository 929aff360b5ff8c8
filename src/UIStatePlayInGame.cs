/*
 * Runs the in-game HUD of a play scene. On Start it sets per-scene drop caps and shortens the
 * skill and device cooldowns when a booster is active. It drives the health bar with a delayed
 * trailing fill, animates item pickups and their duration timers, and locks the skill and device
 * buttons behind radial cooldown tweens. StartAircraftFight subscribes StateLevel to LevelManager,
 * so a Victory or Defeat picks an ending from substrings of the active scene name. After a fixed
 * delay that ending credits event points and loads the end or menu scene. Pausing goes through
 * ZUIManager, with a three-step realtime countdown before play resumes.
 */
using System.Collections;
using DarkTonic.MasterAudio;
using DG.Tweening;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using ZenveZa;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class UIStatePlayInGame : SgkSingleton<UIStatePlayInGame>
{
    /// <summary>
    /// Root of the playing HUD; the two heart-bar images below form a main fill plus a trailing
    /// effect fill that catches up to it after a short delay.
    /// </summary>
    [BoxGroup("UI Playing In Game")] public RectTransform rectUIStatePlayingInGame;
    [BoxGroup("UI Playing In Game")] public Image imgValueHearthBarEffect;
    [BoxGroup("UI Playing In Game")] public Image imgValueHearthBar;
    /// <summary>
    /// Flash overlays shown for 0.3 s by WarningChangeHpPlayer and WarningAddHpPlayer.
    /// </summary>
    public Transform Nhaydo, Nhayxanh;
    public GameObject txtVictory;
    public GameObject txtDefeat;

    /// <summary>
    /// Needs at least three sprites, because _TimerCoolDownPauseGame reads indices 0, 1 and 2.
    /// </summary>
    [Header("Pause Game")] public Sprite[] sprCoolDownPauseGame;
    public Animator animCoolDown;
    public Image iconCoolDown;
    public Button btnPauseGame;
    public RectTransform uiStatePauseGame;

    /// <summary>
    /// Popup name passed to ZUIManager to open and close the resume countdown.
    /// </summary>
    private const string namePopupCoolDown = "CoolDownPauseGame";
    /// <summary>
    /// Scene name cached in Start; every ending branch in StateLevel and OpenNextSceneChapter tests
    /// it with Contains, so the first matching substring wins.
    /// </summary>
    private string activeSceneName;
    [Header("Score")] public TextMeshProUGUI txtScore;
    public GameObject imgBlockTouch;

    /// <summary>
    /// typeItem, typeAnimItem and timeActionItems are parallel arrays: UseItem, TimeActiveItem and
    /// KillTimeActiveItem use one index into all three, so their lengths must match.
    /// </summary>
    [Header("Anim Get Item")] public Transform[] typeItem;
    public Transform[] typeAnimItem;
    public TimeActionItem[] timeActionItems;

    public Image countDownUseSkill;
    public Image countDownUseDevice;
    public GameObject device;

    /// <summary>
    /// Current cooldown tweens, kept so KillTweenDevice and KillTweenSkill can cancel them early.
    /// </summary>
    private Tween killDevice;
    private Tween killSkill;

    [SerializeField] private Button btnSkill;
    [SerializeField] private GameObject ActiveSkill;

    [SerializeField] private Button btnDevice;
    [SerializeField] private GameObject ActiveDevice;

    [SerializeField] private GameObject prefabSkillEffect;
    /// <summary>
    /// Skill effect spawned on the first skill use and then reused by toggling it active.
    /// </summary>
    private GameObject skillEffect;

    public int refillCounter;

    /// <summary>
    /// numberRing and numberCombatEnergy are zeroed every 30 s by Update; the maxDrop values are
    /// set per scene in Start.
    /// </summary>
    public int numberRing;
    public int maxDropRing;
    /// <summary>
    /// Seconds since the last 30 s reset of the ring and combat-energy counters.
    /// </summary>
    public float timerDefault;


    public int numberCombatEnergy;
    public int maxDropCombatEnergy;
    public Popup extraLife;

    /// <summary>
    /// Each Action starts as an empty lambda, so invoking one with no subscribers doesn't throw a
    /// NullReferenceException.
    /// </summary>
    public System.Action useSkill = () => { };
    public System.Action useDevice = () => { };
    public System.Action playerDie = () => { };
    public System.Action playerDieEnd = () => { };
    public System.Action completeUseSkill = () => { };
    public System.Action completeUseDevice = () => { };
    public System.Action getPowerUp = () => { };
    public System.Action OnFinishLevel = () => { };
    public System.Action OnChangeRing = () => { };
    public System.Action OnChangeCombatEnergy = () => { };
    public System.Action OnChangeMoney = () => { };
    public System.Action OnChangeGem = () => { };

    /// <summary>
    /// Cooldown lengths in seconds; Start reduces both by the SystemOverclocking booster
    /// percentage.
    /// </summary>
    public float timeRemainButtonSkills = 30f;

    public float timeRemainButtonDevice = 30f;

    private Tweener tweenHearhBarEffect;
    private int ScorePlayer1;

    private void Start()
    {
        // Caps depend on the scene type; a scene matching none of these substrings keeps the
        // inspector values of maxDropRing and maxDropCombatEnergy.
        activeSceneName = SceneManager.GetActiveScene().name;
        if (activeSceneName.Contains("Level"))
        {
            // In Level scenes, reaching the daily maximum lowers the cap from 20 to 5.
            if (Singleton<XmasEventManager>.Instance.IsGetMaxBellPerDay())
                maxDropRing = 5;
            else
                maxDropRing = 20;

            if (Singleton<CombatEventManager>.Instance.IsGetMaxBellPerDay())
                maxDropCombatEnergy = 5;
            else
                maxDropCombatEnergy = 20;
        }
        else if (activeSceneName.Contains("Protect"))
        {
            {
                maxDropRing = 30;
                maxDropCombatEnergy = 30;
            }
        }
        else if (activeSceneName.Contains("Bombarding"))
        {
            {
                maxDropRing = 30;
                maxDropCombatEnergy = 30;
            }
        }

        StartAircraftFight();
        // The booster value is a percentage: with value 20, valueBooster is 0.2 and a 30 s
        // cooldown becomes 30 - 6 = 24 s. ResetState is called once the booster has been applied
        // to this scene.
        bool isActiveBooster =
            Singleton<BoostHandler>.Instance.GetBoost(BoosterKind.SystemOverclocking).CheckUse();
        float valueBooster =
            Singleton<BoostHandler>.Instance.GetBoost(BoosterKind.SystemOverclocking).value / 100f;
        if (isActiveBooster)
        {
            Singleton<BoostHandler>.Instance.GetBoost(BoosterKind.SystemOverclocking).ResetState();

            timeRemainButtonSkills -= timeRemainButtonSkills * valueBooster;
            timeRemainButtonDevice -= timeRemainButtonDevice * valueBooster;
        }

        activeSceneName = SceneManager.GetActiveScene().name;

        refillCounter = 0;
    }

    void Update()
    {
        // Escape only acts while EscIsBack is true. It is cleared at level end and during the
        // resume countdown, so Escape is ignored then.
        if (ZUIManager.Instance.EscIsBack)
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                // While the extra-life popup is showing, Escape skips it instead of toggling
                // pause.
                if (extraLife == null || !extraLife.gameObject.activeInHierarchy)
                    ToggleUIStatePauseGame();
                else if (extraLife.gameObject.activeInHierarchy)
                    extraLife.GetComponent<ExtraAircraftController>().SkipExtraLife();
            }

        // Adds scaled seconds, so nothing accumulates while timeScale is 0; StateLevel logs this
        // total at victory.
        PersistentSingleton<GameStatistic>.Instance.flyKilometerNumber += Time.deltaTime;
        timerDefault += Time.deltaTime;
        if (timerDefault >= 30)
        {
            timerDefault = 0;
            numberRing = 0;
            numberCombatEnergy = 0;
        }
    }

    /// <summary>
    /// Cancels the device cooldown without completing it, so completeUseDevice is not raised and
    /// ActiveDevice stays in whatever state RemainButtonDevice left it.
    /// </summary>
    public void KillTweenDevice()
    {
        if (killDevice != null)
            killDevice.Kill();
        countDownUseDevice.gameObject.SetActive(false);
        btnDevice.interactable = true;
    }

    /// <summary>
    /// Same as KillTweenDevice for the skill, and also hides the reused skill effect;
    /// completeUseSkill is not raised and ActiveSkill stays hidden.
    /// </summary>
    public void KillTweenSkill()
    {
        if (killSkill != null)
            killSkill.Kill();
        countDownUseSkill.gameObject.SetActive(false);
        btnSkill.interactable = true;

        if (skillEffect != null)
            skillEffect.SetActive(false);
    }


    #region
    public void WarningChangeHpPlayer()
    {
        // Skipping while the flash is already visible means repeated hits within 0.3 s don't queue
        // extra hide calls.
        if (!Nhaydo.gameObject.activeInHierarchy)
        {
            Nhaydo.gameObject.SetActive(true);
            this.Delay(0.3f, () => { Nhaydo.gameObject.SetActive(false); });
        }
    }

    public void WarningAddHpPlayer()
    {
        if (Nhayxanh != null && !Nhayxanh.gameObject.activeInHierarchy)
        {
            Nhayxanh.gameObject.SetActive(true);
            this.Delay(0.3f, () => { Nhayxanh.gameObject.SetActive(false); });
        }
    }

    /// <summary>
    /// Flies an item icon from a world point into its HUD slot: it scales to 1.3 over 0.25 s, then
    /// scales back to 1 while moving to the slot's anchored position over 0.4 s. It then hides the
    /// flying copy and shows the slot image and its timer image.
    /// </summary>
    public void UseItem(Transform point, int indexItem)
    {
        {
            typeItem[indexItem].gameObject.SetActive(true);
            typeAnimItem[indexItem].transform.position = point.position;
            typeAnimItem[indexItem].gameObject.SetActive(true);
            typeAnimItem[indexItem].GetComponent<RectTransform>().DOScale(1.3f, 0.25f).SetEase(Ease.OutQuart)
                .OnComplete(() =>
                {
                    typeAnimItem[indexItem].GetComponent<RectTransform>().DOScale(1f, 0.4f);
                    typeAnimItem[indexItem].GetComponent<RectTransform>()
                        .DOAnchorPos(typeItem[indexItem].GetComponent<RectTransform>().anchoredPosition, 0.4f)
                        .SetEase(Ease.OutCubic).OnComplete(() =>
                        {
                            typeAnimItem[indexItem].gameObject.SetActive(false);
                            typeItem[indexItem].GetComponent<Image>().enabled = true;
                            timeActionItems[indexItem].imgTypeItem.gameObject.SetActive(true);
                        });
                });
        }
    }

    /// <summary>
    /// Fills the slot's timer image from 0 to 1 over timer seconds; on completion the slot and its
    /// image are hidden.
    /// </summary>
    public void TimeActiveItem(float timer, int index)
    {
        // The previous tween of this slot is killed before it is replaced, so its OnComplete
        // cannot hide the item during the new timer.
        timeActionItems[index].tween?.Kill();
        timeActionItems[index].tween.ForceInit();
        timeActionItems[index].imgTypeItem.fillAmount = 0;
        timeActionItems[index].tween = timeActionItems[index].imgTypeItem.DOFillAmount(1f, timer).OnComplete(() =>
        {
            typeItem[index].gameObject.SetActive(false);
            typeItem[index].GetComponent<Image>().enabled = false;
        });
    }

    /// <summary>
    /// Kill(true) completes the tween before killing it, so its OnComplete runs and the slot is
    /// hidden at once.
    /// </summary>
    public void KillTimeActiveItem(int index)
    {
        if (timeActionItems[index].tween != null)
            timeActionItems[index].tween.Kill(true);
    }

    [System.Serializable]
    public class TimeActionItem
    {
        public Image imgTypeItem;
        public Tween tween;
    }

    /// <summary>
    /// Raises useSkill, shows the skill effect (spawned once, then reactivated), and starts the
    /// cooldown.
    /// </summary>
    public void ButtonUseSkill()
    {
        useSkill();
        if (skillEffect == null)
        {
            skillEffect = Fu.SpawnExplosion(prefabSkillEffect, Vector3.zero, Quaternion.identity).gameObject;
        }
        else
        {
            skillEffect.SetActive(true);
        }

        RemainButtonSkill();
        MasterAudio.PlaySound("UiSfx_Click");
    }

    /// <summary>
    /// Locks the button and hides ActiveSkill, then drains the radial image from 1 to 0 over
    /// timeRemainButtonSkills. On completion it unlocks the button, shows ActiveSkill again and
    /// raises completeUseSkill.
    /// </summary>
    private void RemainButtonSkill()
    {
        killSkill.ForceInit();
        countDownUseSkill.fillAmount = 1f;
        btnSkill.interactable = false;
        ActiveSkill.SetActive(false);
        countDownUseSkill.gameObject.SetActive(true);
        killSkill = countDownUseSkill.DOFillAmount(0, timeRemainButtonSkills).OnComplete(() =>
        {
            countDownUseSkill.gameObject.SetActive(false);
            btnSkill.interactable = true;
            ActiveSkill.SetActive(true);
            completeUseSkill();
        });
    }

    /// <summary>
    /// Raises useDevice and starts the device cooldown; unlike the skill it spawns no effect.
    /// </summary>
    public void ButtonUseDevice()
    {
        useDevice();
        RemainButtonDevice();
        MasterAudio.PlaySound("UiSfx_Click");
    }

    /// <summary>
    /// Device counterpart of RemainButtonSkill, using timeRemainButtonDevice and completeUseDevice.
    /// </summary>
    private void RemainButtonDevice()
    {
        killDevice.ForceInit();
        countDownUseDevice.fillAmount = 1f;
        btnDevice.interactable = false;
        ActiveDevice.SetActive(false);
        countDownUseDevice.gameObject.SetActive(true);
        killDevice = countDownUseDevice.DOFillAmount(0, timeRemainButtonDevice).OnComplete(() =>
        {
            countDownUseDevice.gameObject.SetActive(false);
            btnDevice.interactable = true;
            ActiveDevice.SetActive(true);
            completeUseDevice();
        });
    }

    #endregion

    /// <summary>
    /// Restores normal time, fills the health bar to full over 0.15 s and only then starts
    /// observing it. Doing it in this order keeps that opening fill from driving the trailing
    /// effect.
    /// </summary>
    public void StartAircraftFight()
    {
        Time.timeScale = 1;
        Singleton<LoadingManager>.Instance.GarbageCollect();
        imgValueHearthBar.DOFillAmount(1f, 0.15f).OnComplete(() =>
        {
            imgValueHearthBarEffect.fillAmount = 1;
            // ObserveEveryValueChanged polls fillAmount each frame and calls TweenHearthBarEffect
            // on every change; AddTo(this) ends the subscription when this object is destroyed.
            imgValueHearthBar.ObserveEveryValueChanged(x => x.fillAmount).Subscribe(
                    a => TweenHearthBarEffect(a))
                .AddTo(this);
        });
        SubribeStateLevel();
        ZUIManager.Instance.EscIsBack = true;
    }

    private void SubribeStateLevel()
    {
        LevelManager.Instance.OnStateChange += StateLevel;
    }

    public void UnSubribeStateLevel()
    {
        LevelManager.Instance.OnStateChange -= StateLevel;
    }

    /// <summary>
    /// Victory endings differ by scene type. Level, Introduce and Protect scenes wait 5, 5 and 14
    /// s, while Bombarding only ends once every base is destroyed. TryEquipment waits 5 s and
    /// returns to the menu. OnFinishLevel fires immediately in each case, ahead of the delayed
    /// scene change.
    /// </summary>
    private void StateLevel()
    {
        if (LevelManager.Instance.State == LevelState.Victory)
        {
            ZUIManager.Instance.EscIsBack = false;
            Debug.Log("thơi gian ingame: " + PersistentSingleton<GameStatistic>.Instance.flyKilometerNumber);
            if (activeSceneName.Contains("Level"))
            {
                this.Delay(5f, () =>
                {
                    ActiveUIStateVictory();
                    if (PersistentSingleton<GameStatistic>.Instance.isOpenEventNoel)
                    {
                        {
                            Singleton<XmasEventManager>.Instance.PlusBell(
                                PersistentSingleton<GameStatistic>.Instance.ring, true);
                        }
                    }

                    if (PersistentSingleton<GameStatistic>.Instance.isOpenEventCombatEnergy)
                    {
                        {
                            Singleton<CombatEventManager>.Instance.PlusEventEnergy(
                                PersistentSingleton<GameStatistic>.Instance.combatEnergy, true);
                        }
                    }
                });
                OnFinishLevel();
                Fu.SpawnExplosion(prefabSkillEffect, Vector3.zero, Quaternion.identity);
                Instantiate(txtVictory);
            }
            else if (activeSceneName.Contains("TryEquipment"))
            {
                this.Delay(5f, () =>
                {
                    AutoNextMenu.keyMenu = 2;
                    SceneManager.LoadScene("Menu");
                });
                OnFinishLevel();
            }
            else if (activeSceneName.Contains("Introduce"))
            {
                this.Delay(5f, () =>
                {
                    AutoNextMenu.keyMenu = 1;
                    SceneManager.LoadScene("Menu");
                });
                OnFinishLevel();
                Fu.SpawnExplosion(prefabSkillEffect, Vector3.zero, Quaternion.identity);
            }
            else if (activeSceneName.Contains("Protect"))
            {
                this.Delay(14f, () =>
                {
                    ActiveUIStateProtect();
                    if (PersistentSingleton<GameStatistic>.Instance.isOpenEventNoel)
                    {
                        {
                            Singleton<XmasEventManager>.Instance.PlusBell(
                                PersistentSingleton<GameStatistic>.Instance.ring, false);
                        }
                    }

                    if (PersistentSingleton<GameStatistic>.Instance.isOpenEventCombatEnergy)
                    {
                        {
                            Singleton<CombatEventManager>.Instance.PlusEventEnergy(
                                PersistentSingleton<GameStatistic>.Instance.combatEnergy, false);
                        }
                    }
                });

                OnFinishLevel();
                Fu.SpawnExplosion(prefabSkillEffect, Vector3.zero, Quaternion.identity);
            }
            else if (activeSceneName.Contains("Bombarding"))
            {
                {
                    // If bases remain, the ending is deferred to OnBaseDestroyed, which re-checks
                    // on every base destroyed.
                    if (Singleton<BombardingController>.Instance.IsDestroyAllBase())
                    {
                        this.Delay(5f, () =>
                        {
                            ActiveUIStateBombarding();
                            if (PersistentSingleton<GameStatistic>.Instance.isOpenEventNoel)
                            {
                                {
                                    Singleton<XmasEventManager>.Instance.PlusBell(
                                        PersistentSingleton<GameStatistic>.Instance.ring, false);
                                }
                            }

                            if (PersistentSingleton<GameStatistic>.Instance.isOpenEventCombatEnergy)
                            {
                                {
                                    Singleton<CombatEventManager>.Instance.PlusEventEnergy(
                                        PersistentSingleton<GameStatistic>.Instance.combatEnergy, false);
                                }
                            }
                        });
                        OnFinishLevel();
                        Fu.SpawnExplosion(prefabSkillEffect, Vector3.zero, Quaternion.identity);
                    }
                    else
                    {
                        Singleton<BombardingController>.Instance.OnBaseDestroyed += OnBaseDestroyed;
                    }
                }
            }
        }
        else if (LevelManager.Instance.State == LevelState.Defeat)
        {
            // Defeat uses one 2.5 s delay for all scene types and does not raise OnFinishLevel.
            ZUIManager.Instance.EscIsBack = false;
            this.Delay(2.5f, () =>
            {
                if (activeSceneName.Contains("Level"))
                {
                    ActiveUIStateDefeat();
                    Instantiate(txtDefeat);
                    if (PersistentSingleton<GameStatistic>.Instance.isOpenEventNoel)
                    {
                        {
                            Singleton<XmasEventManager>.Instance.PlusBell(
                                PersistentSingleton<GameStatistic>.Instance.ring, true);
                        }
                    }

                    if (PersistentSingleton<GameStatistic>.Instance.isOpenEventCombatEnergy)
                    {
                        {
                            Singleton<CombatEventManager>.Instance.PlusEventEnergy(
                                PersistentSingleton<GameStatistic>.Instance.combatEnergy, true);
                        }
                    }
                }
                else if (activeSceneName.Contains("TryEquipment"))
                {
                    AutoNextMenu.keyMenu = 2;
                    SceneManager.LoadScene("Menu");
                }
                else if (activeSceneName.Contains("Introduce"))
                {
                    AutoNextMenu.keyMenu = 1;
                    SceneManager.LoadScene("Menu");
                }
                else if (activeSceneName.Contains("Protect"))
                {
                    ActiveUIStateProtect();
                    if (PersistentSingleton<GameStatistic>.Instance.isOpenEventNoel)
                    {
                        {
                            Singleton<XmasEventManager>.Instance.PlusBell(
                                PersistentSingleton<GameStatistic>.Instance.ring, false);
                        }
                    }

                    if (PersistentSingleton<GameStatistic>.Instance.isOpenEventCombatEnergy)
                    {
                        {
                            Singleton<CombatEventManager>.Instance.PlusEventEnergy(
                                PersistentSingleton<GameStatistic>.Instance.combatEnergy, false);
                        }
                    }
                }
                else if (activeSceneName.Contains("Bombarding"))
                {
                    ActiveUIStateBombarding();
                    if (PersistentSingleton<GameStatistic>.Instance.isOpenEventNoel)
                    {
                        {
                            Singleton<XmasEventManager>.Instance.PlusBell(
                                PersistentSingleton<GameStatistic>.Instance.ring, false);
                        }
                    }

                    if (PersistentSingleton<GameStatistic>.Instance.isOpenEventCombatEnergy)
                    {
                        {
                            Singleton<CombatEventManager>.Instance.PlusEventEnergy(
                                PersistentSingleton<GameStatistic>.Instance.combatEnergy, false);
                        }
                    }
                }
            });
        }
    }

    private void OnBaseDestroyed()
    {
        // Finishes Bombarding once the last base falls, crediting event points as the victory
        // path in StateLevel does.
        if (Singleton<BombardingController>.Instance.IsDestroyAllBase())
        {
            this.Delay(5f, () =>
            {
                ActiveUIStateBombarding();
                if (PersistentSingleton<GameStatistic>.Instance.isOpenEventNoel)
                {
                    Singleton<XmasEventManager>.Instance.PlusBell(
                        PersistentSingleton<GameStatistic>.Instance.ring, false);
                }

                if (PersistentSingleton<GameStatistic>.Instance.isOpenEventCombatEnergy)
                {
                    Singleton<CombatEventManager>.Instance.PlusEventEnergy(
                        PersistentSingleton<GameStatistic>.Instance.combatEnergy, false);
                }
            });
            OnFinishLevel();
            Fu.SpawnExplosion(prefabSkillEffect, Vector3.zero, Quaternion.identity);
        }
    }

    /// <summary>
    /// The Odin button lets this ending be run from the inspector.
    /// </summary>
    [Button(ButtonSizes.Medium, Name = "Force Victory")]
    private void ActiveUIStateVictory()
    {
        EndGame.win = true;
        EndGame.score = ScorePlayer1;
        Singleton<CampainLevelManager>.Instance.CompleteLevel(LevelKind.CampainNormal,
            Singleton<CampainLevelManager>.Instance.CurrentDifficult,
            Singleton<CampainLevelManager>.Instance.CurrentLevel);
        // The end scene reads the static EndGame fields set just above. DOTween.KillAll then stops
        // every tween of this scene, including pending cooldown and HUD tweens.
        SceneManager.LoadScene("EndGame");
        DOTween.KillAll();
    }

    [Button(ButtonSizes.Medium, Name = "Force Defeat")]
    public void ActiveUIStateDefeat()
    {
        EndGame.win = false;
        EndGame.score = ScorePlayer1;
        Singleton<CampainLevelManager>.Instance.Lose(LevelKind.CampainNormal,
            Singleton<CampainLevelManager>.Instance.CurrentDifficult,
            Singleton<CampainLevelManager>.Instance.CurrentLevel);
        SceneManager.LoadScene("EndGame");
        DOTween.KillAll();
    }

    /// <summary>
    /// Like the campaign endings but records no level result; score and collected money go to
    /// EndProtect.
    /// </summary>
    private void ActiveUIStateProtect()
    {
        EndProtect.score = ScorePlayer1;
        EndProtect.money = PersistentSingleton<GameStatistic>.Instance.MoneyCollect();
        SceneManager.LoadScene("EndProtect");
        DOTween.KillAll();
    }

    private void ActiveUIStateBombarding()
    {
        EndBombarding.score = ScorePlayer1;
        EndBombarding.money = PersistentSingleton<GameStatistic>.Instance.MoneyCollect();
        SceneManager.LoadScene("EndBombarding");
        DOTween.KillAll();
    }

    /// <summary>
    /// Calls ZUIManager.Back and then checks the pause panel. If the panel is open, time freezes;
    /// if it has just closed, the resume countdown runs.
    /// </summary>
    public void ToggleUIStatePauseGame()
    {
        ZUIManager.Instance.Back();
        StartCoroutine(DelayCheck());
        MasterAudio.PlaySound("UiSfx_Click");
    }

    private IEnumerator DelayCheck()
    {
        // The check waits for the end of the frame before reading the panel's active state.
        yield return new WaitForEndOfFrame();
        if (uiStatePauseGame.gameObject.activeInHierarchy)
        {
            Time.timeScale = 0;
        }
        else
        {
            // Escape stays disabled during the countdown so it cannot reopen pause midway.
            ZUIManager.Instance.EscIsBack = false;
            ZUIManager.Instance.OpenPopup(namePopupCoolDown);
            StartCoroutine(_TimerCoolDownPauseGame());
        }
    }

    /// <summary>
    /// Shows three sprites 1.1 s apart, for 3.3 s in all. It uses realtime waits because timeScale
    /// is still 0, then closes the popup and restores Escape and normal time.
    /// </summary>
    private IEnumerator _TimerCoolDownPauseGame()
    {
        for (int i = 0; i < 3; i++)
        {
            int index = i;
            animCoolDown.Rebind();
            iconCoolDown.sprite = sprCoolDownPauseGame[index];
            iconCoolDown.SetNativeSize();
            yield return new WaitForSecondsRealtime(1.1f);
        }

        ZUIManager.Instance.ClosePopup(namePopupCoolDown);
        ZUIManager.Instance.EscIsBack = true;
        Time.timeScale = 1;
    }

    /// <summary>
    /// timeScale is reset first because the scene may be reloaded from the frozen pause state.
    /// </summary>
    public void OnClickRestartGame()
    {
        Time.timeScale = 1;
        Singleton<LoadingManager>.Instance.LoadingScene(SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Restarts the trailing fill toward the new value after a 0.15 s delay. If the bar keeps
    /// changing, each change replaces the pending tween, so only the latest value is reached.
    /// </summary>
    private void TweenHearthBarEffect(float value)
    {
        if (tweenHearhBarEffect != null)
        {
            tweenHearhBarEffect.Kill();
        }

        tweenHearhBarEffect.ForceInit();
        tweenHearhBarEffect =
            imgValueHearthBarEffect.DOFillAmount(value, 0.15f).SetDelay(0.15f);
    }

    /// <summary>
    /// Animating the main bar is enough; the observer set up in StartAircraftFight then moves the
    /// effect bar.
    /// </summary>
    public void ChangeValueHearthBar(float valueAmount)
    {
        imgValueHearthBar.DOFillAmount(valueAmount, 0.15f);
    }

    public void AddScoreEnemy(int score)
    {
        ScorePlayer1 += score;
        // The custom format pads to nine digits in groups of three: 12345 shows as "000 012 345",
        // and larger values add digits in front.
        txtScore.SetText(string.Format("{0:000 000 000}", ScorePlayer1));
    }

    /// <summary>
    /// Unsubscribes before leaving so StateLevel is not called on a LevelManager event after this
    /// scene is gone.
    /// </summary>
    public void ForceExitGame()
    {
        UnSubribeStateLevel();
        Singleton<LoadingManager>.Instance.LoadingScene("Menu");
    }

    void OnDestroy()
    {
        DOTween.KillAll();
    }

    /// <summary>
    /// Level, Introduce, Bombarding and Protect scenes return to the menu with keyMenu 1,
    /// TryEquipment with keyMenu 2. CombatBossEventA copies money and gem into the combat fields
    /// before ending the fight.
    /// </summary>
    public void OpenNextSceneChapter()
    {
        if (activeSceneName.Contains("Level") ||
            activeSceneName.Contains("Introduce") ||
            activeSceneName.Contains("Bombarding") || activeSceneName.Contains("Protect"))
        {
            Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation("Menu");
            AutoNextMenu.keyMenu = 1;
        }
        else if (activeSceneName.Contains("TryEquipment"))
        {
            {
                AutoNextMenu.keyMenu = 2;
                Singleton<LoadingManager>.Instance.LoadingSceneWithAnimation("Menu");
            }
        }
        else if (activeSceneName.Contains("CombatBossEventA"))
        {
            {
                PersistentSingleton<GameStatistic>.Instance.combatMoney =
                    PersistentSingleton<GameStatistic>.Instance.money;
                PersistentSingleton<GameStatistic>.Instance.combatGem =
                    PersistentSingleton<GameStatistic>.Instance.gem;
                Singleton<CombatEventController>.Instance.EndFight();
            }
        }
    }

    public void SoundCance()
    {
        MasterAudio.PlaySound("UiSfx_cancel");
    }

    public void SoundClick()
    {
        MasterAudio.PlaySound("UiSfx_Click");
    }

    public void ShowExtraLifePopUp()
    {
        StartCoroutine(CoroutineShowExtraLifePopUp());
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so the popup opens after one second of unpaused play and
    /// then freezes the game.
    /// </summary>
    IEnumerator CoroutineShowExtraLifePopUp()
    {
        yield return new WaitForSeconds(1f);
        ZUIManager.Instance.OpenPopup("UIShowExtraLife");
        Time.timeScale = 0;
    }


    #region Them code dẹp de


    /// <summary>
    /// Acts on the first PlayerHealth that FindObjectOfType returns.
    /// </summary>
    public void TurnOffHp()
    {
        FindObjectOfType<PlayerHealth>().playerCanTakeDamage = false;
    }

    /// <summary>
    /// Deactivates every shot controller object in all five arrays of the first PlayerShotManager
    /// found.
    /// </summary>
    public void TurnOffGuns()
    {
        var shotManager = FindObjectOfType<PlayerShotManager>();

        for (int i = 0; i < shotManager.ubhShotCtrls.Length; i++)
        {
            shotManager.ubhShotCtrls[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < shotManager.ubhShotCtrlsPowerUp.Length; i++)
        {
            shotManager.ubhShotCtrlsPowerUp[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < shotManager.ubhShotCtrlsSkill.Length; i++)
        {
            shotManager.ubhShotCtrlsSkill[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < shotManager.ubhShotCtrls_2.Length; i++)
        {
            shotManager.ubhShotCtrls_2[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < shotManager.ubhShotCtrls_3.Length; i++)
        {
            shotManager.ubhShotCtrls_3[i].gameObject.SetActive(false);
        }
    }


    #endregion
}

/*
 * Tracks the player's health and decides what happens on damage, death, pickups and respawn. Awake
 * reads stats and the BackUpFuel boost to fix maxHP. OnEnable respawns the player and starts a
 * per-tick HP drain in two scenes, and Start hooks the health bar and level events.
 * OnTriggerEnter2D sorts colliders by tag: enemy contact and bullets go through HitDamage, while
 * items update counters, effects and timers. playerCanTakeDamage is shared by the respawn tween,
 * the hit-immunity coroutine, the device shield and PlayerState's shield, so whichever of them
 * writes last decides whether hits land.
 */
using System;
using System.Collections;
using DarkTonic.MasterAudio;
using DG.Tweening;
using MoreMountains.Tools;
using PathologicalGames;
using SkyGameKit;
using SkyGameKit.QuickAccess;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Đây là lớp mẫu, AI thay tất cả chỗ gọi APlayerHealth tring QuickAccess thành lớp này
/// </summary>
public class PlayerHealth : APlayerHealth
{
    /// <summary>
    /// Static, so one setting covers every PlayerHealth; when false, Respawn only refills HP, locks
    /// movement and turns damage off, and nothing here undoes that.
    /// </summary>
    public static bool useRespawDefeault = true;
    /// <summary>
    /// Holds the last tween started by Respawn so OnDisable can kill it; each new tween in the
    /// chain overwrites the previous one.
    /// </summary>
    private Tween kill;

    public GameObject explosionPrefab;
    [Tooltip("Vị trí player bắt đầu đi từ dưới lên sau khi chết")]
    public Vector2 spawnPos;
    private Vector3 startPos;

    public Transform playerTransform;
    private APlayerMove playerM;
    private PlayerState playerS;
    private APlayerAttack playerA;
    private PlayerShotManager playerShot;
    public GameObject Nhaydu;
    public GameObject fxMagnet, fxPowerup, fxShield, fxHP;
    /// <summary>
    /// HP restored per tick by the emergency-restoration device, computed once in Start from the
    /// boosted maxHP.
    /// </summary>
    [SerializeField] private int hpBonusByDevice;
    /// <summary>
    /// Reads the stats first so the BackUpFuel percentage applies to the real base HP;
    /// activeSceneName is cached here because OnEnable and HitDamage read it, and Unity runs Awake
    /// before OnEnable.
    /// </summary>
    protected virtual void Awake()
    {
        playerM = playerTransform.GetComponent<APlayerMove>();
        playerS = playerTransform.GetComponent<PlayerState>();
        playerA = playerTransform.GetComponent<APlayerAttack>();
        playerShot = playerTransform.GetComponent<PlayerShotManager>();
        maxHP = playerTransform.GetComponent<PlayerStats>().GetHp();
        startPos = playerTransform.position;
        playerCanTakeDamage = true;
        hpLost = playerTransform.GetComponent<PlayerStats>().GetRatioLostHpPerSecond();
        // Thêm phần BackUpFuel
        activeSceneName = SceneManager.GetActiveScene().name;
        // The boost value is a percentage, e.g. base maxHP 100 and value 20 give hpBonus 0.2, so
        // maxHP becomes 100 + (int)20 = 120; a used boost is reset so its CheckUse answer changes
        // for later checks.
        float hpBonus = Singleton<BoostHandler>.Instance.GetBoost(BoosterKind.BackUpFuel).value / 100f;
        bool isUse = Singleton<BoostHandler>.Instance.GetBoost(BoosterKind.BackUpFuel).CheckUse();
        if (isUse)
        {
            Singleton<BoostHandler>.Instance.GetBoost(BoosterKind.BackUpFuel).ResetState();
            maxHP += (int)(maxHP * hpBonus);
        }

        // Fallback so the health-bar ratio CurrentHP / maxHP never divides by zero or runs
        // negative.
        if (maxHP <= 0)
        {
            maxHP = 3;
        }
    }

    /// <summary>
    /// The Introduce scene skips the respawn animation and only refills HP and starts shooting;
    /// every other scene plays Respawn.
    /// </summary>
    private void OnEnable()
    {
        if (activeSceneName.Contains("Introduce"))
        {
            CurrentHP = maxHP;
            playerShot.ShotControl();
        }
        else
        {
            Respawn();
        }

        if (activeSceneName.Contains("CombatBossEventA") || activeSceneName.Contains("DataForDesign"))
        {
            // HP drains only in these two scenes and pauses while movement is locked, for example
            // during the respawn or exit tween.
            this.DoActionEveryTime(TimeToLostHp, () =>
            {
                if (playerM.LockMove)
                {
                    return;
                }

                if (CurrentHP > 0)
                {
                    // hpLost comes from PlayerStats and is truncated, so 1.7 takes 1 HP per tick
                    // and anything below 1 takes none; this path skips HitDamage, so its immunity
                    // window and death branches do not run here.
                    CurrentHP -= (int)this.hpLost;
                }
            }, false, false);
        }

        // Exposes the restoration routine through a static delegate so the device code can trigger
        // it on the current player.
        DeviceEmergencyRestoration.useDeviceEmergencyRestoration = UseDeviceEmergencyRestoration;
    }

    /// <summary>
    /// Runs after OnEnable, so the first Respawn has already set CurrentHP when the bar is drawn.
    /// </summary>
    protected virtual void Start()
    {
        UIStatePlayInGame.Instance.OnFinishLevel += OnFinishLevel;
        playerM.onLockMoveChange += TakeDamePlayer;
        ChangeHp();
        // Example: maxHP 120 and ratioHealth 10 give 12 HP per device tick; the int cast drops
        // fractions.
        this.hpBonusByDevice = (int)(this.maxHP * DeviceEmergencyRestoration.ratioHealth / 100f);
    }

    /// <summary>
    /// Damage is turned off at once; three seconds later the ship is locked and flies 20 units up,
    /// easing with InBack over two seconds.
    /// </summary>
    private void OnFinishLevel()
    {
        playerCanTakeDamage = false;
        if (gameObject.activeInHierarchy)
        {
            this.Delay(3, () =>
            {
                playerM.LockMove = true;
                playerShot.StopShotControl();
                playerTransform.transform.DOMoveY(20, 2, false).SetRelative(true).SetEase(Ease.InBack);
            });
        }
    }

    private void OnDisable()
    {
        if (this.kill != null)
        {
            kill.Kill();
        }
    }

    /// <summary>
    /// Draws the bar once, then subscribes a handler to onCurrentHPChange; Start calls this once,
    /// so the handler is added once per component.
    /// </summary>
    private void ChangeHp()
    {
        UIStatePlayInGame.Instance.ChangeValueHearthBar(CurrentHP / (float)maxHP);
        onCurrentHPChange += hpChange =>
        {
            UIStatePlayInGame.Instance.ChangeValueHearthBar(CurrentHP / (float)maxHP);
            // A negative argument counts as a loss; any other value shows the add-HP warning.
            if (hpChange < 0)
            {
                // In this scene a loss that reaches zero or below also ends play from here, which
                // covers drain deaths that never pass through HitDamage.
                if (SceneManager.GetActiveScene().name == "CombatBossEventA" && CurrentHP <= 0)
                {
                    UIStatePlayInGame.Instance.playerDieEnd();
                    SpawnPlayer.Instance.DisableAirCraft();
                    Fu.SpawnExplosion(explosionPrefab, transform.position, Quaternion.identity);
                }
            }
            else
            {
                UIStatePlayInGame.Instance.WarningAddHpPlayer();
            }
        };
    }

    /// <summary>
    /// Subscribed to LockMove changes; 1.5 seconds later damage follows the lock state at that
    /// moment, on while unlocked and off while locked.
    /// </summary>
    private void TakeDamePlayer()
    {
        if (gameObject.activeInHierarchy)
        {
            this.Delay(1.5f, () => { playerCanTakeDamage = !playerM.LockMove; });
        }
    }

    /// <summary>
    /// Xử lý giết player
    /// </summary>
    public override void Respawn()
    {
        // HP is refilled and the player is made immune and silent before any animation, so nothing
        // can hit it while it enters.
        CurrentHP = maxHP;
        playerM.LockMove = true;
        playerCanTakeDamage = false;
        playerShot.StopShotControl();
        playerS.shieldObj.SetActive(true);
        // start set up player
        if (useRespawDefeault)
        {
            kill.ForceInit();
            kill = playerTransform.DOScale(1.5f, 0);
            // Entry tween: scale jumps to 1.5, the ship rises 4.5 units in 0.5 s, then shrinks to
            // 1 while rising 1 more unit; only then do movement and shooting resume, and damage
            // returns one second later together with hiding the shield.
            kill = playerTransform.DOMoveY(4.5f, 0.5f).SetRelative(true).SetEase(Ease.Linear).OnComplete(() =>
            {
                kill = playerTransform.DOScale(1, 0.5f);
                kill = playerTransform.DOMoveY(1, 0.5f).SetRelative(true).SetEase(Ease.Linear)
                    .OnComplete(() =>
                    {
                        playerM.LockMove = false;
                        this.Delay(1, () =>
                        {
                            playerCanTakeDamage = true;
                            playerS.shieldObj.SetActive(false);
                        });
                        playerShot.ShotControl();
                    });
            });
        }
    }


    /// <summary>
    /// Scratch fields reused by OnTriggerEnter2D; they keep only the last collider's values.
    /// </summary>
    private EnemyBehavior enemyBehavior;
    private BulletCore bullet;
    private int damageReceivedByEnemy;
    private GameStatistic.ItemKind itemkind;
    private ItemInGame itemInGame;

    /// <summary>
    /// Each branch works out the damage or pickup from the collider's tag; only Item colliders are
    /// despawned here.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Enemy") || col.CompareTag("EnemySub"))
        {
            var enemyHit = col.GetComponent<EnemyHitDame>();
            if (enemyHit != null)
            {
                enemyBehavior = enemyHit.enemyBehavior;
                // Enemies other than EnemyDie deal the player's whole current HP, which
                // is always fatal.
                if (enemyBehavior.powerEnemyEditor.crashingType == CrashingType.EnemyDie)
                {
                    HitDamage(enemyBehavior.powerEnemyEditor.damageCrashHit);
                }
                else
                {
                    HitDamage(CurrentHP);
                }

                // HitDamage has already run, so while the shield has damage turned off the contact
                // costs nothing; the shield is then used up, damage is restored, and UI timer slot
                // 2 (the shield slot) is cleared.
                if (playerS.shieldObj.activeInHierarchy)
                {
                    playerS.shieldObj.SetActive(false);
                    playerCanTakeDamage = true;
                    UIStatePlayInGame.Instance.KillTimeActiveItem(2);
                }
            }
        }
        else if (col.CompareTag("EnemyBullet"))
        {
            bullet = col.GetComponent<BulletCore>();
            damageReceivedByEnemy = bullet.power;
            bullet.Explosion();
            HitDamage(damageReceivedByEnemy);
        }
        else if (col.CompareTag("BulletFire"))
        {
            // Unlike EnemyBullet, this bullet is not exploded, so it stays in play and can hit
            // again once the immunity window ends.
            bullet = col.GetComponent<BulletCore>();
            damageReceivedByEnemy = bullet.power;
            HitDamage(damageReceivedByEnemy);
        }
        else if (col.CompareTag("EnemyOneHit"))
        {
            // Deals the full current HP, so any hit that lands is fatal.
            damageReceivedByEnemy = CurrentHP;
            HitDamage(damageReceivedByEnemy);
        }
        else if (col.CompareTag("Item"))
        {
            itemInGame = col.GetComponent<ItemInGame>();
            if (itemInGame.kind.Equals(GameStatistic.ItemKind.Money))
            {
                
                PersistentSingleton<GameStatistic>.Instance.money++;
                UIStatePlayInGame.Instance.OnChangeMoney();
                MasterAudio.PlaySound("Sfx_GotStar");
            }
            else if (itemInGame.kind.Equals(GameStatistic.ItemKind.Bronze))
            {
                PersistentSingleton<GameStatistic>.Instance.bronze++;
                MasterAudio.PlaySound("Sfx_GotStar");
            }
            else if (itemInGame.kind.Equals(GameStatistic.ItemKind.Silver))
            {
                MasterAudio.PlaySound("Sfx_GotStar");
                PersistentSingleton<GameStatistic>.Instance.silver++;
            }
            else if (itemInGame.kind.Equals(GameStatistic.ItemKind.Magnet))
            {
                // Slots 0, 1 and 2 are the magnet, power-up and shield timers; clearing a slot
                // before restarting it lets a new pickup reset its UI countdown.
                UIStatePlayInGame.Instance.KillTimeActiveItem(0);
                playerS.SetMagnetActive(playerS.timeActiveMagnet);
                ActiveItem(fxMagnet);
                UIStatePlayInGame.Instance.UseItem(transform, 0);
                UIStatePlayInGame.Instance.TimeActiveItem(playerS.timeActiveMagnet, 0);
                MasterAudio.PlaySound("Sfx_Pickup_items");
            }
            else if (itemInGame.kind.Equals(GameStatistic.ItemKind.Powerup))
            {
                UIStatePlayInGame.Instance.KillTimeActiveItem(1);
                playerShot.GetPowerUp();
                ActiveItem(fxPowerup);
                UIStatePlayInGame.Instance.UseItem(transform, 1);
                UIStatePlayInGame.Instance.TimeActiveItem(playerShot.timer, 1);
                UIStatePlayInGame.Instance.getPowerUp();
                MasterAudio.PlaySound("Sfx_PickUp_PowerUp");
            }
            else if (itemInGame.kind.Equals(GameStatistic.ItemKind.Shield))
            {
                UIStatePlayInGame.Instance.KillTimeActiveItem(2);
                playerS.SetShieldActive(playerS.itemActiveTime);
                ActiveItem(fxShield);
                UIStatePlayInGame.Instance.UseItem(transform, 2);
                UIStatePlayInGame.Instance.TimeActiveItem(playerS.itemActiveTime, 2);
                MasterAudio.PlaySound("Sfx_Pickup_items");
            }
            else if (itemInGame.kind.Equals(GameStatistic.ItemKind.HP))
            {
                // Heals 20% of maxHP, truncated and capped: maxHP 120 with CurrentHP 110 gives
                // min(120, 134) = 120.
                CurrentHP = Math.Min(maxHP, CurrentHP + (int)(maxHP * 0.2f));
                ActiveItem(fxHP);
                MasterAudio.PlaySound("Sfx_Pickup_items");
            }
            else if (itemInGame.kind.Equals(GameStatistic.ItemKind.Ring))
            {
                PersistentSingleton<GameStatistic>.Instance.ring++;
                UIStatePlayInGame.Instance.OnChangeRing();
                MasterAudio.PlaySound("Sfx_GotStar");
            }

            else if (itemInGame.kind.Equals(GameStatistic.ItemKind.Holi))
            {
                PersistentSingleton<GameStatistic>.Instance.combatEnergy++;
                UIStatePlayInGame.Instance.OnChangeCombatEnergy();
                MasterAudio.PlaySound("Sfx_GotStar");
            }
            else if (itemInGame.kind.Equals(GameStatistic.ItemKind.Gems))
            {
                PersistentSingleton<GameStatistic>.Instance.gem++;
                UIStatePlayInGame.Instance.OnChangeGem();
                MasterAudio.PlaySound("Sfx_GotStar");
            }
            
            else if (itemInGame.kind.Equals(GameStatistic.ItemKind.value))
            {
               
                MasterAudio.PlaySound("Sfx_Pickup_items");
            }
            // Runs for every Item kind, including ones that match no branch above, so each pickup
            // disappears after one contact.
            itemInGame.Despawn();
        }
    }

    /// <summary>
    /// Shows a pickup effect for one second; the hide is scheduled only while the object is active
    /// in the hierarchy.
    /// </summary>
    private void ActiveItem(GameObject item)
    {
        item.SetActive(true);
        if (gameObject.activeInHierarchy)
        {
            this.Delay(1, () => { item.SetActive(false); });
        }
    }

    /// <summary>
    /// Only applies damage while playerCanTakeDamage is set, and starts the short immunity
    /// coroutine after each hit that lands; HP can go below zero, e.g. 3 minus 5 gives -2.
    /// </summary>
    public void HitDamage(int damage)
    {
        if (playerCanTakeDamage)
        {
            CurrentHP -= damage;
            UIStatePlayInGame.Instance.WarningChangeHpPlayer();
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(CoroutineTurnOffCanTakeDamage());
            }

            if (CurrentHP <= 0)
            {
                // additional effect die
                PoolManager.Pools["ExplosionPool"].Spawn(Nhaydu, transform.position, Quaternion.identity);

                // Death order: spend a spare aircraft if numberPlayerUser is below
                // totalPlayerUser; otherwise offer an extra life while refillCounter is 0 or 1 and
                // the scene is not Introduce, TryEquipment or CombatBossEventA; otherwise end the
                // level as lost.
                if (SpawnPlayer.Instance.numberPlayerUser < SpawnPlayer.Instance.totalPlayerUser)
                {
                    UIStatePlayInGame.Instance.KillTweenSkill();
                    UIStatePlayInGame.Instance.KillTweenDevice();
                    SpawnPlayer.Instance.ActiveAirCraft();
                    UIStatePlayInGame.Instance.playerDie();
                }
                else if(UIStatePlayInGame.Instance.refillCounter < 2 //fillcounter từ 0 -> 2 lần (bonziter) và lần đầu chơi
                        && !activeSceneName.Contains("Introduce")
                        && !activeSceneName.Contains("TryEquipment")
                        && !activeSceneName.Contains("CombatBossEventA")) //high to low
                {
                    SpawnPlayer.Instance.DisableAirCraft();
                    UIStatePlayInGame.Instance.ShowExtraLifePopUp();
                }
                else
                {
                    SpawnPlayer.Instance.DisableAirCraft();
                    if (LevelManager.Instance != null)
                    {
                        LevelManager.Instance.EndLevel(false);
                    }
                    else
                    {
                        SgkLog.LogError("Không có LevelManager");
                    }

                    UIStatePlayInGame.Instance.playerDieEnd();
                   
                }

                // Logs the death with the converted difficulty, a one-based level number and the
                // current wave's name, whichever branch ran.
                FalconFirebaseLogger.PlayerDied(
                    GameDataInfo.ConvertToFireBaseDifficult(Singleton<CampainLevelManager>.Instance.CurrentDifficult),
                    Singleton<CampainLevelManager>.Instance.CurrentLevel + 1,
                    LevelManager.Instance.CurrentSequenceWave.name
                    );

                Fu.SpawnExplosion(explosionPrefab, transform.position, Quaternion.identity);
                
            }
        }
    }

    /// <summary>
    /// The first wait uses timeForPlayerNoHitDamageAgains, which has no initializer here and so
    /// starts at 0; damage is then off for 0.4 s before coming back on.
    /// </summary>
    private IEnumerator CoroutineTurnOffCanTakeDamage()
    {
        yield return new WaitForSeconds(timeForPlayerNoHitDamageAgains);
        playerCanTakeDamage = false;
        yield return new WaitForSeconds(timeForPlayerHitDamageAgains);
        playerCanTakeDamage = true;
    }

    private float timeForPlayerHitDamageAgains = 0.4f;
    private float timeForPlayerNoHitDamageAgains;
    public int TimeToLostHp = 1;
    public float hpLost = 1f;
    private string activeSceneName;

    /// <summary>
    /// Clears the shield UI timer, then starts immunity and healing side by side for the device's
    /// duration.
    /// </summary>
    private void UseDeviceEmergencyRestoration()
    {
        UIStatePlayInGame.Instance.KillTimeActiveItem(2);
        StartCoroutine(RemainShielDeviceEmergencyRestoration());
        StartCoroutine(RemainHPDeviceEmergencyRestoration());
    }

    /// <summary>
    /// Heals (int)duration times, once per second with the first tick immediate: duration 5 and 12
    /// HP per tick heal at 0 through 4 seconds, at most 60 HP, capped at maxHP.
    /// </summary>
    private IEnumerator RemainHPDeviceEmergencyRestoration()
    {
        int count = 0;
        int maxCount = (int)DeviceEmergencyRestoration.duration;
        while (count < maxCount && this.gameObject.activeInHierarchy)
        {
            count++;
            CurrentHP = System.Math.Min(maxHP, CurrentHP + hpBonusByDevice);
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Counts real frame time down from duration, keeping damage off until it runs out, then turns
    /// damage back on.
    /// </summary>
    private IEnumerator RemainShielDeviceEmergencyRestoration()
    {
        float count = DeviceEmergencyRestoration.duration;
        playerCanTakeDamage = false;
        while (count > 0 && this.gameObject.activeInHierarchy)
        {
            count -= Time.deltaTime;
            yield return null;
        }

        playerCanTakeDamage = true;
    }
}

/*
 * Extends the enemy base with a health setter that drives death, loot drops and percent-health
 * events, plus attribute-tagged actions for animation, firing, movement and item spawning.
 * Whenever HP changes while the enemy is Started, the setter takes one of two paths. On a kill it
 * hides the bar, calls Die and spawns money, rings and combat energy from the ItemPool. Otherwise
 * it rescales the bar and fires PercentHp thresholds. Restart sets the ring and combat-energy
 * counts that the drop methods spend, and several movement actions pause the spline mover and
 * attach per-frame UniRx subscriptions that end once HP reaches zero or the object leaves the
 * active hierarchy.
 */
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using SkyGameKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UniRx;
using System;
using DG.Tweening;
using UniRx.Triggers;
using MoreMountains.Tools;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class EnemyEx : EnemyBehavior
{
    /// <summary>
    /// Pickup prefabs for DropMoney, which picks from all of them; DropGold and DropSilver read
    /// slots 1 and 2 directly.
    /// </summary>
    public GameObject[] money;

    /// <summary>
    /// Rings spent per kill. Restart sets this to 1 only when the Noel event is on and the scene
    /// name matches; otherwise it keeps its previous value, which starts at 0 and spawns none.
    /// </summary>
    private int randomRing;
    /// <summary>
    /// Same role as randomRing, but for combat-energy drops under the combat-energy event flag.
    /// </summary>
    private int randomCombatEnergy;
    private string activeSceneName;

    public GameObject BarHp;
    public GameObject ProgessHp;
    public GameObject boxEnemy;
    public Animator anim;
    public UbhShotCtrl ubhShotCtrl;
    public Rigidbody2D rig;
    public Transform m_targetTransform;

    public GameObject Ring;
    public GameObject CombatEnergy;


    public override long CurrentHP
    {
        get { return _currentHP; }
        // The new value is always stored, but the kill and threshold logic run only in the Started
        // state, so setting HP before start has no further effect here.
        set
        {
            _currentHP = value;
            if (State == EnemyState.Started)
            {
                // Order on a kill: hide the bar, call Die, spawn money unless drops are stopped,
                // spawn any event items, then count the kill.
                if (CurrentHP <= 0)
                {
                    if (BarHp != null)
                    {
                        BarHp.SetActive(false);
                    }

                    Die(EnemyKilledBy.Player);
                    if (!GameStatistic.Instance.isStopDropMoney)
                    {
                        DropMoney();
                    }

                    if (GameStatistic.Instance.isOpenEventNoel)
                    {
                        DropRing();
                    }
                    if (GameStatistic.Instance.isOpenEventCombatEnergy)
                    {
                        DropCombatEnergy();
                    }
                    GameStatistic.Instance.enemyAircraftKilledNumber++;
                }
                else
                {
                    // Event check %Hp
                    var percentHp = (float) CurrentHP / (float) startHP;
                    EventCheckHPEnemy(percentHp);
                    if (ProgessHp != null)
                    {
                        // Scales the bar horizontally to the remaining fraction; with startHP 200
                        // and CurrentHP 50 the x scale becomes 0.25.
                        ProgessHp.transform.localScale = new Vector3((float) CurrentHP / (float) startHP,
                            ProgessHp.transform.localScale.y, ProgessHp.transform.localScale.z);
                    }

                    if (BarHp != null)
                    {
                        BarHp.SetActive(true);
                    }

                    // Each threshold fires once: its param is compared with the remaining
                    // percentage and then set to -1, which no positive percentage can fall to.
                    // With startHP 200 and CurrentHP 90 the percentage is 45, so thresholds at 50
                    // and 45 fire and one at 40 waits.
                    foreach (var p in PercentHp)
                    {
                        if (p.param >= CurrentHP * 100f / startHP)
                        {
                            p.param = -1;
                            p.Invoke();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns randomRing rings at the enemy's position and adds them to the shared ring counter.
    /// This happens only while the round timer reads under 30 and the counter has not passed
    /// maxDropRing. When HighestLevel is 3 or lower, CurrentDifficult must also be above 0.
    /// </summary>
    public void DropRing()
    {
        if (Ring != null)
        {
            int difficult = (int) Singleton<CampainLevelManager>.Instance.CurrentDifficult;
            if (Singleton<CampainLevelManager>.Instance.HighestLevel > 3)
            {
                // The cap is checked before adding, so the counter can end above it: with
                // maxDropRing 5 and numberRing 5 the test passes and the counter becomes 6.
                if ((SgkSingleton<UIStatePlayInGame>.Instance.timerDefault) < 30
                    && SgkSingleton<UIStatePlayInGame>.Instance.numberRing <= SgkSingleton<UIStatePlayInGame>.Instance.maxDropRing)
                {
                    SgkSingleton<UIStatePlayInGame>.Instance.numberRing += randomRing;
                    for (int i = 0; i < randomRing; i++)
                    {
                        PathologicalGames.PoolManager.Pools["ItemPool"].Spawn(Ring, transform.position,
                            Quaternion.identity);
                    }
                }
            }
            else
            {
                if (difficult > 0 && SgkSingleton<UIStatePlayInGame>.Instance.timerDefault < 30 && SgkSingleton<UIStatePlayInGame>.Instance.numberRing <= SgkSingleton<UIStatePlayInGame>.Instance.maxDropRing)
                {
                    SgkSingleton<UIStatePlayInGame>.Instance.numberRing += randomRing;
                    for (int i = 0; i < randomRing; i++)
                    {
                        PathologicalGames.PoolManager.Pools["ItemPool"].Spawn(Ring, transform.position,
                            Quaternion.identity);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Mirrors DropRing for combat energy, using randomCombatEnergy, numberCombatEnergy and
    /// maxDropCombatEnergy under the same timer and level gates.
    /// </summary>
    public void DropCombatEnergy()
    {
        if (CombatEnergy != null)
        {
            int difficult = (int) Singleton<CampainLevelManager>.Instance.CurrentDifficult;
            if (Singleton<CampainLevelManager>.Instance.HighestLevel > 3)
            {
                if ((SgkSingleton<UIStatePlayInGame>.Instance.timerDefault) < 30
                    && SgkSingleton<UIStatePlayInGame>.Instance.numberCombatEnergy <= SgkSingleton<UIStatePlayInGame>.Instance.maxDropCombatEnergy)
                {
                    SgkSingleton<UIStatePlayInGame>.Instance.numberCombatEnergy += randomCombatEnergy;
                    for (int i = 0; i < randomCombatEnergy; i++)
                    {
                        PathologicalGames.PoolManager.Pools["ItemPool"].Spawn(CombatEnergy, transform.position,
                            Quaternion.identity);
                    }
                }
            }
            else
            {
                if (difficult > 0 && SgkSingleton<UIStatePlayInGame>.Instance.timerDefault < 30 &&
                    SgkSingleton<UIStatePlayInGame>.Instance.numberCombatEnergy <= SgkSingleton<UIStatePlayInGame>.Instance.maxDropCombatEnergy)
                {
                    SgkSingleton<UIStatePlayInGame>.Instance.numberCombatEnergy += randomCombatEnergy;
                    for (int i = 0; i < randomCombatEnergy; i++)
                    {
                        PathologicalGames.PoolManager.Pools["ItemPool"].Spawn(CombatEnergy, transform.position,
                            Quaternion.identity);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets base state, hides the health bar until the next hit, and reloads the per-kill event
    /// drop counts from the active scene name.
    /// </summary>
    public override void Restart()
    {
        base.Restart();
        if (BarHp != null)
        {
            BarHp.SetActive(false);
        }

        if (GameStatistic.Instance.isOpenEventNoel)
        {
            activeSceneName = SceneManager.GetActiveScene().name;
            // A scene name containing none of the three words leaves randomRing unchanged.
            if (activeSceneName.Contains("Level"))
            {
                randomRing = 1;
            }
            else if (activeSceneName.Contains("Protect"))
            {
                randomRing = 1;
            }
            else if (activeSceneName.Contains("Bombarding"))
            {
                randomRing = 1;
            }
        }

        if (GameStatistic.Instance.isOpenEventCombatEnergy)
        {
            activeSceneName = SceneManager.GetActiveScene().name;
            if (activeSceneName.Contains("Level"))
            {
                randomCombatEnergy = 1;
            }
            else if (activeSceneName.Contains("Protect"))
            {
                randomCombatEnergy = 1;
            }
            else if (activeSceneName.Contains("Bombarding"))
            {
                randomCombatEnergy = 1;
            }
        }
    }

    [EnemyAction]
    public void DieByDeadZone()
    {
        Die(EnemyKilledBy.DeadZone);
    }

    [EnemyAction]
    public void DieByPlayer()
    {
        Die(EnemyKilledBy.Player);
    }

    [EnemyAction]
    public void LookAtToPlayer()
    {
        var lockOntarget = GetComponent<LockOnTarget>();
        if (lockOntarget != null)
        {
            lockOntarget.FindTarget();
        }
    }

    /// <summary>
    /// Fires one burst from a fixed shot slot: Danthang uses slot 1 and CheckPoint uses slot 0 of
    /// the ubhShotCtrl list.
    /// </summary>
    [EnemyAction]
    public void BulletCtr(TypeBullet type)
    {
        switch (type)
        {
            case TypeBullet.Danthang:
                ubhShotCtrl.m_shotList[1].m_shotObj.Shot();
                break;
            case TypeBullet.CheckPoint:
                ubhShotCtrl.m_shotList[0].m_shotObj.Shot();
                break;
        }
    }

    public enum TypeBullet
    {
        Danthang,
        CheckPoint,
    }

    public enum TypeBaseAnimation
    {
        Fly,
        RotateLoop,
        RotateNoLoop,
        Left,
        Right,
        NhaLeft,
        NhaRight,
    }

    /// <summary>
    /// Animator state names, looked up by name in the assigned Animator by SetBaseAnimEnemy and
    /// SetAnimEnemyNghieng.
    /// </summary>
    [HeaderAttribute("Animation Base Enemy")]
    private const string RotateLoop = "RotateLoop";
    private const string RotateNoLoop = "RotateNoLoop";
    private const string Fly = "Fly";
    private const string Left = "Left";
    private const string Right = "Right";
    private const string NhaLeft = "NhaLeft";
    private const string NhaRight = "NhaRight";

    [EnemyAction]
    public void SetBaseAnimEnemy(TypeBaseAnimation typeAnim)
    {
        if (anim == null)
        {
            return;
        }

        switch (typeAnim)
        {
            case TypeBaseAnimation.Fly:
                anim.Play(Fly);
                break;

            case TypeBaseAnimation.RotateLoop:
                anim.Play(RotateLoop);
                break;

            case TypeBaseAnimation.RotateNoLoop:
                anim.Play(RotateNoLoop);
                break;

            case TypeBaseAnimation.Left:
                anim.Play(Left);
                break;

            case TypeBaseAnimation.Right:
                anim.Play(Right);
                break;

            case TypeBaseAnimation.NhaLeft:
                anim.Play(NhaLeft);
                break;

            case TypeBaseAnimation.NhaRight:
                anim.Play(NhaRight);
                break;
        }
    }

    [EnemyAction]
    public void MoveDown(float speed)
    {
        m_splineMove.Pause(0);
        Observable.EveryUpdate().TakeWhile(x => CurrentHP > 0 && gameObject.activeInHierarchy
            == true).Subscribe(x => { transform.Translate(Vector2.down * speed * Time.deltaTime); }).AddTo(this);
    }

    [EnemyAction]
    public void DelayMoveDown(float timeDelay, float speed)
    {
        this.Delay(timeDelay, () =>
        {
            SetBaseAnimEnemy(TypeBaseAnimation.RotateLoop);
            MoveDown(speed);
        });
    }

    [EnemyAction]
    public void DropItem(int SttDropItem, GameObject Item)
    {
        if (SttDropItem == Index + 1)
        {
            PathologicalGames.PoolManager.Pools["ItemPool"].Spawn(Item, transform.position, Quaternion.identity);
        }
    }
    
    [EnemyAction]
    public void DropMoney()
    {
        if (money.Length > 0 && money[0] != null && numberMoney > 0)
        {
            for (int i = 0; i < numberMoney; i++)
            {
                PathologicalGames.PoolManager.Pools["ItemPool"].Spawn(money[Random.Range(0, money.Length)],
                    transform.position, Quaternion.identity);
            }
        }
    }
    
    [EnemyAction]
    public void DropGold()
    {
        if (money[1] != null)
        {
            for (int i = 1; i <= numberMoney; i++)
            {
                PathologicalGames.PoolManager.Pools["ItemPool"].Spawn(money[1], transform.position,
                    Quaternion.identity);
            }
        }
    }

    [EnemyAction]
    public void DropSilver()
    {
        if (money[2] != null)
        {
            for (int i = 1; i <= numberMoney; i++)
            {
                PathologicalGames.PoolManager.Pools["ItemPool"].Spawn(money[2], transform.position,
                    Quaternion.identity);
            }
        }
    }

    [EnemyAction]
    public void ShotBullet()
    {
        if (ubhShotCtrl != null)
        {
            ubhShotCtrl.StartShotRoutine();
        }
    }

    [EnemyAction]
    public void StopBullet()
    {
        if (ubhShotCtrl != null)
        {
            ubhShotCtrl.StopShotRoutine();
        }
    }

    [EnemyAction]
    public void BomberShootBulletFollow(float speed)
    {
        FindTarget();
        m_splineMove.Pause(0);
        Observable.EveryUpdate().TakeWhile(x => CurrentHP > 0 && gameObject.activeInHierarchy
            == true).Subscribe(x =>
        {
            if (m_targetTransform != null && Time.time > TimeDelay)
            {
                // Throttle: with TimeCurrent 0.03 the body is re-aimed at most about 33 times a
                // second.
                TimeDelay = Time.time + TimeCurrent;
                Vector3 direction = m_targetTransform.position - transform.position;

                // Builds a look rotation with forward as up, then zeroes the x and y parts,
                // keeping only the spin about the z axis for a 2D sprite.
                newRotation = Quaternion.LookRotation(direction, Vector3.forward);
                newRotation.x = 0.0f;
                newRotation.y = 0.0f;

                transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * 10.0f);
                // Velocity points along negative local up, so the sprite's bottom faces its
                // direction of travel.
                rig.velocity = transform.up * -speed;
            }
        }).AddTo(this);
    }


    /// <summary>
    /// Pickup count used by DropMoney, DropGold and DropSilver.
    /// </summary>
    public int numberMoney = 2;

    public string m_targetTagName = "Player";

    /// <summary>
    /// Percent-of-start-HP thresholds checked by the CurrentHP setter; the setter overwrites param
    /// with -1 after firing, so each threshold fires once.
    /// </summary>
    [EnemyEventCustom(paramName = "Check theo % Hp")]
    public EnemyEvent<float> PercentHp = new EnemyEvent<float>();

    private Quaternion newRotation;
    /// <summary>
    /// Minimum seconds between re-aims in BomberShootBulletFollow; TimeDelay holds the next allowed
    /// time.
    /// </summary>
    public float TimeCurrent = 0.03f;
    private float TimeDelay;


    [EnemyAction]
    public void MinusHPAllEnemy(int HPMinus)
    {
        try
        {
            int HPMinusUserChoseBoom = EnemyInfoWrapper.GetEnemyDamage(powerEnemyEditor.IDEnemyChapter,
                Singleton<CampainLevelManager>.Instance.CurrentChapter + 1, 0,
                Singleton<CampainLevelManager>.Instance.CurrentDifficult);

            // Walks AliveEnemy from the end, so if a kill removes entries from the list, the
            // indices still to visit stay valid.
            for (int i = SgkSingleton<LevelManager>.Instance.AliveEnemy.Count - 1;
                i >= 0;
                i--)
            {
                EnemyBehavior enemy =
                    SgkSingleton<LevelManager>.Instance.AliveEnemy[i] as EnemyBehavior;
                if (enemy.stateEnemy == EnemyBehavior.StateEnemy.Running)
                {
                    Vector3 posEnemyInCamera =
                        Camera.main.WorldToViewportPoint(SgkSingleton<LevelManager>.Instance.AliveEnemy[i]
                            .transform.position);
                    // Viewport test with a 0.04 margin past each edge, where z above 0 means in
                    // front of the camera: a point at x 1.03 counts, one at 1.05 does not.
                    if (posEnemyInCamera.x < 1.04f && posEnemyInCamera.x > -0.04f && posEnemyInCamera.y < 1.04f &&
                        posEnemyInCamera.y > -0.04f && posEnemyInCamera.z > 0)
                    {
                        if (enemy.id.Equals("Rocket"))
                        {
                            enemy.CurrentHP -= enemy.CurrentHP;
                        }
                        else
                        {
                            enemy.CurrentHP -= HPMinusUserChoseBoom;
                        }
                    }
                }
            }
        }
        catch (ArgumentOutOfRangeException)
        {
        }
    }
    
    [EnemyAction]
    public void LookAtAxis()
    {
        var lockOntarget = GetComponent<LockOnTarget>();
        if (lockOntarget != null)
        {
            lockOntarget.FindTarget();
        }
    }


    [EnemyAction]
    public void LookAtPlayer()
    {
        m_splineMove.pathMode = PathMode.Ignore;
        FindTarget();
        Observable.EveryUpdate().TakeWhile(x => CurrentHP > 0 && gameObject.activeInHierarchy == true)
            .Subscribe(x =>
            {
                if (m_targetTransform != null)
                {
                    point2Target = transform.position - m_targetTransform.position;
                    point2Target.Normalize();
                    // The steering signal is the z of the cross product of the away-from-player
                    // direction with local right. With right at (1,0) and the player straight
                    // below, the direction is (0,1), giving -1 and an angular velocity of -200.
                    value = Vector3.Cross(point2Target, transform.right).z;
                    rig.angularVelocity = 200 * value;
                }
            }).AddTo(this);
    }

    private Vector2 point2Target;
    private float value;

    private const string InvisibleSubGrowUp = "InvisibleSubGrowUp";

    public GameObject Burn;

    Vector2 target;
    float valuetarget;

    [EnemyAction]
    public void SetAnimGrowUp()
    {
        anim.Play(InvisibleSubGrowUp);
        this.Delay(1f, () => { ActiveBox(); });
    }

    [EnemyAction]
    public void ActiveBox()
    {
        boxEnemy.SetActive(true);
    }

    [EnemyAction]
    public void DeactiveBox()
    {
        boxEnemy.SetActive(false);
    }

    [EnemyAction]
    public void SetChangSpeedDragonRotate()
    {

        m_splineMove.Pause(0);
        SetBaseAnimEnemy(TypeBaseAnimation.Fly);
        MoveDown(m_splineMove.speed + 2);
    }

    [EnemyAction]
    public void SetAnimTrigger(string nameAnim)
    {
        anim.SetTrigger(nameAnim);
    }

    [EnemyAction]
    public void SetAnimPlay(string nameAnim)
    {
        anim.Play(nameAnim);
    }

    [EnemyAction]
    public void EnemyHomingFollowPlayer(float _speed)
    {
        m_splineMove.Pause(0);

        FindTarget();
        Observable.EveryUpdate().TakeWhile(x => CurrentHP > 0
                                                 && gameObject.activeInHierarchy == true).Subscribe(x =>
        {
            if (m_targetTransform != null)
            {
                target = transform.position - m_targetTransform.position;
                target.Normalize();

                valuetarget = Vector3.Cross(target, transform.right).z;

                rig.angularVelocity = 200 * valuetarget;
                rig.velocity = transform.right * _speed;
            }
        }).AddTo(this);
    }

    Vector3 lastDirection;
    Vector2 lasPos;

    [EnemyAction]
    public void CheckPositionPlayer()
    {
        FindTarget();
        if (m_targetTransform != null)
        {
            lastDirection = m_targetTransform.position - transform.position;
        }
    }

    /// <summary>
    /// Holds the latest subscription from SetAnimEnemyNghieng or ActiveHelicorpterBlue; StopUpdate
    /// disposes whichever was stored last.
    /// </summary>
    IDisposable x;

    [EnemyAction]
    public void SetAnimEnemyNghieng()
    {
        this.x = Observable.EveryUpdate().TakeWhile(x => CurrentHP > 0 && gameObject.activeInHierarchy
                                                     == true).Subscribe(x =>
        {
            if (transform.position.x - lasPos.x > 0)
            {
                anim.Play(Right);
            }
            else if (transform.position.x - lasPos.x < 0)
            {
                anim.Play(Left);
            }
            else
            {
                anim.Play(Fly);
            }

            lasPos = transform.position;
        }).AddTo(this);
    }

    [EnemyAction]
    public void StopUpdate()
    {
        x.Dispose();
    }


    [EnemyAction]
    public void MoveCheckPointPlayer(float _speed)
    {
        FindTarget();
        if (m_targetTransform != null)
        {
            m_splineMove.Pause(0);
            Observable.EveryUpdate().TakeWhile(x => CurrentHP > 0 && gameObject.activeInHierarchy
                                                     == true).Subscribe(x =>
            {
                {
                    newRotation = Quaternion.LookRotation(lastDirection, Vector3.forward);
                    newRotation.x = 0.0f;
                    newRotation.y = 0.0f;

                    transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * 10.0f);
                    rig.velocity = transform.up * -_speed;
                }
            }).AddTo(this);
        }
    }


    [EnemyAction]
    public void ActiveHelicorpterBlue()
    {
        float timerDelayWait = 2;
        LookAtAxis();
        m_splineMove.Pause(timerDelayWait + 2);
        this.Delay(1.5f, () =>
        {
            float timer = 0;
            var lockOntarget = GetComponent<LockOnTarget>();
            lockOntarget.m_targetTransform = null;
            this.Delay(1, () =>
            {
                this.x = Observable.EveryUpdate().TakeWhile(x => CurrentHP > 0 && gameObject.activeInHierarchy
                                                             == true).Subscribe(x =>
                {
                    timer += Time.deltaTime;
                    // After the first second, the subscription keeps running but does nothing
                    // until HP or activity ends it.
                    if (timer < 1)
                    {
                        newRotation = Quaternion.LookRotation(Vector3.up, Vector3.forward);
                        newRotation.x = 0.0f;
                        newRotation.y = 0.0f;
                        lockOntarget.m_ubhShotCtrl.rotation = Quaternion.Slerp(lockOntarget.m_ubhShotCtrl.rotation,
                            newRotation, 5 * Time.deltaTime);
                    }
                }).AddTo(this);
            });
        });
    }

    [EnemyAction]
    public void HeliLockOnMoveLookAtPlayer()
    {
        StartCoroutine(WaitFindTarget());
    }

    IEnumerator WaitFindTarget()
    {
        float t = 0;
        // Vector3.one * 1000 has a magnitude of about 1732 and marks that no snapshot has been
        // taken; any magnitude over 900 triggers a new one.
        Vector3 targetPoss = Vector3.one * 1000;
        FindTarget();
        while (gameObject.activeInHierarchy)
        {
            if (m_targetTransform != null)
            {
                t += Time.deltaTime;
                if (t < 1)
                {
                    this.transform.rotation = Quaternion.RotateTowards(this.transform.rotation,
                        Fu.LookAt2D(transform.position - m_targetTransform.position), 200 * Time.deltaTime);
                }
                else
                {
                    if (targetPoss.magnitude > 900)
                    {
                        // No movement happens on the snapshot frame; movement starts on the next
                        // frame.
                        targetPoss = m_targetTransform.position;
                    }
                    else
                    {
                        this.transform.position =
                            Vector3.MoveTowards(this.transform.position, targetPoss, 6 * Time.deltaTime);
                        if (Vector2.Distance(this.transform.position, targetPoss) < 0.1f)
                        {
                            targetPoss = Vector3.one * 1000;
                            t = 0;
                        }
                    }
                }

                yield return null;
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Looks up the target by tag only when the cache is empty or inactive, so a live cached target
    /// is kept.
    /// </summary>
    private void FindTarget()
    {
        if (m_targetTransform == null || m_targetTransform.gameObject.activeInHierarchy == false)
            m_targetTransform = UbhUtil.GetTransformFromTagName(m_targetTagName);
    }

    public override void Die(EnemyKilledBy type = EnemyKilledBy.Player)
    {
        base.Die(type);

        if (Burn != null)
        {
            Fu.SpawnExplosion(Burn, transform.position, transform.rotation);
        }
        
    }
}

/*
 * Adds death rewards, a health bar and many [EnemyAction] steps (shooting, animation, hitbox,
 * state and drops) to an enemy behavior. Assigning CurrentHP drives death: at zero or below it
 * hides the bar, calls Die, drops money and event items as GameStatistic allows, raises CheckHetHp
 * and counts the kill. Above zero it rescales the bar. Die only notifies parentSpawnByPosition
 * while sendEnemyToParentManager is set. The battleship kill methods clear that flag on each group
 * member before calling Die, so those calls reach base.Die. Restart re-arms the flag and resets
 * the burn object and event drop counts.
 */
using System;
using DarkTonic.MasterAudio;
using PathologicalGames;
using SkyGameKit;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.SceneManagement;
using Spine.Unity;
using MoreMountains.Tools;
public class EnemyParent : EnemyBehavior
{
    /// <summary>
    /// Raised from the CurrentHP setter after death and drops, when HP reaches zero or below.
    /// </summary>
    [EnemyEventCustom(displayName = "Sự kiện dùng để Check Hết Hp")]
    public EnemyEvent CheckHetHp;
    public GameObject[] money;
    public GameObject BarHp;
    public GameObject ProgessHp;
    /// <summary>
    /// Number of coins spawned by DropMoney, DropGold and DropSilver.
    /// </summary>
    public int numberMoney = 2;
    public Animator anim;
    [Header("Burn OBject")]
    public GameObject burnObject;
    public GameObject burnDeadBodyObject;
    [Header("Render - Box Object")]
    public GameObject renderObject;
    public GameObject boxEnemy;
    public UbhShotCtrl ubhShotCtrl;
    public UbhShotCtrl ubhShotCtrl2;
    public GameObject Ring;
    public GameObject CombatEnergy;
    /// <summary>
    /// Items spawned per ring or combat-energy drop. Restart sets them to 1 only in scenes whose
    /// names match; otherwise they keep their last value, starting at 0.
    /// </summary>
    int randomRing;
    int randomCombatEnergy;
    string activeSceneName;
    /// <summary>
    /// Set by CheckDieByPlayer, reset in Restart, and read by KillDieEnemy to choose the kill type.
    /// </summary>
    private bool checkDieByPlayer;
    public SkeletonAnimation spinAnimation;

    /// <summary>
    /// Copy of burnObject made in Awake. It is parented to this enemy until ActiveMineBurn detaches
    /// it.
    /// </summary>
    public Transform cacheBurnObject;
    public override long CurrentHP
    {
        get => _currentHP;
        set
        {
            _currentHP = value;
            // While pooled the value is stored, but no death, reward or bar logic runs.
            if (State == EnemyState.Pooled)
            {
                return;
            }
            if (CurrentHP <= 0)
            {
                if (BarHp != null)
                {
                    BarHp.SetActive(false);
                }
                Die();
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
                if (CheckHetHp != null)
                {
                    CheckHetHp.Invoke();
                }
                // Counted on every death through this setter, whatever the drop flags are.
                GameStatistic.Instance.enemyShipKilledNumber += 1;
            }
            else
            {
                if (ProgessHp != null)
                {
                    // Example: 45 of 180 HP scales the bar to 0.25 width.
                    ProgessHp.transform.localScale = new Vector3((float)CurrentHP / (float)startHP, ProgessHp.transform.localScale.y, ProgessHp.transform.localScale.z);
                }
                if (BarHp != null)
                {
                    BarHp.SetActive(true);
                }
            }
        }
    }
    protected override void Awake()
    {
        base.Awake();
        if (burnObject != null)
        {
            // Made once per Awake and kept hidden, so Restart and ActiveMineBurn reuse one copy
            // instead of spawning new ones.
            cacheBurnObject = Instantiate(burnObject, transform.position, transform.rotation).transform;
            cacheBurnObject.gameObject.SetActive(false);
            cacheBurnObject.SetParent(transform);
        }
    }
    void DropRing()
    {
        if (Ring != null)
        {
            int numberDifficult = (int)Singleton<CampainLevelManager>.Instance.CurrentDifficult;
            // Players past level 3 get rings at any difficulty; others get them only when the
            // difficulty casts to a value above 0.
            if (Singleton<CampainLevelManager>.Instance.HighestLevel > 3)
            {
                // Drops only while timerDefault is under 30. The cap is checked before adding, so
                // with a max of 5, a count of 5 still drops and becomes 5 + randomRing.
                if (UIStatePlayInGame.Instance.timerDefault < 30 && UIStatePlayInGame.Instance.numberRing <= UIStatePlayInGame.Instance.maxDropRing)
                {
                    UIStatePlayInGame.Instance.numberRing += randomRing;
                    for (int j = 0; j < randomRing; j++)
                    {
                        // Spawns randomRing rings from the ItemPool pool at this enemy's position.
                        GameObject objSpawn = PoolManager.Pools["ItemPool"].Spawn(Ring, transform.position, Quaternion.identity).gameObject;
                    }
                }
            }
            else if (numberDifficult > 0)
            {
                if (UIStatePlayInGame.Instance.timerDefault < 30 && UIStatePlayInGame.Instance.numberRing <= UIStatePlayInGame.Instance.maxDropRing)
                {
                    UIStatePlayInGame.Instance.numberRing += randomRing;
                    for (int j = 0; j < randomRing; j++)
                    {
                        GameObject objSpawn = PoolManager.Pools["ItemPool"].Spawn(Ring, transform.position, Quaternion.identity).gameObject;
                    }
                }
            }

        }
    }
    /// <summary>
    /// Same rules as DropRing, using the combat-energy counter, cap and per-drop count.
    /// </summary>
    public void DropCombatEnergy()
    {
        if (CombatEnergy != null)
        {
            int numberDifficult = (int)Singleton<CampainLevelManager>.Instance.CurrentDifficult;
            if (Singleton<CampainLevelManager>.Instance.HighestLevel > 3)
            {
                if (UIStatePlayInGame.Instance.timerDefault < 30 && UIStatePlayInGame.Instance.numberCombatEnergy <= UIStatePlayInGame.Instance.maxDropCombatEnergy)
                {
                    UIStatePlayInGame.Instance.numberCombatEnergy += randomCombatEnergy;
                    for (int j = 0; j < randomCombatEnergy; j++)
                    {
                        GameObject objSpawn = PoolManager.Pools["ItemPool"].Spawn(CombatEnergy, transform.position, Quaternion.identity).gameObject;
                    }
                }
            }
            else if (numberDifficult > 0)
            {
                if (UIStatePlayInGame.Instance.timerDefault < 30 && UIStatePlayInGame.Instance.numberCombatEnergy <= UIStatePlayInGame.Instance.maxDropCombatEnergy)
                {
                    UIStatePlayInGame.Instance.numberCombatEnergy += randomCombatEnergy;
                    for (int j = 0; j < randomCombatEnergy; j++)
                    {
                        GameObject objSpawn = PoolManager.Pools["ItemPool"].Spawn(CombatEnergy, transform.position, Quaternion.identity).gameObject;
                    }
                }
            }
        }
    }
    [EnemyAction]
    public void PlaySpinAnimation(string NameAnimation)
    {
        // Setting AnimationName on the Spine skeleton switches the animation it plays.
        spinAnimation.AnimationName = (NameAnimation);
    }
    [EnemyAction]
    public void SetVictory()
    {
        LevelManager.Instance.State = LevelState.Victory;
    }
    [EnemyAction]
    public void DropItem(int SttDropItem, GameObject Item)
    {
        // Drops only for the enemy whose Index + 1 matches, e.g. SttDropItem 3 drops for Index 2.
        if (SttDropItem == Index + 1)
        {
            GameObject objSpawn = PoolManager.Pools["ItemPool"].Spawn(Item, transform.position, Quaternion.identity).gameObject;
        }
    }
    [EnemyAction]
    public void DropMoney()
    {
        // Each coin picks a random entry; Random.Range with ints excludes the upper bound, so the
        // indices run from 0 to Length - 1.
        if (money.Length > 0 && money[0] != null && numberMoney > 0)
        {
            for (int j = 0; j < numberMoney; j++)
            {
                GameObject objSpawn = PoolManager.Pools["ItemPool"].Spawn(money[UnityEngine.Random.Range(0, money.Length)], transform.position, Quaternion.identity).gameObject;
            }
        }
    }
    [EnemyAction]
    public void DropGold()
    {
        // Always spawns money[1], numberMoney times, so money needs at least two entries.
        if (money[1] != null)
        {
            for (int j = 1; j <= numberMoney; j++)
            {
                GameObject objSpawn = PoolManager.Pools["ItemPool"].Spawn(money[1], transform.position, Quaternion.identity).gameObject;
            }
        }
    }
    [EnemyAction]
    public void DropSilver()
    {
        // Always spawns money[2], so money needs at least three entries.
        if (money[2] != null)
        {
            for (int j = 1; j <= numberMoney; j++)
            {
                GameObject objSpawn = PoolManager.Pools["ItemPool"].Spawn(money[2], transform.position, Quaternion.identity).gameObject;
            }
        }
    }
    [EnemyAction]
    public void ShotBullet()
    {
        if (ubhShotCtrl != null)
        {
            // A delay of 0 starts the shot routine at once.
            ubhShotCtrl.StartShotRoutine(0f);
        }
    }
    [EnemyAction]
    public void DelayShotBullet(float timdelay)
    {
        if (ubhShotCtrl != null)
        {
            ubhShotCtrl.StartShotRoutine(timdelay);
        }
    }
    [EnemyAction]
    public void DelayShotBullet2(float timdelay)
    {
        if (ubhShotCtrl2 != null)
        {
            ubhShotCtrl2.StartShotRoutine(timdelay);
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
    public void StopBullet2()
    {
        if (ubhShotCtrl2 != null)
        {
            ubhShotCtrl2.StopShotRoutine();
        }
    }
    [EnemyAction]
    public void ActiveExplose()
    {
        if (dieExplosion != null)
        {
            Fu.SpawnExplosion(dieExplosion, transform.position, Quaternion.identity);
        }
    }
    [EnemyAction]
    public void CompleteQuestKillBoss()
    {
        GameStatistic.Instance.enemyBossKilledNumber += 1;
    }
    [EnemyAction]
    public void PlayAnimation(string NameAnimation)
    {
        anim.Play(NameAnimation);
    }
    [EnemyAction]
    public void SetTriggerAnimation(string NameAnimation)
    {
        anim.SetTrigger(NameAnimation);
    }
    [EnemyAction]
    public void StopPointWave(WaveManager pointWave)
    {
        pointWave.enabled = false;
    }
    [EnemyAction]
    public void ResumePointWave(WaveManager pointWave)
    {
        pointWave.enabled = true;
    }
    [EnemyAction]
    public void StateRenderObject(bool state)
    {
        renderObject.SetActive(state);
    }
    [EnemyAction]
    public void StateBoxEnemy(bool state)
    {
        // Unlike StateBoxBoss, this also switches stateEnemy between Running and Sleep to match
        // the hitbox.
        boxEnemy.SetActive(state);
        if (state)
        {
            Debug.Log(gameObject.name);
            stateEnemy = EnemyBehavior.StateEnemy.Running;
        }
        else
        {
            stateEnemy = EnemyBehavior.StateEnemy.Sleep;
        }
    }
    [EnemyAction]
    public void StateBoxBoss(bool state)
    {
        boxEnemy.SetActive(state);
    }
    [EnemyAction]
    public void StateBoss(bool stateRuning)
    {
        if (stateRuning)
        {
            stateEnemy = EnemyBehavior.StateEnemy.Running;
        }
        else
        {
            stateEnemy = EnemyBehavior.StateEnemy.Sleep;
        }
    }
    [EnemyAction]
    public void StateBurnObject(bool state)
    {
        burnObject.SetActive(state);
    }
    [EnemyAction]
    public void ActiveMineBurn()
    {
        if (cacheBurnObject != null)
        {
            cacheBurnObject.gameObject.SetActive(true);
            // Moving it to the parent leaves it behind in place instead of following this enemy.
            // Restart parents it back here.
            cacheBurnObject.SetParent(transform.parent);
        }
    }
    [EnemyAction]
    public void ActiveDeadBodyBurn()
    {
        if (burnDeadBodyObject != null)
        {
            Fu.SpawnExplosion(burnDeadBodyObject, transform.position, transform.rotation);
        }
    }
    [EnemyAction]
    public void LookAtToPlayer()
    {
        // Does nothing if no LockOnTarget is attached.
        LockOnTarget tmp = this.GetComponent<LockOnTarget>();
        if (tmp != null)
        {
            tmp.FindTarget();
        }
    }
    [EnemyAction]
    public void LookAtToPlayerDirMinusY()
    {
        LookAtAxisY tmp = this.GetComponent<LookAtAxisY>();
        if (tmp != null)
        {
            // Only lets LookAtAxisY start turning; the target itself was already looked up on
            // enable.
            tmp.FindTarget();
        }
    }
    [EnemyAction]
    public void ActiveBattleShip()
    {
        // Requires parentSpawnByPosition to be set.
        parentSpawnByPosition.ActiveTurnParentSpawnByPosition();
    }
    [EnemyAction]
    public void CheckDieByPlayer()
    {
        checkDieByPlayer = true;
    }
    [EnemyAction]
    public void KillDieEnemy()
    {
        // Chooses the kill type by whether CheckDieByPlayer was called since the last Restart.
        if (checkDieByPlayer)
        {
            DeadBattleshipParentByPlayer();
        }
        else
        {
            DeadBattleshipParentByDeadZone();
        }
    }
    [EnemyAction]
    [Button]
    public void DeadBattleshipParentByPlayer()
    {
        // Kills both the dead and the living members of the group with the flag cleared, so each
        // Die reaches base.Die instead of notifying the parent. Dropping the reference afterwards
        // makes this enemy's own later Die go straight to base.Die.
        foreach (EnemyBehavior enemyParentDied in parentSpawnByPosition.listEnemyBehaviorDeads)
        {
            EnemyParent tmp = enemyParentDied.GetComponent<EnemyParent>();
            tmp.sendEnemyToParentManager = false;
            tmp.Die();
        }
        foreach (EnemyBehavior enemyParent in parentSpawnByPosition.listEnemyBehaviors)
        {
            EnemyParent tmp = enemyParent.GetComponent<EnemyParent>();
            tmp.sendEnemyToParentManager = false;
            tmp.Die();
        }
        parentSpawnByPosition = null;
    }
    [EnemyAction]
    [Button]
    public void DeadBattleshipParentByDeadZone()
    {
        // Same as DeadBattleshipParentByPlayer, but each member dies with EnemyKilledBy.DeadZone.
        foreach (EnemyBehavior enemyParentDied in parentSpawnByPosition.listEnemyBehaviorDeads)
        {
            EnemyParent tmp = enemyParentDied.GetComponent<EnemyParent>();
            tmp.sendEnemyToParentManager = false;
            tmp.Die(EnemyKilledBy.DeadZone);
        }
        foreach (EnemyBehavior enemyParent in parentSpawnByPosition.listEnemyBehaviors)
        {
            EnemyParent tmp = enemyParent.GetComponent<EnemyParent>();
            tmp.sendEnemyToParentManager = false;
            tmp.Die(EnemyKilledBy.DeadZone);
        }
        parentSpawnByPosition = null;
    }
    [Button]
    void ForceDieTestUnit()
    {
        // Inspector button that notifies the group parent directly without running base.Die.
        parentSpawnByPosition.SendRemoveEnemyToParent(this);
    }
    public override void Restart()
    {
        base.Restart();
        if (BarHp != null)
        {
            BarHp.SetActive(false);
        }
        checkDieByPlayer = false;
        // Re-armed on each restart, so this enemy's first death goes through the group parent when
        // there is one.
        sendEnemyToParentManager = true;
        if (cacheBurnObject != null)
        {
            cacheBurnObject.gameObject.SetActive(false);
            // Puts the burn copy back at the enemy before parenting it here again, undoing
            // ActiveMineBurn.
            cacheBurnObject.transform.position = this.transform.position;
            cacheBurnObject.SetParent(transform);
        }
        if (GameStatistic.Instance.isOpenEventNoel)
        {
            activeSceneName = SceneManager.GetActiveScene().name;
            // The three scene checks all give 1 ring; any other scene leaves randomRing unchanged.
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

    [HideInInspector]
    public bool sendEnemyToParentManager;
    public override void Die(EnemyKilledBy type = EnemyKilledBy.Player)
    {
        // The parent is only notified here, and base.Die does not run. In the else branch base.Die
        // runs, then the flag is set again for the next life.
        if (sendEnemyToParentManager && parentSpawnByPosition != null)
        {
            parentSpawnByPosition.SendRemoveEnemyToParent(this);
        }
        else
        {
            base.Die(type);
            sendEnemyToParentManager = true;
        }
    }

    [EnemyAction]
    public void ShakeCamera()
    {
    }
}

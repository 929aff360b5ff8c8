/*
 * Drives one boss part in a combat event fight. Formation callbacks are forwarded to event lists
 * set in the inspector. Every HP change is copied into a record shared with CombatEventController.
 * When the part dies, it drops gems and gold from the ItemPool using counts and chances read from
 * CombatEventBossInfoSheet for IDEnemy. Restart sets the part's HP and bullet damage from
 * CombatEventWrapper, and the methods marked EnemyAction let scripted steps play animations, shoot
 * and aim, most of them after a delay.
 */
using System;
using DarkTonic.MasterAudio;
using PathologicalGames;
using SkyGameKit;
using Spine.Unity;
using UnityEngine;

public class EnemyShape : TweenEnemy
{
    /// <summary>
    /// Each list is invoked in full from its matching formation callback; the shapeIndex and
    /// shapeName arguments are not passed on to the callbacks.
    /// </summary>
    [SkyGameKit.EnemyEventCustom(paramName = "Index On Hold Position End")]
    public EnemyEvent<float> shapeIndexEnd = new EnemyEvent<float>();
    [SkyGameKit.EnemyEventCustom(paramName = "Index On Hold Position Start")]
    public EnemyEvent<float> shapeIndexStart = new EnemyEvent<float>();
    [SkyGameKit.EnemyEventCustom(paramName = "Index On Transform Shape Complete")]
    public EnemyEvent<float> shapeIndexComplete = new EnemyEvent<float>();
    public GameObject BarHp;
    public GameObject ProgessHp;
    public GameObject gold;
    public GameObject gem;

    /// <summary>
    /// Both counts are rolled in Start; DropGold spawns only a tenth of numberGoldDrop.
    /// </summary>
    public int numberGoldDrop;
    public int numberGemDrop;

    public GameObject box;
    public EnemyEvent onChoosingMe;
    public Animator anim;
    public int IDEnemy;
    /// <summary>
    /// The sheet ratios are stored as percentages. A single roll in ratio is compared against both,
    /// so one roll decides both drops: with ratio 30, ratioGem 50 and ratioGold 20, gems drop but
    /// gold does not.
    /// </summary>
    float ratioGem;
    float ratioGold;
    float ratio;
    /// <summary>
    /// This is the record added to CombatEventController.listCombatGunStock in Start; the CurrentHP
    /// setter keeps its currentHp in step.
    /// </summary>
    private CombatEventManager.EnemyInBossInfo gunStock;

    public SkeletonAnimation SpineAnimation;
    public UbhShotCtrl[] shotCtrl;
    public override void OnHoldPositionEnd(int shapeIndex, string shapeName)
    {
        foreach (EnemyEventUnit<float> callback in shapeIndexEnd)
        {
            callback.Invoke();
        }
    }

    public override void OnHoldPositionStart(int shapeIndex, string shapeName)
    {
        foreach (EnemyEventUnit<float> callback in shapeIndexStart)
        {
            callback.Invoke();
        }
    }

    public override void OnTransformShapeComplete(int shapeIndex, string shapeName)
    {
        foreach (EnemyEventUnit<float> callback in shapeIndexComplete)
        {
            callback.Invoke();
        }
    }

    public override void OnChoosingMe()
    {
        if (onChoosingMe == null) return;

        onChoosingMe.Invoke();
    }

    public override long CurrentHP
    {
        get { return _currentHP; }

        set
        {
            // The HP is stored and mirrored before the state check, so the shared record stays
            // current even when the part is not in the Started state.
            _currentHP = value;
            if (gunStock != null) gunStock.currentHp = value;

            if (State == EnemyState.Started) // this check for don't Die when enemy isn't alive
            {
                if (CurrentHP <= 0)
                {
                    if (BarHp != null) BarHp.SetActive(false);
                    // Die runs before the drops, and the drops spawn at this transform's current
                    // position.
                    Die(EnemyKilledBy.Player);
                    DropGem();
                    DropGold();
                    PersistentSingleton<GameStatistic>.Instance.enemyAircraftKilledNumber++;
                }
                else
                {
                    // This is the fraction of health left. For example, startHP 200 and CurrentHP
                    // 50 give 0.25, which becomes both the value sent to EventCheckHPEnemy and the
                    // x scale of the bar.
                    float rate = ((float)CurrentHP / (float)startHP);
                    EventCheckHPEnemy(rate);

                    if (ProgessHp != null)
                        ProgessHp.transform.localScale = new Vector3((float)CurrentHP / (float)startHP, ProgessHp.transform.localScale.y, ProgessHp.transform.localScale.z);

                    // The bar stays hidden after Restart and appears on the first hit that does
                    // not kill the part.
                    if (BarHp != null) BarHp.SetActive(true);
                }

            }
        }
    }
    protected override void Start()
    {
        base.Start();
        // The integer Random.Range excludes its maximum, so minGem 2 and maxGem 5 give 2, 3 or 4
        // gems.
        numberGemDrop = UnityEngine.Random.Range(CombatEventBossInfoSheet.Get(IDEnemy).minGem, CombatEventBossInfoSheet.Get(IDEnemy).maxGem);
        numberGoldDrop = UnityEngine.Random.Range(CombatEventBossInfoSheet.Get(IDEnemy).minGold, CombatEventBossInfoSheet.Get(IDEnemy).maxGold);
        ratioGem = CombatEventBossInfoSheet.Get(IDEnemy).ratioDropGem * 100f;
        ratioGold = CombatEventBossInfoSheet.Get(IDEnemy).ratioDropGold * 100f;
        // The roll is a whole number from 1 to 99, made once in Start. A sheet ratio of 1 (100)
        // therefore always drops, and a ratio of 0 never does.
        ratio = UnityEngine.Random.Range(1, 100);
        // Each part is registered with the fight under its part index, so EndFight writes its
        // health back into the saved boss state.
        gunStock = new CombatEventManager.EnemyInBossInfo { id = IDEnemy.ToString(), currentHp = CurrentHP };
        CombatEventController.Instance.listCombatGunStock.Add(gunStock);
    }

    public override void Restart()
    {
        // startHP and bullet damage are set before base.Restart runs, so anything base.Restart
        // derives from startHP or powerEnemyEditor sees these values.
        startHP = CombatEventWrapper.GetHpOfEnemy(IDEnemy);
        powerEnemyEditor.crashingType = CrashingType.PlayerDie;
        int damageEnemyEditorsCount = powerEnemyEditor.damageEnemyEditors.Length;
        if (damageEnemyEditorsCount > 0)
        {
            DamageEnemyEditor dmgInfo;
            int ubhShotCtrlCount;
            for (int i = 0; i < damageEnemyEditorsCount; i++)
            {
                // Every shot in every damage editor's shot list gets the same damage, the enemy
                // damage for IDEnemy cast to int.
                dmgInfo = powerEnemyEditor.damageEnemyEditors[i];
                ubhShotCtrlCount = dmgInfo.ubhShotCtrl.m_shotList.Count;
                for (int j = 0; j < ubhShotCtrlCount; j++)
                {
                    if (dmgInfo.ubhShotCtrl == null)
                    {
                        Debug.Log("dmgInfo.ubhShotCtrl == null");
                    }

                    if (dmgInfo.ubhShotCtrl.m_shotList[j] == null)
                    {
                        Debug.Log("dmgInfo.ubhShotCtrl.m_shotList[j] == null");
                    }

                    if (dmgInfo.ubhShotCtrl.m_shotList[j].m_shotObj == null)
                    {
                        Debug.Log("dmgInfo.ubhShotCtrl.m_shotList[j].m_shotObj == null");
                    }

                    dmgInfo.ubhShotCtrl.m_shotList[j].m_shotObj.m_bullet_damage = (int)CombatEventWrapper.GetDamageOfEnemy(IDEnemy);
                }
            }
        }
        base.Restart();
        if (BarHp != null) BarHp.SetActive(false);
    }

    [EnemyAction]
    public void SetActiveBox(bool isActive)
    {
        box.SetActive(isActive);
    }

    [EnemyAction]
    public void PlayAnimation(string NameAnimation, float timeDelay)
    {
        // The animation plays timeDelay seconds after the call; PlaySpineAnimation and Shoot use
        // the same delay pattern.
        this.Delay(timeDelay, () =>
        {
            anim.Play(NameAnimation);
        });
    }

    [EnemyAction]
    public void PlaySpineAnimation(string NameAnimation, float timeDelay)
    {
        this.Delay(timeDelay, () =>
        {
            SpineAnimation.AnimationName = NameAnimation;
        });
    }

    [EnemyAction]
    public void Shoot(int indexGun, float timeDelay)
    {
        // indexGun selects an entry in shotCtrl; StopShoot stops that same entry at once, with no
        // delay.
        this.Delay(timeDelay, () =>
        { shotCtrl[indexGun].StartShotRoutine(); });
    }

    [EnemyAction]
    public void StopShoot(int indexGun)
    {
        shotCtrl[indexGun].StopShotRoutine();
    }

    [EnemyAction]
    public void LookAtToPlayer()
    {
        // Without a LockOnTarget component this action does nothing.
        LockOnTarget lockOnTarget = GetComponent<LockOnTarget>();
        if (lockOnTarget != null)
        {
            lockOnTarget.FindTarget();
        }
    }

    private void DropGem()
    {
        if (gem != null && ratio <= ratioGem)
        {
            for (int i = 0; i < numberGemDrop; i++)
            {
                PoolManager.Pools["ItemPool"].Spawn(gem, transform.position, Quaternion.identity);
            }
        }
    }

    private void DropGold()
    {
        if (gold != null && ratio <= ratioGold)
        {
            // Integer division applies here: 25 gives 2 gold pickups, and any count below 10 gives
            // none.
            var numberGoldSim = numberGoldDrop / 10;
            for (int i = 0; i < numberGoldSim; i++)
            {
                PoolManager.Pools["ItemPool"].Spawn(gold, transform.position, Quaternion.identity);
            }
        }
    }
}

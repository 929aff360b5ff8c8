using System;
using DG.Tweening;
using MoreMountains.Tools;
using PathologicalGames;
using SkyGameKit;
using SWS;
using UnityEngine;

/// <summary>
/// The game's enemy: its sheet power, the events its turn and formation hook to, and the HP
/// events. Restart reads HP and crash power from the enemy sheets for the current chapter and
/// difficulty when IDEnemyChapter is set; otherwise startHP stays as set.
/// </summary>
public class EnemyBehavior : BaseEnemy
{
    /// <summary>
    /// Running enemies can be hit by area attacks; Sleep ones (a formation's waiting members) are
    /// skipped. Running is 0, so an enemy whose state is never set counts as running.
    /// </summary>
    public enum StateEnemy
    {
        Running = 0,
        Sleep
    }

    public string id;

    public PowerEnemyEditor powerEnemyEditor = new PowerEnemyEditor();

    [HideInInspector]
    public StateEnemy stateEnemy;

    /// <summary>
    /// Spawned at the enemy's place when it dies (see EnemyParent).
    /// </summary>
    public GameObject dieExplosion;

    /// <summary>
    /// The boss parent that spawned this enemy, told when it dies; null for other enemies.
    /// </summary>
    [HideInInspector]
    public ParentSpawnByPosition parentSpawnByPosition;

    protected SgkSplineMove m_splineMove;

    /// <summary>
    /// The pooled copy of the path the enemy walks; returned to the pool by RemoveTween.
    /// </summary>
    protected Transform newPathTransform;

    [EnemyEventCustom(paramName = "Check HP", displayName = "Sự kiện theo tỉ lệ HP còn lại")]
    public EnemyEvent<float> checkHPEnemy = new EnemyEvent<float>();

    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Active")]
    public EnemyEvent enemyActive;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Deactive")]
    public EnemyEvent enemyDeactive;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 1")]
    public EnemyEvent enemyCustom1;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 2")]
    public EnemyEvent enemyCustom2;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 3")]
    public EnemyEvent enemyCustom3;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 4")]
    public EnemyEvent enemyCustom4;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 5")]
    public EnemyEvent enemyCustom5;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 6")]
    public EnemyEvent enemyCustom6;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 7")]
    public EnemyEvent enemyCustom7;
    [EnemyEventCustom(displayName = "Sự kiện dùng code để truy cập - Design không sử dụng/Enemy Custom 8")]
    public EnemyEvent enemyCustom8;

    protected virtual void Awake()
    {
        m_splineMove = GetComponent<SgkSplineMove>();
    }

    public override void Restart()
    {
        if (!string.IsNullOrEmpty(powerEnemyEditor.IDEnemyChapter))
        {
            // CurrentChapter counts from 0 and the sheet rows from 1; index 0 is the first life.
            int chapter = Singleton<CampainLevelManager>.Instance.CurrentChapter + 1;
            DifficultKind difficult = Singleton<CampainLevelManager>.Instance.CurrentDifficult;
            startHP = EnemyInfoWrapper.GetEnemyHP(powerEnemyEditor.IDEnemyChapter, chapter, 0, difficult);
            powerEnemyEditor.damageCrashHit = EnemyInfoWrapper.GetEnemyDamageCrash(powerEnemyEditor.IDEnemyChapter, chapter, 0, difficult);
            powerEnemyEditor.crashingType = EnemyInfoWrapper.GetEnemyCrashType(powerEnemyEditor.IDEnemyChapter, chapter, 0);
        }
        base.Restart();
    }

    /// <summary>
    /// Fires each checkHPEnemy entry once, when the HP ratio falls to its value or below;
    /// e.g. an entry at 0.5 fires at 50 of 100 HP.
    /// </summary>
    public void EventCheckHPEnemy(float percent)
    {
        foreach (var check in checkHPEnemy)
        {
            if (check.param >= percent)
            {
                check.param = -1;
                check.Invoke();
            }
        }
    }

    /// <summary>
    /// Starts the free turn with this name (see FreeWave).
    /// </summary>
    public void CallFreeTurn(string turnName)
    {
        FreeWave.StartTurn(FreeWave.GetTurn(turnName));
    }

    public void Delay(float time, Action action)
    {
        MonoBehaviourExtensions.Delay(this, time, action);
    }

    /// <summary>
    /// Walks a pooled copy of the path from its point startPoint, returning the copy it walked
    /// before; a bezier copy is sampled again first.
    /// </summary>
    [EnemyAction]
    public virtual void PoolPathAndMove(PathManager path, int startPoint = 0)
    {
        RemoveTween();
        newPathTransform = PoolManager.Pools["PathPool"].Spawn(path.transform, path.transform.position, path.transform.rotation);
        BezierPathManager newPathBezier = newPathTransform.GetComponent<BezierPathManager>();
        if (newPathBezier != null)
        {
            newPathBezier.CalculatePath();
        }
        m_splineMove.startPoint = startPoint;
        m_splineMove.SetPath(newPathTransform.GetComponent<PathManager>());
    }

    /// <summary>
    /// Stops the tweens and the path that move this enemy and returns the pooled path.
    /// </summary>
    public void RemoveTween()
    {
        DOTween.Kill(transform);
        if (m_splineMove != null)
        {
            m_splineMove.Stop();
        }
        if (newPathTransform != null && PoolManager.Pools["PathPool"].IsSpawned(newPathTransform))
        {
            PoolManager.Pools["PathPool"].Despawn(newPathTransform);
        }
        newPathTransform = null;
    }

    public override void Die(EnemyKilledBy type = EnemyKilledBy.Player)
    {
        base.Die(type);
        RemoveTween();
    }
}

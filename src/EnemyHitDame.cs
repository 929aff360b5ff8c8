/*
 * Turns trigger contacts into damage on an enemy's health and blinks the renderer on every hit.
 * Player bullets deal their BulletCore power. Touching the player deals the player's crash damage
 * when the crashing type is PlayerDie, and otherwise removes all remaining HP.
 */
using PathologicalGames;
using UnityEngine;

public class EnemyHitDame : RendererBlink
{
    public EnemyBehavior enemyBehavior;

    /// <summary>
    /// Falls back to the nearest EnemyBehavior up the hierarchy when none is assigned.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        if (enemyBehavior == null)
            enemyBehavior = GetComponentInParent<EnemyBehavior>();
    }

    protected virtual void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("PlayerBullet"))
        {
            if (col.GetComponent<BulletCore>() != null)
            {
                var bc = col.GetComponent<BulletCore>();
                OnHit(bc.power);
            }
        }
        else if (col.CompareTag("Player"))
        {
            if (enemyBehavior.powerEnemyEditor.crashingType == CrashingType.PlayerDie)
            {
                if (col.transform.parent.GetComponent<PlayerStats>() != null)
                {
                    int numCrashDamage = col.transform.parent.GetComponent<PlayerStats>().GetCrashingDamage();
                    OnHit(numCrashDamage);
                }
            }
            else
            {
                OnHit(enemyBehavior.CurrentHP);
            }
        }
    }

    public override void OnHit(float power)
    {
        enemyBehavior.CurrentHP -= (int) power;
        ActiveBlinkRenderer();
    }
}

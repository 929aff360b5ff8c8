/*
 * A hit handler that reacts only to contact with the player and ignores player bullets.
 */
using UnityEngine;

public class EnemyHitNoTakeDamageFromBullet : EnemyHitDame
{
    /// <summary>
    /// Uses crash damage from the player's PlayerStats when the crashing type is PlayerDie;
    /// otherwise it removes all remaining HP.
    /// </summary>
    protected void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            if (enemyBehavior.powerEnemyEditor.crashingType == CrashingType.PlayerDie)
            {
                int crashDamage = col.transform.parent.GetComponent<PlayerStats>().GetCrashingDamage();
                OnHit(crashDamage);
            }
            else
            {
                OnHit(enemyBehavior.CurrentHP);
            }
        }
    }
}

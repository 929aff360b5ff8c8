/*
 * Missile that explodes on touching any enemy, even one without an EnemyHitDame. It sets an enemy
 * with id "Rocket" to zero HP by subtracting that enemy's current HP from itself.
 */
using DarkTonic.MasterAudio;
using MoreMountains.InventoryEngine;
using PathologicalGames;
using UnityEngine;
using SkyGameKit;
public class BulletDeviceMissile : BulletBehavior
{
    private EnemyBehavior enemyBehavior;
    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            var child = collision.GetComponent<EnemyHitDame>();
            Explosion();
            if (child != null)
            {

                enemyBehavior = child.enemyBehavior;
                if (enemyBehavior.id.Equals("Rocket"))
                {
                    enemyBehavior.CurrentHP -= enemyBehavior.CurrentHP;
                }
            }

        }
    }
}

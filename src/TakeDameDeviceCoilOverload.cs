/*
 * A pooled projectile that rises to y = 11 over 6 s and then despawns. On the way it damages
 * enemies and deactivates enemy bullets it touches.
 */
using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class TakeDameDeviceCoilOverload : MonoBehaviour
{
    public long power;
    private EnemyBehavior enemyBehavior;

    private void OnEnable()
    {
        // The tween moves toward the absolute position y = 11, so the travel speed depends on
        // where the projectile starts.
        transform.DOMoveY(11, 6).OnComplete(() =>
        {
            Despawn();
        });
    }

    private void Despawn()
    {
        if(PoolManager.Pools["ItemPool"].IsSpawned(transform))
        {
            PoolManager.Pools["ItemPool"].Despawn(transform);
            // After returning to the pool, the projectile is parked at y = -11 so it starts from
            // below the screen when spawned again.
            transform.position = new Vector3(0, -11, 0);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            EnemyHitDame enemyHitDame = collision.GetComponent<EnemyHitDame>();
            if(enemyHitDame != null)
            {
                enemyBehavior = enemyHitDame.enemyBehavior;
                // Each enemy that is not a "Rocket" takes the fixed power value.
                long hitPower = power;
                if (enemyBehavior.id.Equals("Rocket"))
                {
                    // A Rocket takes its own HP as damage.
                    hitPower = enemyBehavior.CurrentHP;
                }
                enemyHitDame.OnHit(hitPower);
            } 
        }
        else if (collision.CompareTag("EnemyBullet"))
        {
            // Enemy bullets are deactivated rather than damaged.
            collision.gameObject.SetActive(false);
        }
    }
}

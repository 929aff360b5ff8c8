/*
 * Skill bullet that acts only while DestroyBulletEnemy is set. It deactivates enemy bullets it
 * touches and hits any enemy with id "Rocket" for that enemy's full current HP. Other enemies and
 * the bullet itself are left as they are.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using SkyGameKit;


public class BulletBehaviorArsenalDelanneSkill : BulletBehavior
{
    public bool DestroyBulletEnemy = false;
    private EnemyBehavior enemyBehavior;
    protected override void OnTriggerEnter2D(Collider2D col)
    {
        if (DestroyBulletEnemy)
        {
            if (col.tag == "EnemyBullet")
            {
                col.gameObject.SetActive(false);
            }
            if (col.CompareTag("Enemy"))
            {
                var child = col.GetComponent<EnemyHitDame>();
                if (child != null)
                {
                    enemyBehavior = child.enemyBehavior;
                    if (enemyBehavior.id.Equals("Rocket"))
                    {
                        child.OnHit(enemyBehavior.CurrentHP);
                    }
                }

            }
        }

    }
}

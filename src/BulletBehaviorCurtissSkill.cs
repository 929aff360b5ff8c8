/*
 * Skill bullet whose only effect on contact is to hit an enemy with id "Rocket" for its whole
 * current HP. Other enemies are ignored, and the bullet stays active.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using SkyGameKit;
public class BulletBehaviorCurtissSkill : BulletBehavior
{
    private EnemyBehavior enemyBehavior;

    protected override void OnTriggerEnter2D(Collider2D col)
    {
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

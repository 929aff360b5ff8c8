/*
 * Skill bullet that trades itself for an enemy bullet, deactivating both on contact. It also hits
 * an enemy with id "Rocket" for its full current HP. Other enemies do nothing, and the bullet
 * survives those contacts.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using SkyGameKit;

public class BulletBehaviorF6FSkill : BulletBehavior
{
    private EnemyBehavior enemyBehavior;
    protected override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "EnemyBullet")
        {
            this.gameObject.SetActive(false);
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

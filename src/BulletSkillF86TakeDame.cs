using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;
using SkyGameKit;
public class BulletSkillF86TakeDame : MonoBehaviour
{
    public long power;
    private EnemyBehavior enemyBehavior;

    /// <summary>
    /// Enemies take power as damage; a Rocket takes its own current HP instead. Enemy bullets
    /// touched are deactivated.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            var child = collision.GetComponent<EnemyHitDame>();
            if (child != null)
            {

                enemyBehavior = child.enemyBehavior;
                long hitPower = power;
                if (enemyBehavior.id.Equals("Rocket"))
                {
                    hitPower = enemyBehavior.CurrentHP;
                }

                child.OnHit(hitPower);
            }

        }else if (collision.CompareTag("EnemyBullet"))
        {
            collision.gameObject.SetActive(false);
        }
    }
}

using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;
using SkyGameKit;
public class BulletSkillF86TakeDame : MonoBehaviour
{
    public long power;
    private EnemyBehavior enemyBehavior;

    /// <summary>
    /// Enemies take power as damage. A Rocket first sets power to its own current HP, and that
    /// value stays in power for later hits. Enemy bullets touched are deactivated.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            var child = collision.GetComponent<EnemyHitDame>();
            if (child != null)
            {

                enemyBehavior = child.enemyBehavior;
                if (enemyBehavior.id.Equals("Rocket"))
                {
                    power = enemyBehavior.CurrentHP;
                }

                child.OnHit(power);
            }

        }else if (collision.CompareTag("EnemyBullet"))
        {
            collision.gameObject.SetActive(false);
        }
    }
}

/*
 * Applies DeviceNoel's power to enemies entering this trigger and deactivates enemy bullets it
 * touches.
 */
using UnityEngine;
using SkyGameKit;

public class DeviceNoelTakeDame : MonoBehaviour
{
    private float dame;
    private EnemyBehavior enemyBehavior;
    public DeviceNoel deviceNoel;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            EnemyHitDame enemyHitDame = collision.GetComponent<EnemyHitDame>();
            if(enemyHitDame != null)
            {
                // enemyBehavior and dame are overwritten on each hit and only carry the latest
                // hit's values.
                enemyBehavior = enemyHitDame.enemyBehavior;
                // A "Rocket" enemy takes damage equal to its current HP instead of
                // deviceNoel.power.
                if (enemyBehavior.id.Equals("Rocket"))
                {
                    dame = enemyBehavior.CurrentHP;
                }
                else
                {
                    dame = deviceNoel.power;
                }  
                enemyHitDame.OnHit(dame);
            } 
        }
        else if (collision.CompareTag("EnemyBullet"))
        {
            collision.gameObject.SetActive(false);
        }
    }
}

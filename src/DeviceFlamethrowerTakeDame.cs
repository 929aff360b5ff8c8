/*
 * Deals flamethrower damage to enemies that enter its trigger box and removes enemy bullets it
 * touches. A coroutine started on enable keeps switching the box collider off and on.
 */
using UnityEngine;
using SkyGameKit;
using System.Collections;

public class DeviceFlamethrowerTakeDame : MonoBehaviour
{
    public DeviceFlamethrower deviceFlamethrower;
    public GameObject fire;
    public BoxCollider2D box;
    private float dame;
    private EnemyBehavior enemyBehavior;
    private float collisionTriggerInterval = 0.25f;

    private void OnEnable()
    {
      StartCoroutine(HitTrigger());
    }

    private void OnDisable()
    {
      StopCoroutine(HitTrigger());
    }

    /// <summary>
    /// Every 0.25 s the collider turns off, then on again 0.25 s later. Re-enabling a trigger
    /// collider makes Unity raise OnTriggerEnter2D again for anything still inside, so an enemy
    /// standing in the flame is hit about every 0.5 s, not just once.
    /// </summary>
    private IEnumerator HitTrigger()
    {
        while (true)
        {
           yield return new WaitForSeconds(collisionTriggerInterval);
            box.enabled = false;
            yield return new WaitForSeconds(collisionTriggerInterval);
            box.enabled = true;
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
                // An enemy whose id is "Rocket" takes damage equal to its current HP. Any other
                // enemy takes the device's power plus bonusPower.
                if (enemyBehavior.id.Equals("Rocket"))
                {
                    dame = enemyBehavior.CurrentHP;
                }
                else
                {
                    dame = deviceFlamethrower.power + deviceFlamethrower.bonusPower;
                }  
                enemyHitDame.OnHit(dame);
                Fu.SpawnExplosion(fire, collision.transform.position, Quaternion.identity);
            } 
        }
        else if (collision.CompareTag("EnemyBullet"))
        {
            // Enemy bullets are deactivated on contact rather than damaged.
            collision.gameObject.SetActive(false);
        }
    }
}

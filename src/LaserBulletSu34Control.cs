/*
 * Turns a ReflectiveLaser's hits into damage on Enemy-tagged colliders. The handler is subscribed
 * on enable and removed on disable. Start takes the damage from bulletBehavior.power when a
 * bulletBehavior is set.
 */
using System.Collections;
using System.Collections.Generic;
using SkyGameKit;
using UnityEngine;

public class LaserBulletSu34Control : MonoBehaviour
{
    public BulletBehavior bulletBehavior;
    public ReflectiveLaser laser;
    public int takeDameEnemy = 1000;
    public float collisionTriggerInterval = 0.1f;
    private bool waitingForTriggerTime;

    private void OnEnable()
    {
        waitingForTriggerTime = false;

        laser.onHit += Onhit;
    }

    private void OnDisable()
    {
        laser.onHit -= Onhit;
    }

    void Start()
    {
        if (bulletBehavior != null)
        {
            takeDameEnemy = bulletBehavior.power;
        }
    }

    private void Onhit(LaserHitInfo obj)
    {
        // The throttle is one flag for the whole component, not one per enemy, so while it is set,
        // hits on every enemy are ignored.
        if (obj.collider.gameObject.CompareTag("Enemy") && !waitingForTriggerTime)
            StartCoroutine(HitTrigger(collisionTriggerInterval, obj));
    }
    private IEnumerator HitTrigger(float triggerInterval, LaserHitInfo hit)
    {
        waitingForTriggerTime = true;
        // Damage lands first and the lock follows. With an interval of 0.1 s, that allows at most
        // about 10 hits a second across all enemies.
        hit.collider.gameObject.GetComponent<HitBoxCore>().OnHit(takeDameEnemy);
        yield return new WaitForSeconds(triggerInterval);
        waitingForTriggerTime = false;
    }
}

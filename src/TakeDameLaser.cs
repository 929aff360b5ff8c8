/*
 * Damages Enemy-tagged colliders hit by any of several ReflectiveLasers. When playerStats is set,
 * Awake takes the damage from playerStats.GetHittingSkillDamage.
 */
using System.Collections;
using System.Collections.Generic;
using SkyGameKit;
using UnityEngine;
public class TakeDameLaser : MonoBehaviour
{
    public PlayerStats playerStats;
    public bool waitingForTriggerTime;
    public int takeDameEnemy = 1000;
    public float collisionTriggerInterval = 0.1f;
    public ReflectiveLaser[] reflectiveLasers;
    void Awake()
    {
        if (playerStats != null)
        {
            takeDameEnemy = playerStats.GetHittingSkillDamage();
        }
    }

    protected void OnEnable()
    {
        waitingForTriggerTime = false;
        // Every laser feeds the same Onhit, so the single waitingForTriggerTime flag throttles
        // them together. Two lasers striking at once still deal only one hit per interval.
        for (int i = 0; i < reflectiveLasers.Length; i++)
        {
            reflectiveLasers[i].onHit += Onhit;
        }
    }
    public void Onhit(LaserHitInfo obj)
    {
        if (obj.collider.gameObject.CompareTag("Enemy") && !waitingForTriggerTime)
            StartCoroutine(HitTrigger(collisionTriggerInterval, obj));
    }

    private IEnumerator HitTrigger(float triggerInterval, LaserHitInfo hit)
    {
        waitingForTriggerTime = true;
        // The damage lands on the first qualifying hit. Further hits are ignored until
        // collisionTriggerInterval has passed, which with 0.1 s means at most about 10 hits a
        // second.
        hit.collider.gameObject.GetComponent<HitBoxCore>().OnHit(takeDameEnemy);
        yield return new WaitForSeconds(triggerInterval);
        waitingForTriggerTime = false;
    }
}

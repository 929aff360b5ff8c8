/*
 * Pulses a gun object and damages enemies hit by its laser. InvokeRepeating calls Active every
 * timeOn + timeOff seconds. Each call shows Gun and hides it again after timeOff. With timeOn 0.3
 * and timeOff 0.7, the gun is visible for 0.7 s and hidden for 0.3 s of each second. Laser hits
 * are throttled by one shared flag, as in the other laser controllers.
 */
using System.Collections;
using System.Collections.Generic;
using SkyGameKit;
using UnityEngine;

public class LaserControlOnOff : MonoBehaviour
{
    public GameObject Gun;
    public ReflectiveLaser laser;
    public float timeOn = 0.5f;
    public float timeOff = 0.5f;
    public int takeDameEnemy = 1000;
    public float collisionTriggerInterval = 0.1f;
    /// <summary>
    /// This field is public and shared by every target, and HitTrigger sets and clears it around
    /// each interval.
    /// </summary>
    public bool waitingForTriggerTime;

    protected virtual void OnEnable()
    {
        waitingForTriggerTime = false;
        
        // The method is looked up by name, so the string must match Active exactly.
        InvokeRepeating("Active", 0f, timeOn + timeOff);

        laser.onHit += Onhit;
    }

    public void Onhit(LaserHitInfo obj)
    {
        if (obj.collider.gameObject.CompareTag("Enemy") && !waitingForTriggerTime)
            StartCoroutine(HitTrigger(collisionTriggerInterval, obj));
    }

    protected virtual void OnDisable()
    {
        // Only the repeating call is cancelled; this does not show or hide Gun.
        CancelInvoke("Active");

        laser.onHit -= Onhit;
    }

    private void Active()
    {
        StartCoroutine(Wait());
    }
    IEnumerator Wait()
    {
        if(Gun != null)
            Gun.SetActive(true);

        yield return new WaitForSeconds(timeOff);
        
        if(Gun != null)
            Gun.SetActive(false);
    }
    private IEnumerator HitTrigger(float triggerInterval, LaserHitInfo hit)
    {
        waitingForTriggerTime = true;
        hit.collider.gameObject.GetComponent<HitBoxCore>().OnHit(takeDameEnemy);
        yield return new WaitForSeconds(triggerInterval);
        waitingForTriggerTime = false;
    }
}

/*
 * While enabled, runs a burst every timeOn + timeOff seconds that shows Gun for timeOff seconds
 * and then hides it. With both at 0.5, Gun is on for half of each second.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;

public class GunFire : MonoBehaviour
{
    public GameObject Gun;
    public float timeOn = 0.5f;
    public float timeOff = 0.5f;
    void OnEnable()
    {
        InvokeRepeating("Active", 0, timeOn + timeOff);
    }

    void OnDisable()
    {
        CancelInvoke("Active");
    }

    void Active()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        Gun.SetActive(true);
        yield return new WaitForSeconds(timeOff);
        Gun.SetActive(false);
    }
}

/*
 * Bullet that starts shot routine 0 of its UbhShotCtrl when it touches the Player. It also starts
 * it 1.5 seconds after being enabled if still active, so one bullet can start the routine twice.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;
using SkyGameKit;

public class BulletBehaviorXFV1 : BulletBehavior
{
    public UbhShotCtrl ubhShotCtrl;
    protected override void OnEnable()
    {
        StartCoroutine(Wait());
    }


    protected override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            ubhShotCtrl.StartShotRoutine(0);
        }
    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(1.5f);
        if (this.gameObject.activeInHierarchy)
        {
            ubhShotCtrl.StartShotRoutine(0);

        }

    }
}

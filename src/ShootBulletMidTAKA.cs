/*
 * Aimed shooter: ShootControl waits 1.5 seconds, finds a target and starts a loop that fires every
 * 4 seconds. Each firing clears the lock target, runs shot routine 0, and after timeStopToShot
 * seconds finds a target again and stops the routine.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using MoreMountains.InventoryEngine;
using PathologicalGames;
using SkyGameKit;
using UnityEngine;

public class ShootBulletMidTAKA : MonoBehaviour
{
    public LockOnTarget lockOnTarget;
    public UbhShotCtrl ubhShotCtrl;
    public float timeStopToShot = 1.5f;
    void OnDisable()
    {
        StopCoroutine(Wait());
    }
    void ShootTarget()
    {
        lockOnTarget.m_targetTransform = null;
        ubhShotCtrl.StartShotRoutine(0);

        this.Delay(timeStopToShot,(() =>
        {
            lockOnTarget.FindTarget();
            ubhShotCtrl.StopShotRoutine();
        }));
    }

    public void ShootControl()
    {
        this.Delay(1.5f, () =>
        {
            lockOnTarget.FindTarget();
            // Each ShootControl call starts another loop, so repeated calls stack their firings.
            StartCoroutine(Wait());
        });
        
    }

    public IEnumerator Wait()
    {
        while (true)
        {
            yield return new WaitForSeconds(4f);
            ShootTarget();
        }
    }

    /// <summary>
    /// Hides the given gun one second after the call.
    /// </summary>
    public void DelayStopShoot(GameObject gun)
    {
        this.Delay(1, () => { gun.SetActive(false); });
    }
}

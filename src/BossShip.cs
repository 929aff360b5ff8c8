/*
 * Ship boss actions that start one of its bullet controllers after a delay or stop it at once, and
 * that cycle a laser object on for 2.5 seconds and off for 2 seconds while the ship stays active.
 */
using PathologicalGames;
using SkyGameKit;
using System.Collections;
using UnityEngine;

public class BossShip : EnemyParent
{

    public UbhShotCtrl[] ubh_ShotCtrl;

    public GameObject gunLaser;

    [SkyGameKit.EnemyAction]
    public void ShotBulletbyId(int IdGun, float timeDelay)
	{
        if (ubh_ShotCtrl.Length > 0)
        {
            this.Delay(timeDelay, () =>
            {
                // IdGun is one-based: IdGun 1 selects the first controller, so it must lie between
                // 1 and the array length.
                ubh_ShotCtrl[IdGun - 1].StartShotRoutine(0f);
            });
        }
    }

	[SkyGameKit.EnemyAction]
    public void StopBulletbyId(int IdGun)
	{
        if (ubh_ShotCtrl.Length > 0)
        {
            ubh_ShotCtrl[IdGun - 1].StopShotRoutine();
        }
    }

    [EnemyAction]
    public void ShootLaser()
	{
        StartCoroutine(WaitShootLaser());
    }

    IEnumerator WaitShootLaser()
    {
        while (gameObject.activeInHierarchy)
        {
            gunLaser.SetActive(true);
            yield return new WaitForSeconds(2.5f);
            gunLaser.SetActive(false);
			yield return new WaitForSeconds(2f);
        }
    }
}

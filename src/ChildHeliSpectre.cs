/*
 * Gives an enemy actions that fire, stop and animate parts chosen by number. The numbers count
 * from 1.
 */
using SkyGameKit;
using UnityEngine;

public class ChildHeliSpectre : EnemyEx
{
    public UbhShotCtrl[] ubh_ShotCtrl;
    public Animator[] animCanh;

    [EnemyAction]
    public void ShotBulletbyId(int IdGun, float timeDelay)
    {
        if(ubh_ShotCtrl.Length > 0)
        {
            this.Delay(timeDelay, () =>
            {
                ubh_ShotCtrl[IdGun - 1].StartShotRoutine();
            });
            
        }
    }
    [EnemyAction]
    public void StopBulletbyId(int IdGun)
    {
        if(ubh_ShotCtrl.Length > 0)
        {
            ubh_ShotCtrl[IdGun - 1].StopShotRoutine();
        }
    }

    [EnemyAction]
    public void PlayAnimationCanh(int id, string NameAnimation)
    {
        // id is 1-based in the same way, so id 2 plays NameAnimation on animCanh[1].
        animCanh[id - 1].Play(NameAnimation);
    }
}

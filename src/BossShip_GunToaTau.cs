/*
 * Runs the inherited mine burn, then moves cacheBurnObject under a living boss of this type whose
 * CustomID is "guntoa".
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using JetBrains.Annotations;
using MoreMountains.InventoryEngine;
using PathologicalGames;
using SkyGameKit;
using UnityEngine;
using Spine.Unity;

public class BossShip_GunToaTau : BossShip
{
    [EnemyField] public string CustomID;

    private string guntoa = "guntoa";
    [EnemyAction]
    public void ActiveBurn()
    {             
         ActiveMineBurn();

        foreach (var a in SgkSingleton<LevelManager>.Instance.AliveEnemy)
        {
            var boss =  a as BossShip_GunToaTau;

            if (boss != null)
            {
                if (boss.CustomID != null&&boss.CustomID==guntoa)
                {           
                    // With several matches, the last one in AliveEnemy becomes the parent; with
                    // none, the parent stays unchanged.
                    cacheBurnObject.transform.SetParent(boss.transform);
                }
            }
        }
    }
}

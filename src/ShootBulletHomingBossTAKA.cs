/*
 * Starts shot routine 0, then 1.5 seconds later asks the boss to run its free turn named "Rocket".
 */
using DarkTonic.MasterAudio;
using MoreMountains.InventoryEngine;
using PathologicalGames;
using SkyGameKit;
using UnityEngine;

public class ShootBulletHomingBossTAKA : MonoBehaviour
{
    public UbhShotCtrl ubhShotCtrl;
    public BossTAKA bosTAKA;

    private string TurnRocket = "Rocket";
    public void Shoot()
    {
        ubhShotCtrl.StartShotRoutine(0);

        this.Delay(1.5f,()=>
        {
            bosTAKA.CallFreeTurn(TurnRocket);
        });
        
    }
}

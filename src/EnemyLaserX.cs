/*
 * Runs a fixed two-group laser cycle: GunCong for 3.5s, all off for 1s, GunX for 3.5s, then off.
 * ShootLaserX starts one cycle at once and a coroutine repeats it every 9.5s while check stays
 * true. The hitbox stays hidden and tagged Default from enable until LaserXGrowUp's animation has
 * run for 1s.
 */
using SkyGameKit;
using UnityEngine;
using System.Collections;

public class EnemyLaserX : EnemyEx
{
    public GameObject[] GunX;
    public GameObject[] GunCong;
    int device;
    int devode;
    private bool check = true;

    private void OnEnable()
    {
        device = GunCong.Length;
        devode = GunX.Length;
        check = true;
        boxEnemy.tag = "Default";
        boxEnemy.SetActive(false);
    }
    private void OnDisable()
    {
        // Clearing check ends the Wait loop the next time it is tested.
        check = false;
    }
    
    [EnemyAction]
    public void ShootLaserX()
    {
        ControlShoot();
        StartCoroutine(Wait());
    }

    [EnemyAction]
    public void LaserXGrowUp()
    {
        anim.Play("GrowUp");
        this.Delay(1f, () =>
             {
                 boxEnemy.SetActive(true);
                 boxEnemy.tag = "Enemy";
             });
    }
    IEnumerator Wait()
    {
        while (check)
        {
            // One cycle lasts 3.5 + 1 + 3.5 = 8s, which leaves 1.5s of silence before the next
            // one.
            yield return new WaitForSeconds(9.5f);
            ControlShoot();
        }
    }

    private void ControlShoot()
    {
        ShootGunCong();
        this.Delay(3.5f, () =>
         {
             StopGun();
             this.Delay(1f, () =>
                 {
                     ShootGunX();
                     this.Delay(3.5f, () =>
                      {
                          StopGun();
                      });
                 });
         });
    }

    void ShootGunX()
    {
        // Both arrays are indexed up to GunCong.Length, so GunX needs at least that many entries.
        for (int i = 0; i < device; i++)
        {
            GunX[i].SetActive(true);
            GunCong[i].SetActive(false);
        }
    }
    void ShootGunCong()
    {
        for (int i = 0; i < device; i++)
        {
            GunX[i].SetActive(false);
            GunCong[i].SetActive(true);
        }
    }
    void StopGun()
    {
        for (int i = 0; i < device; i++)
        {
            GunX[i].SetActive(false);
            GunCong[i].SetActive(false);
        }
    }

}

/*
 * A Tank that fires a laser object on a fixed cycle. LoopShootLaserBanTia shows GunShoot at once,
 * and a coroutine repeats the shot every timeshoot plus timestop seconds while check stays true.
 */
using MoreMountains.Tools;
using System.Collections;
using SkyGameKit;
using UnityEngine;

public class EnemyLaserBanTia : Tank
{
    public GameObject GunShoot;
    [HeaderAttribute("Time shoot > 1.5f vi time shoot bao gom time canh bao(1,5f) ")]
    public float timeshoot = 3;

    public float timestop = 3f;
    bool check = true;

    private void OnEnable()
    {
        check = true;
    }

    /// <summary>
    /// Disabling clears the loop's condition and hides the gun.
    /// </summary>
    private void OnDisable()
    {
        check = false;
        GunShoot.SetActive(false);
    }

    private void ShootLaserBanTia()
    {
        GunShoot.SetActive(true);

        this.Delay(timeshoot, () =>
        {
            GunShoot.SetActive(false);
        });
    }

    IEnumerator Wait()
    {
        // The period is fixed when the loop starts: with 3 and 3, the gun is on from 0 to 3 s, off
        // from 3 to 6 s, and on again at 6 s.
        float totalrandomMoveTime = timeshoot + timestop;
        while (check)
        {
            yield return new WaitForSeconds(totalrandomMoveTime);
            ShootLaserBanTia();
        }
    }


    [EnemyAction]
    public void LoopShootLaserBanTia()
    {
        ShootLaserBanTia();
        base.StartCoroutine(Wait());
    }
}

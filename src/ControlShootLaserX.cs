/*
 * On enable, shows the warning, then after timeDelay seconds swaps it for the gun and plays the
 * enemy laser sound. Disabling hides both the warning and the gun.
 */
using DarkTonic.MasterAudio;
using SkyGameKit;
using UnityEngine;

public class ControlShootLaserX : MonoBehaviour
{
    public GameObject warning;
    public GameObject gunShoot;
    public float timeDelay = 1.5f;
    void OnEnable()
    {
        warning.SetActive(true);
        
        this.Delay(timeDelay, () =>
        {
            warning.SetActive(false);
            gunShoot.SetActive(true);
            MasterAudio.PlaySound("Sfx_LaserEnemy");
        });
    }

    void OnDisable()
    {
        warning.SetActive(false);
        gunShoot.SetActive(false);
    }
}

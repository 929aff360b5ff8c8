/*
 * Shows a set of laser objects on demand and hides them again after timeOffGun seconds. OnEnable
 * hides them first, so each activation starts from the off state.
 */
using SkyGameKit;
using UnityEngine;
using UnityEngine.UI;

public class ActiveGunLaser : MonoBehaviour
{
    public GameObject[] GunLaser;
    public float timeOffGun = 1.5f;

    private void OnEnable()
    {
        for (int i = 0; i < GunLaser.Length; i++)
        {
            GunLaser[i].SetActive(false);
        }
    }
    
    public void ActiveGun()
    {
        for (int i = 0; i < GunLaser.Length; i++)
        {
            GunLaser[i].SetActive(true);
        }
        // The hide is scheduled only while this object is active in the hierarchy. Otherwise the
        // lasers stay on until the next OnEnable hides them.
        if (gameObject.activeInHierarchy)
        {
            this.Delay(timeOffGun, () => 
            {
               for (int i = 0; i < GunLaser.Length; i++)
                {
                    GunLaser[i].SetActive(false);
                } 
            });
        }
    }
}

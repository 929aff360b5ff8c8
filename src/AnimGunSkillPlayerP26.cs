/*
 * Switches the gun visuals: Anim activates every object in GunOn, then deactivates every object in
 * GunOff, so an object listed in both ends up inactive.
 */
using UnityEngine;

public class AnimGunSkillPlayerP26 : MonoBehaviour
{
    public GameObject[] GunOn;
    public GameObject[] GunOff;

    public void Anim()
    {
        int size = GunOn.Length;
        int size2 = GunOff.Length;

        for (int i = 0; i < size; i++)
        {
            GunOn[i].SetActive(true);
        }

        for (int j = 0; j < size2; j++)
        {
           GunOff[j].SetActive(false);
        }
    }
}

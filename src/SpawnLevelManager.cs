/*
 * Deactivates every typeMode object, then activates only the one whose index equals the current
 * campaign difficulty cast to int. A difficulty outside the array leaves all of them off.
 */
using MoreMountains.Tools;
using UnityEngine;

public class SpawnLevelManager : MonoBehaviour
{
    public GameObject[] typeMode;

    private void Awake()
    {
        int length = typeMode.Length;
        for (int i = 0; i < length; i++)
        {
            typeMode[i].SetActive(false);
        }
        int num = (int)Singleton<CampainLevelManager>.Instance.CurrentDifficult;
        for (int j = 0; j < length; j++)
        {
            if (j == num)
            {
                typeMode[j].SetActive(true);
                break;
            }
        }
    }
}

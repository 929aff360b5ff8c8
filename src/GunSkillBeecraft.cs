/*
 * Player skill that, on each enable, spawns four lasers from "ItemPool" at the camera's bottom
 * edge and despawns them when disabled. Its power is taken once in Awake from the player's skill
 * damage.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using MoreMountains.InventoryEngine;
using PathologicalGames;
using UnityEngine;
using SkyGameKit;

public class GunSkillBeecraft : MonoBehaviour
{
    public GameObject Laser;
    public PlayerStats playerStats;
    public int power;
    private float valueY;
    /// <summary>
    /// Transforms build up across enables because nothing clears the list. The IsSpawned check in
    /// OnDisable skips any the pool no longer holds as spawned.
    /// </summary>
    public List<Transform> listLaserControl = new List<Transform>();

    void Awake()
    {
        power = playerStats.GetHittingSkillDamage();
    }

    void OnEnable()
    {
        if (gameObject.activeInHierarchy)
        {
            // The y value is read at enable time, so the lasers sit at the camera's bottom edge as
            // it was then.
            valueY = SgkCamera.bottomLeft.y;
            StartCoroutine(Wait());
        }
    }

    private void OnDisable()
    {
        // If the object is disabled before Wait finishes, the coroutine stops, and only the lasers
        // spawned so far have been added to the list.
        if (listLaserControl.Count > 0)
        {
            for (int i = 0; i < listLaserControl.Count; i++)
            {
                if (PoolManager.Pools["ItemPool"].IsSpawned(listLaserControl[i]))
                {
                    PoolManager.Pools["ItemPool"].Despawn(listLaserControl[i]);
                }
            }
        }
    }

    /// <summary>
    /// Spawns four lasers rotated 90 degrees at x = 3, -3, 1.5, -1.5, half a second apart. Each one
    /// gets the skill power and is recorded so OnDisable can despawn it.
    /// </summary>
    IEnumerator Wait()
    {
        Transform g1 = PoolManager.Pools["ItemPool"].Spawn(Laser,new Vector2(3,valueY), Quaternion.Euler(0, 0, 90));
        g1.GetComponent<LaserControlOnOff>().takeDameEnemy = power;
        listLaserControl.Add(g1);
        yield return new WaitForSeconds(0.5f);
        Transform g2 = PoolManager.Pools["ItemPool"].Spawn(Laser,new Vector2(-3,valueY), Quaternion.Euler(0, 0, 90));
        g2.GetComponent<LaserControlOnOff>().takeDameEnemy = power;
        listLaserControl.Add(g2);
        yield return new WaitForSeconds(0.5f);
        Transform g3 = PoolManager.Pools["ItemPool"].Spawn(Laser,new Vector2(1.5f,valueY), Quaternion.Euler(0, 0, 90));
        g3.GetComponent<LaserControlOnOff>().takeDameEnemy = power;
        listLaserControl.Add(g3);
        yield return new WaitForSeconds(0.5f);
        Transform g4 = PoolManager.Pools["ItemPool"].Spawn(Laser,new Vector2(-1.5f,valueY), Quaternion.Euler(0, 0, 90));
        g4.GetComponent<LaserControlOnOff>().takeDameEnemy = power;
        listLaserControl.Add(g4);
    }
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One gun of a multi-laser enemy. ActiveLaser stretches one beam from this gun to each gun in
/// pointLaserConnects (a beam copy per link, from the beam prefab); GetTrigger finds its hit box.
/// </summary>
public class ChildEnemyMultipleLaser : MonoBehaviour
{
    public GameObject laserRotate;
    public GameObject laserBeam;
    public List<ChildEnemyMultipleLaser> pointLaserConnects = new List<ChildEnemyMultipleLaser>();

    private Collider2D trigger;
    private List<GameObject> beams = new List<GameObject>();

    public void GetTrigger()
    {
        trigger = GetComponentInChildren<Collider2D>();
    }

    public void ActiveLaser()
    {
        while (beams.Count < pointLaserConnects.Count)
        {
            beams.Add(Instantiate(laserBeam, transform));
        }
        for (int i = 0; i < beams.Count; i++)
        {
            bool linked = i < pointLaserConnects.Count;
            beams[i].SetActive(linked);
            if (!linked)
            {
                continue;
            }
            // The beam points at the other gun and is as long as the distance to it.
            Vector3 direction = pointLaserConnects[i].transform.position - transform.position;
            beams[i].transform.position = transform.position;
            beams[i].transform.rotation = SkyGameKit.Fu.LookAt2D(direction);
            beams[i].transform.SetLocalScale(direction.magnitude, 1f, 1f);
        }
    }
}

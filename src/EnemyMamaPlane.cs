/*
 * Lets a carrier enemy release its child planes once per enable. The first SpawnEnemyChildrenPlane
 * call starts the named SpawnByBoss turn anchored at pointSpawnChild and hides childrenPlane after
 * 0.05s. Later calls do nothing because check is no longer zero.
 */
using SkyGameKit;
using UnityEngine;

public class EnemyMamaPlane : EnemyEx
{
    int check;
    public GameObject childrenPlane;
    public Transform pointSpawnChild;

    private void OnEnable()
    {
        check = 0;
        childrenPlane.SetActive(true);
        if (pointSpawnChild == null)
        {
            pointSpawnChild = transform;
        }
    }
    [EnemyAction]
    public void SpawnEnemyChildrenPlane(string name)
    {
        if (check == 0 && pointSpawnChild != null)
        {
            SpawnByBoss spawn = (SpawnByBoss)SkyGameKit.FreeWave.GetTurn(name);
            spawn.boss = pointSpawnChild;
            FreeWave.StartTurn(spawn);
            this.Delay(0.05f, () =>
           {
               childrenPlane.SetActive(false);
           });
            check += 1;
        }
    }
}

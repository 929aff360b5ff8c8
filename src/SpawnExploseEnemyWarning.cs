/*
 * Spawns the explosion prefab at every point transform. Separately, it kills the linked enemy as a
 * player kill.
 */
using SkyGameKit;
using UnityEngine;

public class SpawnExploseEnemyWarning : MonoBehaviour
{
	public EnemyEx enemyEx;

	public GameObject explose;

	public Transform[] point;

	public void SpawnExplose()
	{
		for (int i = 0; i < point.Length; i++)
		{
			Fu.SpawnExplosion(explose, point[i].position, Quaternion.identity);
		}
	}

	public void DestroyEnemy()
	{
		enemyEx.DieByPlayer();
	}
}

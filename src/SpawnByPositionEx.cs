/*
 * After the base spawner places an enemy, spawns a warning at that position's x and at height
 * posSpawn, and links the warning to the enemy.
 */
using PathologicalGames;
using SkyGameKit;
using UnityEngine;

public class SpawnByPositionEx : SpawnByPosition
{
	public GameObject Warning;

	public float posSpawn = 7f;

	protected override BaseEnemy SpawnEnemy()
	{
		// The index is saved before base.SpawnEnemy runs, so the warning uses the index current at
		// the call.
		int num = enemyIndex;
		BaseEnemy result = base.SpawnEnemy();
		Transform transform = PoolManager.Pools["ItemPool"].Spawn(Warning, new Vector2(position[num].x, posSpawn), Quaternion.identity);
		transform.GetComponent<WarningRocket>().enemySpawnTransform = result.transform;
		return result;
	}
}

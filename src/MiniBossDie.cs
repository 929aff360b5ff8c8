/*
 * Death sequence for a pooled mini-boss body. Each enable plays the optional animation. After
 * timeDrop seconds it spawns the explosion in ExplosionPool at its position and despawns itself
 * from EnemyPool.
 */
using System.Collections;
using PathologicalGames;
using UnityEngine;

public class MiniBossDie : MonoBehaviour
{
	public GameObject Explose;

	public Animation anim;

	public float timeDrop = 1.2f;

	private void OnEnable()
	{
		if (anim != null)
		{
			anim.Play();
		}
		StartCoroutine(Die());
	}

	private IEnumerator Die()
	{
		yield return new WaitForSeconds(timeDrop);
		PoolManager.Pools["ExplosionPool"].Spawn(Explose, base.transform.position, Quaternion.identity);
		PoolManager.Pools["EnemyPool"].Despawn(base.transform);
	}
}

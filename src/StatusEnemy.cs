/*
 * Enemy whose hit box is switched off each time it is disabled.
 */
using SkyGameKit;
using UnityEngine;

public class StatusEnemy : EnemyEx
{
	private void OnDisable()
	{
		boxEnemy.SetActive(value: false);
	}
}

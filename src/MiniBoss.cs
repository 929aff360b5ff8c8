/*
 * Mini-boss enemy. Its EnemyAction methods start or stop each of five extra shot controllers, and
 * any controller left unset is skipped. Another action plays a named animation on one animator in
 * animGroup. On death it runs the base death, spawns the dead-body prefab from EnemyPool 0.64
 * units to the right, and adds one to the boss-kill count.
 */
using SkyGameKit;
using UnityEngine;

public class MiniBoss : EnemyEx
{
	public UbhShotCtrl ubhShotCtrl2;

	public UbhShotCtrl ubhShotCtrl3;

	public UbhShotCtrl ubhShotCtrl4;

	public UbhShotCtrl ubhShotCtrl5;

	public UbhShotCtrl ubhShotCtrl6;

	public GameObject DeadMiniBoss;

	public Animator[] animGroup;

	[EnemyAction]
	public void SetAnimGunBrownbat(int index, string nameAnim)
	{
		// The index is 1-based, so index 2 plays on animGroup[1]. With an empty animGroup nothing
		// plays. An index outside 1..Length throws.
		for (int i = 0; i < animGroup.Length; i++)
		{
			animGroup[index - 1].Play(nameAnim);
		}
	}

	[EnemyAction]
	public void ShotBulletGun2()
	{
		if (ubhShotCtrl2 != null)
		{
			ubhShotCtrl2.StartShotRoutine();
		}
	}

	[EnemyAction]
	public void ShotBulletGun3()
	{
		if (ubhShotCtrl3 != null)
		{
			ubhShotCtrl3.StartShotRoutine();
		}
	}

	[EnemyAction]
	public void ShotBulletGun4()
	{
		if (ubhShotCtrl4 != null)
		{
			ubhShotCtrl4.StartShotRoutine();
		}
	}

	[EnemyAction]
	public void ShotBulletGun5()
	{
		if (ubhShotCtrl5 != null)
		{
			ubhShotCtrl5.StartShotRoutine();
		}
	}

	[EnemyAction]
	public void ShotBulletGun6()
	{
		if (ubhShotCtrl6 != null)
		{
			ubhShotCtrl6.StartShotRoutine();
		}
	}

	[EnemyAction]
	public void StopBulletGun2()
	{
		if (ubhShotCtrl2 != null)
		{
			ubhShotCtrl2.StopShotRoutine();
		}
	}

	[EnemyAction]
	public void StopBulletGun3()
	{
		if (ubhShotCtrl3 != null)
		{
			ubhShotCtrl3.StopShotRoutine();
		}
	}

	[EnemyAction]
	public void StopBulletGun4()
	{
		if (ubhShotCtrl4 != null)
		{
			ubhShotCtrl4.StopShotRoutine();
		}
	}

	[EnemyAction]
	public void StopBulletGun5()
	{
		if (ubhShotCtrl5 != null)
		{
			ubhShotCtrl5.StopShotRoutine();
		}
	}

	[EnemyAction]
	public void StopBulletGun6()
	{
		if (ubhShotCtrl6 != null)
		{
			ubhShotCtrl6.StopShotRoutine();
		}
	}

	public override void Die(EnemyKilledBy type = EnemyKilledBy.Player)
	{
		// The base death runs before the body spawns and before the kill is counted.
		base.Die(type);
		if (DeadMiniBoss != null)
		{
			PathologicalGames.PoolManager.Pools["EnemyPool"].Spawn(DeadMiniBoss, base.transform.position + new Vector3(0.64f, 0f, 0f), Quaternion.identity);
		}
		// The count rises on every Die call, whatever the killer type.
		PersistentSingleton<GameStatistic>.Instance.enemyBossKilledNumber++;
	}
}

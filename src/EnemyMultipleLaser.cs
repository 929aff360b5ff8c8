/*
 * An enemy whose HP losses are passed on to its active child laser emitters, so their hit bars
 * drop with the parent's. It dies when its own HP reaches zero, or when killGunLaser fires and no
 * child is still active. Scripted actions place, activate and link children by index, and Die
 * hides all of them.
 */
using UnityEngine;
using UnityEngine.Events;

public class EnemyMultipleLaser : EnemyBehavior
{
	public ChildEnemyMultipleLaser[] childLasers;

	private int numberLasers;

	public UnityAction killGunLaser;

	public override long CurrentHP
	{
		get
		{
			return _currentHP;
		}
		set
		{
			// Damage gives a positive loss; healing gives a negative one, which the num > 0 check
			// below ignores.
			long lost = _currentHP - value;
			_currentHP = value;
			// The new value is stored first, so a killed enemy still records HP but triggers
			// nothing.
			if (State != SkyGameKit.EnemyState.Killed)
			{
				if (CurrentHP <= 0L)
				{
					Die();
					PersistentSingleton<GameStatistic>.Instance.enemyAircraftKilledNumber++;
				}
				else
				{
					// Each active emitter takes this write's loss: HP 100 to 70 passes 30 on.
					long num = lost;
					// Until Start sets numberLasers it is 0, so no loss is passed on.
					for (int i = 0; i < numberLasers; i++)
					{
						if (childLasers[i].gameObject.activeInHierarchy)
						{
							EnemyLaserHitDame componentInChildren = childLasers[i].GetComponentInChildren<EnemyLaserHitDame>();
							if (num > 0)
							{
								componentInChildren.CurrentHP -= num;
								componentInChildren.ActiveProgessBarHp();
							}
						}
					}
				}
			}
		}
	}

	private void Start()
	{
		killGunLaser += KillEnemy;
		numberLasers = childLasers.Length;
	}

	private void KillEnemy()
	{
		// This counts the active children; with three all inactive, num drops from 3 to 0 and the
		// enemy dies.
		int num = childLasers.Length;
		for (int i = 0; i < childLasers.Length; i++)
		{
			if (!childLasers[i].gameObject.activeInHierarchy)
			{
				num--;
			}
		}
		if (num == 0)
		{
			Die();
			PersistentSingleton<GameStatistic>.Instance.enemyAircraftKilledNumber++;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		for (int i = 0; i < childLasers.Length; i++)
		{
			childLasers[i].GetTrigger();
		}
	}

	[SkyGameKit.EnemyAction]
	public void DieByDeadZone()
	{
		Die(SkyGameKit.EnemyKilledBy.DeadZone);
	}

	public override void Die(SkyGameKit.EnemyKilledBy type = SkyGameKit.EnemyKilledBy.Player)
	{
		base.Die(type);
		for (int i = 0; i < childLasers.Length; i++)
		{
			childLasers[i].gameObject.SetActive(false);
		}
	}

	[SkyGameKit.EnemyAction]
	public void ActiveLaserRotate(int index)
	{
		childLasers[index].laserRotate.SetActive(true);
	}

	[SkyGameKit.EnemyAction]
	public void ControlChildLaser(int indexLaser, Vector3 positonLaser, int[] connectBranchIndexs)
	{
		ChildEnemyMultipleLaser childEnemyMultipleLaser = childLasers[indexLaser];
		// An out-of-range index throws on the line above, before this check runs.
		if (!(childEnemyMultipleLaser != null) || connectBranchIndexs == null)
		{
			return;
		}
		// positonLaser is an offset from MotherTurn's position.
		childEnemyMultipleLaser.transform.position = positonLaser + MotherTurn.transform.position;
		// Links are rebuilt on each call, and a repeated index in connectBranchIndexs is linked
		// only once.
		childEnemyMultipleLaser.pointLaserConnects.Clear();
		if (!childEnemyMultipleLaser.gameObject.activeInHierarchy)
		{
			childEnemyMultipleLaser.gameObject.SetActive(true);
		}
		for (int i = 0; i < connectBranchIndexs.Length; i++)
		{
			ChildEnemyMultipleLaser item = childLasers[connectBranchIndexs[i]];
			if (!childEnemyMultipleLaser.pointLaserConnects.Contains(item))
			{
				childEnemyMultipleLaser.pointLaserConnects.Add(item);
			}
		}
		childEnemyMultipleLaser.ActiveLaser();
	}
}

/*
 * Bomber device. Each useDevice event from the play UI spawns an explosion effect at (0, -12.5)
 * and starts repeated damage passes over running enemies that are on camera. Damage and duration
 * come from the upgrade data for the device level, plus the pilot-rank bonus. Every completed pass
 * also releases all enemy bullets from the bullet pool.
 */
using System.Collections;
using PathologicalGames;
using SkyGameKit;
using UnityEngine;

public class DeviceB52 : DeviceStats
{
	[SerializeField]
	private float bonusDameRatio;

	public int power;

	public GameObject exploseB52;

	public float duration = 1f;

	public float timeDelayMinusHp = 1f;

	private Vector2 pos = new Vector2(0f, -12.5f);

	protected override void Awake()
	{
		base.Awake();
		duration = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).duration;
		power = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).damage;
		bonusDameRatio = PilotRankSheet.Get(UserInfoDataWrapper.GetUserInfo().pilotRank).bonusDamageRatio;
		power += (int)(power * bonusDameRatio);
	}

	private void OnEnable()
	{
		SgkSingleton<UIStatePlayInGame>.Instance.useDevice += ActiveHandleDevice;
	}

	private void OnDisable()
	{
		if (SgkSingleton<UIStatePlayInGame>.Instance != null && SgkSingleton<UIStatePlayInGame>.Instance.useDevice != null)
		{
			SgkSingleton<UIStatePlayInGame>.Instance.useDevice -= ActiveHandleDevice;
		}
	}

	private void ActiveHandleDevice()
	{
		if (exploseB52 != null)
		{
			PoolManager.Pools["ItemPool"].Spawn(exploseB52, pos, Quaternion.identity);
		}
		HandleDevice();
	}

	private void HandleDevice()
	{
		// The explosion effect is already spawned even when this object is inactive and no damage
		// passes start.
		if (base.gameObject.activeInHierarchy)
		{
			StartCoroutine(Wait());
		}
	}

	private IEnumerator Wait()
	{
		// The pass at time 0 is included. For example, duration 3 with interval 1 hits at 3, 2, 1
		// and 0, which is four passes one second apart.
		for (float time = duration; time >= 0f; time -= timeDelayMinusHp)
		{
			MinusHP();
			yield return new WaitForSeconds(timeDelayMinusHp);
		}
	}

	private void MinusHP()
	{
		try
		{
			// The loop walks AliveEnemy from the end. If an ArgumentOutOfRangeException escapes,
			// the remaining enemies and the bullet release are skipped for that pass.
			for (int num = SgkSingleton<LevelManager>.Instance.AliveEnemy.Count - 1; num >= 0; num--)
			{
				EnemyBehavior enemyBehavior = SgkSingleton<LevelManager>.Instance.AliveEnemy[num] as EnemyBehavior;
				if (enemyBehavior.stateEnemy == EnemyBehavior.StateEnemy.Running)
				{
					Vector3 vector = Camera.main.WorldToViewportPoint(SgkSingleton<LevelManager>.Instance.AliveEnemy[num].transform.position);
					// This accepts enemies up to 4% of the viewport beyond each edge, and only
					// those in front of the camera (z > 0).
					if (vector.x > -0.04f && vector.x < 1.04f && vector.y > -0.04f && vector.y < 1.04f && vector.z > 0f)
					{
						// An enemy with id Rocket loses all of its HP, whatever power is.
						if (enemyBehavior.id.Equals("Rocket"))
						{
							enemyBehavior.CurrentHP -= enemyBehavior.CurrentHP;
						}
						else
						{
							enemyBehavior.CurrentHP -= power;
						}
					}
				}
			}
			UbhSingletonMonoBehavior<UbhObjectPool>.instance.ReleaseAllBulletEnemy(false);
		}
		catch (System.ArgumentOutOfRangeException)
		{
		}
	}
}

/*
 * Flamethrower device. Awake sets power from the upgrade data plus the pilot-rank bonus, and sets
 * bonusPower to bonusRatio of that total. Each useDevice event turns Gun on, counts the duration
 * down frame by frame with Time.deltaTime, and then turns Gun off.
 */
using System.Collections;
using PathologicalGames;
using UnityEngine;

public class DeviceFlamethrower : DeviceStats
{
	[SerializeField]
	private float bonusDameRatio;

	public int power;

	public int bonusPower;

	public GameObject Gun;

	public float duration = 6f;

	public float bonusRatio = 0.2f;

	private float timer;

	protected override void Awake()
	{
		base.Awake();
		duration = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).duration;
		power = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).damage;
		bonusDameRatio = PilotRankSheet.Get(UserInfoDataWrapper.GetUserInfo().pilotRank).bonusDamageRatio;
		power += (int)(power * bonusDameRatio);
		// This is computed after the rank bonus is added. For example, power 100 with the default
		// ratio 0.2 gives bonusPower 20.
		bonusPower = (int)(power * bonusRatio);
	}

	private void OnEnable()
	{
		SkyGameKit.SgkSingleton<UIStatePlayInGame>.Instance.useDevice += ActiveHandleDevice;
	}

	private void OnDisable()
	{
		if (SkyGameKit.SgkSingleton<UIStatePlayInGame>.Instance != null && SkyGameKit.SgkSingleton<UIStatePlayInGame>.Instance.useDevice != null)
		{
			SkyGameKit.SgkSingleton<UIStatePlayInGame>.Instance.useDevice -= ActiveHandleDevice;
		}
	}

	private void ActiveHandleDevice()
	{
		Gun.SetActive(true);
		StartCoroutine(Wait());
	}

	private IEnumerator Wait()
	{
		// The timer is one field shared by all running Wait coroutines, and each new activation
		// resets it to the full duration.
		timer = duration;
		while (timer > 0f)
		{
			timer -= Time.deltaTime;
			yield return null;
		}
		if (base.gameObject.activeInHierarchy)
		{
			Gun.SetActive(false);
		}
	}
}

/*
 * Coil-overload device. Awake computes damage once, from the upgrade data plus the pilot-rank
 * bonus. Each useDevice event spawns the active prefab from ItemPool at (0, -11, 0) and hands that
 * damage to the prefab's TakeDameDeviceCoilOverload component.
 */
using PathologicalGames;
using SkyGameKit;
using UnityEngine;

public class DeviceCoilOverload : DeviceStats
{
	[SerializeField]
	private float bonusDameRatio;

	public int power;

	public GameObject activeDevice;

	private Transform lighting;

	protected override void Awake()
	{
		base.Awake();
		power = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).damage;
		bonusDameRatio = PilotRankSheet.Get(UserInfoDataWrapper.GetUserInfo().pilotRank).bonusDamageRatio;
		power += (int)(power * bonusDameRatio);
	}

	private void OnEnable()
	{
		SgkSingleton<UIStatePlayInGame>.Instance.useDevice += HandleDevice;
	}

	private void OnDisable()
	{
		if (SgkSingleton<UIStatePlayInGame>.Instance != null && SgkSingleton<UIStatePlayInGame>.Instance.useDevice != null)
		{
			SgkSingleton<UIStatePlayInGame>.Instance.useDevice -= HandleDevice;
		}
	}

	private void HandleDevice()
	{
		lighting = PoolManager.Pools["ItemPool"].Spawn(activeDevice, new Vector3(0f, -11f, 0f), Quaternion.identity);
		// The spawned prefab must carry TakeDameDeviceCoilOverload. The field lighting holds only
		// the most recent spawn.
		lighting.GetComponent<TakeDameDeviceCoilOverload>().power = power;
	}
}

/*
 * Each useDevice event from the play UI spawns the left and right bouncing-shot prefabs from
 * ItemPool at (-3, -10) and (3, -10). A side whose prefab is unset is skipped. The handler is
 * subscribed while this component is enabled.
 */
using PathologicalGames;
using SkyGameKit;
using UnityEngine;

public class DeviceBouncingShot : DeviceStats
{
	public GameObject bouncingShotLeft;

	public GameObject bouncingShotRight;

	protected override void Awake()
	{
		base.Awake();
	}

	private void OnEnable()
	{
		SgkSingleton<UIStatePlayInGame>.Instance.useDevice += HandleDevice;
	}

	private void OnDisable()
	{
		// The null checks let disabling pass quietly when the UI singleton or its event is already
		// gone.
		if (SgkSingleton<UIStatePlayInGame>.Instance != null && SgkSingleton<UIStatePlayInGame>.Instance.useDevice != null)
		{
			SgkSingleton<UIStatePlayInGame>.Instance.useDevice -= HandleDevice;
		}
	}

	private void HandleDevice()
	{
		if (bouncingShotLeft != null)
		{
			PoolManager.Pools["ItemPool"].Spawn(bouncingShotLeft, new Vector2(-3f, -10f), Quaternion.identity);
		}
		if (bouncingShotRight != null)
		{
			PoolManager.Pools["ItemPool"].Spawn(bouncingShotRight, new Vector2(3f, -10f), Quaternion.identity);
		}
	}
}

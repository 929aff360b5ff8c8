/*
 * Emergency-restoration device. Awake reads a duration and a health ratio from the upgrade data
 * into static fields, so the latest Awake of any instance sets what every reader sees. Each
 * useDevice event invokes the static action and shows activeDevice for the duration.
 */
using System.Collections;
using System;
using UnityEngine;

public class DeviceEmergencyRestoration : DeviceStats
{
	public static float ratioHealth;

	/// <summary>
	/// The empty default delegate lets the action be invoked when it has no subscribers.
	/// </summary>
	public static Action useDeviceEmergencyRestoration = delegate
	{
	};

	public GameObject activeDevice;

	public static float duration = 6f;

	protected override void Awake()
	{
		base.Awake();
		duration = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).duration;
		ratioHealth = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).ratioByTime;
	}

	private void OnEnable()
	{
		SkyGameKit.SgkSingleton<UIStatePlayInGame>.Instance.useDevice += HandleDevice;
		// The effect object starts hidden on every enable.
		activeDevice.SetActive(false);
	}

	private void OnDisable()
	{
		if (SkyGameKit.SgkSingleton<UIStatePlayInGame>.Instance != null && SkyGameKit.SgkSingleton<UIStatePlayInGame>.Instance.useDevice != null)
		{
			SkyGameKit.SgkSingleton<UIStatePlayInGame>.Instance.useDevice -= HandleDevice;
		}
	}

	private void HandleDevice()
	{
		useDeviceEmergencyRestoration();
		// Listeners of the static action are notified even when this object is inactive and the
		// effect is not shown.
		if (base.gameObject.activeInHierarchy)
		{
			StartCoroutine(Wait());
		}
	}

	private IEnumerator Wait()
	{
		activeDevice.SetActive(true);
		yield return new WaitForSeconds(duration);
		activeDevice.SetActive(false);
	}
}

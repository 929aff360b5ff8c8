/*
 * Per-device upgrade arrays for damage, health and timings, keyed by string ID in a static table
 * that GetDictionary returns directly. A missing ID makes Get throw.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class DeviceUpgradeInfoSheet
{
	public string ID;
	public int[] damage;
	public int[] health;
	public float[] duration;
	public float[] coolDown;
	public float[] ratioByTime;

	static Dictionary<string, DeviceUpgradeInfoSheet> dictionary = new Dictionary<string, DeviceUpgradeInfoSheet>();

	public static DeviceUpgradeInfoSheet Get(string ID)
	{
		return dictionary[ID];
	}

	
	public static Dictionary<string, DeviceUpgradeInfoSheet> GetDictionary()
	{
		return dictionary;
	}
}

/*
 * Per-device value arrays keyed by string ID in a static table. Get throws KeyNotFoundException on
 * an unknown ID and ArgumentNullException on null.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class DeviceUpgradeFakeinfoSheet
{
	public string ID;
	public int[] power;
	public int[] damage;
	public int[] dps;
	public int[] shield;
	public int[] duration;

	static Dictionary<string, DeviceUpgradeFakeinfoSheet> dictionary = new Dictionary<string, DeviceUpgradeFakeinfoSheet>();

	public static DeviceUpgradeFakeinfoSheet Get(string ID)
	{
		return dictionary[ID];
	}

	
	public static Dictionary<string, DeviceUpgradeFakeinfoSheet> GetDictionary()
	{
		return dictionary;
	}
}

/*
 * Holds per-level device upgrade costs in a static dictionary keyed by level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GameUnitToUpgradeDeviceSheet
{
	public int level;
	public int moneyToUpgrade;
	public int moduleToPromote;

	static Dictionary<int, GameUnitToUpgradeDeviceSheet> dictionary = new Dictionary<int, GameUnitToUpgradeDeviceSheet>();

	public static GameUnitToUpgradeDeviceSheet Get (int level)
	{
		// An unknown level throws KeyNotFoundException instead of returning a default row.
		return dictionary [level];
	}

	public static Dictionary<int, GameUnitToUpgradeDeviceSheet> GetDictionary ()
	{
		return dictionary;
	}
}

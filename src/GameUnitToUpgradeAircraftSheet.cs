/*
 * Holds per-level upgrade costs, goldToUpgrade and moduleToPromote, in one static dictionary keyed
 * by level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GameUnitToUpgradeAircraftSheet
{
	public int level;
	public int goldToUpgrade;
	public int moduleToPromote;

	static Dictionary<int, GameUnitToUpgradeAircraftSheet> dictionary = new Dictionary<int, GameUnitToUpgradeAircraftSheet>();

	public static GameUnitToUpgradeAircraftSheet Get (int level)
	{
		return dictionary [level];
	}

	/// <summary>
	/// Returns the shared dictionary itself, so changes made through it affect every later Get.
	/// </summary>
	public static Dictionary<int, GameUnitToUpgradeAircraftSheet> GetDictionary ()
	{
		return dictionary;
	}
}

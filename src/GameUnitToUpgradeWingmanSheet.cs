/*
 * Holds per-level wingman upgrade costs in a static dictionary keyed by level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GameUnitToUpgradeWingmanSheet
{
	public int level;
	public int moneyToUpgrade;
	public int moduleToPromote;

	static Dictionary<int, GameUnitToUpgradeWingmanSheet> dictionary = new Dictionary<int, GameUnitToUpgradeWingmanSheet>();

	public static GameUnitToUpgradeWingmanSheet Get (int level)
	{
		return dictionary [level];
	}

	/// <summary>
	/// Every call hands out the same dictionary instance, so all callers see the same rows.
	/// </summary>
	public static Dictionary<int, GameUnitToUpgradeWingmanSheet> GetDictionary ()
	{
		return dictionary;
	}
}

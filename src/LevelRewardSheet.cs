/*
 * Holds one reward row per level, with rows kept in a static dictionary keyed by level and shared
 * by all callers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LevelRewardSheet
{
	public int level;
	/// <summary>
	/// Easy, Medium and Hard each repeat the same block: four single-value amounts followed by four
	/// _ID string arrays, each next to an _Number int array.
	/// </summary>
	public int gold_Easy;
	public int gem_Easy;
	public int honor_Easy;
	public int energy_Easy;
	/// <summary>
	/// Nothing in this class ties the length of an _ID array to that of its _Number array, so any
	/// code that walks them together must check both lengths.
	/// </summary>
	public string[] moduleAircraft_ID_Easy;
	public int[] moduleAircraft_Number_Easy;
	public string[] moduleWingman_ID_Easy;
	public int[] moduleWingman_Number_Easy;
	public string[] moduleDevice_ID_Easy;
	public int[] moduleDevice_Number_Easy;
	public string[] boost_ID_Easy;
	public int[] boost_Number_Easy;
	public int gold_Medium;
	public int gem_Medium;
	public int honor_Medium;
	public int energy_Medium;
	public string[] moduleAircraft_ID_Medium;
	public int[] moduleAircraft_Number_Medium;
	public string[] moduleWingman_ID_Medium;
	public int[] moduleWingman_Number_Medium;
	public string[] moduleDevice_ID_Medium;
	public int[] moduleDevice_Number_Medium;
	public string[] boost_ID_Medium;
	public int[] boost_Number_Medium;
	public int gold_Hard;
	public int gem_Hard;
	public int honor_Hard;
	public int energy_Hard;
	public string[] moduleAircraft_ID_Hard;
	public int[] moduleAircraft_Number_Hard;
	public string[] moduleWingman_ID_Hard;
	public int[] moduleWingman_Number_Hard;
	public string[] moduleDevice_ID_Hard;
	public int[] moduleDevice_Number_Hard;
	public string[] boost_ID_Hard;
	public int[] boost_Number_Hard;

	static Dictionary<int, LevelRewardSheet> dictionary = new Dictionary<int, LevelRewardSheet>();

	public static LevelRewardSheet Get (int level)
	{
		// An unknown level throws KeyNotFoundException rather than returning an empty reward.
		return dictionary [level];
	}

	public static Dictionary<int, LevelRewardSheet> GetDictionary ()
	{
		return dictionary;
	}
}

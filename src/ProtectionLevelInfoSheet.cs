/*
 * Holds one row per difficult value with min/max ranges for each reward kind plus entry costs, all
 * kept in a static dictionary keyed by difficult.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ProtectionLevelInfoSheet
{
	public int difficult;
	public int pilotRankRequired;
	public int enemyInfoChapter;
	/// <summary>
	/// Each reward kind is stored as a Min field followed by a Max field; nothing in this class
	/// checks that Min is at most Max.
	/// </summary>
	public int moneyMin;
	public int moneyMax;
	public int boosterMin;
	public int boosterMax;
	public int goldenModuleAircraftMin;
	public int goldenModuleAircraftMax;
	public int goldenModuleWingmanMin;
	public int goldenModuleWingmanMax;
	public int goldenModuleDeviceMin;
	public int goldenModuleDeviceMax;
	public int gemMin;
	public int gemMax;
	public int[] ratioHpRemain;
	public int goldToCollect;
	public int hostStartHp;
	public int gemToPlay;

	static Dictionary<int, ProtectionLevelInfoSheet> dictionary = new Dictionary<int, ProtectionLevelInfoSheet>();

	public static ProtectionLevelInfoSheet Get (int difficult)
	{
		// An unknown difficult value throws KeyNotFoundException.
		return dictionary [difficult];
	}

	public static Dictionary<int, ProtectionLevelInfoSheet> GetDictionary ()
	{
		return dictionary;
	}
}

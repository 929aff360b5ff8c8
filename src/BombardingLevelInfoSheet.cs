/*
 * Holds one bombarding difficulty's requirements and reward ranges as a serializable row, kept in
 * a static table keyed by difficult. Get and GetDictionary read that same table.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class BombardingLevelInfoSheet
{
	public int difficult;
	public int pilotRankRequired;
	public int enemyInfoChapter;
	public int moneyMin;
	public int moneyMax;
	public int boosterMin;
	public int boosterMax;
	public int moduleAircraftMin;
	public int moduleAircraftMax;
	public int moduleWingmanMin;
	public int moduleWingmanMax;
	public int moduleDeviceMin;
	public int moduleDeviceMax;
	public int gemMin;
	public int gemMax;
	/// <summary>
	/// An array, unlike the other counts here, so one row can carry several values.
	/// </summary>
	public int[] numberOfBase;
	public int goldToCollect;
	public int gemToPlay;

	static Dictionary<int, BombardingLevelInfoSheet> dictionary = new Dictionary<int, BombardingLevelInfoSheet>();

	public static BombardingLevelInfoSheet Get(int difficult)
	{
		// A difficulty without a row throws KeyNotFoundException.
		return dictionary[difficult];
	}

	
	public static Dictionary<int, BombardingLevelInfoSheet> GetDictionary()
	{
		return dictionary;
	}
}

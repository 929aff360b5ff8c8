/*
 * Describes one aircraft's starting and unlock data as a serializable row, stored in a static
 * table keyed by idByInteger. Get reads from it, and GetDictionary returns that same table, so
 * entries added through it become visible to Get.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class AircraftInfoInitSheet
{
	public int idByInteger;
	public string name;
	public string description;
	public int startRank;
	public int startSubrank;
	public string missionID;
	public int stateByInteger;
	public int moduleNumber;
	public int rankToUnlock;
	public bool canBuy;
	public int moneyToBuy;
	public int gemToBuy;
	public int craftsToCombine;
	public float skillCooldown;
	public float skillActiveTime;
	public string buildState;

	static Dictionary<int, AircraftInfoInitSheet> dictionary = new Dictionary<int, AircraftInfoInitSheet>();

	public static AircraftInfoInitSheet Get(int idByInteger)
	{
		// An id with no row throws KeyNotFoundException instead of returning null.
		return dictionary[idByInteger];
	}

	
	public static Dictionary<int, AircraftInfoInitSheet> GetDictionary()
	{
		return dictionary;
	}
}

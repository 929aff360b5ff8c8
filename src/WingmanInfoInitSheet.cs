/*
 * Holds each wingman's starting data (rank, unlock condition, prices, state) in a static table
 * keyed by an integer rather than by a string.
 */
using System.Collections.Generic;

[System.Serializable]
public class WingmanInfoInitSheet
{
	public int idByInteger;
	public string ID;
	public string name;
	public string description;
	public int startRank;
	public int startSubrank;
	public string missionID;
	public int stateByInteger;
	public int moduleNumber;
	public string conditionToUnlock;
	public int rankToUnlock;
	public int moneyToBuy;
	public int gemToBuy;
	public int craftsToCombine;
	public bool canBuy;
	public string buildState;

	static Dictionary<int, WingmanInfoInitSheet> dictionary = new Dictionary<int, WingmanInfoInitSheet>();

	/// <summary>
	/// Looks up by the integer passed in, so the string ID column plays no part here; a missing key
	/// throws KeyNotFoundException.
	/// </summary>
	public static WingmanInfoInitSheet Get(int idByInteger)
	{
		return dictionary[idByInteger];
	}

	public static Dictionary<int, WingmanInfoInitSheet> GetDictionary()
	{
		return dictionary;
	}
}

/*
 * Describes one device's starting and unlock data in a serializable row, stored by idByInteger in
 * a static table. The row also carries a string ID, but Get looks rows up by the integer only.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class DeviceInfoInitSheet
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

	static Dictionary<int, DeviceInfoInitSheet> dictionary = new Dictionary<int, DeviceInfoInitSheet>();

	public static DeviceInfoInitSheet Get(int idByInteger)
	{
		return dictionary[idByInteger];
	}

	
	public static Dictionary<int, DeviceInfoInitSheet> GetDictionary()
	{
		return dictionary;
	}
}

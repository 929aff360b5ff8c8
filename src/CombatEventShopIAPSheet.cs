/*
 * Maps a string ID to a store product row in a static table. Lookups use the default string
 * comparer, so IDs are case-sensitive and a null ID throws.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class CombatEventShopIAPSheet
{
	public string ID;
	public int number;
	public string productID;

	static Dictionary<string, CombatEventShopIAPSheet> dictionary = new Dictionary<string, CombatEventShopIAPSheet>();

	public static CombatEventShopIAPSheet Get(string ID)
	{
		return dictionary[ID];
	}

	
	public static Dictionary<string, CombatEventShopIAPSheet> GetDictionary()
	{
		return dictionary;
	}
}

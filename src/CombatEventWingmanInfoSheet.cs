/*
 * One combat-event wingman row with its id and damage, stored by numberOrder in a static table
 * that Get and GetDictionary share.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class CombatEventWingmanInfoSheet
{
	public int numberOrder;
	public string id;
	public int damage;

	static Dictionary<int, CombatEventWingmanInfoSheet> dictionary = new Dictionary<int, CombatEventWingmanInfoSheet>();

	public static CombatEventWingmanInfoSheet Get(int numberOrder)
	{
		return dictionary[numberOrder];
	}

	
	public static Dictionary<int, CombatEventWingmanInfoSheet> GetDictionary()
	{
		return dictionary;
	}
}

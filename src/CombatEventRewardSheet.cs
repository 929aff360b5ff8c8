/*
 * One combat-event reward row keyed by id in a static table. Get throws KeyNotFoundException for
 * an id with no row, and GetDictionary returns the table itself.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class CombatEventRewardSheet
{
	public int id;
	public int point;
	public string reward;
	public string kindOfModule;
	public int number;
	public int numberOfKind;

	static Dictionary<int, CombatEventRewardSheet> dictionary = new Dictionary<int, CombatEventRewardSheet>();

	public static CombatEventRewardSheet Get(int id)
	{
		return dictionary[id];
	}

	
	public static Dictionary<int, CombatEventRewardSheet> GetDictionary()
	{
		return dictionary;
	}
}

/*
 * One combat-event boss row with damage, hp and drop settings, keyed by numberOrder in a static
 * table shared through Get and GetDictionary.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class CombatEventBossInfoSheet
{
	public int numberOrder;
	/// <summary>
	/// damage and hp are long, so their values may exceed int.MaxValue.
	/// </summary>
	public long damage;
	public long hp;
	public float ratioDropGold;
	public float ratioDropGem;
	public int minGold;
	public int maxGold;
	public int minGem;
	public int maxGem;

	static Dictionary<int, CombatEventBossInfoSheet> dictionary = new Dictionary<int, CombatEventBossInfoSheet>();

	public static CombatEventBossInfoSheet Get(int numberOrder)
	{
		return dictionary[numberOrder];
	}

	
	public static Dictionary<int, CombatEventBossInfoSheet> GetDictionary()
	{
		return dictionary;
	}
}

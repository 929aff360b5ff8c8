/*
 * One combat-event player row stored by numberOrder in a static table. Unlike the per-aircraft
 * level rows, HP here is a single int while hitDamage stays an array.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class CombatEventPlayerInfoSheet
{
	public int numberOrder;
	public string id;
	public int HP;
	public int skillDamage;
	public int skillCooldown;
	public int crashingDamage;
	public int[] hitDamage;
	public int hpLostPerSecond;

	static Dictionary<int, CombatEventPlayerInfoSheet> dictionary = new Dictionary<int, CombatEventPlayerInfoSheet>();

	public static CombatEventPlayerInfoSheet Get(int numberOrder)
	{
		return dictionary[numberOrder];
	}

	
	public static Dictionary<int, CombatEventPlayerInfoSheet> GetDictionary()
	{
		return dictionary;
	}
}

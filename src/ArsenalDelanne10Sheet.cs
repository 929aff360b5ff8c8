/*
 * Stores per-level aircraft stats as serializable rows in one static table keyed by level, shared
 * by Get and GetDictionary.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class ArsenalDelanne10Sheet
{
	public int level;
	public int[] HP;
	public int skillDamage;
	public int skillCooldown;
	public int crashingDamage;
	public int[] hitDamage;
	public int fakePower;
	public int fakeDPS;
	public int fakeDmg;
	public int fakehealth;

	static Dictionary<int, ArsenalDelanne10Sheet> dictionary = new Dictionary<int, ArsenalDelanne10Sheet>();

	public static ArsenalDelanne10Sheet Get(int level)
	{
		// An absent level throws KeyNotFoundException rather than returning null.
		return dictionary[level];
	}

	
	public static Dictionary<int, ArsenalDelanne10Sheet> GetDictionary()
	{
		return dictionary;
	}
}

/*
 * Holds one level's stat row for an aircraft and a static table of such rows keyed by level, which
 * Get and GetDictionary both use.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class AH64DApacheLongbowSheet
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

	static Dictionary<int, AH64DApacheLongbowSheet> dictionary = new Dictionary<int, AH64DApacheLongbowSheet>();

	public static AH64DApacheLongbowSheet Get(int level)
	{
		// A level with no row in the table throws KeyNotFoundException.
		return dictionary[level];
	}

	
	public static Dictionary<int, AH64DApacheLongbowSheet> GetDictionary()
	{
		return dictionary;
	}
}

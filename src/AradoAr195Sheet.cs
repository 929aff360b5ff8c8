/*
 * Carries per-level stat rows for an aircraft in a static table keyed by level. GetDictionary
 * exposes that same table, so whatever fills it also defines what Get can find.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class AradoAr195Sheet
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

	static Dictionary<int, AradoAr195Sheet> dictionary = new Dictionary<int, AradoAr195Sheet>();

	public static AradoAr195Sheet Get(int level)
	{
		// Throws KeyNotFoundException for an absent level.
		return dictionary[level];
	}

	
	public static Dictionary<int, AradoAr195Sheet> GetDictionary()
	{
		return dictionary;
	}
}

/*
 * Per-level aircraft stat rows, kept in a static table keyed by level and read through Get or
 * GetDictionary.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class B25MitchellSheet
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

	static Dictionary<int, B25MitchellSheet> dictionary = new Dictionary<int, B25MitchellSheet>();

	public static B25MitchellSheet Get(int level)
	{
		// A level with no row throws KeyNotFoundException.
		return dictionary[level];
	}

	
	public static Dictionary<int, B25MitchellSheet> GetDictionary()
	{
		return dictionary;
	}
}

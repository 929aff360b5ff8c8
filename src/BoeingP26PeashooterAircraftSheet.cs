/*
 * One serializable stat row per aircraft level, stored in a static table keyed by level. Get
 * indexes it directly, and GetDictionary returns the same table.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class BoeingP26PeashooterAircraftSheet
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

	static Dictionary<int, BoeingP26PeashooterAircraftSheet> dictionary = new Dictionary<int, BoeingP26PeashooterAircraftSheet>();

	public static BoeingP26PeashooterAircraftSheet Get(int level)
	{
		// An absent level throws KeyNotFoundException instead of returning null.
		return dictionary[level];
	}

	
	public static Dictionary<int, BoeingP26PeashooterAircraftSheet> GetDictionary()
	{
		return dictionary;
	}
}

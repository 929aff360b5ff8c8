/*
 * Holds one aircraft stat row per level in a static int-keyed dictionary; HP and hitDamage are
 * arrays, the other stats single ints.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class F86F25SabreSheet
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

    static Dictionary<int, F86F25SabreSheet> dictionary = new Dictionary<int, F86F25SabreSheet>();

	public static F86F25SabreSheet Get (int level)
	{
		// A level missing from the dictionary throws KeyNotFoundException, so rows must be stored
		// before lookup.
		return dictionary [level];
	}

	public static Dictionary<int, F86F25SabreSheet> GetDictionary ()
	{
		return dictionary;
	}
}

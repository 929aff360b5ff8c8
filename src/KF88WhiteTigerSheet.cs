/*
 * Keeps this aircraft's stat rows per level in a static dictionary; HP and hitDamage are int
 * arrays, the rest single ints.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class KF88WhiteTigerSheet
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

    static Dictionary<int, KF88WhiteTigerSheet> dictionary = new Dictionary<int, KF88WhiteTigerSheet>();

	public static KF88WhiteTigerSheet Get (int level)
	{
		// A missing level throws KeyNotFoundException.
		return dictionary [level];
	}

	public static Dictionary<int, KF88WhiteTigerSheet> GetDictionary ()
	{
		return dictionary;
	}
}

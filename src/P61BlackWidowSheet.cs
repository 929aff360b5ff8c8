/*
 * Holds this aircraft's per-level stats, including the fake* values, in one static dictionary
 * keyed by level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class P61BlackWidowSheet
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

    static Dictionary<int, P61BlackWidowSheet> dictionary = new Dictionary<int, P61BlackWidowSheet>();

	public static P61BlackWidowSheet Get (int level)
	{
		// Indexes directly, so a missing level throws KeyNotFoundException rather than returning
		// null.
		return dictionary [level];
	}

	public static Dictionary<int, P61BlackWidowSheet> GetDictionary ()
	{
		return dictionary;
	}
}

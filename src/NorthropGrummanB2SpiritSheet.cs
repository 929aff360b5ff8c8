/*
 * Holds per-level stats for this aircraft in a static dictionary keyed by level; unlike the other
 * aircraft rows, it has no fake* fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class NorthropGrummanB2SpiritSheet
{
	public int level;
	public int[] HP;
	public int skillDamage;
	public int skillCooldown;
	public int crashingDamage;
	public int[] hitDamage;

	static Dictionary<int, NorthropGrummanB2SpiritSheet> dictionary = new Dictionary<int, NorthropGrummanB2SpiritSheet>();

	public static NorthropGrummanB2SpiritSheet Get (int level)
	{
		// An unknown level throws KeyNotFoundException.
		return dictionary [level];
	}

	public static Dictionary<int, NorthropGrummanB2SpiritSheet> GetDictionary ()
	{
		return dictionary;
	}
}

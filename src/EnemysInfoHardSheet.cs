/*
 * Holds one hard-difficulty enemy row in a static dictionary keyed by ID, shared across the
 * program.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class EnemysInfoHardSheet
{
	public string ID;
	public string name;
	public int[] damageHits;
	public long[] HP;
	public int[] damageCrash;
    public string crashingType;

	static Dictionary<string, EnemysInfoHardSheet> dictionary = new Dictionary<string, EnemysInfoHardSheet>();

	public static EnemysInfoHardSheet Get (string ID)
	{
		return dictionary [ID];
	}

	/// <summary>
	/// Returns the live dictionary, not a copy, so rows added through it are the ones Get later
	/// finds.
	/// </summary>
	public static Dictionary<string, EnemysInfoHardSheet> GetDictionary ()
	{
		return dictionary;
	}
}

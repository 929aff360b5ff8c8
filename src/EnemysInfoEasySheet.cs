/*
 * Holds one easy-difficulty enemy row; every row sits in one static dictionary keyed by ID and
 * shared by all callers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class EnemysInfoEasySheet
{
	public string ID;
	public string name;
	public int[] damageHits;
	public long[] HP;
	public int[] damageCrash;
	public string crashingType;
	public int damageHitOfPlayerRatio;

	static Dictionary<string, EnemysInfoEasySheet> dictionary = new Dictionary<string, EnemysInfoEasySheet>();

	public static EnemysInfoEasySheet Get (string ID)
	{
		// An unknown ID throws KeyNotFoundException and a null ID throws ArgumentNullException, so
		// check the key before calling.
		return dictionary [ID];
	}

	public static Dictionary<string, EnemysInfoEasySheet> GetDictionary ()
	{
		return dictionary;
	}
}

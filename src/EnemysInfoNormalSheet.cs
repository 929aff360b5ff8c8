/*
 * Holds one normal-difficulty enemy row, kept in a static string-keyed dictionary that all code
 * shares.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class EnemysInfoNormalSheet
{
	public string ID;
	public string name;
	public int[] damageHits;
	public long[] HP;
	public int[] damageCrash;
	public string crashingType;

	static Dictionary<string, EnemysInfoNormalSheet> dictionary = new Dictionary<string, EnemysInfoNormalSheet>();

	public static EnemysInfoNormalSheet Get (string ID)
	{
		// Throws KeyNotFoundException for an unknown ID rather than returning null.
		return dictionary [ID];
	}

	public static Dictionary<string, EnemysInfoNormalSheet> GetDictionary ()
	{
		return dictionary;
	}
}

/*
 * Maps a level to three per-difficulty counts, with all rows held in one static dictionary keyed
 * by level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class EnergyInfoSheet
{
	public int level;
	public int numberUse_Easy;
	public int numberUse_Medium;
	public int numberUse_Hard;

	static Dictionary<int, EnergyInfoSheet> dictionary = new Dictionary<int, EnergyInfoSheet>();

	public static EnergyInfoSheet Get (int level)
	{
		// Any level without a stored row throws KeyNotFoundException.
		return dictionary [level];
	}

	public static Dictionary<int, EnergyInfoSheet> GetDictionary ()
	{
		return dictionary;
	}
}

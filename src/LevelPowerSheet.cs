/*
 * Maps each level to easy, medium and hard float values in one static dictionary keyed by level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LevelPowerSheet
{
	public int level;
	public float easy;
	public float medium;
	public float hard;

	static Dictionary<int, LevelPowerSheet> dictionary = new Dictionary<int, LevelPowerSheet>();

	public static LevelPowerSheet Get (int level)
	{
		// A missing level throws KeyNotFoundException.
		return dictionary [level];
	}

	public static Dictionary<int, LevelPowerSheet> GetDictionary ()
	{
		return dictionary;
	}
}

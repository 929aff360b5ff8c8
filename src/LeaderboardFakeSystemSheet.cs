/*
 * Holds a bonusScore and three float arrays per increaseType, with rows kept in one static
 * dictionary shared by all callers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LeaderboardFakeSystemSheet
{
	public int increaseType;
	public float bonusScore;
	public float[] typeHigher;
	public float[] typeEqual;
	public float[] typeLower;

	static Dictionary<int, LeaderboardFakeSystemSheet> dictionary = new Dictionary<int, LeaderboardFakeSystemSheet>();

	public static LeaderboardFakeSystemSheet Get (int increaseType)
	{
		// Indexes directly, so an increaseType with no row throws KeyNotFoundException.
		return dictionary [increaseType];
	}

	public static Dictionary<int, LeaderboardFakeSystemSheet> GetDictionary ()
	{
		return dictionary;
	}
}

/*
 * Holds a rankPilotMin and rankPilotMax pair per type, stored in a static dictionary keyed by
 * type.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LeaderboardFakeDataSheet
{
	public int type;
	public int rankPilotMin;
	public int rankPilotMax;

	static Dictionary<int, LeaderboardFakeDataSheet> dictionary = new Dictionary<int, LeaderboardFakeDataSheet>();

	public static LeaderboardFakeDataSheet Get (int type)
	{
		// An unknown type throws KeyNotFoundException.
		return dictionary [type];
	}

	public static Dictionary<int, LeaderboardFakeDataSheet> GetDictionary ()
	{
		return dictionary;
	}
}

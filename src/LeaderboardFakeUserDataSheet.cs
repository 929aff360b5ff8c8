/*
 * Holds one name, sex and country entry per No, kept in a static dictionary keyed by No.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LeaderboardFakeUserDataSheet
{
	public int No;
	public string name;
	public string sex;
	public string country;

	static Dictionary<int, LeaderboardFakeUserDataSheet> dictionary = new Dictionary<int, LeaderboardFakeUserDataSheet>();

	public static LeaderboardFakeUserDataSheet Get (int No)
	{
		return dictionary [No];
	}

	public static Dictionary<int, LeaderboardFakeUserDataSheet> GetDictionary ()
	{
		// Returns the live dictionary rather than a copy; entries added through it are what Get
		// finds.
		return dictionary;
	}
}

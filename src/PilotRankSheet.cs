/*
 * Holds one rank row per numberOrder, with requiredHonor, a slot count and two float bonus ratios,
 * in a static dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class PilotRankSheet
{
	public int numberOrder;
	public string name;
	public int requiredHonor;
	public int numberOfSlotCanUnlock;
	public float bonusDamageRatio;
	public float bonusHpRatio;

	static Dictionary<int, PilotRankSheet> dictionary = new Dictionary<int, PilotRankSheet>();

	public static PilotRankSheet Get (int numberOrder)
	{
		// An unknown numberOrder throws KeyNotFoundException, so callers must stay within stored
		// ranks.
		return dictionary [numberOrder];
	}

	public static Dictionary<int, PilotRankSheet> GetDictionary ()
	{
		return dictionary;
	}
}

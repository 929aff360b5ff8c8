/*
 * Holds one quest row per numberOrder, with int arrays for amounts and rewards, in a static
 * dictionary shared by all callers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class QuestSheet
{
	public int numberOrder;
	public string name;
	public string description;
	public int[] amountMission;
	public int[] gold;
	public int[] gem;
	public int[] questPoint;

	static Dictionary<int, QuestSheet> dictionary = new Dictionary<int, QuestSheet>();

	public static QuestSheet Get (int numberOrder)
	{
		// A missing numberOrder throws KeyNotFoundException.
		return dictionary [numberOrder];
	}

	public static Dictionary<int, QuestSheet> GetDictionary ()
	{
		return dictionary;
	}
}

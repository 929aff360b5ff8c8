/*
 * Keeps rows keyed by numberOrder in one static dictionary; each row carries gem, ratio and
 * numberOfSlot values.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GemAdsDataSheet
{
	public int numberOrder;
	public int gem;
	public int ratio;
	public int numberOfSlot;

	static Dictionary<int, GemAdsDataSheet> dictionary = new Dictionary<int, GemAdsDataSheet>();

	public static GemAdsDataSheet Get (int numberOrder)
	{
		// An unknown numberOrder throws KeyNotFoundException.
		return dictionary [numberOrder];
	}

	public static Dictionary<int, GemAdsDataSheet> GetDictionary ()
	{
		return dictionary;
	}
}

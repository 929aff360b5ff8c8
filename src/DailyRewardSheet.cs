/*
 * One month's reward row with item names and values, in a static table keyed by numberOfMonth. An
 * absent month makes Get throw KeyNotFoundException.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class DailyRewardSheet
{
	public int numberOfMonth;
	public string name;
	public string[] items;
	public int[] value;

	static Dictionary<int, DailyRewardSheet> dictionary = new Dictionary<int, DailyRewardSheet>();

	public static DailyRewardSheet Get(int numberOfMonth)
	{
		return dictionary[numberOfMonth];
	}

	
	public static Dictionary<int, DailyRewardSheet> GetDictionary()
	{
		return dictionary;
	}
}

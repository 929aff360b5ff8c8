/*
 * Stores per-chapter supply values (money, gem, ratio, and the daily and close limits) in a static
 * table keyed by chapter.
 */
using System.Collections.Generic;

[System.Serializable]
public class SupplyAdsMechanimSheet
{
	public int chapter;
	public int money;
	public int gem;
	public int ratio;
	public int maxTimeEachDay;
	public int maxTimeClose;

	static Dictionary<int, SupplyAdsMechanimSheet> dictionary = new Dictionary<int, SupplyAdsMechanimSheet>();

	/// <summary>
	/// A chapter with no row throws KeyNotFoundException.
	/// </summary>
	public static SupplyAdsMechanimSheet Get(int chapter)
	{
		return dictionary[chapter];
	}

	public static Dictionary<int, SupplyAdsMechanimSheet> GetDictionary()
	{
		return dictionary;
	}
}

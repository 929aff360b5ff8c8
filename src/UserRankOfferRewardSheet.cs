/*
 * Keeps one offer row per userRank in a static table, with chest kinds, chest counts and two gem
 * prices.
 */
using System.Collections.Generic;

[System.Serializable]
public class UserRankOfferRewardSheet
{
	public int userRank;
	public string[] kindOfChest;
	public int[] numberOfChest;
	public int gemSaleOff;
	public int gemOriginal;

	static Dictionary<int, UserRankOfferRewardSheet> dictionary = new Dictionary<int, UserRankOfferRewardSheet>();

	/// <summary>
	/// A userRank with no row throws KeyNotFoundException.
	/// </summary>
	public static UserRankOfferRewardSheet Get(int userRank)
	{
		return dictionary[userRank];
	}

	public static Dictionary<int, UserRankOfferRewardSheet> GetDictionary()
	{
		return dictionary;
	}
}

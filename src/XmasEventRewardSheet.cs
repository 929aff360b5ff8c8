/*
 * Maps a missionKind string to a number of bells in a static table.
 */
using System.Collections.Generic;

[System.Serializable]
public class XmasEventRewardSheet
{
	public string missionKind;
	public int numberOfBells;

	static Dictionary<string, XmasEventRewardSheet> dictionary = new Dictionary<string, XmasEventRewardSheet>();

	/// <summary>
	/// A missing missionKind throws KeyNotFoundException, and a null one throws
	/// ArgumentNullException.
	/// </summary>
	public static XmasEventRewardSheet Get(string missionKind)
	{
		return dictionary[missionKind];
	}

	public static Dictionary<string, XmasEventRewardSheet> GetDictionary()
	{
		return dictionary;
	}
}

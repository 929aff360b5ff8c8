/*
 * Maps an integer id to a point value and a reward description (module kind and counts) in a
 * static table.
 */
using System.Collections.Generic;

[System.Serializable]
public class XmasEventInfoSheet
{
	public int id;
	public int point;
	public string reward;
	public string kindOfModule;
	public int number;
	public int numberOfKind;

	static Dictionary<int, XmasEventInfoSheet> dictionary = new Dictionary<int, XmasEventInfoSheet>();

	/// <summary>
	/// An id with no row throws KeyNotFoundException.
	/// </summary>
	public static XmasEventInfoSheet Get(int id)
	{
		return dictionary[id];
	}

	public static Dictionary<int, XmasEventInfoSheet> GetDictionary()
	{
		return dictionary;
	}
}

/*
 * Maps a string ID to a wave's name, power and play time in a static table.
 */
using System.Collections.Generic;

[System.Serializable]
public class WaveInfoSheet
{
	public string ID;
	public string name;
	public long power;
	public float playTime;

	static Dictionary<string, WaveInfoSheet> dictionary = new Dictionary<string, WaveInfoSheet>();

	/// <summary>
	/// A missing ID throws KeyNotFoundException, and a null ID throws ArgumentNullException.
	/// </summary>
	public static WaveInfoSheet Get(string ID)
	{
		return dictionary[ID];
	}

	public static Dictionary<string, WaveInfoSheet> GetDictionary()
	{
		return dictionary;
	}
}

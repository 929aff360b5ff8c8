/*
 * Has the same columns as WaveTemplateInfoSheet but is keyed by ID and held in its own static
 * table, so the two tables never share rows.
 */
using System.Collections.Generic;

[System.Serializable]
public class WaveTemplateNew30sSheet
{
	public string ID;
	public string name;
	public float Power;
	public string Feeling;
	public float timeMax;
	public string waveType;
	public int chapterAvailable;

	static Dictionary<string, WaveTemplateNew30sSheet> dictionary = new Dictionary<string, WaveTemplateNew30sSheet>();

	/// <summary>
	/// Missing or null keys throw, as with any Dictionary indexer.
	/// </summary>
	public static WaveTemplateNew30sSheet Get(string ID)
	{
		return dictionary[ID];
	}

	public static Dictionary<string, WaveTemplateNew30sSheet> GetDictionary()
	{
		return dictionary;
	}
}

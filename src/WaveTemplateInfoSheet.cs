/*
 * Maps a WaveID to a wave template row (power, feeling, time limit, type and first chapter) in a
 * static table.
 */
using System.Collections.Generic;

[System.Serializable]
public class WaveTemplateInfoSheet
{
	public string WaveID;
	public string WaveName;
	public float Power;
	public string Feeling;
	public float timeMax;
	public string waveType;
	public int chapterAvailable;

	static Dictionary<string, WaveTemplateInfoSheet> dictionary = new Dictionary<string, WaveTemplateInfoSheet>();

	/// <summary>
	/// Missing or null keys throw, as with any Dictionary indexer.
	/// </summary>
	public static WaveTemplateInfoSheet Get(string WaveID)
	{
		return dictionary[WaveID];
	}

	public static Dictionary<string, WaveTemplateInfoSheet> GetDictionary()
	{
		return dictionary;
	}
}

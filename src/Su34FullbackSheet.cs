/*
 * Holds one level's stats for the Su34Fullback aircraft in a static table keyed by level; both
 * AircraftUpgradeInfoWrapper switches read a row through Get.
 */
using System.Collections.Generic;

[System.Serializable]
public class Su34FullbackSheet
{
	public int level;
	public int[] HP;
	public int skillDamage;
	public int skillCooldown;
	public int crashingDamage;
	public int[] hitDamage;
	public int fakePower;
	public int fakeDPS;
	public int fakeDmg;
	public int fakehealth;

	static Dictionary<int, Su34FullbackSheet> dictionary = new Dictionary<int, Su34FullbackSheet>();

	/// <summary>
	/// Indexes the dictionary directly, so a level with no row throws KeyNotFoundException.
	/// </summary>
	public static Su34FullbackSheet Get(int level)
	{
		return dictionary[level];
	}

	public static Dictionary<int, Su34FullbackSheet> GetDictionary()
	{
		return dictionary;
	}
}

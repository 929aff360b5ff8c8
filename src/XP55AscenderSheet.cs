/*
 * Holds one level's stats for the XP55Ascender; both AircraftUpgradeInfoWrapper switches read the
 * HP, skill, damage and fake columns of a row through Get.
 */
using System.Collections.Generic;

[System.Serializable]
public class XP55AscenderSheet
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

	static Dictionary<int, XP55AscenderSheet> dictionary = new Dictionary<int, XP55AscenderSheet>();

	/// <summary>
	/// A missing level throws KeyNotFoundException.
	/// </summary>
	public static XP55AscenderSheet Get(int level)
	{
		return dictionary[level];
	}

	public static Dictionary<int, XP55AscenderSheet> GetDictionary()
	{
		return dictionary;
	}
}

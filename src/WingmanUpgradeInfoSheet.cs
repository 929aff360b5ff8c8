/*
 * Stores one row per level with an int column for each wingman, so a wingman's value at a level is
 * read by fetching the row with Get and then reading the field named for that wingman.
 */
using System.Collections.Generic;

[System.Serializable]
public class WingmanUpgradeInfoSheet
{
	public int level;
	public int P47Thunderbolt;
	public int F4UCorsair;
	public int FockeWulfFw190;
	public int AlbatrosDIII;
	public int XF5FSkyrocket;
	public int XP56BlackBullet;
	public int XF5U1Pancake;
	public int YakovlevYak9;
	public int XF85Goblin;
	public int SupermarineSpitfire;
	public int LockheedXFVI;
	public int McDonnellDouglasF4;
	public int XFY1Pogo;
	public int MesserschmittBF109;
	public int McDonnellDouglasF15Eagle;
	public int RyanST;
	public int VoughtF7UCutlass;
	public int A10Warthog;
	public int BoeingSikorskyRAH66Comanche;
	public int GrummanF4F;

	static Dictionary<int, WingmanUpgradeInfoSheet> dictionary = new Dictionary<int, WingmanUpgradeInfoSheet>();

	/// <summary>
	/// Adding a wingman means adding a field here; rows are keyed by level, and a missing level
	/// throws KeyNotFoundException.
	/// </summary>
	public static WingmanUpgradeInfoSheet Get(int level)
	{
		return dictionary[level];
	}

	public static Dictionary<int, WingmanUpgradeInfoSheet> GetDictionary()
	{
		return dictionary;
	}
}

/*
 * A per-level table like WingmanUpgradeInfoSheet, but each wingman column is an int array rather
 * than a single int, so one row carries several numbers per wingman at that level.
 */
using System.Collections.Generic;

[System.Serializable]
public class WingmanUpgradeinfofakeSheet
{
	public int level;
	public int[] P47Thunderbolt;
	public int[] F4UCorsair;
	public int[] FockeWulfFw190;
	public int[] AlbatrosDIII;
	public int[] XF5FSkyrocket;
	public int[] XP56BlackBullet;
	public int[] XF5U1Pancake;
	public int[] YakovlevYak9;
	public int[] XF85Goblin;
	public int[] SupermarineSpitfire;
	public int[] LockheedXFVI;
	public int[] McDonnellDouglasF4;
	public int[] XFY1Pogo;
	public int[] MesserschmittBF109;
	public int[] VoughtF7UCutlass;
	public int[] McDonnellDouglasF15Eagle;
	public int[] RyanST;
	public int[] A10Warthog;
	public int[] BoeingSikorskyRAH66Comanche;
	public int[] GrummanF4F;

	static Dictionary<int, WingmanUpgradeinfofakeSheet> dictionary = new Dictionary<int, WingmanUpgradeinfofakeSheet>();

	/// <summary>
	/// GetDictionary returns the live static instance, so edits through it change what this
	/// returns; a missing level throws KeyNotFoundException.
	/// </summary>
	public static WingmanUpgradeinfofakeSheet Get(int level)
	{
		return dictionary[level];
	}

	public static Dictionary<int, WingmanUpgradeinfofakeSheet> GetDictionary()
	{
		return dictionary;
	}
}

/*
 * One booster's display text, price and amount arrays, stored in a static table keyed by
 * numberOrder that Get indexes and GetDictionary exposes.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class BoostInfoSheet
{
	public int numberOrder;
	public string name;
	public string description;
	public int[] gemToBuy;
	public int[] amount;
	public int value;

	static Dictionary<int, BoostInfoSheet> dictionary = new Dictionary<int, BoostInfoSheet>();

	public static BoostInfoSheet Get(int numberOrder)
	{
		return dictionary[numberOrder];
	}

	
	public static Dictionary<int, BoostInfoSheet> GetDictionary()
	{
		return dictionary;
	}
}

/*
 * One combat-event device row with its ID string, numbers and timings, stored by numberOrder in a
 * static table. The string ID is data only and is not the lookup key.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class CombatEventDeviceInfoSheet
{
	public int numberOrder;
	public string ID;
	public int damage;
	public int health;
	public float duration;
	public float coolDown;
	public float ratioByTime;

	static Dictionary<int, CombatEventDeviceInfoSheet> dictionary = new Dictionary<int, CombatEventDeviceInfoSheet>();

	public static CombatEventDeviceInfoSheet Get(int numberOrder)
	{
		return dictionary[numberOrder];
	}

	
	public static Dictionary<int, CombatEventDeviceInfoSheet> GetDictionary()
	{
		return dictionary;
	}
}

/*
 * A named mission unlocks only when every one of its conditions passes against a value looked up
 * by its ConditionKind; a mission with no conditions unlocks.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Mission
{
    public string missionName;
    public List<Condition> conditionList = new List<Condition>();

    public bool canUnlock(Dictionary<ConditionKind, object> valueMap)
    {
        foreach (var c in conditionList)
        {
            object value;
            var status = valueMap.TryGetValue(c.name, out value);
            // A condition with no value in the map fails the whole mission at once.
            if (!status)
            {
                Debug.Log("[Mission] Value Does not exist for condition:" + c.name);
                return false;
            }

            if (!c.canUnlock(value))
            {
                Debug.Log("[Condition] " + c.name + " Return false");
                return false;
            }
            Debug.Log("[Condition] " + c.name + " Return true");
        }

        return true;
    }
}

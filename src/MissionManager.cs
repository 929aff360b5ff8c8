/*
 * Holds inspector-configured missions and answers unlock checks by mission name through a
 * dictionary built in Awake. GetMission and canUnlock both read that dictionary, so Awake or
 * CacheMissionByName must run before either is called.
 */
using System.Collections.Generic;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;

public class MissionManager : MonoBehaviour
{
    public List<Mission> missionList = new List<Mission>();
    Dictionary<string, Mission> missionLookup;

    void Awake()
    {
        CacheMissionByName();
    }


    void CacheMissionByName()
    {
        missionLookup = new Dictionary<string, Mission>();
        foreach (var mission in missionList)
        {
            // Dictionary.Add throws on a duplicate missionName, so mission names must be unique.
            missionLookup.Add(mission.missionName, mission);
        }
    }

    /// <summary>
    /// Returns null when no mission has that name.
    /// </summary>
    public Mission GetMission(string missionName)
    {
        Mission mission;
        var status = missionLookup.TryGetValue(missionName, out mission);

        return mission;
    }

    public bool canUnlock(string missionName, Dictionary<ConditionKind, object> valueMap)
    {
        Mission mission;
        var status = missionLookup.TryGetValue(missionName, out mission);
        if (!status)
        {
            return false;
        }

        return mission.canUnlock(valueMap);
    }

    /// <summary>
    /// Runs from an inspector button. It rebuilds the cache first because it can run without Awake
    /// having been called.
    /// </summary>
    [ButtonAttribute]
    public void TestPassMission()
    {
        CacheMissionByName();
        string missionName = "M1";
        var getVal = new Dictionary<ConditionKind, object>();
        getVal.Add(ConditionKind.UserRank, 1);
        getVal.Add(ConditionKind.AircraftKindOwn, "AC1;AC3");

        print("TestPassMission for " + missionName);
        print("Status " + canUnlock(missionName, getVal));
    }
}

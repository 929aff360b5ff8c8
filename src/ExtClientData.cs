/*
 * One snapshot of account values: three currency counts plus a golden module object and a user
 * data object.
 */
using UnityEngine;

public class ExtClientData
{
    public int money;
    public int gem;
    public int energy;
    
    public GoldenModule goldenModule;
    public UserData data;

    /// <summary>
    /// Both reference fields start as new objects, so callers can assign into data fields without
    /// null checks.
    /// </summary>
    public ExtClientData()
    {
        goldenModule = new GoldenModule();;
        data = new UserData();
    }

}

// Stand-in for the IronSource SDK's agent (the ad service, not rebuilt): the integration check
// reports that no ad network is integrated.
using UnityEngine;

public class IronSource
{
    private static IronSource agent;

    public static IronSource Agent
    {
        get
        {
            if (agent == null)
            {
                agent = new IronSource();
            }
            return agent;
        }
    }

    public void validateIntegration()
    {
        Debug.Log("IronSource: no ad network integrated");
    }
}

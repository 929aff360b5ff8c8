/*
 * Shifts every point of a trail down by the shared decoration speed on each physics step, so the
 * trail drifts with the background.
 */
using UnityEngine;
using MoreMountains.Tools;

public class TrailFollowBG : MonoBehaviour
{
    #region Public Variables
    public TrailRenderer trailRender;
    #endregion

    #region Built-in methods
    void FixedUpdate()
    {
        float speedMoveDeltaTime = Time.fixedDeltaTime;
        // For example, speed 3 with a 0.02 s fixed step moves each point 0.06 down.
        var speedMove = -Vector3.up * DecorationManager.Instance.speed * speedMoveDeltaTime;
        for (int i = 0; i < trailRender.positionCount; i++)
            trailRender.SetPosition(i, trailRender.GetPosition(i) + speedMove);
    }

    #endregion
}

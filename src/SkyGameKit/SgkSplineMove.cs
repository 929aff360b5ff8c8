using SWS;

namespace SkyGameKit
{
    /// <summary>
    /// The kit's spline mover on an enemy: SWS splineMove under the kit's name, so enemies and
    /// their turns drive it (SetPath, StartMove, Pause, GoToWaypoint, events per waypoint).
    /// </summary>
    public class SgkSplineMove : splineMove
    {
    }
}

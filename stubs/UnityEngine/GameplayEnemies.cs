// Stand-in for UnityEngine members used by the enemy side (DeadZone): Bounds.Contains.
namespace UnityEngine
{
    public partial struct Bounds
    {
        /// <summary>True when the point lies inside the box or on its faces.</summary>
        public bool Contains(Vector3 point)
        {
            Vector3 lo = min;
            Vector3 hi = max;
            return point.x >= lo.x && point.x <= hi.x && point.y >= lo.y && point.y <= hi.y && point.z >= lo.z && point.z <= hi.z;
        }
    }
}

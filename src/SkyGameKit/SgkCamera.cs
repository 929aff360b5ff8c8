using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// The corners of the play area in world units: the main camera's view.
    /// </summary>
    public static class SgkCamera
    {
        public static Vector2 bottomLeft
        {
            get { return Camera.main.ViewportToWorldPoint(Vector3.zero); }
        }

        public static Vector2 topRight
        {
            get { return Camera.main.ViewportToWorldPoint(Vector3.one); }
        }
    }
}

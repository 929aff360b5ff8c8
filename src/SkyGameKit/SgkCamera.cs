using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// The corners of the play area in world units, as the level's camera set-up gives them.
    /// </summary>
    public static class SgkCamera
    {
        public static Vector2 bottomLeft;
        public static Vector2 topRight;
    }
}

using PathologicalGames;
using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// Small helpers shared by the game's scripts.
    /// </summary>
    public static class Fu
    {
        /// <summary>
        /// True when v[0] equals one of the values after it; e.g. TH(4, 0, 2, 4) is true.
        /// </summary>
        public static bool TH(params int[] v)
        {
            for (int i = 1; i < v.Length; i++)
            {
                if (v[0] == v[i]) return true;
            }
            return false;
        }

        /// <summary>
        /// Spawns a copy of the effect prefab from the explosion pool; it goes back to the pool
        /// when despawned.
        /// </summary>
        public static Transform SpawnExplosion(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            return PoolManager.Pools["ExplosionPool"].Spawn(prefab.transform, position, rotation);
        }

        /// <summary>
        /// The vector turned by the angle in degrees, counter-clockwise; e.g. (1, 0) by 90 gives
        /// (0, 1).
        /// </summary>
        public static Vector2 RotateVector2(Vector2 v, float angle)
        {
            float radian = angle * Mathf.Deg2Rad;
            float sin = Mathf.Sin(radian);
            float cos = Mathf.Cos(radian);
            return new Vector2(v.x * cos - v.y * sin, v.x * sin + v.y * cos);
        }

        /// <summary>
        /// The rotation about z that turns the x axis toward the direction.
        /// </summary>
        public static Quaternion LookAt2D(Vector3 direction)
        {
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            return Quaternion.Euler(0f, 0f, angle);
        }
    }
}

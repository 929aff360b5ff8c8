using UnityEngine;

/// <summary>
/// GameObject shortcuts for the gameplay scripts.
/// </summary>
public static class GameObjectExtensions
{
    /// <summary>
    /// Spawns a pooled copy of this effect prefab (see Fu.SpawnExplosion).
    /// </summary>
    public static Transform SpawnExplosion(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return SkyGameKit.Fu.SpawnExplosion(prefab, position, rotation);
    }
}

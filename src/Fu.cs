using UnityEngine;

/// <summary>
/// The global twin of SkyGameKit.Fu, for the scripts that call Fu without "using SkyGameKit;"
/// (a global name also wins over the using).
/// </summary>
public static class Fu
{
    public static bool TH(params int[] v)
    {
        return SkyGameKit.Fu.TH(v);
    }

    public static Transform SpawnExplosion(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return SkyGameKit.Fu.SpawnExplosion(prefab, position, rotation);
    }

    public static Vector2 RotateVector2(Vector2 v, float angle)
    {
        return SkyGameKit.Fu.RotateVector2(v, angle);
    }

    public static Quaternion LookAt2D(Vector3 direction)
    {
        return SkyGameKit.Fu.LookAt2D(direction);
    }
}

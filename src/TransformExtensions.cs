using UnityEngine;

/// <summary>
/// Transform shortcuts for the gameplay scripts.
/// </summary>
public static class TransformExtensions
{
    public static void SetLocalScale(this Transform transform, float x, float y, float z)
    {
        transform.localScale = new Vector3(x, y, z);
    }

    /// <summary>
    /// Moves to (x, y), keeping z.
    /// </summary>
    public static void SetPosition(this Transform transform, float x, float y)
    {
        transform.position = new Vector3(x, y, transform.position.z);
    }
}

using UnityEngine;

/// <summary>
/// Transform helpers shared by the UI scripts.
/// </summary>
public static class TransformExtensions
{
    /// <summary>
    /// Depth-first search of every child, grandchild and below (not the transform itself) for the
    /// first object with the given name; null when none has it.
    /// </summary>
    public static Transform FindInChildren(this Transform self, string name)
    {
        int count = self.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform child = self.GetChild(i);
            if (child.gameObject.name == name)
            {
                return child;
            }
            Transform found = child.FindInChildren(name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static void SetLocalScale(this Transform self, float x, float y, float z)
    {
        self.localScale = new Vector3(x, y, z);
    }

    /// <summary>
    /// Moves to (x, y), keeping z.
    /// </summary>
    public static void SetPosition(this Transform self, float x, float y)
    {
        self.position = new Vector3(x, y, self.position.z);
    }
}

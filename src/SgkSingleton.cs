using UnityEngine;

/// <summary>
/// A scene singleton: Instance is the component registered by Awake, else one found in the
/// scene, else null (it is never created on demand).
/// </summary>
public class SgkSingleton<T> : MonoBehaviour where T : Component
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
            }
            return _instance;
        }
    }

    protected virtual void Awake()
    {
        _instance = this as T;
    }
}

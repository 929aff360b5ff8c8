/*
 * Gives each component type T one instance that survives scene loads. Reading Instance finds an
 * existing T, or creates a new GameObject with T added. Awake keeps the first registered instance
 * and destroys the GameObject of any later copy.
 */
using UnityEngine;

public class PersistentSingleton<T> : MonoBehaviour where T : Component
{
    protected static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T> ();
                if (_instance == null)
                {
                    var singletonObject = new GameObject ();
                    _instance = singletonObject.AddComponent<T> ();
                }
            }
            return _instance;
        }
    }
    protected virtual void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
            DontDestroyOnLoad (gameObject);
        }
        else
        {
            if (this != _instance)
                Destroy (gameObject);
        }
    }
}

// Stand-in for the MoreMountains.Tools singletons. (PersistentSingleton<T> is the project's own,
// in src/, and is not defined here.)
using UnityEngine;

namespace MoreMountains.Tools
{
    /// <summary>
    /// A component reached through Instance: the one registered by Awake, else one found in the
    /// scene, else one created on a new object.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : Component
    {
        protected static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        var go = new GameObject(typeof(T).Name);
                        _instance = go.AddComponent<T>();
                    }
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            _instance = this as T;
        }
    }

    /// <summary>
    /// A singleton kept across scene loads; a newer instance replaces and destroys the older ones.
    /// </summary>
    public class PersistentHumbleSingleton<T> : MonoBehaviour where T : Component
    {
        protected static T _instance;
        public float InitializationTime;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        var go = new GameObject(typeof(T).Name);
                        _instance = go.AddComponent<T>();
                    }
                }
                return _instance;
            }
        }

        protected virtual void Awake()
        {
            InitializationTime = Time.time;
            DontDestroyOnLoad(gameObject);
            foreach (T other in FindObjectsOfType<T>())
            {
                if (other != this && ((PersistentHumbleSingleton<T>)(object)other).InitializationTime < InitializationTime)
                    Destroy(other.gameObject);
            }
            _instance = this as T;
        }
    }
}

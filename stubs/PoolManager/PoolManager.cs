// Stand-in for PoolManager (PathologicalGames): named pools that spawn copies of a prefab (a Transform
// or a GameObject, optionally under a parent).
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    /// <summary>
    /// Keeps pools by name and, in each pool, the spawned copies plus the inactive copies free for
    /// reuse, listed by the prefab each was made from; Spawn reuses the last freed copy or
    /// instantiates a new one, and Despawn hands it back.
    /// </summary>
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    /// <summary>The pools by name; a pool is made the first time its name is asked for.</summary>
    public class SpawnPoolsDict
    {
        private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        public SpawnPool this[string poolName]
        {
            get
            {
                SpawnPool pool;
                // An unknown name makes a new pool here, unlike PoolManager, whose dictionary
                // throws KeyNotFoundException for a pool that was never created.
                if (!pools.TryGetValue(poolName, out pool))
                {
                    pool = new SpawnPool(poolName);
                    pools[poolName] = pool;
                }
                return pool;
            }
        }

        public bool ContainsKey(string poolName)
        {
            return pools.ContainsKey(poolName);
        }
    }

    /// <summary>
    /// Spawn hands out an inactive copy of the prefab (or a new one) and activates it; Despawn
    /// deactivates it for reuse. Both send OnSpawned / OnDespawned to the copy.
    /// </summary>
    public class SpawnPool
    {
        private readonly List<Transform> spawned = new List<Transform>();
        private readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
        private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

        public SpawnPool(string poolName)
        {
            this.poolName = poolName;
        }

        public string poolName { get; private set; }

        public Transform Spawn(Transform prefab)
        {
            return Spawn(prefab, prefab.position, prefab.rotation);
        }

        public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
        {
            List<Transform> free;
            if (!despawned.TryGetValue(prefab, out free))
            {
                free = new List<Transform>();
                despawned[prefab] = free;
            }
            free.RemoveAll(copy => copy == null);
            Transform instance;
            if (free.Count > 0)
            {
                instance = free[free.Count - 1];
                free.RemoveAt(free.Count - 1);
            }
            else
            {
                instance = Object.Instantiate(prefab);
                prefabOf[instance] = prefab;
            }
            instance.position = position;
            instance.rotation = rotation;
            spawned.Add(instance);
            instance.gameObject.SetActive(true);
            instance.gameObject.BroadcastMessage("OnSpawned", this, SendMessageOptions.DontRequireReceiver);
            return instance;
        }

        public Transform Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
        {
            return Spawn(prefab.transform, position, rotation);
        }

        public Transform Spawn(GameObject prefab, Vector3 position, Quaternion rotation, Transform parent)
        {
            return Spawn(prefab.transform, position, rotation, parent);
        }

        public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation, Transform parent)
        {
            Transform instance = Spawn(prefab, position, rotation);
            instance.SetParent(parent, true);
            return instance;
        }

        public bool IsSpawned(Transform instance)
        {
            spawned.RemoveAll(copy => copy == null);
            return instance != null && spawned.Contains(instance);
        }

        public void Despawn(Transform instance)
        {
            if (!IsSpawned(instance)) return;
            spawned.Remove(instance);
            instance.gameObject.BroadcastMessage("OnDespawned", this, SendMessageOptions.DontRequireReceiver);
            instance.gameObject.SetActive(false);
            Transform prefab;
            if (prefabOf.TryGetValue(instance, out prefab)) despawned[prefab].Add(instance);
        }
    }
}

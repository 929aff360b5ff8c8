// Stand-in for the PoolManager spawn overloads the gameplay scripts use: spawning a GameObject
// prefab, and spawning under a parent.
using UnityEngine;

namespace PathologicalGames
{
    public partial class SpawnPool
    {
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
    }
}

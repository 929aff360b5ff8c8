// Stand-in for ItchyOwl's GameObjectPooler: inactive copies of a prefab, handed out by Spawn and taken back by Recycle.
using System.Collections.Generic;
using UnityEngine;

namespace ItchyOwl.ObjectPooling
{
    public static class GameObjectPooler
    {
        private static readonly Dictionary<GameObject, List<GameObject>> free = new Dictionary<GameObject, List<GameObject>>();
        private static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

        private static List<GameObject> FreeCopies(GameObject prefab)
        {
            List<GameObject> list;
            if (!free.TryGetValue(prefab, out list))
            {
                list = new List<GameObject>();
                free[prefab] = list;
            }
            // Copies destroyed elsewhere (or by an engine reset) are forgotten.
            list.RemoveAll(copy => copy == null);
            return list;
        }

        private static GameObject MakeCopy(GameObject prefab, Transform parent, bool worldPositionStays)
        {
            GameObject copy = parent != null
                ? Object.Instantiate(prefab, parent, worldPositionStays)
                : Object.Instantiate(prefab);
            prefabOf[copy] = prefab;
            return copy;
        }

        /// <summary>Makes count inactive copies of the prefab under parent, ready for Spawn.</summary>
        public static void Prefabricate(GameObject prefab, int count, Transform parent = null, bool worldPositionStays = true)
        {
            List<GameObject> list = FreeCopies(prefab);
            for (int i = 0; i < count; i++)
            {
                GameObject copy = MakeCopy(prefab, parent, worldPositionStays);
                copy.SetActive(false);
                list.Add(copy);
            }
        }

        /// <summary>
        /// Hands out a free copy of the prefab (making one when none is left), moved under parent
        /// when one is given, and active.
        /// </summary>
        public static GameObject Spawn(GameObject prefab, Transform parent = null)
        {
            List<GameObject> list = FreeCopies(prefab);
            GameObject copy;
            if (list.Count > 0)
            {
                copy = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                if (parent != null) copy.transform.SetParent(parent);
            }
            else
            {
                copy = MakeCopy(prefab, parent, true);
            }
            copy.SetActive(true);
            return copy;
        }

        /// <summary>Deactivates the copy and makes it free again; an object not from the pool is only deactivated.</summary>
        public static void Recycle(GameObject copy)
        {
            if (copy == null) return;
            copy.SetActive(false);
            GameObject prefab;
            if (!prefabOf.TryGetValue(copy, out prefab)) return;
            List<GameObject> list = FreeCopies(prefab);
            if (!list.Contains(copy)) list.Add(copy);
        }
    }
}

// Stand-in for More Effective Coroutines' extension methods (CancelWith).
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public static class MECExtensionMethods
    {
        /// <summary>
        /// Wraps the coroutine so it stops at the first step where the game object is destroyed or
        /// inactive.
        /// </summary>
        public static IEnumerator<float> CancelWith(this IEnumerator<float> coroutine, GameObject gameObject)
        {
            while (gameObject != null && gameObject.activeInHierarchy && coroutine.MoveNext())
            {
                yield return coroutine.Current;
            }
        }
    }
}

// Stand-in for More Effective Coroutines (MEC): Timing runs IEnumerator<float> coroutines on the
// engine loop; a yielded value is the time to wait, in seconds. Tags let KillCoroutines stop them.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public class Timing : MonoBehaviour
    {
        private static Timing instance;
        private static readonly Dictionary<string, List<Coroutine>> tagged = new Dictionary<string, List<Coroutine>>();

        public static float WaitForSeconds(float waitTime)
        {
            // Gives back the wait itself, which Run waits out as seconds; MEC's returns the local
            // time to resume at.
            return waitTime;
        }

        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine, string tag = null)
        {
            if (instance == null)
            {
                var holder = new GameObject("Timing Controller");
                DontDestroyOnLoad(holder);
                instance = holder.AddComponent<Timing>();
            }
            Coroutine running = instance.StartCoroutine(Run(coroutine));
            if (tag != null)
            {
                if (!tagged.ContainsKey(tag)) tagged[tag] = new List<Coroutine>();
                tagged[tag].Add(running);
            }
            // An empty handle, unlike MEC's, which identifies the coroutine it started.
            return new CoroutineHandle();
        }

        public static int KillCoroutines(string tag)
        {
            List<Coroutine> list;
            if (instance == null || !tagged.TryGetValue(tag, out list)) return 0;
            foreach (Coroutine running in list) instance.StopCoroutine(running);
            tagged.Remove(tag);
            return list.Count;
        }

        private static IEnumerator Run(IEnumerator<float> coroutine)
        {
            while (coroutine.MoveNext())
            {
                float wait = coroutine.Current;
                if (wait > 0f) yield return new WaitForSeconds(wait);
                else yield return null;
            }
        }
    }

    public struct CoroutineHandle
    {
    }
}

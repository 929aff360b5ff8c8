using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shortcuts for MonoBehaviours.
/// </summary>
public static class MonoBehaviourExtensions
{
    /// <summary>
    /// Runs the action after the delay, in seconds, with a coroutine on this MonoBehaviour, so it
    /// is dropped when the behaviour is destroyed or its object is deactivated first. With
    /// ignoreTimeScale the delay is counted in real time.
    /// </summary>
    public static Coroutine Delay(this MonoBehaviour behaviour, float delay, Action action, bool ignoreTimeScale = false)
    {
        return behaviour.StartCoroutine(DelayRoutine(delay, action, ignoreTimeScale));
    }

    private static IEnumerator DelayRoutine(float delay, Action action, bool ignoreTimeScale)
    {
        if (ignoreTimeScale)
        {
            yield return new WaitForSecondsRealtime(delay);
        }
        else
        {
            yield return new WaitForSeconds(delay);
        }
        action();
    }

    /// <summary>
    /// Runs the action count times, every time seconds, with a coroutine on this MonoBehaviour;
    /// with doNow the first run is at once, else after the first wait. With ignoreTimeScale the
    /// waits are counted in real time.
    /// </summary>
    public static Coroutine DoActionEveryTime(this MonoBehaviour behaviour, float time, int count, Action action, bool doNow, bool ignoreTimeScale)
    {
        return behaviour.StartCoroutine(EveryTimeRoutine(time, count, action, doNow, ignoreTimeScale));
    }

    /// <summary>
    /// Runs the action every time seconds until the behaviour is stopped, as above.
    /// </summary>
    public static Coroutine DoActionEveryTime(this MonoBehaviour behaviour, float time, Action action, bool doNow, bool ignoreTimeScale)
    {
        return behaviour.StartCoroutine(EveryTimeRoutine(time, -1, action, doNow, ignoreTimeScale));
    }

    /// <summary>
    /// A negative count repeats for ever.
    /// </summary>
    private static IEnumerator EveryTimeRoutine(float time, int count, Action action, bool doNow, bool ignoreTimeScale)
    {
        for (int i = 0; count < 0 || i < count; i++)
        {
            if (i > 0 || !doNow)
            {
                if (ignoreTimeScale)
                {
                    yield return new WaitForSecondsRealtime(time);
                }
                else
                {
                    yield return new WaitForSeconds(time);
                }
            }
            action();
        }
    }
}

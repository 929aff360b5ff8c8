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
}

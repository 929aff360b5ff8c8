/*
 * Maps named Spine animation events to inspector UnityEvents and can replay a start animation.
 * Awake resolves every signEvents name to EventData once and subscribes HandleAnimationStateEvent
 * to the skeleton's AnimationState; OnDestroy removes that subscription. When autoStartAnimation
 * is set, each OnEnable starts a coroutine. It waits for the end of the frame and sets
 * startStateAnimation on track 0 without looping; if loop is on, it repeats this every delayLoop
 * seconds.
 */
using Sirenix.OdinInspector;
using Spine;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class EventSpineManager : MonoBehaviour
{
    #region Private Variables

    [Header("Root"), SerializeField]
    public SkeletonAnimation skeletonAnimation;

    [Header("Auto Start Manager"), SerializeField]
    public bool autoStartAnimation;

    [SerializeField]
    public bool loop;

    [MinValue(0.05f)]
    [SerializeField]
    public float delayLoop;

    [SerializeField]
    public string startStateAnimation;

    [Header("Sign Up Event"), SerializeField]
    public SignEvent[] signEvents;

    [Serializable]
    public class SignEvent
    {
        public string nameEvent;
        public UnityEvent lstEvent;
    }

    private int lenghtEvent;
    private EventData[] eventDatas;
    private WaitForSeconds waitDelayLoop;

    #endregion

    #region Monobehaviour

    private void Awake()
    {
        // The wait is cached once here, so delayLoop changes made after Awake do not alter the
        // repeat interval.
        waitDelayLoop = new WaitForSeconds(delayLoop);
        lenghtEvent = signEvents.Length;
        eventDatas = new EventData[lenghtEvent];

        for (int i = 0; i < lenghtEvent; i++)
        {
            // Needs skeletonAnimation to be initialised by Awake; a name the skeleton lacks leaves
            // a null entry, which the handler never matches.
            eventDatas[i] = skeletonAnimation.Skeleton.Data.FindEvent(signEvents[i].nameEvent);
        }

        skeletonAnimation.AnimationState.Event += HandleAnimationStateEvent;
    }

    private void OnEnable()
    {
        if (autoStartAnimation)
        {
            ForceStart();
        }
    }

    [Button]
    private void ForceStart()
    {
        StartCoroutine(TimerAutoStartAnimation(startStateAnimation));
    }

    public void StartAnimation(string nameState)
    {
        skeletonAnimation.AnimationState.SetAnimation(0, nameState, false);
    }

    private IEnumerator TimerAutoStartAnimation(string nameState)
    {
        yield return new WaitForEndOfFrame();
        while (true)
        {
            skeletonAnimation.AnimationState.SetAnimation(0, nameState, false);
            if (loop)
            {
                yield return waitDelayLoop;
            }
            else
            {
                break;
            }
        }
    }

    private void OnDestroy()
    {
        skeletonAnimation.AnimationState.Event -= HandleAnimationStateEvent;
    }

    #endregion

    #region Private Methods

    private void HandleAnimationStateEvent(TrackEntry trackEntry, Spine.Event e)
    {
        for (int i = 0; i < lenghtEvent; i++)
        {
            // Compares EventData rather than names and does not stop at the first hit, so two
            // entries with the same name both invoke their events.
            var isComparisonName = eventDatas[i] != null && eventDatas[i].Equals(e.Data);
            if (isComparisonName)
            {
                signEvents[i].lstEvent.Invoke();
            }
        }
    }

    #endregion
}

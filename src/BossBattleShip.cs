/*
 * Boss that, when its id is "DropBoat", idles and listens to Spine events: a "drop" event raises
 * EventDropBoat and an "end" event returns to idle. DropBoat starts a coroutine that replays the
 * Drop animation every timeDelay seconds while isDropBoat stays true. DieDropBoat clears that flag
 * to end the loop, and OnEnable resets it on each enable.
 */
using SkyGameKit;
using Spine;
using Spine.Unity;
using System.Collections;
using UnityEngine;

public class BossBattleShip : EnemyParent
{
    private string IDLE = "Idle";

    private string DROP = "Drop";

    [SpineEvent]
    private string EventDrop = "drop";

    [SpineEvent]
    private string EventEnd = "end";

    public SkeletonAnimation skeletonAnimation;

    [EnemyEventCustom(displayName = "Sự kiện dùng để Drop Boat")]
    public EnemyEvent EventDropBoat;

    public bool isDropBoat;

    private void OnEnable()
    {
        isDropBoat = false;
    }

    // Use this for initialization
    void Start()
    {
        // The Spine handler is attached only for this id, so other instances never raise
        // EventDropBoat.
        if (id == "DropBoat")
        {
            skeletonAnimation.AnimationName = IDLE;
            skeletonAnimation.AnimationState.Event += HandleEvent;
        }
    }

    void HandleEvent(TrackEntry trackEntry, Spine.Event e)
    {
        if (e.Data.Name == EventDrop)
        {
            if (EventDropBoat != null)
            {
                EventDropBoat();
            }
        }

        if (e.Data.Name == EventEnd)
        {
            skeletonAnimation.AnimationName = IDLE;
        }
    }

    [EnemyAction]
    public void PlaySkeletonAnimation(string NameAnimation)
    {
        skeletonAnimation.AnimationName = NameAnimation;
    }

	[EnemyAction]
	public void DropBoat(float timeDelay)
	{
		isDropBoat = true;
        StartCoroutine(Wait(timeDelay));
    }

	[EnemyAction]
	public void DieDropBoat()
	{
		isDropBoat = false;
    }

	IEnumerator Wait(float timeDelay)
	{
        while (isDropBoat)
        {
            yield return new WaitForSeconds(timeDelay);

            // This is checked again after the wait, so a DieDropBoat call during the delay skips
            // the last Drop.
            if(isDropBoat)
            {
                PlaySkeletonAnimation(DROP);
            }
           
        }
    } 
}

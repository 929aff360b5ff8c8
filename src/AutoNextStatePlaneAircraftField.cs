/*
 * Plays an intro Spine animation once and then loops an idle one each time the object is enabled,
 * and can switch to an optional off animation.
 */
using Spine.Unity;
using UnityEngine;

public class AutoNextStatePlaneAircraftField : MonoBehaviour
{
    SkeletonGraphic skeGraphic;
    public string NAME_STATE_1 = "animation";
    public string NAME_STATE_2 = "animation idle";
    public string nameStateOff;

    void Awake()
    {
        skeGraphic = GetComponent<SkeletonGraphic>();
    }

    void OnEnable()
    {
        // If either name is empty, playback is skipped and the current animation is left as it is.
        if (string.IsNullOrEmpty(NAME_STATE_1) || string.IsNullOrEmpty(NAME_STATE_2))
        {
            return;
        }
        skeGraphic.AnimationState.SetAnimation(0, NAME_STATE_1, false);
        skeGraphic.AnimationState.AddAnimation(0, NAME_STATE_2, true, 0f);
    }

    public void ForceStateOff()
    {
        if (string.IsNullOrEmpty(nameStateOff))
        {
            return;
        }
        skeGraphic.AnimationState.SetAnimation(0, nameStateOff, false);
    }
}

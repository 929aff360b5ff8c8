/*
 * Plays the open animation whenever the level manager moves to the next sequence wave, and
 * switches to close one second later. The handler is subscribed only while enabled.
 */
using DarkTonic.MasterAudio;
using SkyGameKit;
using UnityEngine;

public class OpenDoorBossEvent : MonoBehaviour
{
    public Spine.Unity.SkeletonAnimation skeletonAnimation;
    private string open = "open";
    private string close = "close";
    private void OnEnable()
    {
        SgkSingleton<LevelManager>.Instance.OnNextSequenceWave += PlayAnimation;
    }

    private void OnDisable()
    {
        SgkSingleton<LevelManager>.Instance.OnNextSequenceWave -= PlayAnimation;

    }

    void PlayAnimation(SequenceWave sequen)
    {
        skeletonAnimation.AnimationName = open;
        this.Delay(1, () => { skeletonAnimation.AnimationName = close; });
    }
}

// Stand-in for the game's IronSource ad wrapper (an ad service, not rebuilt): no rewarded video is
// ever available, so a reward callback is never called.
using MoreMountains.Tools;
using UnityEngine.Events;

public partial class IronSourceManager : Singleton<IronSourceManager>
{
    public void ShowRewardedAds(UnityAction onRewarded)
    {
        UnityEngine.Debug.Log("No rewarded video available");
    }
}

// Stand-in for the game's IronSource ad wrapper (an ad service, not rebuilt): a shown rewarded
// video completes on the next frame, calling the reward listener and then the closed listeners.
using System.Collections;
using MoreMountains.Tools;
using UnityEngine.Events;

public partial class IronSourceManager : Singleton<IronSourceManager>
{
    public void ShowRewardedAds(UnityAction onRewarded)
    {
        StartCoroutine(CompleteRewardedAds(onRewarded));
    }

    private IEnumerator CompleteRewardedAds(UnityAction onRewarded)
    {
        yield return null;
        if (onRewarded != null)
        {
            onRewarded();
        }
        UnityAction onClosed = onRewardedClosed;
        onRewardedClosed = null;
        if (onClosed != null)
        {
            onClosed();
        }
    }
}

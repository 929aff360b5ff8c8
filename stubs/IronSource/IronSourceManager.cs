// Stand-in for the game's IronSource ad wrapper (an ad service, not rebuilt): a rewarded video is
// always available. Showing one completes on the next frame of the frame loop: its reward listener
// is called, then the closed listeners added for it.
using System.Collections;
using MoreMountains.Tools;
using UnityEngine.Events;

public class IronSourceManager : Singleton<IronSourceManager>
{
    private UnityAction onRewardedClosed;

    public bool IsVideoAdsAvailable()
    {
        return true;
    }

    public void AddRewardedClosedListenner(UnityAction onClosed)
    {
        onRewardedClosed += onClosed;
    }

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

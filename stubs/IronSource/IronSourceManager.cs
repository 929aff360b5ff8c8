// Stand-in for the game's IronSource ad wrapper (an ad service, not rebuilt): a rewarded video is
// always available. Showing one completes on the next frame of the frame loop: its reward listener
// is called, then the closed listeners added for it.
using MoreMountains.Tools;
using UnityEngine.Events;

public partial class IronSourceManager : Singleton<IronSourceManager>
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
}

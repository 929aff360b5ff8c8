// Stand-in for the game's IronSource ad wrapper (an ad service, not rebuilt): the video check and
// the closed-ad listener. No rewarded video is ever available, so no ad opens or closes.
using MoreMountains.Tools;
using UnityEngine.Events;

public partial class IronSourceManager : Singleton<IronSourceManager>
{
    public bool IsVideoAdsAvailable()
    {
        return false;
    }

    public void AddRewardedClosedListenner(UnityAction onClosed)
    {
    }
}

// Stand-in for the IronSource ad wrapper members the extra-life popup (ExtraAircraftController)
// calls: no rewarded video is available, and a closed-ad listener is never called.
using MoreMountains.Tools;
using UnityEngine.Events;

public partial class IronSourceManager
{
    public bool IsVideoAdsAvailable()
    {
        return false;
    }

    public void AddRewardedClosedListenner(UnityAction onClosed)
    {
    }
}

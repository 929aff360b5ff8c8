// Stand-in for the game's full-screen (interstitial) ad handler over IronSource, an ad service not
// rebuilt: an interstitial does nothing.
using UnityEngine;

public class FullscreenAdHandler : MonoBehaviour
{
    public void ShowFullScreen()
    {
    }
}

using UnityEngine;

namespace SkyGameKit
{
    /// <summary>
    /// The player's pick-ups: stars collected and how long an item (the shield) lasts.
    /// </summary>
    public abstract class APlayerState : MonoBehaviour
    {
        public float itemActiveTime;
        public int Star;

        public abstract void SetShieldActive(float activeTime = 8f);
    }
}

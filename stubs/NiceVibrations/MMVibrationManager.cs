// Stand-in for Nice Vibrations (MoreMountains.NiceVibrations.MMVibrationManager): no device to
// vibrate; the calls are written to the log. HapticTypes is the game's copy in src.
using UnityEngine;

namespace MoreMountains.NiceVibrations
{
    public static class MMVibrationManager
    {
        public static void Vibrate()
        {
            Debug.Log("Vibrate");
        }

        public static void Haptic(HapticTypes type)
        {
            Debug.Log("Haptic " + type);
        }
    }
}

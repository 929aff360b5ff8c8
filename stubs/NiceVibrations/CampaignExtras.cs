// Stand-in for NiceVibrations' MMVibrationManager. The device has no vibrator: nothing happens.
namespace MoreMountains.NiceVibrations
{
    public static partial class MMVibrationManager
    {
        public static void Vibrate()
        {
        }

        public static void Haptic(HapticTypes type)
        {
        }
    }
}

/*
 * Vibrates when the object becomes active: through OnEnable when usePool is false, or when
 * OnSpawned is called while it is true.
 */
using MoreMountains.NiceVibrations;
using MoreMountains.Tools;
using UnityEngine;

public class VibrationDevice : MonoBehaviour
{
    public bool                         usePool;
    public bool                         useHapticType;
    public MoreMountains.NiceVibrations.HapticTypes    hapticTypes;

    void OnEnable()
    {
        if (usePool == false)
        {
            Vibration();
        }
    }
    public void OnSpawned()
    {
        if (usePool == true)
        {
            Vibration();
        }
    }

    void Vibration()
    {
        // Nothing plays if the vibration setting is off. Otherwise hapticTypes picks a preset when
        // useHapticType is set, and a default vibration plays when it is not.
        if (Singleton<SettingHandler>.Instance.IsVibration == true)
        {
            if (useHapticType == true)
            {
                MMVibrationManager.Haptic(hapticTypes);
            }
            else
            {
                MMVibrationManager.Vibrate();
            }
        }
    }
}

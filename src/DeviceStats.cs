using UnityEngine;
using SkyGameKit;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;
using System.Linq;

/// <summary>
/// Base for devices: sets the device button cooldown from the upgrade entry for the current level.
/// </summary>
public class DeviceStats : MonoBehaviour
{
    public DeviceKind deviceKind;
    protected virtual void Awake()
    {
        UIStatePlayInGame.Instance.timeRemainButtonDevice = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).coolDown;
    }

    /// <summary>
    /// Level comes from the normal device info in "Level", "Bombarding" and "Protect" scenes and the
    /// trial level in "TryEquipment" scenes; any other scene gives level 0.
    /// </summary>
    public int GetLevel()
    {   
        int num = 0;
        string str = SceneManager.GetActiveScene().name;
        if (str.Contains("Level") || str.Contains("Bombarding") || str.Contains("Protect"))
        {
            num = Singleton<DeviceHandler>.Instance.GetDeviceInfo(deviceKind).GetLevel();
        }
        else if (str.Contains("TryEquipment"))
        {
            num = Singleton<DeviceHandler>.Instance.GetDeviceInfo(deviceKind).GetLevelTry();
        }
        return (num);
    }
}

/*
 * Shows the current device's icon on a button each time the player spawner reports a switch to a
 * slot. The scene name, read once in Awake, decides where the device index comes from: the slot's
 * held device, the trial module recorded in game statistics, or the device offered by the combat
 * event. That index picks a sprite straight from the array.
 */
using MoreMountains.Tools;
using SkyGameKit;
using UnityEngine;
using UnityEngine.UI;

public class DeviceController : MonoBehaviour
{
    public Image imgButtonDevice;
    public Sprite[] iconDeviceInGames;

    string activeSceneName;
    private void Awake()
    {
        activeSceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        SgkSingleton<SpawnPlayer>.Instance.OnSwitchPlayer += OnSwitchPlayer;
    }

    private void OnSwitchPlayer(int slot)
    {
        // These scene checks are not exclusive, so a name matching several runs each branch and
        // the last one's sprite wins.
        if (activeSceneName.Contains("Level") || activeSceneName.Contains("Protect") || activeSceneName.Contains("Bombarding"))
        {
            // When the slot holds no device the icon is left as it was.
            if (Singleton<SlotHandler>.Instance.GetSlot(slot).deviceHolding != null)
            {
                SetIconDevice((int)Singleton<SlotHandler>.Instance.GetSlot(slot).deviceHolding);
            }
        }

        if (activeSceneName.Contains("TryEquipment") && PersistentSingleton<GameStatistic>.Instance.equipmentKind == TryEquipment.TryDevice)
        {
            SetIconDevice(PersistentSingleton<GameStatistic>.Instance.kindOfModuleToTry);
        }

        if (activeSceneName.Contains("CombatBossEventA"))
        {
            SetIconDevice((int)MoreMountains.Tools.Singleton<CombatEventManager>.Instance.GetDeviceSellInOffer());
        }
    }

    public void SetIconDevice(int kind)
    {
        // kind is used directly as an array index and must lie within iconDeviceInGames; for
        // example, kind 2 shows the third sprite.
        imgButtonDevice.sprite = iconDeviceInGames[kind];
    }
}

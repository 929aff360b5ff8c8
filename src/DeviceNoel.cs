/*
 * Shows a device object for a while each time the in-game device event fires. It also holds the
 * upgraded power that its damage trigger reads. Power is computed in Awake from the level's damage
 * plus a truncated pilot-rank bonus.
 */
using UnityEngine;
using SkyGameKit;

public class DeviceNoel : DeviceStats
{
    public GameObject Device;
    public float duration = 6;
    public int power;
    [SerializeField] private float bonusDameRatio;
    protected override void Awake()
    {
        base.Awake();
        duration = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).duration;
        power = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).damage;
        bonusDameRatio = PilotRankSheet.Get(UserInfoDataWrapper.GetUserInfo().pilotRank).bonusDamageRatio;
        power += (int)(power * bonusDameRatio);
    }

    private void OnEnable()
    {
        UIStatePlayInGame.Instance.useDevice += HandleDevice;
    }

    private void OnDisable()
    {
        // Guards against the singleton or its event being gone during teardown.
        if(UIStatePlayInGame.Instance != null && UIStatePlayInGame.Instance.useDevice != null)
        {
            UIStatePlayInGame.Instance.useDevice -= HandleDevice;
        }
    }

    private void HandleDevice()
    {
        if (gameObject.activeInHierarchy)
        {
            Device.SetActive(true);
            // The object stays visible one second longer than duration: a duration of 6 keeps it
            // on for 7 seconds.
            this.Delay(duration + 1, () =>
            {
                Device.SetActive(false);
            });
        }
    }
}

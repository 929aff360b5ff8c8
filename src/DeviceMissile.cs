/*
 * Turns on a set of shot controllers for a limited time each time the in-game device button event
 * fires. Their bullets use an upgraded damage value. Awake reads the duration and damage for the
 * current level and adds the pilot-rank bonus. Start writes that damage into every shot, and the
 * useDevice subscription drives activation.
 */
using UnityEngine;
using SkyGameKit;

public class DeviceMissile : DeviceStats
{
    public UbhShotCtrl[] ubhShotCtrls;
    public float duration = 6;
    public int power;
    [SerializeField] private float bonusDameRatio;
    protected override void Awake()
    {
        base.Awake();
        duration = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).duration;
        power = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).damage;
        bonusDameRatio = PilotRankSheet.Get(UserInfoDataWrapper.GetUserInfo().pilotRank).bonusDamageRatio;
        // The bonus is truncated to an int: power 100 with ratio 0.25 gives 125, but power 10 with
        // ratio 0.15 gives 10 + (int)1.5 = 11.
        power += (int)(power * bonusDameRatio);
    }

    private void Start()
    {
        // When power is 0 or less, the bullet damage set on each shot is left unchanged.
        if(power > 0)
        {
            foreach (var item in ubhShotCtrls)
            {
                for (int i = 0, c = item.m_shotList.Count; i < c; i++)
                {
                    item.m_shotList[i].m_shotObj.m_bullet_damage = power;
                }
            }
        }
    }

    private void OnEnable()
    {
         // The controllers start hidden, so they fire only after HandleDevice turns them on.
         for (int i = 0; i < ubhShotCtrls.Length; i++)
        {
            ubhShotCtrls[i].gameObject.SetActive(false);
        }
        UIStatePlayInGame.Instance.useDevice += HandleDevice;
    }

    private void OnDisable()
    {
        // Both checks allow for the singleton or its event being gone already during teardown,
        // where unsubscribing would otherwise fail.
        if(UIStatePlayInGame.Instance != null && UIStatePlayInGame.Instance.useDevice != null)
        {
            UIStatePlayInGame.Instance.useDevice -= HandleDevice;
        }
    }

    private void HandleDevice()
    {
        // A duration of 0 or less never activates the controllers. Otherwise they stay on for
        // duration seconds, for example 6.
        if (duration > 0 && gameObject.activeInHierarchy)
        {
            for (int i = 0; i < ubhShotCtrls.Length; i++)
                {
                    ubhShotCtrls[i].gameObject.SetActive(true);
                }
            this.Delay(duration, () =>
            {
                for (int i = 0; i < ubhShotCtrls.Length; i++)
                {
                    ubhShotCtrls[i].gameObject.SetActive(false);
                }
            });
        }
    }
}

/*
 * Runs a pulsing laser for a wingman. Its hit damage comes from the wingman's upgrade data and is
 * set in Awake. Enabling overrides the base behaviour: the gun starts hidden, and the on/off cycle
 * begins after 0.5 s.
 */
using System;
using MoreMountains.Tools;
using SkyGameKit;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GunWingmanXF85 : LaserControlOnOff
{
    [SerializeField] WingmanKind wingmanKind;
    public int damageWingman = 0;

    WingmanInfo wingmanInfo;

    void Awake()
    {
        SetDamageWingman();
        takeDameEnemy = damageWingman;
    }

    protected override void OnEnable()
    {
        // base.OnEnable is not called, so the reset, the delayed cycle and the hit subscription
        // are all done here.
        waitingForTriggerTime = false;
        Gun.SetActive(false);
        this.Delay(0.5f,() => {
            InvokeRepeating("Active", 0f, timeOn + timeOff);
        });
        laser.onHit += Onhit;
    }

    private void SetDamageWingman()
    {
        wingmanInfo = Singleton<WingmanHandler>.Instance.GetWingmanInfo(wingmanKind);
        string sceneName = SceneManager.GetActiveScene().name;
        if (sceneName.Contains("Level"))
        {
            // Level scenes use the wingman's owned level, and TryEquipment scenes use its trial
            // level. Any other scene leaves damageWingman at its inspector value.
            damageWingman = WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfo(wingmanKind, wingmanInfo.GetLevel());
        }
        else if (sceneName.Contains("TryEquipment"))
        {
            damageWingman = WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfo(wingmanKind, wingmanInfo.GetLevelTry());
        }
    }
}

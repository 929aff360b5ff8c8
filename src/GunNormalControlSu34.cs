/*
 * Laser control whose enemy damage is set once in Awake from the player's skill damage, if
 * playerStats is assigned. Enabling clears waitingForTriggerTime and adds Onhit to the laser's
 * onHit event, and disabling removes it.
 */
using DarkTonic.MasterAudio;
using PathologicalGames;
using UnityEngine;
using SkyGameKit;

public class GunNormalControlSu34 : LaserControlOnOff
{
    public PlayerStats playerStats;
    public ReflectiveLaser[] reflectiveLasers;

    void Awake()
    {
        if (playerStats != null)
        {
            this.takeDameEnemy = playerStats.GetHittingSkillDamage();
        }
    }

    protected override void OnEnable()
    {
        this.waitingForTriggerTime = false;
        this.laser.onHit += Onhit;
    }

    protected override void OnDisable()
    {
        this.laser.onHit -= Onhit;
    }

    void Update()
    {
    }
}

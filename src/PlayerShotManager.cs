/*
 * Configures the player's guns and switches between gun groups. Start reads damage and rank from
 * PlayerStats, applies the RefinedAmmo and RefinedGun boosters, and writes damage into every shot
 * of the base, power-up, skill, rank-2 and rank-3 controllers. It then activates the rank-2 and
 * rank-3 controllers when enough damage tiers exist. SwitchWeapon activates one entry of
 * totalGunPlayer and deactivates the rest: index 0 is the default, 1 the timed power-up and the
 * last index the skill gun. Power-up and skill each return to index 0 when they end, but only if
 * their own group is still the active one.
 */
using UnityEngine;
using System.Collections;
using MoreMountains.Tools;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using SkyGameKit;

public class PlayerShotManager : SerializedMonoBehaviour {

    /// <summary>
    /// Damage per tier: index 0 feeds the base and power-up controllers, and 1 and 2 feed the
    /// rank-2 and rank-3 controllers. Its length decides which tiers are configured and enabled.
    /// </summary>
    [ShowInInspector] int[] hitDamage;
    [ShowInInspector] int skillDamage;
    [ShowInInspector] int crashDamage;
    [ShowInInspector] int rankAirCraft;

    /// <summary>
    /// Holds the base damage after any RefinedAmmo bonus, assigned in Start.
    /// </summary>
    public int dameRank3;

    public UbhShotCtrl[] ubhShotCtrls;
    public UbhShotCtrl[] ubhShotCtrlsPowerUp;
    public UbhShotCtrl[] ubhShotCtrlsSkill;

    public UbhShotCtrl[] ubhShotCtrls_2;
    public UbhShotCtrl[] ubhShotCtrls_3;
    public GameObject[] GunPlayer;
    public GameObject[] totalGunPlayer;

    /// <summary>
    /// Stays 0 until Start, so SwitchWeapon does nothing before then.
    /// </summary>
    private int numberOfWeapon;

    #region Local state booster
    /// <summary>
    /// A pickup during an active power-up resets the countdown to this full value instead of adding
    /// to it.
    /// </summary>
    public float timeRemainPowerUp = 5f;
    public float timeRemainSkills = 6f;
	public float timer;

	/// <summary>
	/// True while the power-up coroutine runs, so GetPowerUp refreshes its timer instead of
	/// starting a second coroutine.
	/// </summary>
	private bool isRetainPowerUp =false;
    #endregion

    /// <summary>
    /// On the first enable this runs before Start sets numberOfWeapon, so the loop does nothing; on
    /// later enables it returns to gun group 0. A disable stops the power-up coroutine, so its flag
    /// is cleared here too.
    /// </summary>
    void OnEnable() {
        // A disable stops this component's coroutines, so the power-up flag is cleared here as
        // well.
        isRetainPowerUp = false;
        SwitchWeapon(0);
    }

    void Start () {
        numberOfWeapon = totalGunPlayer.Length;
        hitDamage = GetComponent<PlayerStats>().GetHittingDamage();
        skillDamage = GetComponent<PlayerStats>().GetHittingSkillDamage();
        crashDamage = GetComponent<PlayerStats>().GetCrashingDamage();
        rankAirCraft = GetComponent<PlayerStats>().GetRank();

        // Booster values are percentages, so a value of 20 gives a factor of 0.2.
        float valueRefinedAmmo = BoostHandler.Instance.GetBoost(BoosterKind.RefinedAmmo).value / 100f;
        float valueRefinedGun = BoostHandler.Instance.GetBoost(BoosterKind.RefinedGun).value / 100f;

        // The use flags are read once into locals, so the ResetState calls inside the loops below
        // do not stop the bonus from reaching the remaining tiers and shots.
        var amState_RefinedAmmo = BoostHandler.Instance.GetBoost(BoosterKind.RefinedAmmo).CheckUse();
        var amState_RefinedGun = BoostHandler.Instance.GetBoost(BoosterKind.RefinedGun).CheckUse();

        // Using a skill switches to the skill gun through RemainSkill.
        UIStatePlayInGame.Instance.useSkill += RemainSkill;


        ///------------Damage----------------

        if (ubhShotCtrls.Length > 0) {
            if (amState_RefinedAmmo) {
                BoostHandler.Instance.GetBoost(BoosterKind.RefinedAmmo).ResetState();
                // The bonus is truncated to an int: 25 damage at 0.2 gives 25 + 5 = 30, and 23
                // gives 23 + (int)4.6 = 27.
                hitDamage[0] = hitDamage[0] + (int)(hitDamage[0] * valueRefinedAmmo);
            }

            foreach (var shootCtr in ubhShotCtrls) {

                int lenghtBullet = shootCtr.m_shotList.Count;

                for (int i = 0; i < lenghtBullet; i++) {

                    shootCtr.m_shotList[i].m_shotObj.m_bullet_damage = hitDamage[0];
                    if (amState_RefinedGun) {
                        BoostHandler.Instance.GetBoost(BoosterKind.RefinedGun).ResetState();
                        // Each shot's m_afterDelay grows by the percentage once, for example 0.5 s
                        // at 0.2 becomes 0.6 s.
                        shootCtr.m_shotList[i].m_afterDelay = shootCtr.m_shotList[i].m_afterDelay + shootCtr.m_shotList[i].m_afterDelay * valueRefinedGun;
                    }
                   
                }

                dameRank3 = hitDamage[0];
            }
        }

        if (ubhShotCtrlsPowerUp.Length > 0) {
            foreach (var shootCtr in ubhShotCtrlsPowerUp) {

                int lenghtBullet = shootCtr.m_shotList.Count;

                for (int i = 0; i < lenghtBullet; i++) {
                    // This runs after the RefinedAmmo bonus, so power-up shots get the boosted
                    // base damage but no delay change.
                    shootCtr.m_shotList[i].m_shotObj.m_bullet_damage = hitDamage[0];
                }

            }
        }

        if (ubhShotCtrlsSkill.Length > 0) {
            foreach (var shootCtr in ubhShotCtrlsSkill) {

                int lenghtBullet = shootCtr.m_shotList.Count;

                for (int i = 0; i < lenghtBullet; i++) {
                    // Skill shots take the skill damage unchanged by either booster.
                    shootCtr.m_shotList[i].m_shotObj.m_bullet_damage = skillDamage;
                }

            }
        }



        // The length check guards index 1. Rank-2 controllers are configured only when a second
        // damage tier exists.
        if (hitDamage.Length >= 2) {

            if (amState_RefinedAmmo) {
                BoostHandler.Instance.GetBoost(BoosterKind.RefinedAmmo).ResetState();
                hitDamage[1] = hitDamage[1] + (int)(hitDamage[1] * valueRefinedAmmo);
            }


            foreach (var shootCtr in ubhShotCtrls_2) {
                int lenghtBullet = shootCtr.m_shotList.Count;

                for (int i = 0; i < lenghtBullet; i++) {

                    shootCtr.m_shotList[i].m_shotObj.m_bullet_damage = hitDamage[1];
                    if (amState_RefinedGun) {
                        BoostHandler.Instance.GetBoost(BoosterKind.RefinedGun).ResetState();
                        shootCtr.m_shotList[i].m_afterDelay = shootCtr.m_shotList[i].m_afterDelay + shootCtr.m_shotList[i].m_afterDelay * valueRefinedGun;
                    }

                }

            }
        }

        if (hitDamage.Length >= 3) {

            if (amState_RefinedAmmo) {
                BoostHandler.Instance.GetBoost(BoosterKind.RefinedAmmo).ResetState();
                hitDamage[2] = hitDamage[2] + (int)(hitDamage[2] * valueRefinedAmmo);
            }



            foreach (var shootCtr in ubhShotCtrls_3) {
                int lenghtBullet = shootCtr.m_shotList.Count;

                for (int i = 0; i < lenghtBullet; i++) {

                    shootCtr.m_shotList[i].m_shotObj.m_bullet_damage = hitDamage[2];

                    if (amState_RefinedGun) {
                        BoostHandler.Instance.GetBoost(BoosterKind.RefinedGun).ResetState();
                        shootCtr.m_shotList[i].m_afterDelay = shootCtr.m_shotList[i].m_afterDelay + shootCtr.m_shotList[i].m_afterDelay * valueRefinedGun;
                    }
                    

                }

            }
        }

        // These activation checks match the tier checks above, so a rank is enabled only when its
        // damage was set.
        if (hitDamage.Length > 1) {
            GetGunRank2();
        }

        if (hitDamage.Length > 2) {
            GetGunRank3();
        }
    }

    /// <summary>
    /// Turns all GunPlayer objects on, independently of which totalGunPlayer group is active.
    /// </summary>
    public void ShotControl() {

        int length = GunPlayer.Length;

        if (GunPlayer.Length > 0) {
            for (int i = 0; i < length; i++) {
                GunPlayer[i].SetActive(true);
            }
        }

    }

    public void StopShotControl() {

        int length = GunPlayer.Length;

        if (GunPlayer.Length > 0) {
            for (int i = 0; i < length; i++) {
                GunPlayer[i].SetActive(false);
            }
        }

    }

    public void GetPowerUp() {
        if (!isRetainPowerUp) {
            StartCoroutine(CoroutinePowerUpLifeTime());
        }
        else {
            RetainPowerUp();
        }
    }

    public void GetGunRank2() {

        int length = ubhShotCtrls_2.Length;

        if (length > 0) {
            for (int i = 0; i < length; i++) {
                ubhShotCtrls_2[i].gameObject.SetActive(true);
            }
        }

    }

    public void GetGunRank3() {

        int length = ubhShotCtrls_3.Length;

        if (length > 0) {
            for (int i = 0; i < length; i++) {
                ubhShotCtrls_3[i].gameObject.SetActive(true);
            }
        }

    }

    private void RetainPowerUp() {
        timer = timeRemainPowerUp;
    }

	/// <summary>
	/// Switches to group 1 and counts the timer down each frame. RetainPowerUp can push the timer
	/// back to full, which extends the loop.
	/// </summary>
	private IEnumerator CoroutinePowerUpLifeTime() {

		timer = timeRemainPowerUp;
		isRetainPowerUp =true;
       
        SwitchWeapon(1);
         
		// Time.deltaTime is scaled, so a time scale of 0 pauses the countdown.
		while (timer > 0) {
			timer -= Time.deltaTime;
			yield return null;
		}

        // Group 0 is restored only if group 1 is still active, so a skill that took over in the
        // meantime is left running.
        if (totalGunPlayer[1].activeInHierarchy) SwitchWeapon(0);

        isRetainPowerUp = false;
    }

    /// <summary>
    /// Switches to the last group and, if this object is active, schedules a return to group 0
    /// after timeRemainSkills. The return happens only if the skill group is still active. An
    /// inactive object gets no return, but OnEnable switches to group 0 anyway.
    /// </summary>
    public void RemainSkill() {

        SwitchWeapon(numberOfWeapon - 1);
        if (gameObject.activeInHierarchy) this.Delay(timeRemainSkills, () =>
        {
            if (totalGunPlayer[numberOfWeapon - 1].activeInHierarchy) SwitchWeapon(0);
        });
    }

    /// <summary>
    /// An index outside 0 to numberOfWeapon - 1 deactivates every group. With a single group, the
    /// skill index is 0, the same as the default.
    /// </summary>
    public void SwitchWeapon(int index) {
        for (int i = 0; i < numberOfWeapon; i++) {
            totalGunPlayer[i].SetActive(i == index);
        }
    }
}

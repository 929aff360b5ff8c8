/*
 * Sets the bullet damage of every shot in the wingman's UbhShotCtrls. The base value comes from
 * the upgrade table or the combat-event sheet, chosen by scene name, and is then raised by the
 * pilot-rank damage bonus.
 */
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;

public class WingmanShotControl : MonoBehaviour
{
    public UbhShotCtrl[] ubhShotCtrls;

    [SerializeField] private WingmanKind wingmanKind;

    public int damageWingman;
    [SerializeField] private float bonusDameRatio;

    private int numberOfWeapon;

    private WingmanInfo wingmanInfo;

    private void Start()
    {
        SetDamageWingman();
        bonusDameRatio = PilotRankSheet.Get(UserInfoDataWrapper.GetUserInfo().pilotRank).bonusDamageRatio;
        // Example: 30 with ratio 0.15 gives 30 + 4 = 34, since 4.5 is truncated.
        damageWingman += (int)(damageWingman * bonusDameRatio);
        numberOfWeapon = ubhShotCtrls.Length;

        foreach (UbhShotCtrl item in ubhShotCtrls)
        {
            // Every shot of every controller gets the same damage.
            for (int k = item.m_shotList.Count, l = 0; l < k; l++)
            {
                item.m_shotList[l].m_shotObj.m_bullet_damage = damageWingman;
            }
        }
    }

    private void SetDamageWingman()
    {
        wingmanInfo = Singleton<WingmanHandler>.Instance.GetWingmanInfo(wingmanKind);

        string name = SceneManager.GetActiveScene().name;
        // Scene names matching no branch keep the serialized damageWingman value.
        if (name.Contains("TryEquipment"))
        {
            damageWingman = WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfo(wingmanKind,
                wingmanInfo.GetLevelTry());
        }
        else if (name.Contains("Level") || name.Contains("Bombarding") || name.Contains("Protect"))
        {
            damageWingman =
                WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfo(wingmanKind, wingmanInfo.GetLevel());
        }
        else if (name.Contains("CombatBossEventA"))
        {
            damageWingman = CombatEventWingmanInfoSheet.Get(0).damage;
        }
    }
}

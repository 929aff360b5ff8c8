/*
 * Builds one player aircraft's combat numbers: hit damage per weapon, skill damage, crash damage,
 * HP, HP lost per second and rank. They come from the upgrade table for the aircraft kind, at a
 * level picked from the active scene's name. SetPlayerStats runs on Start, and every getter reruns
 * it while aircraftInfo is still null, so a getter called before Start still gets filled values.
 * Pilot-rank bonuses scale hit damage once at load, while HP bonus is added each time GetHp reads
 * it. In gameplay scenes it also reports quest progress once per instance.
 */
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerStats : MonoBehaviour
{
    public AircraftKind kind;

    [SerializeField] private int[] hittingDamage;
    [SerializeField] private int hittingSkillDamage;
    [SerializeField] private int crashingDamage;
    [SerializeField] private int hp;
    [SerializeField] private float bonusDameRatio;
    [SerializeField] private float bonusHpRatio;
    [SerializeField] private int ratioHpLostPerSecond;

    private AircraftInfo aircraftInfo;
    private int rankOfAircraft;
    private bool isDoTheQuest;
    /// <summary>
    /// Multiplier added on top of base HP in the Introduce scene, so HP becomes 11 times the table
    /// value.
    /// </summary>
    private const int ratio_hp_when_play_intro = 10;

    private void Start()
    {
        SetPlayerStats();
    }

    private void SetPlayerStats()
    {
        aircraftInfo = Singleton<AircraftHandler>.Instance.GetAircraftInfo(kind);

        int level = 0;
        string name = SceneManager.GetActiveScene().name;

        // Scene names are matched by substring in this order, so a name containing "Level" takes
        // the first branch even if it also contains a later word. For scenes matching none of
        // them, level stays 0 and rankOfAircraft keeps its current value.
        if (name.Contains("Level") || name.Contains("Bombarding") || name.Contains("Protect"))
        {
            level = aircraftInfo.GetLevel();
            rankOfAircraft = aircraftInfo.GetRank();
            CheckPlayerPlaying();
        }
        else if (name.Contains("TryEquipment"))
        {
            level = aircraftInfo.GetLevelTry();
            rankOfAircraft = aircraftInfo.GetRankTry();
        }
        else if (name.Contains("Introduce"))
        {
            // The Introduce scene ignores saved progress and uses fixed level 22 and rank 3.
            level = 22;
            rankOfAircraft = 3;
        }

        // Hit damage is copied into a new array so the bonus scaling below changes only this
        // component's copy, not the table's array.
        int arrayLength = AircraftUpgradeInfoWrapper.GetAircraftUpgradeInfo(kind, level).hitDamage.Length;
        hittingDamage = new int[arrayLength];
        bonusDameRatio = PilotRankSheet.Get(UserInfoDataWrapper.GetUserInfo().pilotRank).bonusDamageRatio;
        hittingSkillDamage = AircraftUpgradeInfoWrapper.GetAircraftUpgradeInfo(kind, level).skillDamage;
        System.Array.Copy(AircraftUpgradeInfoWrapper.GetAircraftUpgradeInfo(kind, level).hitDamage, hittingDamage,
            arrayLength);

        // Each entry gains bonusDameRatio of itself and is truncated toward zero, e.g. 45 with
        // ratio 0.1 gives 49.5, stored as 49.
        for (int i = 0; i < hittingDamage.Length; i++)
        {
            float a = hittingDamage[i];
            a += a * bonusDameRatio;
            hittingDamage[i] = (int)a;
        }

        crashingDamage = AircraftUpgradeInfoWrapper.GetAircraftUpgradeInfo(kind, level).crashingDamage;
        // The HP bonus ratio is only stored here; hp keeps its base value and GetHp applies the
        // bonus on read.
        bonusHpRatio = PilotRankSheet.Get(UserInfoDataWrapper.GetUserInfo().pilotRank).bonusHpRatio;
        hp = AircraftUpgradeInfoWrapper.GetAircraftUpgradeInfo(kind, level).hp;

        if (name.Contains("Introduce"))
        {
            // Example: table HP 100 becomes 100 + 100 * 10 = 1100, before the pilot bonus in
            // GetHp.
            hp += hp * ratio_hp_when_play_intro;
        }
        else if (name.Contains("CombatBossEventA") || name.Contains("DataForDesign"))
        {
            // Combat-event and design scenes overwrite every value above with row 0 of
            // CombatEventPlayerInfoSheet. Hit damage is re-copied without the pilot bonus, and
            // bonusHpRatio is set to 0 so GetHp returns the sheet HP unchanged.
            // ratioHpLostPerSecond is set only here; other scenes keep its serialized value.
            int length = CombatEventPlayerInfoSheet.Get(0).hitDamage.Length;
            hittingDamage = new int[length];

            hittingSkillDamage = CombatEventPlayerInfoSheet.Get(0).skillDamage;

            System.Array.Copy(CombatEventPlayerInfoSheet.Get(0).hitDamage, hittingDamage, length);

            crashingDamage = CombatEventPlayerInfoSheet.Get(0).crashingDamage;
            ratioHpLostPerSecond = CombatEventPlayerInfoSheet.Get(0).hpLostPerSecond;
            bonusHpRatio = 0;
            hp = CombatEventPlayerInfoSheet.Get(0).HP;
        }
    }

    /// <summary>
    /// Adds 1 to the kind's veteran quest, at most once per component instance, because
    /// isDoTheQuest is never cleared. That way reruns of SetPlayerStats from the getters don't
    /// count twice. Kinds with an empty case, or with no case, report nothing.
    /// </summary>
    private void CheckPlayerPlaying()
    {
        if (isDoTheQuest)
        {
            return;
        }

        isDoTheQuest = true;

        switch (kind)
        {
            case AircraftKind.BoeingP26Peashooter:
                Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.BoeingP26Veteran, 1);
                break;
            case AircraftKind.GrummanF4FWildcat:
                break;
            case AircraftKind.GrummanF3F:
                Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.GrummanF3FVeteran, 1);
                break;
            case AircraftKind.AradoAr195:
                break;
            case AircraftKind.ArsenalDelanne10:
                Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.ArsenalDelanne10Veteran, 1);
                break;
            case AircraftKind.GrummanF6FHellcat:
                Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.GrummanF6FVeteran, 1);
                break;
            case AircraftKind.GrummanF9FCougar:
                break;
            case AircraftKind.B17EFlyingFortress:
                break;
            case AircraftKind.MartinB10:
                break;
            case AircraftKind.MartinB57Canberra:
                break;
            case AircraftKind.LockheedP38Lightning:
                Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.LockheedP38Veteran, 1);
                break;
            case AircraftKind.BristolBeaufighter:
                break;
            case AircraftKind.CurtissP36Hawk:
                Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.CurtissP36HawkVeteran, 1);
                break;
            case AircraftKind.NakajimaKi43:
                break;
            case AircraftKind.DouglasB18Bolo:
                break;
            case AircraftKind.B25Mitchell:
                break;
            case AircraftKind.P51Mustang:
                break;
            case AircraftKind.P61BlackWidow:
                break;
            case AircraftKind.XP55Ascender:
                break;
            case AircraftKind.F86F25Sabre:
                break;
            case AircraftKind.P82TwinMustang:
                break;
            case AircraftKind.deHavillandVampire:
                Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.deHavillandVeteran, 1);
                break;
            case AircraftKind.Su34Fullback:
                Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.Su34FullbackVeteran, 1);
                break;
            case AircraftKind.KF88WhiteTiger:
                break;
            case AircraftKind.BeechcraftModel17Staggerwing:
                Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.BeechcraftModel17Veteran, 1);
                break;
        }
    }

    /// <summary>
    /// Returns the stored array itself, so changes made by a caller change this component's damage
    /// values.
    /// </summary>
    public int[] GetHittingDamage()
    {
        if (aircraftInfo == null)
        {
            SetPlayerStats();
        }

        return hittingDamage;
    }

    public int GetHittingSkillDamage()
    {
        if (aircraftInfo == null)
        {
            SetPlayerStats();
        }

        return hittingSkillDamage;
    }

    public int GetCrashingDamage()
    {
        if (aircraftInfo == null)
        {
            SetPlayerStats();
        }

        return crashingDamage;
    }

    public int GetHp()
    {
        if (aircraftInfo == null)
        {
            SetPlayerStats();
        }

        // Example: hp 500 with bonusHpRatio 0.2 returns 500 + 100 = 600; a fractional bonus is
        // truncated.
        return hp + (int)(hp * bonusHpRatio);
    }

    public int GetRank()
    {
        if (aircraftInfo == null)
        {
            SetPlayerStats();
        }

        return rankOfAircraft;
    }

    public float GetRatioLostHpPerSecond()
    {
        if (aircraftInfo == null)
        {
            SetPlayerStats();
        }

        // The stored value is an int, returned widened to float.
        return ratioHpLostPerSecond;
    }
}

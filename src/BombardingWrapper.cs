/*
 * Builds bombarding-mode level data for a difficulty from BombardingLevelInfoSheet. The static
 * wrapper reads pilot rank, enemy chapter and gold target straight from the sheet row. It also
 * builds two views of the same row. PrePlayBombardingLevelInfo keeps each reward as its min and
 * max range, while BombardingLevelInfo rolls actual amounts and, for boosters and modules, a
 * random kind. Both copy the row's base counts and list rewards in the same order: money, booster,
 * aircraft module, wingman module, device module, gem.
 */
using System.Collections.Generic;
using UnityEngine;

public class BombardingLevelInfoWrapper {
    public static PrePlayBombardingLevelInfo GetPreBombardingLevelInfo(int difficult) {
        PrePlayBombardingLevelInfo info = new PrePlayBombardingLevelInfo(difficult);
        return info;
    }

    /// <summary>
    /// New random amounts are rolled on every call, so two calls for the same difficulty can
    /// differ.
    /// </summary>
    public static BombardingLevelInfo GetBombardingLevelInfo(int difficult) {
        BombardingLevelInfo info = new BombardingLevelInfo(difficult);
        return info;
    }

    public static int GetPilotRankByDifficult(int difficult) {
        return BombardingLevelInfoSheet.Get(difficult).pilotRankRequired;
    }

    /// <summary>
    /// info chapter of diffficult level
    /// </summary>
    /// <param name="difficult"></param>
    /// <returns></returns>
    public static int GetEnemyInfoChapterDifficult(int difficult) {
        return BombardingLevelInfoSheet.Get(difficult).enemyInfoChapter;
    }

    /// <summary>
    /// get gold to collect of difficult
    /// </summary>
    /// <param name="difficult"></param>
    /// <returns></returns>
    public static int GetGoldTotalCollect(int difficult) {
        return BombardingLevelInfoSheet.Get(difficult).goldToCollect;
    }
}

/// <summary>
/// Concrete rewards for one run, rolled once in the constructor.
/// </summary>
public class BombardingLevelInfo {
    public int[] numberOfBase;//total, first, second, third (first), fourth, fifth (second)

    public List<ItemRewardData> reward;

    public BombardingLevelInfo(int difficult) {

        // The base counts are copied element by element, so changes to this array leave the sheet
        // row as it is.
        numberOfBase = new int[BombardingLevelInfoSheet.Get(difficult).numberOfBase.Length];
        for (int i = 0; i < numberOfBase.Length; i++) {
            numberOfBase[i] = BombardingLevelInfoSheet.Get(difficult).numberOfBase[i];
        }
        this.reward = new List<ItemRewardData>();

        // Unity's integer Random.Range excludes its upper bound, hence the +1: moneyMin 100 and
        // moneyMax 200 call Random.Range(100, 201) and yield 100 to 200. Money and gem carry -1 as
        // their kind since they have no sub-kind.
        ItemRewardData moneyReward = new ItemRewardData(GameUnit.Money,
            Random.Range(BombardingLevelInfoSheet.Get(difficult).moneyMin, BombardingLevelInfoSheet.Get(difficult).moneyMax + 1), -1);
        reward.Add(moneyReward);

        // The third argument picks one booster kind uniformly from all BoosterKind names.
        ItemRewardData boosterReward = new ItemRewardData(GameUnit.Boost,
            Random.Range(BombardingLevelInfoSheet.Get(difficult).boosterMin, BombardingLevelInfoSheet.Get(difficult).boosterMax + 1),
            Random.Range(0, System.Enum.GetNames(typeof(BoosterKind)).Length));
        reward.Add(boosterReward);

        // The module kind is a random entry from the aircraft index list the handler reports as
        // used in game; the list is fetched twice, once for its length and once to index into it.
        ItemRewardData moduleAircraftReward = new ItemRewardData(GameUnit.ModuleAircraft,
            Random.Range(BombardingLevelInfoSheet.Get(difficult).moduleAircraftMin, BombardingLevelInfoSheet.Get(difficult).moduleAircraftMax + 1),
            AircraftHandler.Instance.GetAircraftIndexThatUsingInGame()[Random.Range(0, AircraftHandler.Instance.GetAircraftIndexThatUsingInGame().Length)]);
        reward.Add(moduleAircraftReward);

        ItemRewardData moduleWingmanReward = new ItemRewardData(GameUnit.ModuleWingman,
            Random.Range(BombardingLevelInfoSheet.Get(difficult).moduleWingmanMin, BombardingLevelInfoSheet.Get(difficult).moduleWingmanMax + 1),
            WingmanHandler.Instance.GetWingmanIndexThatUsingInGame()[Random.Range(0, WingmanHandler.Instance.GetWingmanIndexThatUsingInGame().Length)]);
        reward.Add(moduleWingmanReward);

        ItemRewardData moduleDeviceReward = new ItemRewardData(GameUnit.ModuleDevice,
            Random.Range(BombardingLevelInfoSheet.Get(difficult).moduleDeviceMin, BombardingLevelInfoSheet.Get(difficult).moduleDeviceMax + 1),
            DeviceHandler.Instance.GetDeviceIndexThatUsingInGame()[Random.Range(0, DeviceHandler.Instance.GetDeviceIndexThatUsingInGame().Length)]);
        reward.Add(moduleDeviceReward);

        ItemRewardData gemReward = new ItemRewardData(GameUnit.Gem,
            Random.Range(BombardingLevelInfoSheet.Get(difficult).gemMin, BombardingLevelInfoSheet.Get(difficult).gemMax + 1), -1);
        reward.Add(gemReward);

    }

}

/// <summary>
/// Reward ranges for display before a run. Nothing is rolled here; each ItemRandomReward gets the
/// sheet's min and max as they are.
/// </summary>
public class PrePlayBombardingLevelInfo {

    public int[] numberOfBase;//total, first, second, third (first), fourth, fifth (second)

    public List<ItemRandomReward> reward;

    public PrePlayBombardingLevelInfo(int difficult) {

        numberOfBase = new int[BombardingLevelInfoSheet.Get(difficult).numberOfBase.Length];
        for (int i = 0; i < numberOfBase.Length; i++) {
            numberOfBase[i] = BombardingLevelInfoSheet.Get(difficult).numberOfBase[i];
        }
        this.reward = new List<ItemRandomReward>();


        ItemRandomReward moneyReward = new ItemRandomReward(GameUnit.Money,
            BombardingLevelInfoSheet.Get(difficult).moneyMin, BombardingLevelInfoSheet.Get(difficult).moneyMax);
        reward.Add(moneyReward);

        ItemRandomReward boosterReward = new ItemRandomReward(GameUnit.Boost,
            BombardingLevelInfoSheet.Get(difficult).boosterMin, BombardingLevelInfoSheet.Get(difficult).boosterMax);
        reward.Add(boosterReward);

        ItemRandomReward moduleAircraftReward = new ItemRandomReward(GameUnit.ModuleAircraft,
            BombardingLevelInfoSheet.Get(difficult).moduleAircraftMin, BombardingLevelInfoSheet.Get(difficult).moduleAircraftMax);
        reward.Add(moduleAircraftReward);

        ItemRandomReward moduleWingmanReward = new ItemRandomReward(GameUnit.ModuleWingman,
            BombardingLevelInfoSheet.Get(difficult).moduleWingmanMin, BombardingLevelInfoSheet.Get(difficult).moduleWingmanMax);
        reward.Add(moduleWingmanReward);

        ItemRandomReward moduleDeviceReward = new ItemRandomReward(GameUnit.ModuleDevice,
            BombardingLevelInfoSheet.Get(difficult).moduleDeviceMin, BombardingLevelInfoSheet.Get(difficult).moduleDeviceMax);
        reward.Add(moduleDeviceReward);

        ItemRandomReward gemReward = new ItemRandomReward(GameUnit.Gem,
            BombardingLevelInfoSheet.Get(difficult).gemMin, BombardingLevelInfoSheet.Get(difficult).gemMax);
        reward.Add(gemReward);

    }

}

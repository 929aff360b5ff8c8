/*
 * Turns a protection difficulty into level data read from ProtectionLevelInfoSheet. The static
 * wrapper forwards single fields of a sheet row and builds two info classes. ProtectionLevelInfo
 * rolls actual reward amounts once when constructed, while PreProtectionLevelInfo keeps each
 * reward's min and max for display before play. Both copy the row's HP-remaining thresholds and
 * the host's starting HP. Both reward lists share one order: money, booster, golden aircraft,
 * wingman and device modules, then gems. ProtectionLevelManager pays out a leading part of that
 * list by index.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;
using UniRx;
using UnityEngine;

[Serializable]
public class
ProtectionLevelInfoWrapper
{
    public static PreProtectionLevelInfo GetPreProtectionLevelInfo(int difficult)
    {
        PreProtectionLevelInfo result = new PreProtectionLevelInfo(difficult);
        return result;
    }

    public static ProtectionLevelInfo GetProtectionLevelInfo(int difficult)
    {
        ProtectionLevelInfo result = new ProtectionLevelInfo(difficult);
        return result;
    }

    public static int GetPilotRankByDifficult(int difficult)
    {
        return ProtectionLevelInfoSheet.Get(difficult).pilotRankRequired;
    }

    /// <summary>
    /// ProtectionLevelManager subtracts one from this before passing it to SetChapter.
    /// </summary>
    public static int GetEnemyInfoChapterDifficult(int difficult)
    {
        return ProtectionLevelInfoSheet.Get(difficult).enemyInfoChapter;
    }

    public static int GetGoldTotalCollect(int difficult)
    {
        return ProtectionLevelInfoSheet.Get(difficult).goldToCollect;
    }
}


[Serializable]
public class ProtectionLevelInfo
{
    /// <summary>
    /// Percent thresholds of host HP left, copied element by element into a new array;
    /// GetDatumPoint compares the run's percentage against them in order.
    /// </summary>
    public int[] rationHpRemain;
    public int hostStartHp;
    public List<ItemRewardData> reward;

    /// <summary>
    /// Every value is looked up again from the sheet row for the same difficulty.
    /// </summary>
    public ProtectionLevelInfo(int difficult)
    {
        rationHpRemain = new int[ProtectionLevelInfoSheet.Get(difficult).ratioHpRemain.Length];
        hostStartHp = ProtectionLevelInfoSheet.Get(difficult).hostStartHp;

        for (int i = 0; i < rationHpRemain.Length; i++)
        {
            rationHpRemain[i] = ProtectionLevelInfoSheet.Get(difficult).ratioHpRemain[i];
        }

        // The order here decides which rewards each threshold tier unlocks, since ClaimReward
        // takes entries 0 to datum - 1.
        reward = new List<ItemRewardData>();

        // Random.Range with ints excludes its max, hence the + 1: moneyMin 100 and moneyMax 200
        // can yield anything from 100 through 200.
        ItemRewardData moneyItem = new ItemRewardData(GameUnit.Money, UnityEngine.Random.Range(ProtectionLevelInfoSheet.Get(difficult).moneyMin, ProtectionLevelInfoSheet.Get(difficult).moneyMax + 1), -1);
        reward.Add(moneyItem);

        // Picks a booster kind index from the count of BoosterKind names, for example 0 to 3 for
        // four kinds; the other rewards pass -1 instead.
        ItemRewardData boosterItem = new ItemRewardData(GameUnit.Boost,
                                                        UnityEngine.Random.Range(ProtectionLevelInfoSheet.Get(difficult).boosterMin, ProtectionLevelInfoSheet.Get(difficult).boosterMax + 1),
                                                        UnityEngine.Random.Range(0, Enum.GetNames(typeof(BoosterKind)).Length));
        reward.Add(boosterItem);

        ItemRewardData goldenModuleAircraft = new ItemRewardData(
            GameUnit.ModuleGoldenAircraft,
            UnityEngine.Random.Range(ProtectionLevelInfoSheet.Get(difficult).goldenModuleAircraftMin, ProtectionLevelInfoSheet.Get(difficult).goldenModuleAircraftMax + 1),
            -1);
        reward.Add(goldenModuleAircraft);

        ItemRewardData goldenModuleWingman = new ItemRewardData(
            GameUnit.ModuleGoldenWingman,
            UnityEngine.Random.Range(ProtectionLevelInfoSheet.Get(difficult).goldenModuleWingmanMin, ProtectionLevelInfoSheet.Get(difficult).goldenModuleWingmanMax + 1),
            -1);
        reward.Add(goldenModuleWingman);

        ItemRewardData goldenModuleDevice = new ItemRewardData(
            GameUnit.ModuleGoldenDevice,
            UnityEngine.Random.Range(ProtectionLevelInfoSheet.Get(difficult).goldenModuleDeviceMin, ProtectionLevelInfoSheet.Get(difficult).goldenModuleDeviceMax + 1),
            -1);

        reward.Add(goldenModuleDevice);

        ItemRewardData gemItem = new ItemRewardData(GameUnit.Gem, UnityEngine.Random.Range(ProtectionLevelInfoSheet.Get(difficult).gemMin, ProtectionLevelInfoSheet.Get(difficult).gemMax + 1), -1);
        reward.Add(gemItem);
    }
}

[Serializable]
public class PreProtectionLevelInfo
{
    public int[] rationHpRemain;
    public int hostStartHp;
    /// <summary>
    /// The same six kinds in the same order as ProtectionLevelInfo, but holding ranges instead of
    /// rolled amounts.
    /// </summary>
    public List<ItemRandomReward> reward;

    public PreProtectionLevelInfo(int difficult)
    {
        rationHpRemain = new int[ProtectionLevelInfoSheet.Get(difficult).ratioHpRemain.Length];
        hostStartHp = ProtectionLevelInfoSheet.Get(difficult).hostStartHp;

        for (int i = 0; i < rationHpRemain.Length; i++)
        {
            rationHpRemain[i] = ProtectionLevelInfoSheet.Get(difficult).ratioHpRemain[i];
        }

        // Nothing is random here, so building this twice for one difficulty gives equal values.
        reward = new List<ItemRandomReward>();

        ItemRandomReward moneyItem = new ItemRandomReward(GameUnit.Money, ProtectionLevelInfoSheet.Get(difficult).moneyMin, ProtectionLevelInfoSheet.Get(difficult).moneyMax);
        reward.Add(moneyItem);

        ItemRandomReward boosterItem = new ItemRandomReward(GameUnit.Boost,
                                                            ProtectionLevelInfoSheet.Get(difficult).boosterMin,
                                                            ProtectionLevelInfoSheet.Get(difficult).boosterMax);
        reward.Add(boosterItem);

        ItemRandomReward goldenModuleAircraft = new ItemRandomReward(
            GameUnit.ModuleGoldenAircraft,
            ProtectionLevelInfoSheet.Get(difficult).goldenModuleAircraftMin,
            ProtectionLevelInfoSheet.Get(difficult).goldenModuleAircraftMax);
        reward.Add(goldenModuleAircraft);

        ItemRandomReward goldenModuleWingman = new ItemRandomReward(
            GameUnit.ModuleGoldenWingman,
            ProtectionLevelInfoSheet.Get(difficult).goldenModuleWingmanMin,
            ProtectionLevelInfoSheet.Get(difficult).goldenModuleWingmanMax);
        reward.Add(goldenModuleWingman);

        ItemRandomReward goldenModuleDevice = new ItemRandomReward(
            GameUnit.ModuleGoldenDevice,
            ProtectionLevelInfoSheet.Get(difficult).goldenModuleDeviceMin,
            ProtectionLevelInfoSheet.Get(difficult).goldenModuleDeviceMax);

        reward.Add(goldenModuleDevice);

        ItemRandomReward gemItem = new ItemRandomReward(GameUnit.Gem, ProtectionLevelInfoSheet.Get(difficult).gemMin, ProtectionLevelInfoSheet.Get(difficult).gemMax);
        reward.Add(gemItem);
    }
}

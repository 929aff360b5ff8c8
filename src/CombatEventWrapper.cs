/*
 * Reads the combat event sheets into the forms the manager uses. Reward rows become an XmasReward,
 * and boss rows give hp, damage and gold or gem ranges. Mission and shop rows give energy amounts
 * and store product ids. For equipment rewards, GetReward checks ownership and the claimed point
 * to choose between the equipment and its modules.
 */
using System;
using MoreMountains.Tools;

public class CombatEventWrapper
{
    public static XmasReward GetReward(int id)
    {
        XmasReward rw = null;
        string kindOfEnum = string.Empty;
        int kindOfReward = -1;
        int amount = -1;
        int amountOfKind = CombatEventRewardSheet.Get(id).number;
        int numberOfKinds = CombatEventRewardSheet.Get(id).numberOfKind;

        // Keywords are tested in this order, so a reward text such as ModuleDevice, which holds
        // both Module and Device, takes the GameUnit branch. Text matching no keyword returns
        // null.
        if (CombatEventRewardSheet.Get(id).reward.Contains("Module"))
        {
            kindOfEnum = "GameUnit";
            kindOfReward = (int)(GameUnit)Enum.Parse(typeof(GameUnit), CombatEventRewardSheet.Get(id).reward);
            rw = new XmasReward(kindOfEnum, kindOfReward, amountOfKind, numberOfKinds, -1);
        }
        else if (CombatEventRewardSheet.Get(id).reward.Contains("Chest"))
        {
            kindOfEnum = "Chest";
            // Chest rewards take their chest kind from kindOfModule, not from the reward text.
            kindOfReward = (int)(ChestKind)Enum.Parse(typeof(ChestKind), CombatEventRewardSheet.Get(id).kindOfModule);
            rw = new XmasReward(kindOfEnum, kindOfReward, amountOfKind, numberOfKinds, -1);
        }
        else if (CombatEventRewardSheet.Get(id).reward.Contains("Device"))
        {
            DeviceKind kindDevice = (DeviceKind)Enum.Parse(typeof(DeviceKind), CombatEventRewardSheet.Get(id).kindOfModule);
            kindOfEnum = "DeviceKind";
            // If the device is owned and this id is past the claimed point, the reward is modules,
            // marked by 5, with the device kind as the last argument. Otherwise it is the device
            // itself, with amount 1 and -1 as the last argument.
            if (Singleton<DeviceHandler>.Instance.GetDeviceInfo(kindDevice).state == EquipmentState.Bought
                && Singleton<CombatEventManager>.Instance.GetRewardDatumPointClaimed() < id)
            {
                kindOfReward = 5;
                amount = (int)kindDevice;
            }
            else
            {
                kindOfReward = (int)(kindDevice);
                amountOfKind = 1;
            }
            rw = new XmasReward(kindOfEnum, kindOfReward, amountOfKind, numberOfKinds, amount);
        }
        else if (CombatEventRewardSheet.Get(id).reward.Contains("Wingman"))
        {
            WingmanKind kindWing = (WingmanKind)Enum.Parse(typeof(WingmanKind), CombatEventRewardSheet.Get(id).kindOfModule);
            kindOfEnum = "WingmanKind";
            // Same choice as for devices, with 4 marking the module form.
            if (Singleton<WingmanHandler>.Instance.GetWingmanInfo(kindWing).state == EquipmentState.Bought
                && Singleton<CombatEventManager>.Instance.GetRewardDatumPointClaimed() < id)
            {
                kindOfReward = 4;
                amount = (int)kindWing;
            }
            else
            {
                kindOfReward = (int)(kindWing);
                amountOfKind = 1;
            }
            rw = new XmasReward(kindOfEnum, kindOfReward, amountOfKind, numberOfKinds, amount);
        }
        else if (CombatEventRewardSheet.Get(id).reward.Contains("Aircraft"))
        {
            AircraftKind kindAircraft = (AircraftKind)Enum.Parse(typeof(AircraftKind), CombatEventRewardSheet.Get(id).kindOfModule);
            kindOfEnum = "AircraftKind";
            // Same choice again, with 3 marking the module form.
            if (Singleton<AircraftHandler>.Instance.GetAircraftInfo(kindAircraft).state == EquipmentState.Bought
                && Singleton<CombatEventManager>.Instance.GetRewardDatumPointClaimed() < id)
            {
                kindOfReward = 3;
                amount = (int)kindAircraft;
            }
            else
            {
                kindOfReward = (int)(kindAircraft);
                amountOfKind = 1;
            }
            rw = new XmasReward(kindOfEnum, kindOfReward, amountOfKind, numberOfKinds, amount);
        }
        return rw;
    }

    public static long GetDamageOfEnemy(int id)
    {
        return CombatEventBossInfoSheet.Get(id).damage;
    }

    public static long GetHpOfEnemy(int id)
    {
        return CombatEventBossInfoSheet.Get(id).hp;
    }

    public static int[] GetGoldMinMax(int id)
    {
        // Index 0 holds the minimum and index 1 the maximum.
        int[] goldMinMax = new int[2];
        goldMinMax[0] = CombatEventBossInfoSheet.Get(id).minGold;
        goldMinMax[1] = CombatEventBossInfoSheet.Get(id).maxGold;
        return goldMinMax;
    }

    public static int[] GetGemMinMax(int id)
    {
        int[] gemMinMax = new int[2];
        gemMinMax[0] = CombatEventBossInfoSheet.Get(id).minGem;
        gemMinMax[1] = CombatEventBossInfoSheet.Get(id).maxGem;
        return gemMinMax;
    }

    public static int GetNumberOfEnergyWhenCompleteMission(string mission)
    {
        return XmasEventRewardSheet.Get(mission).numberOfBells;
    }

    public static string GetIAPProductID(CombatEventIAPKind kind)
    {
        // Shop rows are keyed by the enum value's name.
        return CombatEventShopIAPSheet.Get(kind.ToString()).productID;
    }

    public static int GetNumberOfBellToBuy(CombatEventIAPKind kind)
    {
        return CombatEventShopIAPSheet.Get(kind.ToString()).number;
    }
}

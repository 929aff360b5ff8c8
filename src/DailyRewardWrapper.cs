/*
 * Turns one month's row of DailyRewardSheet into a list of concrete rewards. Each item name is
 * parsed to a GameUnit, or to a ChestKind when it contains the Chest name, and paired with the
 * amount at the same index of the row's value array. Kinds that stand for a random module, booster
 * or craft then get a random sub-kind drawn from the matching handler's in-game list, so each call
 * can return different picks.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyRewardWrapper  {
    
    public static List<ItemRewardData> GetListDailyReward(int indexOfMonth) {
        List<ItemRewardData> ls = new List<ItemRewardData>();

        int length = DailyRewardSheet.Get(indexOfMonth).items.Length;

        for (int i = 0; i < length; i++) {
            ItemRewardData itemR;
            // Chest entries name a specific chest kind, so they are parsed as ChestKind and that
            // enum's integer goes into the sub-kind slot. Other names must match a GameUnit
            // exactly, as Enum.Parse throws otherwise.
            if (DailyRewardSheet.Get(indexOfMonth).items[i].Contains(GameUnit.Chest.ToString())) {
                ChestKind ck = (ChestKind)System.Enum.Parse(typeof(ChestKind), DailyRewardSheet.Get(indexOfMonth).items[i]);
                int ckInt = (int)ck;
                itemR = new ItemRewardData(GameUnit.Chest, DailyRewardSheet.Get(indexOfMonth).value[i], ckInt);

            } else {
                itemR = new ItemRewardData((GameUnit)System.Enum.Parse(typeof(GameUnit), DailyRewardSheet.Get(indexOfMonth).items[i]),
                    DailyRewardSheet.Get(indexOfMonth).value[i], -1);
            }

            switch (itemR.kind) {

                case GameUnit.Energy:
                case GameUnit.Money:
                case GameUnit.Gem:
                case GameUnit.HonorPoint:
                case GameUnit.ModuleGoldenAircraft:
                case GameUnit.ModuleGoldenWingman:
                case GameUnit.ModuleGoldenDevice:
                case GameUnit.Chest:
                    // These kinds keep the sub-kind they were built with: -1, or the chest index.
                    break;

                //random module
                case GameUnit.ModuleAircraft:
                    int aiIndex = AircraftHandler.Instance.GetAircraftIndexThatUsingInGame()[Random.Range(0, AircraftHandler.Instance.GetAircraftIndexThatUsingInGame().Length)];
                    itemR.kindOfModule = aiIndex;
                break;
                case GameUnit.ModuleWingman:
                    int wiIndex = WingmanHandler.Instance.GetWingmanIndexThatUsingInGame()[Random.Range(0, WingmanHandler.Instance.GetWingmanIndexThatUsingInGame().Length)];
                    itemR.kindOfModule = wiIndex;
                    break;
                case GameUnit.ModuleDevice:
                    int diIndex = DeviceHandler.Instance.GetDeviceIndexThatUsingInGame()[Random.Range(0, DeviceHandler.Instance.GetDeviceIndexThatUsingInGame().Length)];
                    itemR.kindOfModule = diIndex;
                    break;
                case GameUnit.Boost:
                    // Integer Random.Range excludes its upper bound, so indices run from 0 to
                    // count minus 1.
                    int boIndex = Random.Range(0, System.Enum.GetNames(typeof(BoosterKind)).Length);
                    itemR.kindOfModule = boIndex;
                    break;

                case GameUnit.CraftAircraft:
                    // Craft picks come from separate craft lists on each handler and are cast to
                    // int before being stored.
                    int acIndex = (int)AircraftHandler.Instance.GetAircraftIndexThatCraft()[Random.Range(0, AircraftHandler.Instance.GetAircraftIndexThatCraft().Length)];
                    itemR.kindOfModule = acIndex;
                    break;
                case GameUnit.CraftWingman:
                    int wcIndex = (int)WingmanHandler.Instance.GetCraftWingmanThatUsingInGame()[Random.Range(0, WingmanHandler.Instance.GetCraftWingmanThatUsingInGame().Length)];
                    itemR.kindOfModule = wcIndex;
                    break;
                case GameUnit.CraftDevice:
                    int dcIndex = (int)DeviceHandler.Instance.GetCraftDeviceThatUsingInGame()[Random.Range(0, DeviceHandler.Instance.GetCraftDeviceThatUsingInGame().Length)];
                    itemR.kindOfModule = dcIndex;
                    break;

            }
         

            ls.Add(itemR);
        }


        return ls;
    }

    
}

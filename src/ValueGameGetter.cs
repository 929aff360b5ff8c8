/*
 * Collects the current game values that a mission's conditions need, keyed by ConditionKind, to
 * pass to Mission.canUnlock. Only kinds named in the mission's conditions are read. Each case
 * queries user, aircraft or wingman data, and kinds with empty cases add nothing.
 */
using System.Collections.Generic;
using System;
using MoreMountains.Tools;

public class ValueGameGetter
{
    public static Dictionary<ConditionKind, object> GetValueMap(Mission mission)
    {
        var result = new Dictionary<ConditionKind, object>();

        var totalAircraft = Enum.GetNames(typeof(AircraftKind)).Length;
        var totalWingman = Enum.GetNames(typeof(AircraftKind)).Length;
        // result.Add throws if two conditions share a kind, so each kind may appear only once per
        // mission.
        foreach (var c in mission.conditionList)
        {
            switch (c.name)
            {
                case ConditionKind.UserRank:
                    {
                        // Rank comes from UserInfoDataWrapper at call time, so it reflects any
                        // promotion already saved there.
                        var getUserInfo = UserInfoDataWrapper.GetUserInfo();
                        result.Add(c.name, getUserInfo.pilotRank);
                        break;
                    }

                case ConditionKind.AircraftKindOwn:
                    {
                        var list = new List<AircraftKind>();
                        // Only Bought aircraft count as owned; Unlocked ones do not.
                        for (var i = 0; i < totalAircraft; i++)
                        {
                            var enumIndex = (AircraftKind)i;
                            // GetAircraftInfo loads the aircraft data on first use, so this works
                            // even before AircraftHandler.Start has run.
                            var getAC = AircraftHandler.Instance.GetAircraftInfo(enumIndex);
                            if (getAC.state == EquipmentState.Bought)
                            {
                                list.Add(enumIndex);
                            }
                        }


                        result.Add(ConditionKind.AircraftKindOwn, list);

                        break;
                    }

                case ConditionKind.AircraftNumberOwn:
                    {
                        // Counts Bought aircraft only, using the same test as AircraftKindOwn; the
                        // count is boxed as an int, which canUnlockInt parses.
                        var number = 0;
                        for (var i = 0; i < totalAircraft; i++)
                        {
                            var enumIndex = (AircraftKind)i;
                            var getAC = AircraftHandler.Instance.GetAircraftInfo(enumIndex);
                            if (getAC.state == EquipmentState.Bought)
                            {
                                number++;
                            }
                        }

                        result.Add(c.name, number);

                        break;
                    }
                // These kinds add no entry, so Mission.canUnlock fails any condition on them.
                case ConditionKind.DeviceKindOwn:
                    {
                        break;
                    }

                case ConditionKind.DeviceNumberOwn:
                    {
                        break;
                    }
                case ConditionKind.GameUnit_Energy:
                    {
                        result.Add(c.name, GameUnit.Energy);
                        break;
                    }
                case ConditionKind.GameUnit_Gem:
                    {
                        result.Add(c.name, GameUnit.Gem);
                        break;
                    }
                case ConditionKind.GameUnit_Money:
                    {
                        result.Add(c.name, GameUnit.Money);
                        break;
                    }
                case ConditionKind.NumberChapterPass:
                    {
                        break;
                    }
                case ConditionKind.NumberLevelPass:
                    {
                        break;
                    }

                case ConditionKind.WingmanKindOwn:
                    {
                        // The count comes from WingmanKind, and the loop casts each index, which
                        // relies on the values running from 0 to count-1.
                        totalWingman = Enum.GetNames(typeof(WingmanKind)).Length;
                        var list = new List<WingmanKind>();
                        for (var i = 0; i < totalWingman; i++)
                        {
                            var enumIndex = (WingmanKind)i;
                            var getWingman = WingmanHandler.Instance.GetWingmanInfo(enumIndex);
                            if (getWingman.state == EquipmentState.Bought)
                            {
                                list.Add(enumIndex);
                            }
                        }

                        result.Add(c.name, list);

                        break;
                    }

                // Counts Bought wingmen, matching the rule used for aircraft.
                case ConditionKind.WingmanNumberOwn:
                    {
                        totalWingman = Enum.GetNames(typeof(WingmanKind)).Length;
                        var number = 0;
                        for (var i = 0; i < totalWingman; i++)
                        {
                            var enumIndex = (WingmanKind)i;
                            var getWingman = WingmanHandler.Instance.GetWingmanInfo(enumIndex);
                            if (getWingman.state == EquipmentState.Bought)
                            {
                                number++;
                            }
                        }

                        result.Add(c.name, number);
                        break;
                    }
            }
        }

        return result;
    }
}

using System;
using System.Collections.Generic;

/// <summary>
/// What a campaign level pays: currencies, honor points, and modules and boosts by kind.
/// </summary>
public class LevelRewardInfo
{
    public int money;
    public int energy;
    public int gem;
    public int honorPoint;
    public Dictionary<AircraftKind, int> moduleAircraft = new Dictionary<AircraftKind, int>();
    public Dictionary<WingmanKind, int> moduleWingman = new Dictionary<WingmanKind, int>();
    public Dictionary<DeviceKind, int> moduleDevice = new Dictionary<DeviceKind, int>();
    public Dictionary<BoosterKind, int> boost = new Dictionary<BoosterKind, int>();

    public LevelRewardInfo()
    {
    }

    /// <summary>
    /// Lists the rewards that are not zero. Money comes first and gem second, as the end screen
    /// takes its top row from the start of the list. Item2 is a boxed int for currencies and honor
    /// points, and a KeyValuePair of kind and amount for modules and boosts.
    /// </summary>
    public List<Tuple<GameUnit, object>> GetListReward()
    {
        List<Tuple<GameUnit, object>> res = new List<Tuple<GameUnit, object>>();
        if (money > 0)
        {
            res.Add(new Tuple<GameUnit, object>(GameUnit.Money, money));
        }
        if (gem > 0)
        {
            res.Add(new Tuple<GameUnit, object>(GameUnit.Gem, gem));
        }
        if (energy > 0)
        {
            res.Add(new Tuple<GameUnit, object>(GameUnit.Energy, energy));
        }
        if (honorPoint > 0)
        {
            res.Add(new Tuple<GameUnit, object>(GameUnit.HonorPoint, honorPoint));
        }
        foreach (KeyValuePair<AircraftKind, int> module in moduleAircraft)
        {
            if (module.Value > 0)
            {
                res.Add(new Tuple<GameUnit, object>(GameUnit.ModuleAircraft, module));
            }
        }
        foreach (KeyValuePair<WingmanKind, int> module in moduleWingman)
        {
            if (module.Value > 0)
            {
                res.Add(new Tuple<GameUnit, object>(GameUnit.ModuleWingman, module));
            }
        }
        foreach (KeyValuePair<DeviceKind, int> module in moduleDevice)
        {
            if (module.Value > 0)
            {
                res.Add(new Tuple<GameUnit, object>(GameUnit.ModuleDevice, module));
            }
        }
        foreach (KeyValuePair<BoosterKind, int> booster in boost)
        {
            if (booster.Value > 0)
            {
                res.Add(new Tuple<GameUnit, object>(GameUnit.Boost, booster));
            }
        }
        return res;
    }
}

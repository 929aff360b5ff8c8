/*
 * Keeps six integer balances in the save store, each read afresh from its key on every property
 * access rather than cached. Every add and subtract goes through Change, which works out the new
 * total, refuses it if it is below zero, and only then saves it and raises the matching event.
 */
using System;
using MoreMountains.Tools;

/// <summary>
/// The wallet: gold, gems, energy and the three golden-module counts, each saved under its own
/// key. A Minus call that would go below zero fails and takes nothing. The change events carry the
/// new value.
/// </summary>
public class GameUnitWrapper : Singleton<GameUnitWrapper>
{
    /// <summary>
    /// These start as empty lambdas so Change can invoke them without a null check; listeners
    /// attach with +=.
    /// </summary>
    public static Action<int> OnMoneyChanged = (a) => { };
    public static Action<int> OnGemChanged = (a) => { };
    public static Action<int> OnEnergyChanged = (a) => { };

    public int Money { get { return Get("Money"); } }
    public int Gem { get { return Get("Gem"); } }
    public int Energy { get { return Get("Energy"); } }
    public int ModuleGoldenAircraft { get { return Get("ModuleGoldenAircraft"); } }
    public int ModuleGoldenWingman { get { return Get("ModuleGoldenWingman"); } }
    public int ModuleGoldenDevice { get { return Get("ModuleGoldenDevice"); } }

    private static int Get(string key)
    {
        // A key that was never saved reads as 0, so a fresh install starts with every balance at
        // zero.
        return SaveLoadHandler.Exist(key) ? SaveLoadHandler.Load<int>(key) : 0;
    }

    private static bool Change(string key, int amount, Action<int> onChanged)
    {
        // With 50 gold, MinusMoney(80) computes -30 here and returns false with no save and no
        // event; MinusMoney(50) saves 0, raises OnMoneyChanged(0) and returns true.
        int value = Get(key) + amount;
        if (value < 0) return false;
        SaveLoadHandler.Save(key, value);
        onChanged(value);
        return true;
    }

    /// <summary>
    /// The Add methods also go through Change but discard its result, so an Add with a negative
    /// amount that would end below zero leaves the balance unchanged.
    /// </summary>
    public void AddMoney(int amount) { Change("Money", amount, OnMoneyChanged); }
    public void AddGem(int amount) { Change("Gem", amount, OnGemChanged); }
    public void AddEnergy(int amount) { Change("Energy", amount, OnEnergyChanged); }
    /// <summary>
    /// The golden-module counts have no change events; the no-op lambda fills Change's callback
    /// slot.
    /// </summary>
    public void AddModuleGoldenAircraft(int amount) { Change("ModuleGoldenAircraft", amount, a => { }); }
    public void AddModuleGoldenWingman(int amount) { Change("ModuleGoldenWingman", amount, a => { }); }
    public void AddModuleGoldenDevice(int amount) { Change("ModuleGoldenDevice", amount, a => { }); }

    public bool MinusMoney(int amount) { return Change("Money", -amount, OnMoneyChanged); }
    public bool MinusGem(int amount) { return Change("Gem", -amount, OnGemChanged); }
    public bool MinusEnergy(int amount) { return Change("Energy", -amount, OnEnergyChanged); }
    public bool MinusModuleGoldenAircraft(int amount) { return Change("ModuleGoldenAircraft", -amount, a => { }); }
    public bool MinusModuleGoldenWingman(int amount) { return Change("ModuleGoldenWingman", -amount, a => { }); }
    public bool MinusModuleGoldenDevice(int amount) { return Change("ModuleGoldenDevice", -amount, a => { }); }
}

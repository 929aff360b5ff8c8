/*
 * Declares equipment enums: device and booster kinds, chest kinds, build and ownership states,
 * upgrade states and try modes. Each starts at 0 with its first member.
 */
using UnityEngine;

public enum DeviceKind {
    Missile, Shield, B52, LaserBall, Freeze, Flamethrower,
    Decoy, Doppelganger, Snowball,
    EmergencyRestoration, BouncingShot, CoilOverload, DeadSaw
}

public enum BoosterKind {
    RefinedAmmo, RefinedGun, SystemOverclocking, BackUpFuel
}

public enum ChestKind {
    IronChest, SteelChest, GoldenChest, FreeChest, CampaignChest
}

public enum EquipmentBuildState {
    Buy, Money, Gem, Craft, Event
}

public enum EquipmentState {
    Locking, Unlocked, Bought
}

public enum StatePlaneUpgrade {
    Lock, Craft, Event, Sell, Bought, Selected
}

/// <summary>
/// None is 0, so an unset TryEquipment value means nothing is being tried.
/// </summary>
public enum TryEquipment {
    None, TryAircraft, TryWingman, TryDevice
}

/// <summary>
/// Declares the game's enumerations for IAP and offer kinds, unlock conditions, difficulty,
/// currencies, leaderboards, level and quest states, and wave behaviour. Each enum uses default
/// numbering, so its first member is 0 and is the value an unset field holds.
/// </summary>
public enum CombatEventIAPKind {
    Energy_1, Energy_2, Energy_3, Device, Wingman, Aircraft
}

/// <summary>
/// Each condition kind checks either the player's rank, a currency amount, equipment ownership by
/// kind or by count, or the number of levels or chapters passed.
/// </summary>
public enum ConditionKind {
    UserRank, GameUnit_Money, GameUnit_Gem, GameUnit_Energy,
    AircraftKindOwn, AircraftNumberOwn, WingmanKindOwn, WingmanNumberOwn,
    DeviceKindOwn, DeviceNumberOwn, NumberLevelPass, NumberChapterPass
}

public enum CrashingType {
    EnemyDie, PlayerDie, BothDie
}

public enum DifficultKind {
    Easy, Medium, Hard
}

public enum EnemyStates {
    Live, Dead
}

/// <summary>
/// GameUnit values index currencies, module kinds, craft materials and chests. Reordering members
/// changes the integer stored for each existing value.
/// </summary>
public enum GameUnit {
    Energy, Money, Gem, ModuleAircraft, ModuleWingman, ModuleDevice, HonorPoint, Boost,
    ModuleGoldenAircraft, ModuleGoldenWingman, ModuleGoldenDevice,
    CraftAircraft, CraftWingman, CraftDevice, Chest
}

public enum LeaderboardKind {
    PvP, Bombarding, Protect, Steal, Event
}

public enum LeaderboardMedal {
    Gold, Silver, Bronze
}

public enum LeaderboardType {
    Bombarding, Protect, Event
}

public enum LevelKind {
    CampainNormal, CampainSpecial
}

/// <summary>
/// Locking is 0, so a level whose state was never set reads as Locking.
/// </summary>
public enum LevelStateData {
    Locking, Unlocked, Passed
}

public enum OfferKind {
    StarterPack, XmasBells, XmasEquipment, PremiumStatus,
    SupplyPack_1, SupplyPack_2, SupplyPack_3,
    CombatEnergy, CombatEquipment,
    FiveStarOffer_1, FiveStarOffer_2, FiveStarOffer_3, FiveStarOffer_4
}

/// <summary>
/// Lock is 0, so an unset package state reads as Lock.
/// </summary>
public enum OfferPackageState {
    Lock, Unlock, Bought
}

public enum PlayModeKind {
    Campain
}

public enum Position {
    Start, Mid, End
}

public enum QuestName {
    LuxuryInvestment, Investment, PrepareForBattle, MoreGunsMoreFun, EngineeringSideJob,
    GiftsFromTheSky, CountOnMe, CareerSpecialization, DoYourBest, UnitedWeStand, ForFreedom,
    BoeingP26Veteran, GrummanF3FVeteran, ArsenalDelanne10Veteran, GrummanF6FVeteran,
    LockheedP38Veteran, CurtissP36HawkVeteran, deHavillandVeteran, Su34FullbackVeteran,
    BeechcraftModel17Veteran
}

public enum RankMovementState {
    Up, Down, Unchanged
}

public enum WaveFeeling {
    Easy, Normal, Hard, Rocket
}

public enum WaveType {
    Normal, Decor
}

/// <summary>
/// The members M_111_222_33 and M_123_123_12 are used as named. DontMove is 0 and the default.
/// </summary>
public enum WhenPointLessThanEnemy {
    DontMove, M_111_222_33, M_123_123_12
}

public enum XmasIAPKind {
    Bell_1, Bell_2, Bell_3, Aircraft, Wingman, Device
}

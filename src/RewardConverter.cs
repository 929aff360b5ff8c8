/// <summary>
/// Grants one reward entry. kindOfModule is the kind index (AircraftKind, WingmanKind, DeviceKind
/// or BoosterKind) for modules, crafts and boosts, and is ignored otherwise. A chest grants
/// nothing here: callers open it in the shop.
/// </summary>
public static class RewardConverter
{
    /// <summary>
    /// amount reaches every branch exactly as given. Nothing here checks its sign or size.
    /// </summary>
    public static void ClaimReward(GameUnit kind, int kindOfModule, int amount)
    {
        // A GameUnit with no case below matches nothing, so it grants nothing and raises no error.
        switch (kind)
        {
            case GameUnit.Energy:
                GameUnitWrapper.Instance.AddEnergy(amount);
                break;
            case GameUnit.Money:
                GameUnitWrapper.Instance.AddMoney(amount);
                break;
            case GameUnit.Gem:
                GameUnitWrapper.Instance.AddGem(amount);
                break;
            case GameUnit.ModuleAircraft:
                // kindOfModule is cast to the enum with no range check. The caller must pass a
                // value of the kind that matches the GameUnit.
                AircraftHandler.Instance.PlusModuleAircraft((AircraftKind)kindOfModule, amount);
                break;
            case GameUnit.ModuleWingman:
                WingmanHandler.Instance.PlusModuleWingman((WingmanKind)kindOfModule, amount);
                break;
            case GameUnit.ModuleDevice:
                DeviceHandler.Instance.PlusModule((DeviceKind)kindOfModule, amount);
                break;
            // Honor points go through the user info handler, not through GameUnitWrapper like
            // money, gem and energy.
            case GameUnit.HonorPoint:
                UserInfoHandler.Instance.AddHonorPointDirectly(amount);
                break;
            case GameUnit.Boost:
                // Boosts are added on the per-kind object that BoostHandler returns, not through a
                // method on the handler itself.
                BoostHandler.Instance.GetBoost((BoosterKind)kindOfModule).AddBoostNumber(amount);
                break;
            // Golden modules have no kind, so kindOfModule is unused here and the count goes to
            // one shared GameUnitWrapper balance.
            case GameUnit.ModuleGoldenAircraft:
                GameUnitWrapper.Instance.AddModuleGoldenAircraft(amount);
                break;
            case GameUnit.ModuleGoldenWingman:
                GameUnitWrapper.Instance.AddModuleGoldenWingman(amount);
                break;
            case GameUnit.ModuleGoldenDevice:
                GameUnitWrapper.Instance.AddModuleGoldenDevice(amount);
                break;
            // Crafts are added on the per-kind info object, while modules of the same kind go
            // through a plus method on the handler.
            case GameUnit.CraftAircraft:
                AircraftHandler.Instance.GetAircraftInfo((AircraftKind)kindOfModule).AddCraft(amount);
                break;
            case GameUnit.CraftWingman:
                WingmanHandler.Instance.GetWingmanInfo((WingmanKind)kindOfModule).AddCraft(amount);
                break;
            case GameUnit.CraftDevice:
                DeviceHandler.Instance.GetDeviceInfo((DeviceKind)kindOfModule).AddCraft(amount);
                break;
            case GameUnit.Chest:
                break;
        }
    }
}

/*
 * Turns rows of the event sheets into reward descriptions and plain values for the event manager.
 * GetXmasReward reads one tier row by id and decides what that tier pays, using the reward text
 * and whether the player already owns the named equipment; XmasReward carries that decision. The
 * other methods expose the per-tier point thresholds, the bells earned per mission, and the store
 * product id and bell count of each purchase kind.
 */
using MoreMountains.Tools;

public class XmasEventInfoWrapper {
    /// <summary>
    /// Branches test substrings of the row's reward text in order, so the first match wins, and a
    /// row matching none returns null. Enum.Parse throws when the sheet text names no member of the
    /// target enum.
    /// </summary>
    public static XmasReward GetXmasReward(int id) {
        XmasReward reward = null;
        string kind = string.Empty;
        int kindOfReward = -1;
        int kindOfDeterminedModule = -1;
        int number;
        int numberOfKind;
        number = XmasEventInfoSheet.Get(id).number;
        numberOfKind = XmasEventInfoSheet.Get(id).numberOfKind;
        if (XmasEventInfoSheet.Get(id).reward.Contains("Module")) {
            kind = "GameUnit";
            // For module rows the reward text itself is the GameUnit member name, while for chests
            // the kind comes from the kindOfModule column instead.
            kindOfReward = (int)System.Enum.Parse(typeof(GameUnit), XmasEventInfoSheet.Get(id).reward);
            reward = new XmasReward(kind, kindOfReward, number, numberOfKind, kindOfDeterminedModule);
        }
        else if (XmasEventInfoSheet.Get(id).reward.Contains("Chest")) {
            kind = "Chest";
            kindOfReward = (int)System.Enum.Parse(typeof(ChestKind), XmasEventInfoSheet.Get(id).kindOfModule);
            reward = new XmasReward(kind, kindOfReward, number, numberOfKind, kindOfDeterminedModule);
        }
        else if (XmasEventInfoSheet.Get(id).reward.Contains("Device")) {
            DeviceKind deviceKind = (DeviceKind)System.Enum.Parse(typeof(DeviceKind), XmasEventInfoSheet.Get(id).kindOfModule);
            kind = "DeviceKind";
            // If the device is owned and this tier is not yet claimed, the tier pays ModuleDevice
            // modules of that device and keeps the sheet's number. Otherwise it grants the device
            // itself, one of it. Once the tier is claimed this yields the device again, which the
            // manager's Start relies on to regrant it; wingmen and aircraft below follow the same
            // rule.
            if (DeviceHandler.Instance.GetDeviceInfo(deviceKind).state == EquipmentState.Bought
                && XmasEventManager.Instance.GetRewardDatumPointClaimed() < id) {
                kindOfReward = (int)GameUnit.ModuleDevice;
                kindOfDeterminedModule = (int)deviceKind;
            }
            else {
                kindOfReward = (int)deviceKind;
                number = 1;
            }
            reward = new XmasReward(kind, kindOfReward, number, numberOfKind, kindOfDeterminedModule);
        }
        else if (XmasEventInfoSheet.Get(id).reward.Contains("Wingman")) {
            WingmanKind wingmanKind = (WingmanKind)System.Enum.Parse(typeof(WingmanKind), XmasEventInfoSheet.Get(id).kindOfModule);
            kind = "WingmanKind";
            if (WingmanHandler.Instance.GetWingmanInfo(wingmanKind).state == EquipmentState.Bought
                    && XmasEventManager.Instance.GetRewardDatumPointClaimed() < id) {
                kindOfReward = (int)GameUnit.ModuleWingman;
                kindOfDeterminedModule = (int)wingmanKind;
            }
            else {
                kindOfReward = (int)wingmanKind;
                number = 1;
            }
            reward = new XmasReward(kind, kindOfReward, number, numberOfKind, kindOfDeterminedModule);
        }
        else if (XmasEventInfoSheet.Get(id).reward.Contains("Aircraft")) {
            AircraftKind aircraftKind = (AircraftKind)System.Enum.Parse(typeof(AircraftKind), XmasEventInfoSheet.Get(id).kindOfModule);
            kind = "AircraftKind";
            if (AircraftHandler.Instance.GetAircraftInfo(aircraftKind).state == EquipmentState.Bought
                    && XmasEventManager.Instance.GetRewardDatumPointClaimed() < id) {
                kindOfReward = (int)GameUnit.ModuleAircraft;
                kindOfDeterminedModule = (int)aircraftKind;
            }
            else {
                kindOfReward = (int)aircraftKind;
                number = 1;
            }
            reward = new XmasReward(kind, kindOfReward, number, numberOfKind, kindOfDeterminedModule);
        }

        return reward;
    }

    public static int[] GetPointEachDatum() {
        // Slot i is filled from row i, so sheet ids are taken to run from 0 to Count - 1. Slot
        // order is tier order, which GetCurrentDatum scans.
        int numberOfDatum = XmasEventInfoSheet.GetDictionary().Count;
        int[] pointEachDatum = new int[numberOfDatum];
        for (int i = 0; i < numberOfDatum; i++) {
            pointEachDatum[i] = XmasEventInfoSheet.Get(i).point;
        }
        return pointEachDatum;
    }

    public static int GetNumberOfBellWhenCompleteMission(string mission) {
        return XmasEventRewardSheet.Get(mission).numberOfBells;
    }

    public static string GetIAPProductID(XmasIAPKind kind) {
        return ShopXmasEventSheet.Get(kind.ToString()).productID;
    }
    public static int GetNumberOfBellToBuy(XmasIAPKind kind) {
        return ShopXmasEventSheet.Get(kind.ToString()).number;
    }
}

public class XmasReward {
    public string kindOfEnum;
    public int kindOfReward;
    public int number;
    public int numberOfKind;
    public int kindOfDeterminedModule;
    /// <summary>
    /// kindOfReward holds a value of the enum that kindOfEnum names. kindOfDeterminedModule stays
    /// -1 unless the reward is modules for one specific piece of equipment, in which case it holds
    /// that equipment's kind.
    /// </summary>
    public XmasReward(string kindOfEnum, int rewardKind, int number, int numberOfKind = 1, int kindOfDeterminedModule = -1) {
        this.kindOfEnum = kindOfEnum;
        this.kindOfReward = rewardKind;
        this.number = number;
        this.numberOfKind = numberOfKind;
        this.kindOfDeterminedModule = kindOfDeterminedModule;
    }
}

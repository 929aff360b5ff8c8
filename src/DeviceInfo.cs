/*
 * A device the player owns: the constructor copies its starting name, rank, subrank, mission,
 * state and unlock data from its DeviceInfoInitSheet row, while prices, craft cost and build state
 * are read from that row on each call. Upgrade raises the level by one and saves the device.
 */
using UnityEngine;

/// <summary>
/// Device ranks have 4 subranks, numbered 0 to 3.
/// </summary>
public class DeviceInfo : EquipmentInfo {

    public DeviceKind id;

    public DeviceInfo(int id) {
        this.id = (DeviceKind)id;
        name = DeviceInfoInitSheet.Get(id).name;
        description = DeviceInfoInitSheet.Get(id).description;
        rank = DeviceInfoInitSheet.Get(id).startRank;
        subRank = DeviceInfoInitSheet.Get(id).startSubrank;
        mission = DeviceInfoInitSheet.Get(id).missionID;
        state = (EquipmentState)DeviceInfoInitSheet.Get(id).stateByInteger;
        moduleNumber = DeviceInfoInitSheet.Get(id).moduleNumber;
        userRankToUnlock = DeviceInfoInitSheet.Get(id).rankToUnlock;
        isCanBuy = DeviceInfoInitSheet.Get(id).canBuy;

        // A new device starts with no crafts, whatever its sheet row holds.
        craftNumber = 0;
    }

    #region set get

    public int GetMoneyToBuy() {
        return DeviceInfoInitSheet.Get((int)id).moneyToBuy;
    }

    public int GetGemToBuy() {
        return DeviceInfoInitSheet.Get((int)id).gemToBuy;
    }

    public int GetCraftToCombine() {
        return DeviceInfoInitSheet.Get((int)id).craftsToCombine;
    }

    /// <summary>
    /// With 4 subranks per rank, rank 3 and subrank 2 give level 10.
    /// </summary>
    public int GetLevel() {
        return (rank - 1) * 4 + subRank;
    }

    public int GetLevelTry() {
        // Like GetLevel, but with the rank from GetRankTry and the current subrank.
        return (GetRankTry() - 1) * 4 + subRank;
    }

    public EquipmentBuildState GetBuildState() {
        // The sheet stores the build state as text; Enum.Parse throws when it names no
        // EquipmentBuildState value.
        return (EquipmentBuildState)System.Enum.Parse(typeof(EquipmentBuildState), DeviceInfoInitSheet.Get((int)id).buildState);
    }

    public override int GetUserRankToUnlock() {
        return DeviceInfoInitSheet.Get((int)id).rankToUnlock;
    }
    #endregion

    public bool isMaxLevel() {
        // The last row of the device upgrade sheet is the top level.
        return GetLevel() >= GameUnitToUpgradeDeviceSheet.GetDictionary().Count - 1;
    }

    public override void Upgrade() {
        // Subrank 3 rolls over: rank 2 subrank 3 (level 7) becomes rank 3 subrank 0 (level 8).
        subRank++;
        if (subRank >= 4) {
            rank++;
            subRank = 0;
        }
        Save();
    }

    public override void Save() {
        // The key is the DeviceKind name, so each kind keeps one saved record.
        SaveLoadHandler.Save(id.ToString(), this);
    }
}

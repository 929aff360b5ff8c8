/*
 * Holds one aircraft's progress, seeded from its row in AircraftInfoInitSheet, and adds buy
 * prices, rank clamping, level math and upgrades. Rank and subRank fold into a single level index
 * that picks the stats row from AircraftUpgradeInfoWrapper, so stats are refreshed whenever the
 * level moves. An upgrade writes the whole object through SaveLoadHandler under the enum name of
 * its id.
 */
using UnityEngine;
/// <summary>
/// store the current data of aircraft, see infomation from spread sheet
/// </summary>
public class AircraftInfo : EquipmentInfo {

    public AircraftKind id;


    public AircraftUpgradeInfo stats;

    public AircraftInfo(int id) {
        this.id = (AircraftKind)id;
        name = AircraftInfoInitSheet.Get(id).name;
        description = AircraftInfoInitSheet.Get(id).description;
        rank = AircraftInfoInitSheet.Get(id).startRank;
        subRank = AircraftInfoInitSheet.Get(id).startSubrank;
        mission = AircraftInfoInitSheet.Get(id).missionID;
        state = (EquipmentState)AircraftInfoInitSheet.Get(id).stateByInteger;
        moduleNumber = AircraftInfoInitSheet.Get(id).moduleNumber;
        // This has to come after rank and subRank are assigned, because GetLevel reads them.
        stats = AircraftUpgradeInfoWrapper.GetAircraftUpgradeInfo(this.id, GetLevel());

        userRankToUnlock = AircraftInfoInitSheet.Get(id).rankToUnlock;
        isCanBuy = AircraftInfoInitSheet.Get(id).canBuy;

        craftNumber = 0;
    }

    public int GetMoneyToBuy() {
        return AircraftInfoInitSheet.Get((int)id).moneyToBuy;
    }

    public int GetGemToBuy() {
        return AircraftInfoInitSheet.Get((int)id).gemToBuy;
    }

    public int GetCraftToCombine() {
        return AircraftInfoInitSheet.Get((int)id).craftsToCombine;
    }

    public override int GetRank() {
        // A rank below the sheet's starting rank is raised to it, and the raised value is kept in
        // the field.
        if (rank < AircraftInfoInitSheet.Get((int)id).startRank) {
            rank = AircraftInfoInitSheet.Get((int)id).startRank;
        }
        return rank;
    }

    public EquipmentBuildState GetBuildState() {
        return (EquipmentBuildState) System.Enum.Parse(typeof(EquipmentBuildState), AircraftInfoInitSheet.Get((int)id).buildState);
    }

    public override int GetUserRankToUnlock() {
        return AircraftInfoInitSheet.Get((int)id).rankToUnlock;
    }

    /// <summary>
    /// to get level data
    /// </summary>
    /// <returns></returns>
    public int GetLevel() {
        // Each rank spans 11 levels, with subRank running 0 to 10; rank 2, subRank 3 gives
        // (2-1)*11+3 = 14.
        return (rank - 1) * 11 + subRank;
    }

    public int GetLevelTry() {
        return (GetRankTry() - 1) * 11 + subRank;
    }
    

    public bool isMaxLevel() {
        return GetLevel() >= GameUnitToUpgradeAircraftSheet.GetDictionary().Count - 1;
    }

    public override void Upgrade() {
        // Rolls over after subRank 10: rank 1, subRank 10 becomes rank 2, subRank 0, which is
        // level 11.
        subRank++;
        if (subRank >= 11) {
            rank ++;
            subRank = 0;
        }

        stats = AircraftUpgradeInfoWrapper.GetAircraftUpgradeInfo(id, GetLevel());

        Save();
    }

    public override void Save() {
        string key = id.ToString();
        SaveLoadHandler.Save(key, this);
    }

}

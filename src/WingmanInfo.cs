/*
 * Holds one wingman's progress, seeded from WingmanInfoInitSheet. It has the same shape as the
 * aircraft record but uses six levels per rank and a single damagePerHit value instead of a stats
 * object. Each upgrade advances subRank, recomputes damagePerHit for the new level and saves the
 * object under the enum name of its id.
 */
using UnityEngine;

public class WingmanInfo : EquipmentInfo {

    public WingmanKind id;
    public float damagePerHit;

    public WingmanInfo(int id) {
        this.id = (WingmanKind)id;
        name = WingmanInfoInitSheet.Get(id).name;
        description = WingmanInfoInitSheet.Get(id).description;
        rank = WingmanInfoInitSheet.Get(id).startRank;
        subRank = WingmanInfoInitSheet.Get(id).startSubrank;
        mission = WingmanInfoInitSheet.Get(id).missionID;
        state = (EquipmentState)WingmanInfoInitSheet.Get(id).stateByInteger;
        moduleNumber = WingmanInfoInitSheet.Get(id).moduleNumber;
        // This has to follow the rank and subRank assignments, since GetLevel reads them.
        damagePerHit = WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfo(this.id, GetLevel());
        userRankToUnlock = WingmanInfoInitSheet.Get(id).rankToUnlock;
        isCanBuy = WingmanInfoInitSheet.Get(id).canBuy;

        craftNumber = 0;
    }

    #region set get

    public int GetMoneyToBuy() {
        return WingmanInfoInitSheet.Get((int)id).moneyToBuy;
    }

    public int GetGemToBuy() {
        return WingmanInfoInitSheet.Get((int)id).gemToBuy;
    }

    public int GetCraftToCombine() {
        return WingmanInfoInitSheet.Get((int)id).craftsToCombine;
    }


    public override int GetRank() {
        if (rank < WingmanInfoInitSheet.Get((int)id).startRank) {
            rank = WingmanInfoInitSheet.Get((int)id).startRank;
        }
        return rank;
    }

    /// <summary>
    /// to get level data
    /// </summary>
    /// <returns></returns>
    public int GetLevel() {
        // Each rank spans six levels: rank 3, subRank 4 gives (3-1)*6+4 = 16.
        return (rank - 1) * 6 + subRank;
    }

    public int GetLevelTry() {
        return (GetRankTry() - 1) * 6 + subRank;
    }


    public EquipmentBuildState GetBuildState() {
        return (EquipmentBuildState)System.Enum.Parse(typeof(EquipmentBuildState), WingmanInfoInitSheet.Get((int)id).buildState);
    }

    public override int GetUserRankToUnlock() {
        return WingmanInfoInitSheet.Get((int)id).rankToUnlock;
    }
    #endregion


    public bool isMaxLevel() {
        // The wingman is at max level once its level reaches the last index of the wingman cost
        // table; a table of 30 entries tops out at level 29.
        return GetLevel() >= GameUnitToUpgradeWingmanSheet.GetDictionary().Count -1;
    }

    public override void Upgrade() {
        subRank++;
        // subRank 5 rolls over to the next rank at subRank 0.
        if (subRank >= 6) {
            rank ++;
            subRank = 0;
        }
        damagePerHit = WingmanUpgradeInfoWrapper.GetDamagePerHitUpgradeInfo(id, GetLevel());
        Save();
    }

    public override void Save() {
        string key = id.ToString();
        SaveLoadHandler.Save(key, this);
    }
}

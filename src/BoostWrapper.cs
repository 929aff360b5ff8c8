/*
 * Loads booster state and tracks how many boosters the player holds and whether one is armed for
 * the next run. GetBoostInfo returns the saved BoostInfo when one exists under the booster's enum
 * name, and otherwise builds a fresh one from BoostInfoSheet. PrepareToPlay arms or disarms a
 * booster, and CheckUse spends an armed one at play time. Count changes are written back through
 * SaveLoadHandler under the same key.
 */
using UnityEngine;

public class BoostWrapper {
    /// <summary>
    /// get boos info: name, descriptioin, value, gem to buy, number can buy, cur
    /// </summary>
    public static BoostInfo GetBoostInfo(int id) {
        BoostInfo res = null;

        string key = ((BoosterKind)id).ToString();
        if (!SaveLoadHandler.Exist(key)) {
            // The sheet's amount array fills numberOfBoostCanBuy and value fills value. The
            // optional amount parameter stays 0, so a new booster starts with none held.
            res = new BoostInfo(id, BoostInfoSheet.Get(id).name,
                BoostInfoSheet.Get(id).description, BoostInfoSheet.Get(id).gemToBuy, BoostInfoSheet.Get(id).amount,
                BoostInfoSheet.Get(id).value);
        } else {
            res = new BoostInfo();

            res = SaveLoadHandler.Load<BoostInfo>(key);
        }

        return res;
    }

}

public class BoostInfo {


    public enum BoostState {
        NotPrepare,
        Prepared
    }

    private string _description;
    public int value;

    public BoostInfo() {
    }

    public BoostInfo(int id, string name, string description, int[] gemToBuy, int[] numberOfBoostCanBuy, int value, int amount = 0) {
        this.id = (BoosterKind)id;
        this.name = name;
        this._description = description;
        this.numberOfBoost = amount;

        this.gemToBuy = new int[gemToBuy.Length];
        System.Array.Copy(gemToBuy, this.gemToBuy, gemToBuy.Length);

        this.numberOfBoostCanBuy = new int[numberOfBoostCanBuy.Length];
        System.Array.Copy(numberOfBoostCanBuy, this.numberOfBoostCanBuy, numberOfBoostCanBuy.Length);

        this.value = value;
        this.state = BoostState.NotPrepare;
    }


    public BoosterKind id {
        get; private set;
    }

    public string name {
        get; private set;
    }

    public int numberOfBoost {
        get; private set;
    }

    public int[] gemToBuy {
        get; private set;
    }

    public int[] numberOfBoostCanBuy {
        get; private set;
    }

    public BoostState state {
        get; private set;
    }

    public string Description {
        // The sheet description is a format string whose {0} receives value.
        get { return string.Format(_description, value); }
    }

    public void AddBoostNumber(int amount) {
        numberOfBoost += amount;
        Save();
    }

    public void MinusBoostNumber(int amount) {
        numberOfBoost -= amount;
        Save();
    }

    public bool PrepareToPlay() {
        // Works as a toggle: an armed booster is disarmed and still returns true, while an unarmed
        // one arms only when at least one is held, else false. The state change is not saved here.
        if (this.state == BoostState.Prepared) {
            this.state = BoostState.NotPrepare;
            return true;

        }
        if (this.numberOfBoost > 0) {
            this.state = BoostState.Prepared;
            return true;
        }
        return false;
    }

    /// <summary>
    /// check to use boost and update to server for statistic
    /// </summary>
    /// <returns></returns>
    public bool CheckUse() {
        if (this.state == BoostState.Prepared) {
            this.state = BoostState.NotPrepare;
            MinusBoostNumber(1);

            MoreMountains.Tools.Singleton<BoostHandler>.Instance.UpdateBoostServer(id.ToString());

            //update log
            GameStatistic gs = PersistentSingleton<GameStatistic>.Instance;
            // Appends one entry such as "Booster -1 X, " for booster X to the shared log sent to
            // the server.
            gs.logForServer += "Booster -" + 1 + " " + id.ToString() + ", ";

            return true;
        }
        return false;
    }

    public void ResetState() {
        this.state = BoostState.NotPrepare;
        Save();
    }

    public void Save() {
        string key = id.ToString();
        SaveLoadHandler.Save(key, this);
    }

}

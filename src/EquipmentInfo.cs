/*
 * Holds the state shared by aircraft and wingman records: display text, rank and subRank, unlock
 * rank, ownership state, and module and craft counts. Mutators that change counts or state call
 * Save, which does nothing here and is overridden by subclasses to persist the object. SetModule,
 * SetCraft and the rank setters change values without saving.
 */
using UnityEngine;

public class EquipmentInfo {
    public string name;
    public string description;
    protected int rank;
    protected int subRank;
    public string mission;
    public EquipmentState state;
    protected int userRankToUnlock;
    public bool isCanBuy;

    public EquipmentInfo() { }

    public int moduleNumber {
        get; protected set;
    }

    public int craftNumber {
        get; protected set;
    }

    public int moneyToBuy {
        get; protected set;
    }

    public int gemToBuy {
        get; protected set;
    }

    public int craftToBuy {
        get; protected set;
    }

    public virtual void Upgrade() {
    } 

    public void SetState(EquipmentState state) {
        this.state = state;
        Save();
    }

    public virtual void SetRank(int r) {
        rank = r;
    }

    public virtual int GetRank() {
        return rank;
    }

    public virtual void SetSubrank(int sb) {
        subRank = sb;
    }

    public virtual int GetSubrank() {
        return subRank;
    }

    public virtual int GetUserRankToUnlock() {
        return userRankToUnlock;
    }

    public void Buy() {
        SetState(EquipmentState.Bought);
        Save();
    }

    public int AddModule(int amount) {
        moduleNumber += amount;
        Save();

        return moduleNumber;
    }

    /// <summary>
    /// if amout over mudule than can not minnus, raise false
    /// </summary>
    /// <param name="amount"></param>
    /// <returns></returns>
    public bool MinusModule(int amount) {
        // An amount larger than the held count is refused and nothing changes; an amount equal to
        // it leaves zero.
        if (amount > moduleNumber) {
            return false;
        } else {
            moduleNumber -= amount;
            Save();
        }
        return true;
    }

    public void SetModule(int amount) {
        moduleNumber = amount;
    }

    public int AddCraft(int amount) {
        craftNumber += amount;
        Save();
        return craftNumber;
    }

    public void SetCraft(int amount) {
        craftNumber = amount;
    }

    public void CheckUnlock(int userRank) {
        // Only a Locking item moves to Unlocked, and only once the user's rank reaches the unlock
        // rank; bought or already unlocked items are left alone.
        if (state == EquipmentState.Locking && GetUserRankToUnlock() <= userRank) {
            SetState(EquipmentState.Unlocked);
        }
    }

    /// <summary>
    /// the rank when user try mission
    /// </summary>
    public int GetRankTry() {

        // The rank used for trial levels is fixed at 5 for every item.
        return 5;

    }

    public virtual void Save() {
        
    }
}

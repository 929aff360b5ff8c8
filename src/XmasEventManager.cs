/*
 * Tracks the player's event bells, which reward tiers they have reached and claimed, the daily
 * bell intake and which limited offer to show, and persists each through SaveLoadHandler. The bell
 * count and the last claimed tier load lazily, triggered by sentinel values on first read. The
 * tier reached is derived by scanning the per-tier point thresholds against the bell count.
 * ClaimReward pays the next tier through XmasEventInfoWrapper and RewardConverter and advances the
 * claimed tier by one, so tiers must be claimed in ascending order. Leaving the event window wipes
 * bells, claims and daily info.
 */
using UnityEngine;
using MoreMountains.Tools;
using System;
using System.Collections.Generic;

public class XmasEventManager : Singleton<XmasEventManager> {
    /// <summary>
    /// The events start as empty lambdas so they can be invoked without checking for subscribers.
    /// </summary>
    public Action OnGetNewDatum = () => { };
    public Action OnNumberOfBellChanged = () => { };
    public Action OnClaimedReward = () => { };
    /// <summary>
    /// -1 means not loaded yet; the readers here call InitData first in that case.
    /// </summary>
    private int numberOfBell = -1;
    public int NumberOfBell {
        get {
            if (numberOfBell < 0)
                InitData();
            return numberOfBell;
        }
    }

    /// <summary>
    /// -2 means not loaded yet and -1 means no tier claimed; GetRewardDatumPointClaimed loads it on
    /// first use.
    /// </summary>
    private int rewardDatumPointGot = -2;

    private System.DateTime startEventDate = new System.DateTime(2019, 4, 6, 0, 0, 0);
    private System.DateTime targetDate = new System.DateTime(2019, 4, 22, 0, 0, 0);
    private System.DateTime xmasOfferEquipmentStartDate = new System.DateTime(2019, 4, 26, 0, 0, 0);
    private System.DateTime xmasOfferEquipmentEndDate = new System.DateTime(2019, 4, 29, 0, 0, 0);

    void Start() {
        // On start, equipment from tiers 3, 7 and 11 that the player has already reached is
        // granted again if it is not owned; an owned tier item (paid as modules) is skipped.
        if (GetCurrentDatum() >= 3 && XmasEventInfoWrapper.GetXmasReward(3).kindOfDeterminedModule < 0 && DeviceHandler.Instance.GetDeviceInfo((DeviceKind)XmasEventInfoWrapper.GetXmasReward(3).kindOfReward).state != EquipmentState.Bought) {
            DeviceHandler.Instance.GetDeviceInfo((DeviceKind)XmasEventInfoWrapper.GetXmasReward(3).kindOfReward).Buy();
        }
        if (GetCurrentDatum() >= 7 && XmasEventInfoWrapper.GetXmasReward(7).kindOfDeterminedModule < 0 && WingmanHandler.Instance.GetWingmanInfo((WingmanKind)XmasEventInfoWrapper.GetXmasReward(7).kindOfReward).state != EquipmentState.Bought) {
            WingmanHandler.Instance.GetWingmanInfo((WingmanKind)XmasEventInfoWrapper.GetXmasReward(7).kindOfReward).Buy();
        }
        if (GetCurrentDatum() >= 11 && XmasEventInfoWrapper.GetXmasReward(11).kindOfDeterminedModule < 0 && AircraftHandler.Instance.GetAircraftInfo((AircraftKind)XmasEventInfoWrapper.GetXmasReward(11).kindOfReward).state != EquipmentState.Bought) {
            AircraftHandler.Instance.GetAircraftInfo((AircraftKind)XmasEventInfoWrapper.GetXmasReward(11).kindOfReward).Buy();
        }
    }

    private void InitData() {
        // Loads the saved count, or starts at zero and saves it at once so the key exists from
        // then on.
        if (SaveLoadHandler.Exist("NumberOfCollectEnergyGot")) {
            numberOfBell = SaveLoadHandler.Load<int>("NumberOfCollectEnergyGot");
        }
        else {
            numberOfBell = 0;
            SaveNumberOfBell();
        }
    }

    public void PlusBell(int amount, bool isCampaign = false) {
        if (numberOfBell < 0) {
            InitData();
        }
        // The total is saved before any listener is told. Only campaign bells count toward the
        // daily total, and the leaderboard receives the added amount, not the new total.
        numberOfBell += amount;
        SaveNumberOfBell();
        OnNumberOfBellChanged();
        if(isCampaign) {
            PlusNumberOfBellPerDay(amount);
        }
        if (IsGetNewDatum()) {
            OnGetNewDatum();
        }
        FakeLeaderboardHandler.Instance.UpdateEventUserScore(amount);
    }

    /// <summary>
    /// Set Bell Amount, without save data
    /// </summary>
    /// <param name="amount">amount of energy</param>
    public void SetBell(int amount) {
        // A negative input becomes 0, so the field also counts as loaded and a later read will not
        // overwrite it from storage.
        if(amount < 0) {
            amount = 0;
        }
        numberOfBell = amount;
    }

    /// <summary>
    /// save the number of bell
    /// </summary>
    public void SaveNumberOfBell() {
        SaveLoadHandler.Save("NumberOfCollectEnergyGot", numberOfBell);
    }

    /// <summary>
    /// return current datum player has
    /// index 0 is low datum
    /// </summary>
    /// <returns></returns>
    public int GetCurrentDatum() {
        if (numberOfBell < 0) {
            InitData();
        }
        // Returns the index just below the first threshold above the bell count. With thresholds
        // 0, 100 and 250 and 120 bells, index 2 is the first above, so the result is tier 1. With
        // fewer bells than the first threshold it returns -1, and at or above the last threshold
        // it returns the last index.
        int[] pointEachDatum = XmasEventInfoWrapper.GetPointEachDatum();
        for (int i = 0; i < pointEachDatum.Length; i++) {
            if (pointEachDatum[i] > numberOfBell) {
                return i - 1;
            }
        }
        return pointEachDatum.Length - 1;
    }

    /// <summary>
    /// true if player has a new datum reward waiting
    /// </summary>
    /// <returns></returns>
    public bool IsGetNewDatum() {
        return GetCurrentDatum() > GetRewardDatumPointClaimed();
    }

    public int NumberOfRewardCanClaim() {
        // Counts the tiers reached but not yet claimed; a current tier of 4 with tier 1 claimed
        // gives 3.
        return GetCurrentDatum() - GetRewardDatumPointClaimed();
    }

    public int[] GetRewardIdCanGet() {
        int[] rewardsCanGet = new int[NumberOfRewardCanClaim()];
        for (int i = 0; i < rewardsCanGet.Length; i++) {
            // Ids follow the last claimed tier in order: claimed 1 and current 4 give 2, 3, 4.
            rewardsCanGet[i] = GetRewardDatumPointClaimed() + i + 1;
        }
        return rewardsCanGet;
    }

    public int GetRewardDatumPointClaimed() {
        // Only the -2 sentinel triggers a load; a missing key starts at -1 and is saved at once.
        if (rewardDatumPointGot < -1) {
            if (SaveLoadHandler.Exist("CollectEventRewardDatumPoint")) {
                rewardDatumPointGot = SaveLoadHandler.Load<int>("CollectEventRewardDatumPoint");
            }
            else {
                rewardDatumPointGot = -1;
                SaveRewardDatumPointClaimed();
            }
        }
        return rewardDatumPointGot;
    }

    /// <summary>
    /// Set claimed reward datum point, without save data
    /// </summary>
    /// <param name="rewardDatumPoint">last claimed datum point</param>
    public void SetRewardDatumPointClaimed(int rewardDatumPoint) {
        // Values below -1 are raised to -1, which also stops a later lazy load from overwriting
        // what was set here.
        if(rewardDatumPoint < -1) {
            rewardDatumPoint = -1;
        }
        rewardDatumPointGot = rewardDatumPoint;
    }

    public void SaveRewardDatumPointClaimed() {
        SaveLoadHandler.Save("CollectEventRewardDatumPoint", rewardDatumPointGot);
    }

    public bool IsEventOpen() {
        // Opening is checked against the local calendar day, while closing uses the UTC clock.
        return DateTime1945.Now.Date.Subtract(startEventDate) >= TimeSpan.Zero;
    }

    public bool IsEventClosed() {
        DateTime currentTime = DateTime1945.UTCNow;
        return targetDate.Subtract(currentTime) <= TimeSpan.Zero;
    }

    public System.DateTime GetEndDate() {
        return targetDate;
    }

    public System.DateTime GetStartDate() {
        return startEventDate;
    }

    public bool IsInEvent() {
        if (IsEventOpen() && IsEventClosed() == false) {
            return true;
        }
        else {
            // Outside the event window any progress is wiped: the counters go back to no bells and
            // nothing claimed, and are saved so the next event starts from them.
            if (NumberOfBell > 0) {
                numberOfBell = 0;
                SaveNumberOfBell();
                rewardDatumPointGot = -1;
                SaveRewardDatumPointClaimed();
                xmasBellGetInfo = new XmasBellGetInfo();
                SaveXmasBellGetInfo();
            }
            return false;
        }
    }

    public List<ItemRewardData> ClaimReward(int id) {
        List<ItemRewardData> reward = new List<ItemRewardData>();
        // GameUnit and Chest rewards are collected into the returned list and then paid through
        // RewardConverter. Equipment rewards are bought or given modules directly here and are not
        // in the list.
        XmasReward extraReward = XmasEventInfoWrapper.GetXmasReward(id);

        switch (extraReward.kindOfEnum) {
            case "GameUnit":
                // A golden module reward pays the tier's number of that golden unit as a single
                // item.
                if (extraReward.kindOfReward == (int)GameUnit.ModuleGoldenAircraft
                    || extraReward.kindOfReward == (int)GameUnit.ModuleGoldenWingman
                    || extraReward.kindOfReward == (int)GameUnit.ModuleGoldenDevice) {
                    ItemRewardData itemReward = new ItemRewardData((GameUnit)extraReward.kindOfReward, extraReward.number);
                    reward.Add(itemReward);
                }
                else if (extraReward.kindOfReward == (int)GameUnit.ModuleAircraft) {
                    int numberOfAircraftBoughtThatUsingInGame = AircraftHandler.Instance.GetAircraftIndexThatUsingInGame().Length;
                    List<int> haveBeenRewardIndex = new List<int>();
                    // Shuffling the in-game indices and taking the first numberOfKind picks that
                    // many distinct aircraft at random, and each one gets the tier's number of
                    // modules.
                    List<int> indexPilotUsingInGame = new List<int>(AircraftHandler.Instance.GetAircraftIndexThatUsingInGame());
                    indexPilotUsingInGame.Shuffle();
                    for (int i = 0; i < extraReward.numberOfKind; i++) {
                        int kindOfAircraft = indexPilotUsingInGame[i];
                        haveBeenRewardIndex.Add(kindOfAircraft);
                        ItemRewardData itemReward = new ItemRewardData(GameUnit.ModuleAircraft, extraReward.number, kindOfAircraft);
                        reward.Add(itemReward);
                    }
                }
                else if (extraReward.kindOfReward == (int)GameUnit.ModuleWingman) {
                    List<int> haveBeenRewardIndex = new List<int>();
                    int numberOfWingmanBoughtThatUsingInGame = WingmanHandler.Instance.GetWingmanIndexThatUsingInGame().Length;
                    // The same random distinct pick as for aircraft, over the wingmen in use.
                    List<int> indexWingmanUsingInGame = new List<int>(WingmanHandler.Instance.GetWingmanIndexThatUsingInGame());
                    indexWingmanUsingInGame.Shuffle();
                    for (int i = 0; i < extraReward.numberOfKind; i++) {
                        int kindOfWingman = indexWingmanUsingInGame[i];
                        haveBeenRewardIndex.Add(kindOfWingman);
                        ItemRewardData itemReward = new ItemRewardData(GameUnit.ModuleWingman, extraReward.number, kindOfWingman);
                        reward.Add(itemReward);
                    }
                }
                else if (extraReward.kindOfReward == (int)GameUnit.ModuleDevice) {
                    int numberOfDeviceBoughtThatUsingInGame = DeviceHandler.Instance.GetDeviceIndexThatUsingInGame().Length;
                    List<int> haveBeenRewardIndex = new List<int>();
                    // The same random distinct pick, over the devices in use.
                    List<int> deviceInGame = new List<int>(DeviceHandler.Instance.GetDeviceIndexThatUsingInGame());
                    deviceInGame.Shuffle();
                    for (int i = 0; i < extraReward.numberOfKind; i++) {
                        int kindOfDevice = deviceInGame[i];
                        haveBeenRewardIndex.Add(kindOfDevice);
                        ItemRewardData itemReward = new ItemRewardData(GameUnit.ModuleDevice, extraReward.number, kindOfDevice);
                        reward.Add(itemReward);
                    }
                }
                break;
            case "Chest":
                // A chest reward keeps the chest kind from the sheet and its number.
                ItemRewardData chestReward = new ItemRewardData(GameUnit.Chest, extraReward.number, extraReward.kindOfReward);
                reward.Add(chestReward);
                break;
            case "AircraftKind":
                // -1 marks a whole aircraft to grant; otherwise the tier pays modules to the owned
                // aircraft named by kindOfDeterminedModule.
                if (extraReward.kindOfDeterminedModule < 0) {
                    AircraftHandler.Instance.Buy((AircraftKind)extraReward.kindOfReward);
                }
                else {
                    AircraftHandler.Instance.GetAircraftInfo((AircraftKind)extraReward.kindOfDeterminedModule).AddModule(extraReward.number);
                }
                break;
            case "WingmanKind":
                if (extraReward.kindOfDeterminedModule < 0) {
                    WingmanHandler.Instance.Buy((WingmanKind)extraReward.kindOfReward);
                }
                else {
                    WingmanHandler.Instance.GetWingmanInfo((WingmanKind)extraReward.kindOfDeterminedModule).AddModule(extraReward.number);
                }
                break;
            case "DeviceKind":
                if (extraReward.kindOfDeterminedModule < 0) {
                    DeviceHandler.Instance.Buy((DeviceKind)extraReward.kindOfReward);
                }
                else {
                    DeviceHandler.Instance.GetDeviceInfo((DeviceKind)extraReward.kindOfDeterminedModule).AddModule(extraReward.number);
                }
                break;
        }
        for (int i = 0; i < reward.Count; i++) {
            RewardConverter.ClaimReward(reward[i].kind, reward[i].kindOfModule, reward[i].amount);
        }
        OnClaimedReward();
        // The claimed tier goes up by one whatever id was passed. Callers must therefore claim the
        // id right after the last claimed one, as GetRewardIdCanGet lists them.
        rewardDatumPointGot++;
        SaveLoadHandler.Save("CollectEventRewardDatumPoint", rewardDatumPointGot);
        // Each claim appends a marker to the server log and pushes the statistics.
        PersistentSingleton<GameStatistic>.Instance.logForServer += "Claim Event";
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
        return reward;
    }

    /// <summary>
    /// Holds the bells earned from campaign play on one calendar day; a record whose date is not
    /// today is replaced with a fresh one.
    /// </summary>
    public class XmasBellGetInfo {
        public DateTime currentDate;
        public int numberOfBellGetPerday;
        public XmasBellGetInfo() {
            currentDate = DateTime1945.Now;
            numberOfBellGetPerday = 0;
        }
    }
    private XmasBellGetInfo xmasBellGetInfo;

    public XmasBellGetInfo XmasBellInfo {
        get {
            if (xmasBellGetInfo == null) {
                InitBellInfo();
            }
            return xmasBellGetInfo;
        }
    }

    private void InitBellInfo() {
        if (!SaveLoadHandler.Exist("CollectEnergyInfo")) {
            xmasBellGetInfo = new XmasBellGetInfo();
            SaveXmasBellGetInfo();
        }
        else {
            xmasBellGetInfo = SaveLoadHandler.Load<XmasBellGetInfo>("CollectEnergyInfo");
            // A record saved on an earlier day is discarded so the daily count restarts at zero.
            if (xmasBellGetInfo.currentDate.Date != DateTime1945.Now.Date) {
                xmasBellGetInfo = new XmasBellGetInfo();
                SaveXmasBellGetInfo();
            }
        }
    }

    public void PlusNumberOfBellPerDay(int amount) {
        // The date is checked again here because the cached record may have been loaded before the
        // local date changed.
        if (XmasBellInfo.currentDate.Date != DateTime1945.Now.Date) {
            xmasBellGetInfo = new XmasBellGetInfo();
        }
        XmasBellInfo.numberOfBellGetPerday += amount;
        SaveXmasBellGetInfo();
    }

    public void SaveXmasBellGetInfo() {
        // Saving through the XmasBellInfo property loads or creates the record first, so it is
        // never null here.
        SaveLoadHandler.Save("CollectEnergyInfo", XmasBellInfo);
    }

    public bool IsGetMaxBellPerDay() {
        // The cap is reached when today's campaign total is 1350 or more; PlusBell itself does not
        // enforce it.
        return XmasBellInfo.numberOfBellGetPerday >= 1350;
    }

    public bool IsCloseOfferXmasEquipment() {
        // True outside the equipment offer window: at or after its end, or before its start.
        return xmasOfferEquipmentEndDate.Subtract(DateTime1945.Now) <= TimeSpan.Zero ||
            xmasOfferEquipmentStartDate.Subtract(DateTime1945.Now) > TimeSpan.Zero;
    }

    public bool IsShowOfferWeekend() {
        return DateTime1945.Now.DayOfWeek == DayOfWeek.Saturday | DateTime1945.Now.DayOfWeek == DayOfWeek.Sunday;
    }

    public bool IsShowOfferEquipment() {
        // The non-short-circuit & evaluates both checks; neither has side effects, so the result
        // equals that of &&.
        return IsEventClosed() & !IsCloseOfferXmasEquipment();
    }

    /// <summary>
    /// return list
    /// index - 0 : aircraft
    /// index - 1 : wingman
    /// index - 2 : device
    /// return true if player don't bought that kind yet
    /// </summary>
    /// <returns></returns>
    public bool[] GetStateOfOfferEquipment() {
        bool[] returnArrange = new bool[3];
        returnArrange[0] = !(AircraftHandler.Instance.GetAircraftInfo(AircraftKind.BeechcraftModel17Staggerwing).state == EquipmentState.Bought);
        returnArrange[1] = !(WingmanHandler.Instance.GetWingmanInfo(WingmanKind.RyanST).state == EquipmentState.Bought);
        returnArrange[2] = !(DeviceHandler.Instance.GetDeviceInfo(DeviceKind.Snowball).state == EquipmentState.Bought);
        return returnArrange;
    }

    public AircraftKind GetAircraftSellInOffer() {
        // These fixed kinds are the items of the equipment offer, and match the ones
        // GetStateOfOfferEquipment checks.
        return AircraftKind.BeechcraftModel17Staggerwing;
    }

    public WingmanKind GetWingmanSellInOffer() {
        return WingmanKind.RyanST;
    }

    public DeviceKind GetDeviceSellInOffer() {
        return DeviceKind.Snowball;
    }

    /// <summary>
    /// return offer for player
    /// </summary>
    /// <returns></returns>
    public XmasOffer GetOffer() {
        // The cached offer is rebuilt when missing or past its end. When ResetOffer yields no
        // offer, null is returned and the rebuild repeats on every call.
        if (xmasOffer == null) {
            ResetOffer();
        }
        else if (xmasOffer.endDate.Subtract(DateTime1945.Now) <= TimeSpan.Zero) {
            ResetOffer();
        }
        return xmasOffer;
    }

    public class XmasOffer {
        public OfferKind kind;

        /// <summary>
        /// endDate is local date !!!
        /// </summary>
        public DateTime endDate;

        public XmasOffer(OfferKind kind, DateTime endDate) {
            this.kind = kind;
            this.endDate = endDate;
        }
    }
    private XmasOffer xmasOffer;

    public void ResetOffer() {
        // After the event closes only the equipment offer can apply, ending at the end of the
        // equipment window. During the event a bells offer runs on weekends. IsInEvent can wipe
        // event progress as a side effect when the event is not yet open.
        xmasOffer = null;
        if (IsEventClosed()) {
            if (!IsCloseOfferXmasEquipment()) {
                xmasOffer = new XmasOffer(OfferKind.XmasEquipment, xmasOfferEquipmentEndDate);
            }
        }
        else if(IsInEvent() && IsShowOfferWeekend()) {
            DateTime endOfferDate;
            // The weekend offer ends at the local midnight that starts Monday: on Saturday that is
            // two days ahead at 00:00, and on Sunday one.
            if (DateTime1945.Now.DayOfWeek == DayOfWeek.Saturday) {
                endOfferDate = new DateTime(DateTime1945.Now.AddDays(2).Year, DateTime1945.Now.AddDays(2).Month, DateTime1945.Now.AddDays(2).Day, 0, 0, 0);
            }
            else {
                endOfferDate = new DateTime(DateTime1945.Now.AddDays(1).Year, DateTime1945.Now.AddDays(1).Month, DateTime1945.Now.AddDays(1).Day, 0, 0, 0);
            }
            xmasOffer = new XmasOffer(OfferKind.XmasBells, endOfferDate);
        }
    }
}

/*
 * Holds the combat event's persistent state: the event energy balance, today's energy tally, the
 * last claimed reward point, and the boss as twelve parts grouped four per compartment. Most state
 * loads lazily from SaveLoadHandler behind a sentinel (a negative counter or a null object) and is
 * written back after each change. The energy balance gates FightBoss. Boss parts lose hp through
 * ChangeHpGunStock and become claimable once Dead, and ClaimReward turns a part id into granted
 * items through CombatEventWrapper. Date checks against DateTime1945 decide whether the event is
 * running and which offer, if any, is shown.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;
using SkyGameKit;

public class CombatEventManager : Singleton<CombatEventManager>
{
    private const int time_event_in_days = 14;
    private const int time_sell_equipments_offer_after_event = 5;
    public const int number_of_event_energy_use_to_fight_boss = 1000;
    public const int number_of_gem_use_to_buy_energy = 150;
    private const string event_name = "HoliFestival";
    /// <summary>
    /// Twelve parts fought four per compartment, so currentCompartment runs from 0 up to 3.
    /// </summary>
    private const int number_of_gunstock_in_boss = 12;
    /// <summary>
    /// -1 means not yet loaded; every reader calls InitData first in that case.
    /// </summary>
    public int numberOfEventEnergy = -1;

    /// <summary>
    /// Loads on read, so the balance is valid even before Start has run.
    /// </summary>
    public int NumberOfEventEnergy
    {
        get
        {
            if (numberOfEventEnergy < 0)
            {
                InitData();
            }
            return numberOfEventEnergy;
        }
    }

    private DateTime startDate = new DateTime(2019, 3, 18, 0, 0, 0);
    private DateTime endDate = new DateTime(2019, 4, 1, 0, 0, 0);
    /// <summary>
    /// -2 means not yet loaded from save and -1 means nothing claimed; ClaimReward stores the
    /// claimed part id here.
    /// </summary>
    private int rewardDatumPointGot = -2;

    private DateTime equipmentOfferTimeStart = new DateTime(2019, 4, 4);
    private DateTime equipmentOfferTimeEnd = new DateTime(2019, 4, 8);

    private EventEnergyPerDay eventEnergyGotPerDay;
    private CombatEventOffer offer;

    private CombatEventBossState combatEventBoss;

    public CombatEventBossStateServer combatEventBossStateServer;

    void Start()
    {
        InitData();
    }

    /// <summary>
    /// Loads the saved balance, or creates and saves a zero balance when no save exists.
    /// </summary>
    void InitData()
    {
        if (SaveLoadHandler.Exist("NumberOfBowlGot"))
        {
            numberOfEventEnergy = SaveLoadHandler.Load<int>("NumberOfBowlGot");
        }
        else
        {
            numberOfEventEnergy = 0;
            SaveNumberOfEnergy();
        }
    }

    public void SaveNumberOfEnergy()
    {
        SaveLoadHandler.Save("NumberOfBowlGot", numberOfEventEnergy);
    }

    private void SetStartDate(DateTime startDate)
    {
        this.startDate = startDate;
    }

    /// <summary>
    /// Campaign gains also count toward today's tally, which IsGetMaxBellPerDay checks against the
    /// daily cap.
    /// </summary>
    public void PlusEventEnergy(int amount, bool isCampaign = false)
    {
        if(numberOfEventEnergy < 0)
        {
            InitData();
        }
        numberOfEventEnergy += amount;
        if(isCampaign)
        {
            PlusEventEnergyPerDay(amount);
        }
        SaveNumberOfEnergy();
    }

    public void MinusEventEnergy(int amount)
    {
        if (numberOfEventEnergy < 0)
        {
            InitData();
        }
        // The value is not clamped at zero, so callers check the balance first, as FightBoss does.
        numberOfEventEnergy -= amount;
        SaveLoadAdapter.SaveNumberOfEventEnergy(numberOfEventEnergy);
    }

    public bool CheckEventEnergyEnoughToDoSomeThing(int amount)
    {
        if (numberOfEventEnergy < 0)
        {
            InitData();
        }
        return numberOfEventEnergy >= amount;
    }

    /// <summary>
    /// True from the start of startDate's day onward, comparing only today's date. IsEventClosed
    /// instead compares the full UTC time with endDate.
    /// </summary>
    public bool IsEventOpen()
    {
        return (DateTime1945.Now.Date.Subtract(startDate) >= TimeSpan.Zero);
    }

    public bool IsEventClosed()
    {
        return (endDate.Subtract(DateTime1945.UTCNow) <= TimeSpan.Zero);
    }

    public DateTime GetEndDate()
    {
        return endDate;
    }

    public DateTime GetStartDate()
    {
        return startDate;
    }

    public bool IsInEvent()
    {
        return !IsEventClosed() && IsEventOpen();
    }

    /// <summary>
    /// GetReward decides the kind. GameUnit rewards are collected into rewardList and granted by
    /// RewardConverter below. The equipment kinds are granted straight through their handler and
    /// leave the returned list empty.
    /// </summary>
    public List<ItemRewardData> ClaimReward(int id)
    {
        List<ItemRewardData> rewardList = new List<ItemRewardData>();
        XmasReward rw = CombatEventWrapper.GetReward(id);
        switch (rw.kindOfEnum)
        {
            case "GameUnit":
                if (rw.kindOfReward == 8 ||
                    rw.kindOfReward == 9 ||
                    rw.kindOfReward == 10)
                {
                    ItemRewardData rwd = new ItemRewardData((GameUnit)rw.kindOfReward, rw.number, -1);
                    rewardList.Add(rwd);
                }
                else if (rw.kindOfReward == 3)
                {
                    // Picks rw.numberOfKind distinct in-use aircraft at random, each getting
                    // rw.number modules; numberOfKind must not exceed the in-use count or
                    // indexAirGot[i] throws. Example: four aircraft in use and numberOfKind 2
                    // gives the first two shuffled indices.
                    int numberAirCraft = Singleton<AircraftHandler>.Instance.GetAircraftIndexThatUsingInGame().Length;
                    List<int> indexAirGot = new List<int>(Singleton<AircraftHandler>.Instance.GetAircraftIndexThatUsingInGame());
                    indexAirGot.Shuffle();
                    List<int> indexChosenGot = new List<int>();
                    for (int i = 0; i < rw.numberOfKind; i++)
                    {
                        int index = indexAirGot[i];
                        indexChosenGot.Add(index);
                        ItemRewardData rwd = new ItemRewardData(GameUnit.ModuleAircraft, rw.number, index);
                        rewardList.Add(rwd);
                    }
                }
                else if (rw.kindOfReward == 4)
                {
                    // Same random pick as the aircraft branch, over in-use wingmen.
                    List<int> indexWingman = new List<int>();
                    int numberAirCraft = Singleton<WingmanHandler>.Instance.GetWingmanIndexThatUsingInGame().Length;
                    List<int> indexAirGot = new List<int>(Singleton<WingmanHandler>.Instance.GetWingmanIndexThatUsingInGame());
                    indexAirGot.Shuffle();
                    for(int i = 0; i < rw.numberOfKind; i++)
                    {
                        int index = indexAirGot[i];
                        indexWingman.Add(index);
                        ItemRewardData rwd = new ItemRewardData(GameUnit.ModuleWingman, rw.number, index);
                        rewardList.Add(rwd);
                    }
                }
                else if (rw.kindOfReward == 5)
                {
                    int numberAirCraft = Singleton<DeviceHandler>.Instance.GetDeviceIndexThatUsingInGame().Length;
                    List<int> indexDevice = new List<int>();
                    List<int> indexAirGot = new List<int>(Singleton<DeviceHandler>.Instance.GetDeviceIndexThatUsingInGame());
                    indexAirGot.Shuffle();
                    for (int i = 0; i < rw.numberOfKind; i++)
                    {
                        int index = indexAirGot[i];
                        indexDevice.Add(index);
                        ItemRewardData rwd = new ItemRewardData(GameUnit.ModuleDevice, rw.number, index);
                        rewardList.Add(rwd);
                    }
                }
                break;

            case "Chest":
                ItemRewardData rwc = new ItemRewardData(GameUnit.Chest, rw.number, rw.kindOfReward);
                rewardList.Add(rwc);
                break;

            case "AircraftKind":
                // A negative kindOfDeterminedModule grants the equipment itself; otherwise
                // rw.number modules go to the kind it names.
                if (rw.kindOfDeterminedModule < 0)
                {
                    Singleton<AircraftHandler>.Instance.Buy((AircraftKind)rw.kindOfReward);
                }
                else
                {
                    Singleton<AircraftHandler>.Instance.GetAircraftInfo((AircraftKind)rw.kindOfDeterminedModule).AddModule(rw.number);
                }
                break;
            case "WingmanKind":
                if (rw.kindOfDeterminedModule < 0)
                {
                    Singleton<WingmanHandler>.Instance.Buy((WingmanKind)rw.kindOfReward);
                }
                else
                {
                    Singleton<WingmanHandler>.Instance.GetWingmanInfo((WingmanKind)rw.kindOfDeterminedModule).AddModule(rw.number);
                }
                break;
            case "DeviceKind":
                if (rw.kindOfDeterminedModule < 0)
                {
                    Singleton<DeviceHandler>.Instance.Buy((DeviceKind)rw.kindOfReward);
                }
                else
                {
                    Singleton<DeviceHandler>.Instance.GetDeviceInfo((DeviceKind)rw.kindOfDeterminedModule).AddModule(rw.number);
                }
                break;
        }
        for (int i = 0; i < rewardList.Count; i++)
        {
            RewardConverter.ClaimReward(rewardList[i].kind, rewardList[i].kindOfModule, rewardList[i].amount);
        }
        // Once the id is recorded, GetReward takes its non-module branch for this id or any lower
        // one.
        rewardDatumPointGot = id;
        // Marking the part keeps it out of GetListRewardIDCanClaim. Here id is used as a list
        // index, so it must be a part index.
        combatEventBoss.listEnemies[id].isCollectReward = true;
        Save();
        SaveRewardDatumPointClaimed();
        PersistentSingleton<GameStatistic>.Instance.logForServer += "Claim Event";
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
        return rewardList;
    }

    /// <summary>
    /// Collects indices of Dead parts whose reward is unclaimed. Example: parts 0 and 2 dead with
    /// part 0 already claimed gives [2].
    /// </summary>
    public List<int> GetListRewardIDCanClaim()
    {
        List<int> currentIDCollect = new List<int>();
        int count = CombatEventBoss.listEnemies.Count;
        for (int i = 0; i < count; i ++)
        {
            if (CombatEventBoss.listEnemies[i].state == EnemyStates.Dead && !CombatEventBoss.listEnemies[i].isCollectReward)
            {
                currentIDCollect.Add(i);
            }
        }
        return currentIDCollect;
    }

    public int GetRewardDatumPointClaimed()
    {
        // A missing key saves -1 so later reads find it without reloading.
        if (rewardDatumPointGot < -1)
        {
            if (SaveLoadHandler.Exist("HoliRewardDatumPoint"))
            {
                rewardDatumPointGot = SaveLoadHandler.Load<int>("HoliRewardDatumPoint");
            }
            else
            {
                rewardDatumPointGot = -1;
                SaveRewardDatumPointClaimed();
            }
        }
        return rewardDatumPointGot;
    }

    public void SetDatumPointGot(int amount)
    {
        rewardDatumPointGot = amount;
        SaveRewardDatumPointClaimed();
    }

    public void SaveRewardDatumPointClaimed()
    {
        SaveLoadHandler.Save("HoliRewardDatumPoint", rewardDatumPointGot);
    }

    public EventEnergyPerDay EventEnergyGotPerDay
    {
        get
        {
            if(eventEnergyGotPerDay == null)
            {
                InitEventEnergyPerDay();
            }
            return eventEnergyGotPerDay;
        }
    }

    /// <summary>
    /// A saved tally from an earlier day is discarded and replaced by a fresh one for today.
    /// </summary>
    private void InitEventEnergyPerDay()
    {
        if (SaveLoadHandler.Exist("HoliEventEnergyPerDay"))
        {
            eventEnergyGotPerDay = SaveLoadHandler.Load<EventEnergyPerDay>("HoliEventEnergyPerDay");
            if (eventEnergyGotPerDay.currentDate != DateTime1945.Now.Date)
            {
                CreateNewEventEnergyPerDay();
            }
        }
        else
        {
            CreateNewEventEnergyPerDay();
        }
    }

    private void CreateNewEventEnergyPerDay()
    {
        eventEnergyGotPerDay = new EventEnergyPerDay();
        SaveLoadHandler.Save("HoliEventEnergyPerDay", eventEnergyGotPerDay);
    }

    /// <summary>
    /// Writes the field without the property, so the tally must already be loaded. If date is not
    /// today, the given values are dropped and the tally is reloaded from save.
    /// </summary>
    public void SetEnergyGotPerDay(DateTime date, int amount)
    {
        eventEnergyGotPerDay.currentDate = date;
        eventEnergyGotPerDay.numberOfEventEnergyGotCurrentDay = amount;
        if (eventEnergyGotPerDay.currentDate != DateTime1945.Now.Date)
        {
            InitEventEnergyPerDay();
        }
        else
        {
            SaveLoadHandler.Save("HoliEventEnergyPerDay", eventEnergyGotPerDay);
        }
    }

    /// <summary>
    /// Reads through the property so a null tally is loaded first, and a new day starts from zero
    /// before adding. Example: 1200 gained yesterday, then +50 today, gives 50.
    /// </summary>
    private void PlusEventEnergyPerDay(int amount)
    {
        if(EventEnergyGotPerDay.currentDate != DateTime1945.Now.Date)
        {
            eventEnergyGotPerDay = new EventEnergyPerDay();
        }
        EventEnergyGotPerDay.numberOfEventEnergyGotCurrentDay += amount;
        SaveLoadHandler.Save("HoliEventEnergyPerDay", eventEnergyGotPerDay);
    }

    public bool IsGetMaxBellPerDay()
    {
        // Daily cap: true once today's tally reaches 1350.
        return EventEnergyGotPerDay.numberOfEventEnergyGotCurrentDay >= 1350;
    }

    public class EventEnergyPerDay
    {
        public DateTime currentDate;
        public int numberOfEventEnergyGotCurrentDay;

        public EventEnergyPerDay()
        {
            currentDate = DateTime1945.Now.Date;
            numberOfEventEnergyGotCurrentDay = 0;
        }
    }

    /// <summary>
    /// Pairs an offer kind with the moment it expires; GetOffer compares endDate with the current
    /// time.
    /// </summary>
    public class CombatEventOffer
    {
        public OfferKind kind;
        public DateTime endDate;

        public CombatEventOffer(OfferKind kind, DateTime endDate)
        {
            this.kind = kind;
            this.endDate = endDate;
        }
    }

    public AircraftKind GetAircraftSellInOffer()
    {
        return AircraftKind.XP55Ascender;
    }

    public WingmanKind GetWingmanSellInOffer()
    {
        return WingmanKind.A10Warthog;
    }

    public DeviceKind GetDeviceSellInOffer()
    {
        return DeviceKind.BouncingShot;
    }

    /// <summary>
    /// Rebuilt when missing or expired. ResetOffer may still leave it null, and then the next call
    /// tries again.
    /// </summary>
    public CombatEventOffer GetOffer()
    {
        if(offer == null)
        {
            ResetOffer();
        }
        else if(offer.endDate.Subtract(DateTime1945.Now) <= TimeSpan.Zero)
        {
            ResetOffer();
        }

        return offer;
    }

    /// <summary>
    /// After the event closes, only the equipment offer can appear, ending at
    /// equipmentOfferTimeEnd. While the event runs, only the energy offer can appear, on its
    /// allowed days.
    /// </summary>
    public void ResetOffer()
    {
        offer = null;
        if(IsEventClosed())
        {
            if(IsShowEquipmentOffer())
            {
                offer = new CombatEventOffer(OfferKind.CombatEquipment, equipmentOfferTimeEnd);
            }
        }
        else if(IsInEvent() && IsShowEventEnergyOffer())
        {
            DateTime endDate;
            // Saturday skips Sunday so one offer covers the weekend: any hour on Saturday gives
            // Monday 00:00, and any other day gives the next midnight.
            if (DateTime1945.Now.DayOfWeek == DayOfWeek.Saturday)
            {
                endDate = new DateTime(DateTime1945.Now.AddDays(2).Year, DateTime1945.Now.AddDays(2).Month, DateTime1945.Now.AddDays(2).Day, 0, 0, 0);
            }
            else
            {
                endDate = new DateTime(DateTime1945.Now.AddDays(1).Year, DateTime1945.Now.AddDays(1).Month, DateTime1945.Now.AddDays(1).Day, 0, 0, 0);
            }
            offer = new CombatEventOffer(OfferKind.CombatEnergy, endDate);
        }
    }

    /// <summary>
    /// True only on days strictly between equipmentOfferTimeStart and equipmentOfferTimeEnd, and
    /// only after endDate has passed.
    /// </summary>
    public bool IsShowEquipmentOffer()
    {
        return equipmentOfferTimeEnd.Subtract(DateTime1945.Now.Date) > TimeSpan.Zero
                && equipmentOfferTimeStart.Subtract(DateTime1945.Now.Date) < TimeSpan.Zero
                && endDate.Subtract(DateTime1945.Now) < TimeSpan.Zero;
    }

    /// <summary>
    /// Shown on weekends and on the event's first two days, and only before endDate.
    /// </summary>
    public bool IsShowEventEnergyOffer()
    {
        return (DateTime1945.Now.DayOfWeek == DayOfWeek.Saturday
                || DateTime1945.Now.DayOfWeek == DayOfWeek.Sunday
                || DateTime1945.Now.Date == startDate.Date
                || DateTime1945.Now.Date == startDate.AddDays(1).Date)
                && endDate.Subtract(DateTime1945.Now) > TimeSpan.Zero;
    }

    public bool[] GetStateOfOfferEquipment()
    {
        // Each flag is true when that item is not yet bought, in the same order and kinds as the
        // three Get...SellInOffer methods.
        bool[] states = new bool[3];

        states[0] = (Singleton<AircraftHandler>.Instance.GetAircraftInfo(AircraftKind.XP55Ascender).state != EquipmentState.Bought);
        states[1] = (Singleton<WingmanHandler>.Instance.GetWingmanInfo(WingmanKind.A10Warthog).state != EquipmentState.Bought);
        states[2] = (Singleton<DeviceHandler>.Instance.GetDeviceInfo(DeviceKind.BouncingShot).state != EquipmentState.Bought);

        return states;
    }

    public DateTime GetEndOfOffer()
    {
        if(IsShowEventEnergyOffer())
        {
            // The energy offer's own end date: Monday 00:00 at the weekend, the next midnight on
            // the event's first two days.
            return GetOffer().endDate;
        }
        else
        {
            return equipmentOfferTimeEnd;
        }
    }

    /////////////////// Combat Event Boss State ///////////////////
    public CombatEventBossState CombatEventBoss
    {
        get
        {
            if(combatEventBoss == null)
            {
                InitBossInfo();
            }
            return combatEventBoss;
        }
    }

    /// <summary>
    /// Builds a server-facing copy of the boss with each part's state as its enum name.
    /// ChangeHpGunStock keeps it in step by list index, so both lists must have the same order and
    /// length.
    /// </summary>
    public void SetDataForServer()
    {
        combatEventBossStateServer = new CombatEventBossStateServer();
        combatEventBossStateServer.currentCompartment = CombatEventBoss.currentCompartment;
        combatEventBossStateServer.eventName = CombatEventBoss.eventName;
        combatEventBossStateServer.isFistTimeFighting = CombatEventBoss.isFistTimeFighting;
        combatEventBossStateServer.listEnemies = new List<EnemyInBossInfoServer>();
        int count = combatEventBoss.listEnemies.Count;
        for (int i = 0; i < count; i ++)
        {
            EnemyInBossInfoServer eninfo = new EnemyInBossInfoServer();
            eninfo.id = CombatEventBoss.listEnemies[i].id;
            eninfo.currentHp = CombatEventBoss.listEnemies[i].currentHp;
            eninfo.isCollectReward = CombatEventBoss.listEnemies[i].isCollectReward;
            eninfo.state = CombatEventBoss.listEnemies[i].state.ToString();
            combatEventBossStateServer.listEnemies.Add(eninfo);
        }
    }

    /// <summary>
    /// A saved boss is kept, but each part's hp is clamped to the sheet value. With no save, twelve
    /// Live parts with ids "0" to "11" get full hp from CombatEventBossInfoSheet and are saved.
    /// </summary>
    public void InitBossInfo()
    {
        if (SaveLoadHandler.Exist("CombatEventBossState"))
        {
            combatEventBoss = SaveLoadHandler.Load<CombatEventBossState>("CombatEventBossState");
            CheckHpGunStock();
        }
        else
        {
            combatEventBoss = new CombatEventBossState(event_name);
            for (int i = 0; i < number_of_gunstock_in_boss; i ++)
            {
                combatEventBoss.AddEnemyToBoss(i.ToString(), EnemyStates.Live, CombatEventWrapper.GetHpOfEnemy(i));
            }
            Save();
        }

        SetDataForServer();
    }

    /// <summary>
    /// The unit saved under the CombatEventBossState key; EndFight updates currentCompartment and
    /// isFistTimeFighting.
    /// </summary>
    public class CombatEventBossState
    {
        public string eventName;
        public List<EnemyInBossInfo> listEnemies;
        public int currentCompartment;
        public bool isFistTimeFighting;

        public CombatEventBossState(string eventName)
        {
            this.eventName = eventName;
            listEnemies = new List<EnemyInBossInfo>();
            currentCompartment = 0;
            isFistTimeFighting = true;
        }

        public void AddEnemyToBoss(string id, EnemyStates state, long hp)
        {
            EnemyInBossInfo enemyInfo = new EnemyInBossInfo();
            enemyInfo.id = id;
            enemyInfo.state = state;
            enemyInfo.currentHp = hp;
            enemyInfo.isCollectReward = false;
            listEnemies.Add(enemyInfo);
        }
    }

    public class EnemyInBossInfo
    {
        public string id;
        public EnemyStates state;
        public long currentHp;
        public bool isCollectReward;
    }

    /// <summary>
    /// Example: a saved hp of 5000 against a sheet hp of 4000 becomes 4000; lower values are kept.
    /// </summary>
    public void CheckHpGunStock()
    {
        int count = combatEventBoss.listEnemies.Count;
        for (int i = 0; i < count; i++)
        {
            if (combatEventBoss.listEnemies[i].currentHp > CombatEventWrapper.GetHpOfEnemy(i))
            {
                combatEventBoss.listEnemies[i].currentHp = CombatEventWrapper.GetHpOfEnemy(i);
            }
        }
        Save();
    }

    /// <summary>
    /// id is a list index, not the string id. Hp of 0 or less marks the part Dead in both copies,
    /// and nothing here sets it back to Live. Changes reach storage only through Save or EndFight.
    /// </summary>
    public void ChangeHpGunStock(int id, long hp)
    {
        if (hp <= 0)
        {
            combatEventBoss.listEnemies[id].state = EnemyStates.Dead;
            combatEventBossStateServer.listEnemies[id].state = combatEventBoss.listEnemies[id].state.ToString();
        }
        combatEventBoss.listEnemies[id].currentHp = hp;
        combatEventBossStateServer.listEnemies[id].currentHp = hp;
        
    }

    /// <summary>
    /// Example: 1200 energy leaves 200 and returns true; 999 returns false and spends nothing.
    /// </summary>
    public bool FightBoss()
    {
        if(NumberOfEventEnergy < number_of_event_energy_use_to_fight_boss)
        {
            return false;
        }

        MinusEventEnergy(number_of_event_energy_use_to_fight_boss);
        return true;
    }

    /// <summary>
    /// Advances at most one compartment per call. Example: in compartment 0 with parts 0 to 3 Dead,
    /// it moves to 1. The bound on currentCompartment stops GetRange reading past part 11 once all
    /// three compartments are cleared.
    /// </summary>
    public void EndFight()
    {
        if (CombatEventBoss.isFistTimeFighting)
        {
            CombatEventBoss.isFistTimeFighting = false;
        }
        // Each compartment holds four parts; once all four are dead the next one is fought.
        if (CombatEventBoss.currentCompartment < number_of_gunstock_in_boss / 4
            && CombatEventBoss.listEnemies.GetRange(CombatEventBoss.currentCompartment * 4, 4).TrueForAll(part => part.state == EnemyStates.Dead))
        {
            CombatEventBoss.currentCompartment++;
        }
        SaveNumberOfEnergy();
        Save();
    }

    public void Save()
    {
        // Saves through the property, so an unloaded boss is loaded or created first.
        SaveLoadHandler.Save("CombatEventBossState", CombatEventBoss);
    }
}

/*
 * Keeps one AircraftInfo per AircraftKind and handles buying, module gains and upgrades paid with
 * money or modules. InitData fills the array from save data, or creates and saves fresh entries,
 * and Start, GetAircraftInfo and Buy call it lazily. Upgrade, CheckCanUpgrade and
 * PlusModuleAircraft index the array directly, so it must already be filled.
 * listAircraftsInfoServer mirrors the unlocked and bought aircraft of the in-game id list:
 * SetDataForServer rebuilds it, and UpdateAircraftInfoServer refreshes one entry after each
 * change. A pilot promotion rechecks every unlock, and GetListAfterSort builds a display order
 * from slots, state, rank and level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AircraftHandler : Singleton<AircraftHandler>
{
    /// <summary>
    /// Indexed by (int)AircraftKind; it stays null until InitData runs.
    /// </summary>
    AircraftInfo[] aircraftsInfo;

    /// <summary>
    /// Holds entries only for ids in betaAircraftIndex whose state is Bought or Unlocked.
    /// UpdateAircraftInfoServer never adds entries, so a newly qualifying aircraft appears only
    /// after the next SetDataForServer.
    /// </summary>
    public List<EquipmentInfoServer> listAircraftsInfoServer;

    /// <summary>
    /// AircraftKind values, as ints, that are in play. GetAircraftIndexThatUsingInGame returns this
    /// array, and GetListAfterSort keeps only the first this-many aircraft after ordering by
    /// position in it.
    /// </summary>
    int[] betaAircraftIndex = {0, 2, 4, 5, 10, 12, 16, 18, 19, 21, 22, 24};
    AircraftKind[] craftAircraftIndex = { AircraftKind.Su34Fullback };

    /// <summary>
    /// Rebuilds the list from scratch, so calling it after a promotion picks up newly unlocked
    /// aircraft; aircraft in any other state are skipped.
    /// </summary>
    public void SetDataForServer()
    {
        listAircraftsInfoServer = new List<EquipmentInfoServer>();
        int index = GetAircraftIndexThatUsingInGame().Length;
        for (int i = 0; i < index; i++)
        {
            if (GetAircraftInfo((AircraftKind)GetAircraftIndexThatUsingInGame()[i]).state == EquipmentState.Bought ||
                GetAircraftInfo((AircraftKind)GetAircraftIndexThatUsingInGame()[i]).state == EquipmentState.Unlocked)
            {
                EquipmentInfoServer e = new EquipmentInfoServer();
                e.id = (int)GetAircraftInfo((AircraftKind)GetAircraftIndexThatUsingInGame()[i]).id;
                e.rank = GetAircraftInfo((AircraftKind)GetAircraftIndexThatUsingInGame()[i]).GetRank();
                e.subRank = GetAircraftInfo((AircraftKind)GetAircraftIndexThatUsingInGame()[i]).GetSubrank();
                e.moduleNumber = GetAircraftInfo((AircraftKind)GetAircraftIndexThatUsingInGame()[i]).moduleNumber;
                e.craftNumber = GetAircraftInfo((AircraftKind)GetAircraftIndexThatUsingInGame()[i]).craftNumber;
                e.state = GetAircraftInfo((AircraftKind)GetAircraftIndexThatUsingInGame()[i]).state.ToString();
                listAircraftsInfoServer.Add(e);
            }
        }
    }

    /// <summary>
    /// Refreshes only the entry with the matching id; an aircraft with no entry leaves the list
    /// unchanged.
    /// </summary>
    void UpdateAircraftInfoServer(int id)
    {
        for (int i = 0; i < listAircraftsInfoServer.Count; i++)
        {
            if (listAircraftsInfoServer[i].id == id)
            {
                listAircraftsInfoServer[i].rank = GetAircraftInfo((AircraftKind) id).GetRank();
                listAircraftsInfoServer[i].subRank = GetAircraftInfo((AircraftKind) id).GetSubrank();
                listAircraftsInfoServer[i].moduleNumber = GetAircraftInfo((AircraftKind) id).moduleNumber;
                listAircraftsInfoServer[i].craftNumber = GetAircraftInfo((AircraftKind)id).craftNumber;
                listAircraftsInfoServer[i].state =  GetAircraftInfo((AircraftKind)id).state.ToString();
                break;
            }
        }

    }

    /// <summary>
    /// The null check avoids reloading when GetAircraftInfo or Buy already ran InitData before
    /// Start.
    /// </summary>
    void Start()
    {
        if (aircraftsInfo == null)
        {
            InitData();
        }

        // This is a static event, so OnDestroy unsubscribes to keep a destroyed handler from being
        // called.
        UserInfo.OnPilotPromoted += OnPilotPromoted;
    }

    /// <summary>
    /// Rechecks every aircraft against the new rank, then rebuilds the server list so newly
    /// unlocked aircraft appear in it.
    /// </summary>
    void OnPilotPromoted(int currentRank)
    {
        var length = aircraftsInfo.Length;
        for (int i = 0; i < length; i++)
        {
            aircraftsInfo[i].CheckUnlock(currentRank);
        }
        SetDataForServer();
    }

    void InitData()
    {
        // Sized by the enum's member count; the loops cast each index back to AircraftKind, which
        // relies on the enum values running from 0 to count-1.
        int length = Enum.GetNames(typeof(AircraftKind)).Length;
        aircraftsInfo = new AircraftInfo[length];
        // A missing save for the BoeingP26Peashooter key is treated as a first run, and every
        // aircraft is created fresh and saved. Otherwise each aircraft is loaded, and any kind
        // without a save is created and saved.
        if (!SaveLoadHandler.Exist(AircraftKind.BoeingP26Peashooter.ToString()))
        {
            for (int i = 0; i < length; i++)
            {
                AircraftInfo r = new AircraftInfo(i);
                r.Save();
                aircraftsInfo[i] = r;

                // Unlock state is rechecked against the current pilot rank on every load.
                aircraftsInfo[i].CheckUnlock(UserInfoHandler.Instance.UserInfo.pilotRank);
            }
        }
        else
        {
            for (int i = 0; i < length; i++)
            {
                AircraftInfo r;
                if (SaveLoadHandler.Exist(((AircraftKind) i).ToString()))
                {
                    r = SaveLoadHandler.Load<AircraftInfo>((((AircraftKind) i).ToString()));
                }
                else
                {
                    r = new AircraftInfo(i);
                    r.Save();
                }

                aircraftsInfo[i] = r;

                aircraftsInfo[i].CheckUnlock(UserInfoHandler.Instance.UserInfo.pilotRank);
            }
        }

        SetDataForServer();
    }

    public AircraftInfo GetAircraftInfo(AircraftKind kind)
    {
        if (aircraftsInfo == null)
        {
            InitData();
        }

        return aircraftsInfo[(int) kind];
    }

    /// <summary>
    /// Each event starts with an empty handler, so it can be invoked without a null check even when
    /// nothing is subscribed.
    /// </summary>
    public static event Action<AircraftKind> OnUpgradedSuccess = (AircraftKind a) => { };
    public static event Action<AircraftKind, GameUnit, int> OnUpgradedFail = (AircraftKind a, GameUnit b, int c) => { };

    public static event Action<AircraftKind, int> OnModuleAircraftChanged = (AircraftKind a, int b) => { };

    /// <summary>
    /// Cost comes from the next level as a (unit, amount) pair. A money upgrade fails when funds
    /// are short and passes the shortfall to OnUpgradedFail: a cost of 500 with 320 money reports
    /// 180. This method does not check max level; CheckCanUpgrade does.
    /// </summary>
    public bool Upgrade(AircraftKind kind)
    {
        var currentLevel = aircraftsInfo[(int) kind].GetLevel();
        var getUpgradeInfo =
            AircraftUpgradeInfoWrapper.GetGameUnitToUpgrade(currentLevel + 1);

        if (getUpgradeInfo.Item1 == GameUnit.Money)
        {
            var money = GameUnitWrapper.Instance.Money;
            if (money < getUpgradeInfo.Item2)
            {
                OnUpgradedFail(kind, GameUnit.Money, getUpgradeInfo.Item2 - money);

                return false;
            }
            else
            {
                GameUnitWrapper.Instance.MinusMoney(getUpgradeInfo.Item2);
                aircraftsInfo[(int) kind].Upgrade();
                OnUpgradedSuccess(kind);
                OnModuleAircraftChanged(kind, aircraftsInfo[(int) kind].moduleNumber);
                QuestHandlerRework.Instance.DoTheQuest(QuestName.PrepareForBattle, 1);
                UpdateAircraftInfoServer((int)kind);
                PersistentSingleton<GameStatistic>.Instance.logForServer += "Gold -" + getUpgradeInfo.Item2 + "upgrade A " + kind.ToString();
                PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
                return true;
            }
        }
        else
        {
            // The module cost can be paid from the aircraft's own modules plus the shared golden
            // modules. For example, a cost of 10 with 4 own and 8 golden gives a total of 12,
            // which is enough.
            var moduleAircraft = aircraftsInfo[(int) kind].moduleNumber;
            var moduleGoldenAircraft = GameUnitWrapper.Instance.ModuleGoldenAircraft;
            var totalCurrentModule = moduleAircraft + moduleGoldenAircraft;
            if (totalCurrentModule < getUpgradeInfo.Item2)
            {
                OnUpgradedFail(kind, GameUnit.ModuleAircraft, getUpgradeInfo.Item2 - totalCurrentModule);

                return false;
            }
            else
            {
                // Own modules are spent first. With 4 own against a cost of 10, golden modules
                // drop by 6 and own modules drop by 4 to zero. The log text is built before the
                // deduction, so it reads the old module count.
                if (aircraftsInfo[(int) kind].moduleNumber < getUpgradeInfo.Item2)
                {
                    PersistentSingleton<GameStatistic>.Instance.logForServer += "Module A " + kind.ToString() + " -" + getUpgradeInfo.Item2 + ", Golden Aircraft -" + (getUpgradeInfo.Item2 - aircraftsInfo[(int) kind].moduleNumber) + " upgrade A";
                    GameUnitWrapper.Instance.MinusModuleGoldenAircraft(getUpgradeInfo.Item2 -
                                                                       aircraftsInfo[(int) kind].moduleNumber);
                    aircraftsInfo[(int) kind].MinusModule(aircraftsInfo[(int) kind].moduleNumber);
                }
                else
                {
                    aircraftsInfo[(int) kind].MinusModule(getUpgradeInfo.Item2);
                    PersistentSingleton<GameStatistic>.Instance.logForServer += "Module A " + kind.ToString() + " -" + getUpgradeInfo.Item2 + " upgrade A";
                }

                // Payment comes first, and the events fire after Upgrade, so listeners read the
                // new level and module count.
                aircraftsInfo[(int) kind].Upgrade();
                OnUpgradedSuccess(kind);
                OnModuleAircraftChanged(kind, aircraftsInfo[(int) kind].moduleNumber);

                //handle quest
                QuestHandlerRework.Instance.DoTheQuest(QuestName.PrepareForBattle, 1);
                UpdateAircraftInfoServer((int)kind);
                PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
                return true;
            }
        }
    }

    /// <summary>
    /// Applies the same payment rules as Upgrade but spends nothing and fires no events. Funds
    /// equal to the cost pass, and an aircraft at max level always fails.
    /// </summary>
    public bool CheckCanUpgrade(AircraftKind kind)
    {
        if (aircraftsInfo[(int) kind].isMaxLevel())
        {
            return false;
        }

        var currentLevel = aircraftsInfo[(int) kind].GetLevel();
        var getUpgradeInfo = AircraftUpgradeInfoWrapper.GetGameUnitToUpgrade(currentLevel + 1);
        if (getUpgradeInfo.Item1 == GameUnit.Money)
        {
            var money = GameUnitWrapper.Instance.Money;
            if (getUpgradeInfo.Item2 > money)
            {
                return false;
            }
        }
        else
        {
            var moduleAircraft = aircraftsInfo[(int) kind].moduleNumber;
            var moduleGoldenAircraft = GameUnitWrapper.Instance.ModuleGoldenAircraft;
            var totalCurrentModule = moduleAircraft + moduleGoldenAircraft;
            if (getUpgradeInfo.Item2 > totalCurrentModule)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Notifies slots only when the active scene name contains Menu, then fires
    /// OnModuleAircraftChanged with the new module total.
    /// </summary>
    public void PlusModuleAircraft(AircraftKind kind, int amount)
    {
        aircraftsInfo[(int) kind].AddModule(amount);
        UpdateAircraftInfoServer((int) kind);
        CheckSlotNotification();
        OnModuleAircraftChanged(kind, aircraftsInfo[(int) kind].moduleNumber);
    }

    public int[] GetAircraftIndexThatUsingInGame()
    {
        return betaAircraftIndex;
    }

    public AircraftKind[] GetAircraftIndexThatCraft()
    {
        return craftAircraftIndex;
    }

    /// <summary>
    /// The result lists aircraft held in slots 0 to 3 first, then Bought aircraft by ascending
    /// level, then Unlocked aircraft, then the rest. Only aircraft from betaAircraftIndex are
    /// candidates, but a held aircraft outside that list is still added at the front.
    /// </summary>
    public List<AircraftInfo> GetListAfterSort()
    {
        var aux = new List<AircraftInfo>(aircraftsInfo);
        List<AircraftInfo> listAux = new List<AircraftInfo>();
        List<int> listCheck = new List<int>();

        //Sort list
        aux = aux.OrderBy(x => SkyGameKit.Fu.TH(new int[] {(int) x.id, 0, 2, 4, 5, 10, 12, 16, 18, 19, 21, 22, 24}) ? 0 : 1)
                .ToList();
        // Ranks each aircraft by its position in betaAircraftIndex, and ids not in it go last.
        // RemoveRange then keeps only the first betaAircraftIndex.Length entries, currently 12.
        aux = aux.OrderBy(x =>
        {
            for (int p = 0; p < betaAircraftIndex.Length; p++)
            {
                if ((int) x.id == betaAircraftIndex[p])
                {
                    return p;
                }
            }

            return betaAircraftIndex.Length;
        }).ToList();
        aux.RemoveRange(betaAircraftIndex.Length, aux.Count - betaAircraftIndex.Length);
        // OrderBy is stable, so aircraft of equal rank keep their betaAircraftIndex order.
        aux = aux.OrderBy(x => (x.GetRank())).ToList();

        //put on list aircraft holding
        for (int i = 0; i < 4; i++)
        {
            if (SlotHandler.Instance.GetSlot(i).aircraftHolding.HasValue)
            {
                int index = (int) SlotHandler.Instance.GetSlot(i).aircraftHolding.Value;
                // listCheck stops an aircraft from appearing twice; if a later slot holds the same
                // aircraft, that slot has it removed.
                if (!listCheck.Contains(index))
                {
                    listAux.Add(aircraftsInfo[index]);
                    aux.Remove(aircraftsInfo[index]);
                    listCheck.Add(index);
                }
                else
                {
                   SlotHandler.Instance.GetSlot(i).RemoveAircraft((AircraftKind)index);
                }
            }
        }

        //sort bought aircraft
        int leghtBought = aux.Count;
        List<AircraftInfo> tmpBought = new List<AircraftInfo>();
        for (int i = 0; i < leghtBought; i++)
        {
            if (aux[i].state == EquipmentState.Bought)
            {
                tmpBought.Add(aux[i]);
            }
        }

        // List.Sort is not stable, so Bought aircraft of equal level may come out in any order.
        tmpBought.Sort((x, y) => x.GetLevel() - y.GetLevel());
        listAux.AddRange(tmpBought);
        
        //sort unlocked aircraft 
        var tmpNoBought = aux.Except(tmpBought).ToList();
        List<AircraftInfo> tmpUnlock = new List<AircraftInfo>();
        for (int i = 0, loop = tmpNoBought.Count; i < loop; i++)
        {
            if (tmpNoBought[i].state == EquipmentState.Unlocked)
            {
                tmpUnlock.Add(tmpNoBought[i]);
            }
        }
        listAux.AddRange(tmpUnlock);
        
        //sort locked aircraft
        var tmpLock = tmpNoBought.Except(tmpUnlock).ToList();
        listAux.AddRange(tmpLock);

        return listAux;
    }

    /// <summary>
    /// Rebuilds the whole sorted list on each call. It returns 0 when the id is absent, the same
    /// value as for the first item.
    /// </summary>
    public int GetIndexOfAircraftOnListAfterSort(int id)
    {
        int inx = 0;
        var sortedList = GetListAfterSort();
        for (int i = 0, loop = sortedList.Count; i < loop; i++)
        {
            if (sortedList[i].id == (AircraftKind) id)
            {
                inx = i;
                break;
            }
        }

        return inx;
    }

    /// <summary>
    /// Initializes lazily, like GetAircraftInfo. The server entry updates only if the aircraft
    /// already has one.
    /// </summary>
    public void Buy(AircraftKind kind)
    {
        if (aircraftsInfo == null)
        {
            InitData();
        }

        aircraftsInfo[(int) kind].Buy();
        UpdateAircraftInfoServer((int) kind);
    }

    public void UpdateUnlockAircraftCondition(int userRank)
    {
        for (var i = 0; i < aircraftsInfo.Length; i++)
        {
        }
    }

    void CheckSlotNotification()
    {
        if (SceneManager.GetActiveScene().name.Contains("Menu"))
        {
            SlotHandler.Instance.CheckCanUpgrade();
        }
    }

    private void OnDestroy()
    {
        UserInfo.OnPilotPromoted -= OnPilotPromoted;
    }
}

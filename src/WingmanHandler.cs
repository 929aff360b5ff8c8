/*
 * Keeps one WingmanInfo per WingmanKind, loaded from save data or created and saved, plus
 * EquipmentInfoServer snapshots for the kinds in betaWingmanIndex. Upgrade, Buy and
 * PlusModuleWingman change a WingmanInfo, then refresh its snapshot through
 * UpdateWingmanInfoServer and raise the static events. InitData must have run before Upgrade,
 * CheckCanUpgrade, PlusModuleWingman or GetListAfterSort, since those index the array without a
 * null check. GetListAfterSort gives the display order: in-game wingmen, with slot-held ones
 * first, then bought, then unlocked, then the rest.
 */
using MoreMountains.Tools;
using SkyGameKit;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

public class WingmanHandler : Singleton<WingmanHandler>
{
    /// <summary>
    /// Indexed by the integer value of WingmanKind, with one entry per enum name after InitData.
    /// </summary>
    WingmanInfo[] wingmans;
    public List<EquipmentInfoServer> listWingmanInfoServer;
    /// <summary>
    /// Integer WingmanKind values in play. Their order sets the pre-rank order in GetListAfterSort,
    /// and the length (9) is how many wingmen that list keeps.
    /// </summary>
    int[] betaWingmanIndex = new int[] { 0, 1, 4, 8, 12, 14, 16, 17, 19};

    WingmanKind[] craftWingman = new WingmanKind[] {
        WingmanKind.XFY1Pogo
    };
    /// <summary>
    /// Rebuilds every snapshot, entry i coming from betaWingmanIndex[i].
    /// </summary>
    public void SetDataForServer()
    {
        listWingmanInfoServer = new List<EquipmentInfoServer>();
        for (int i = 0, max = GetWingmanIndexThatUsingInGame().Length; i < max; i++)
        {
            EquipmentInfoServer wingmanData = new EquipmentInfoServer();
            wingmanData.id = (int)GetWingmanInfo((WingmanKind)GetWingmanIndexThatUsingInGame()[i]).id;
            wingmanData.rank = GetWingmanInfo((WingmanKind)(GetWingmanIndexThatUsingInGame()[i])).GetRank();
            wingmanData.subRank = GetWingmanInfo((WingmanKind)(GetWingmanIndexThatUsingInGame()[i])).GetSubrank();
            wingmanData.moduleNumber = GetWingmanInfo((WingmanKind)(GetWingmanIndexThatUsingInGame()[i])).moduleNumber;
            wingmanData.craftNumber = GetWingmanInfo((WingmanKind)(GetWingmanIndexThatUsingInGame()[i])).craftNumber;
            wingmanData.state = GetWingmanInfo((WingmanKind)(GetWingmanIndexThatUsingInGame()[i])).state.ToString();
            listWingmanInfoServer.Add(wingmanData);
        }
    }
    /// <summary>
    /// Finds the entry by numeric id and reads straight from GetWingmanInfo(kind). Kinds outside
    /// betaWingmanIndex have no entry and change nothing.
    /// </summary>
    public void UpdateWingmanInfoServer(WingmanKind kind)
    {
        for (int i = 0; i < listWingmanInfoServer.Count; i++)
        {
            if (listWingmanInfoServer[i].id == (int)kind)
            {
                listWingmanInfoServer[i].rank = GetWingmanInfo(kind).GetRank();
                listWingmanInfoServer[i].subRank = GetWingmanInfo(kind).GetSubrank();
                listWingmanInfoServer[i].moduleNumber = GetWingmanInfo(kind).moduleNumber;
                listWingmanInfoServer[i].craftNumber = GetWingmanInfo(kind).craftNumber;
                listWingmanInfoServer[i].state = GetWingmanInfo(kind).state.ToString();
                break;
            }
        }
    }
    private void Start()
    {
        if (wingmans == null)
            InitData();
        // The event is static, so OnDestroy removes this handler again.
        UserInfo.OnPilotPromoted += OnPilotPromoted;
    }
    void OnPilotPromoted(int currentRank)
    {
        // Every wingman re-checks its unlock against the new rank, not only the in-game ones.
        for (int i = 0, max = wingmans.Length; i < max; i++)
        {
            wingmans[i].CheckUnlock(currentRank);
        }
    }
    void InitData()
    {
        int lenght = Enum.GetNames(typeof(WingmanKind)).Length;
        wingmans = new WingmanInfo[lenght];
        // Whether a P47Thunderbolt save entry exists decides the path. Without it, every wingman
        // is created fresh and saved, overwriting any other entries.
        if (!SaveLoadHandler.Exist(WingmanKind.P47Thunderbolt.ToString()))
        {
            for (int i = 0; i < lenght; i++)
            {
                WingmanInfo info = new WingmanInfo(i);
                info.Save();
                wingmans[i] = info;
                wingmans[i].CheckUnlock(Singleton<UserInfoHandler>.Instance.UserInfo.pilotRank);
            }
        }
        else
        {
            for (int i = 0; i < lenght; i++)
            {
                WingmanInfo info;
                if (SaveLoadHandler.Exist(((WingmanKind)i).ToString()))
                    try
                    {
                        info = SaveLoadHandler.Load<WingmanInfo>(((WingmanKind)i).ToString());
                    }
                    catch
                    {
                        UnityEngine.Debug.LogError(((WingmanKind)i).ToString());
                        info = new WingmanInfo(i);
                        info.Save();
                    }
                else
                {
                    info = new WingmanInfo(i);
                    info.Save();
                }
                wingmans[i] = info;
                wingmans[i].CheckUnlock(Singleton<UserInfoHandler>.Instance.UserInfo.pilotRank);
            }
        }
        SetDataForServer();
    }
    public WingmanInfo GetWingmanInfo(WingmanKind kind)
    {
        if (wingmans == null)
            InitData();
        return wingmans[(int)kind];
    }

    /// <summary>
    /// The no-op initial handlers keep raising an event with no subscribers from throwing
    /// NullReferenceException.
    /// </summary>
    public static event Action<WingmanKind> OnUpgradeSuccess = (a) => { return; };
    public static event Action<WingmanKind, GameUnit, int> OnUpgradeFail = (a, b, c) => { return; };
    public static event Action<WingmanKind, int> OnModuleChanged = (a, b) => { return; };
    public bool Upgrade(WingmanKind kind)
    {
        int currentLevel = wingmans[(int)kind].GetLevel();
        // The price for currentLevel + 1 comes from WingmanUpgradeInfoWrapper as a (unit, amount)
        // pair.
        Tuple<GameUnit, int> gameUnitInfo = WingmanUpgradeInfoWrapper.GetGameUnitToUpgrade(currentLevel + 1);
        
        if (gameUnitInfo.Item1 == GameUnit.Money)
        {
            // The balance is compared before MinusMoney is called. On failure the third event
            // argument is the full price.
            if(Singleton<GameUnitWrapper>.Instance.Money < gameUnitInfo.Item2)
            {
                OnUpgradeFail(kind, GameUnit.Money, gameUnitInfo.Item2);
                return false;
            }
            Singleton<GameUnitWrapper>.Instance.MinusMoney(gameUnitInfo.Item2);
            wingmans[(int)kind].Upgrade();
            UpdateWingmanInfoServer(kind);
            PersistentSingleton<GameStatistic>.Instance.logForServer += "Gold -" + gameUnitInfo.Item2 + "upgrade W";
            PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
            OnUpgradeSuccess(kind);
            // The money path also raises OnModuleChanged, with the unchanged module count.
            OnModuleChanged(kind, wingmans[(int)kind].moduleNumber);
            Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.MoreGunsMoreFun, 1);
            return true;
        }

        // The affordability test adds the shared ModuleGoldenWingman pool to the wingman's own
        // modules.
        int totalModule = wingmans[(int)kind].moduleNumber + Singleton<GameUnitWrapper>.Instance.ModuleGoldenWingman;
        if (totalModule < gameUnitInfo.Item2)
        {
            OnUpgradeFail(kind, GameUnit.ModuleWingman, gameUnitInfo.Item2 - totalModule);
            return false;
        }
        // Own modules are used up first and the golden pool covers the rest. For a cost of 10 with
        // 4 own, the log records 4 own and 6 golden, golden drops by 6 and own reaches 0.
        if (wingmans[(int)kind].moduleNumber < gameUnitInfo.Item2)
        {
            PersistentSingleton<GameStatistic>.Instance.logForServer += "Module W " + kind + " -" + wingmans[(int)kind].moduleNumber + ", Golden Wingman -" + (gameUnitInfo.Item2 - wingmans[(int)kind].moduleNumber) + " upgrade W";
            Singleton<GameUnitWrapper>.Instance.MinusModuleGoldenWingman(gameUnitInfo.Item2 - wingmans[(int)kind].moduleNumber);
            wingmans[(int)kind].MinusModule(wingmans[(int)kind].moduleNumber);
        }
        else
        {
            wingmans[(int)kind].MinusModule(gameUnitInfo.Item2);
            PersistentSingleton<GameStatistic>.Instance.logForServer += "Module W " + kind + " -" + gameUnitInfo.Item2 + " upgrade W";
        }
        wingmans[(int)kind].Upgrade();
        UpdateWingmanInfoServer(kind);
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
        OnUpgradeSuccess(kind);
        OnModuleChanged(kind, wingmans[(int)kind].moduleNumber);
        Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.MoreGunsMoreFun, 1);
        return true;
    }
    /// <summary>
    /// Runs the same price lookup and balance tests as Upgrade without spending anything, after
    /// first refusing at max level.
    /// </summary>
    public bool CheckCanUpgrade(WingmanKind kind)
    {
        if (wingmans[(int)kind].isMaxLevel())
            return false;
        int currentLevel = wingmans[(int)kind].GetLevel();
        Tuple<GameUnit, int> gameUnitInfo = WingmanUpgradeInfoWrapper.GetGameUnitToUpgrade(currentLevel + 1);
        if(gameUnitInfo.Item1 == GameUnit.Money)
        {
            if (Singleton<GameUnitWrapper>.Instance.Money < gameUnitInfo.Item2)
                return false;
        }
        else
        {
            int totalModule = wingmans[(int)kind].moduleNumber + Singleton<GameUnitWrapper>.Instance.ModuleGoldenWingman;
            if (totalModule < gameUnitInfo.Item2)
                return false;
        }
        return true;
    }
    /// <summary>
    /// After adding the modules, refreshes the snapshot and, in a menu scene, has SlotHandler
    /// re-check upgrades before OnModuleChanged is raised.
    /// </summary>
    public void PlusModuleWingman(WingmanKind kind, int amount)
    {
        wingmans[(int)kind].AddModule(amount);
        UpdateWingmanInfoServer(kind);
        CheckSlotNotification();
        OnModuleChanged(kind, wingmans[(int)kind].moduleNumber);
    }
    public int[] GetWingmanIndexThatUsingInGame()
    {
        return betaWingmanIndex;
    }
    public WingmanKind[] GetCraftWingmanThatUsingInGame()
    {
        return craftWingman;
    }
    public List<WingmanInfo> GetListAfterSort()
    {
        var list = new List<WingmanInfo>(wingmans);
        List<WingmanInfo> result = new List<WingmanInfo>();
        // The first key comes from Fu.TH. Because OrderBy is stable, this key only orders wingmen
        // that tie under the next key.
        list = list.OrderBy(x =>
        {
            return Fu.TH((int)x.id, 0, 1, 4, 8, 12) ? 0 : 1;
        }).ToList();
        // The second key is the position in betaWingmanIndex: WingmanKind 4 gets 2, and every
        // unlisted kind gets 9, so unlisted kinds form the tail.
        list = list.OrderBy(x =>
        {
            for (int i = 0; i < betaWingmanIndex.Length; i++)
            {
                if(x.id == (WingmanKind)betaWingmanIndex[i])
                {
                    return i;
                }
            }
            return betaWingmanIndex.Length;
        }).ToList();
        // Keeps the first betaWingmanIndex.Length entries, which drops that tail.
        list.RemoveRange(betaWingmanIndex.Length, list.Count - betaWingmanIndex.Length);
        // Wingmen of equal rank keep their betaWingmanIndex order because OrderBy is stable.
        list = list.OrderBy(x =>
        {
            return x.GetRank(); // Sort the list by Wingman's rank
        }).ToList();

        // Add selected wingman to the first of list
        for (int i = 0; i < 4; i++)
        {
            // Each of the 4 slots that holds a wingman moves it to the front of the result, in
            // slot order, and out of the working list.
            if (Singleton<SlotHandler>.Instance.GetSlot(i).wingmanHolding != null)
            {
                WingmanKind kind = (WingmanKind)Singleton<SlotHandler>.Instance.GetSlot(i).wingmanHolding;
                result.Add(wingmans[(int)kind]);
                list.Remove(wingmans[(int)kind]);
            }
        }

        // Sort the remained list
        int listCount = list.Count;
        var wingmansGreaterThanOrEqualLevel2 = new List<WingmanInfo>();
        for (int i = 0; i < listCount; i++)
        {
            // Selection here is by EquipmentState.Bought, followed by an ascending level sort.
            if (list[i].state == EquipmentState.Bought)
            {
                wingmansGreaterThanOrEqualLevel2.Add(list[i]);
            }
        }
        // Sort the list before adding to parent list
        wingmansGreaterThanOrEqualLevel2.Sort((x,y) =>
        {
            return x.GetLevel() - y.GetLevel();
        });
        result.AddRange(wingmansGreaterThanOrEqualLevel2);

        // The wingmen left over are split: Unlocked ones come next and those in any other state go
        // last.
        var beforeSkipResultWingmans = list.Except(wingmansGreaterThanOrEqualLevel2).ToList();
        var unbuyWingmans = new List<WingmanInfo>();
        for (int i = beforeSkipResultWingmans.Count, j = 0; j < i; j++)
        {
            if (beforeSkipResultWingmans[j].state == EquipmentState.Unlocked)
            {
                unbuyWingmans.Add(beforeSkipResultWingmans[j]);
            }
        }
        result.AddRange(unbuyWingmans);
        var skipResultWingmans = beforeSkipResultWingmans.Except(unbuyWingmans).ToList();

        // Add wingmans that has not unlocked (Chưa mở)
        result.AddRange(skipResultWingmans);
        return result;
    }
    void CheckSlotNotification()
    {
        // Only scenes whose name contains "Menu" trigger the slot re-check.
        if (SceneManager.GetActiveScene().name.Contains("Menu"))
        {
            Singleton<SlotHandler>.Instance.CheckCanUpgrade();
        }
    }
    /// <summary>
    /// Returns the position of id in GetListAfterSort, or 0 when it is absent, which is also the
    /// first entry's index.
    /// </summary>
    public int GetIndexOfOnListAfterSort(int id)
    {
        int index = 0;
        List<WingmanInfo> newDeviceList = GetListAfterSort();
        for (int i = newDeviceList.Count, j = 0; j < i; j++)
        {
            if ((int)newDeviceList[j].id == id)
            {
                index = j;
                break;
            }
        }
        return index;
    }
    /// <summary>
    /// Initialises lazily like GetWingmanInfo; the snapshot changes only if the kind is in
    /// betaWingmanIndex.
    /// </summary>
    public void Buy(WingmanKind kind)
    {
        if (wingmans == null)
            InitData();
        wingmans[(int)kind].Buy();
        UpdateWingmanInfoServer(kind);
    }
    private void OnDestroy()
    {
        UserInfo.OnPilotPromoted -= OnPilotPromoted;
    }
}

/*
 * Keeps one DeviceInfo per DeviceKind, loaded from save data or created and saved on first run,
 * plus a list of EquipmentInfoServer snapshots for the kinds in betaDeviceIndex. Upgrade, Buy and
 * PlusModule change a DeviceInfo, refresh its snapshot through UpdateDeviceInfoServer and raise
 * the static events. Start and the null-checking getters trigger InitData, but Upgrade,
 * CheckCanUpgrade, PlusModule and GetListAfterSort index the array directly, so it must already be
 * filled. GetListAfterSort builds a display order: in-game devices, with slot-held ones first,
 * then bought, then unlocked, then the rest.
 */
using MoreMountains.Tools;
using SkyGameKit;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

public class DeviceHandler : Singleton<DeviceHandler>
{
    /// <summary>
    /// Indexed by the integer value of DeviceKind, with one entry per enum name after InitData.
    /// </summary>
    DeviceInfo[] devicesInfo;
    /// <summary>
    /// Holds one entry per betaDeviceIndex element, in the same order, so entry i describes device
    /// betaDeviceIndex[i].
    /// </summary>
    public List<EquipmentInfoServer> listDeviceInfoServer;
    /// <summary>
    /// Integer DeviceKind values of the devices in play. The order sets their position before the
    /// rank sort in GetListAfterSort, and the length (8) is how many devices that list keeps.
    /// </summary>
    int[] betaDeviceIndex = new int[] { 0, 2, 5, 7, 8, 9, 10, 11};
    DeviceKind[] craftDevice = new DeviceKind[] { DeviceKind.Doppelganger};
    public void SetDataForServer()
    {
        listDeviceInfoServer = new List<EquipmentInfoServer>();
        // Rebuilds the whole snapshot list from the current DeviceInfo values instead of patching
        // entries.
        for (int i = 0, max = GetDeviceIndexThatUsingInGame().Length; i < max; i++)
        {
            EquipmentInfoServer deviceData = new EquipmentInfoServer();
            deviceData.id = (int)GetDeviceInfo((DeviceKind)GetDeviceIndexThatUsingInGame()[i]).id;
            deviceData.rank = GetDeviceInfo((DeviceKind)(GetDeviceIndexThatUsingInGame()[i])).GetRank();
            deviceData.subRank = GetDeviceInfo((DeviceKind)(GetDeviceIndexThatUsingInGame()[i])).GetSubrank();
            deviceData.moduleNumber = GetDeviceInfo((DeviceKind)(GetDeviceIndexThatUsingInGame()[i])).moduleNumber;
            deviceData.craftNumber = GetDeviceInfo((DeviceKind)(GetDeviceIndexThatUsingInGame()[i])).craftNumber;
            deviceData.state = GetDeviceInfo((DeviceKind)(GetDeviceIndexThatUsingInGame()[i])).state.ToString();
            listDeviceInfoServer.Add(deviceData);
        }
    }
    /// <summary>
    /// Finds the entry by numeric id, then reads through betaDeviceIndex[i]. This is the same
    /// device because SetDataForServer built entry i from that index. A kind outside
    /// betaDeviceIndex has no entry and changes nothing.
    /// </summary>
    void UpdateDeviceInfoServer(DeviceKind kind)
    {
        for (int i = 0; i < listDeviceInfoServer.Count; i++)
        {
            if (listDeviceInfoServer[i].id == (int)kind)
            {
                listDeviceInfoServer[i].rank = GetDeviceInfo((DeviceKind)(GetDeviceIndexThatUsingInGame()[i])).GetRank();
                listDeviceInfoServer[i].subRank = GetDeviceInfo((DeviceKind)(GetDeviceIndexThatUsingInGame()[i])).GetSubrank();
                listDeviceInfoServer[i].moduleNumber = GetDeviceInfo((DeviceKind)(GetDeviceIndexThatUsingInGame()[i])).moduleNumber;
                listDeviceInfoServer[i].craftNumber = GetDeviceInfo((DeviceKind)(GetDeviceIndexThatUsingInGame()[i])).craftNumber; ;
                listDeviceInfoServer[i].state = GetDeviceInfo((DeviceKind)(GetDeviceIndexThatUsingInGame()[i])).state.ToString();
                break;
            }
        }
    }
    private void Start()
    {
        if (devicesInfo == null)
            InitData();
        // The event is static, so OnDestroy removes this handler again.
        UserInfo.OnPilotPromoted += OnPilotPromoted;
    }
    /// <summary>
    /// Every device re-checks its unlock against the new rank, not only the in-game ones.
    /// </summary>
    void OnPilotPromoted(int currentRank)
    {
        for(int i=0, max = devicesInfo.Length; i < max; i++)
        {
            devicesInfo[i].CheckUnlock(currentRank);
        }
    }
    void InitData()
    {
        int lenght = Enum.GetNames(typeof(DeviceKind)).Length;
        devicesInfo = new DeviceInfo[lenght];
        for (int i = 0; i < lenght; i++)
        {
            // A kind with no save entry under its enum name gets a new DeviceInfo that is saved at
            // once, so the next run loads it instead.
            if (!SaveLoadHandler.Exist(((DeviceKind)i).ToString()))
            {
                DeviceInfo info = new DeviceInfo(i);
                info.Save();
                devicesInfo[i] = info;
                devicesInfo[i].CheckUnlock(Singleton<UserInfoHandler>.Instance.UserInfo.pilotRank);
            }
            else
            {
                DeviceInfo info = null;
                if (SaveLoadHandler.Exist(((DeviceKind)i).ToString()))
                    info = SaveLoadHandler.Load<DeviceInfo>(((DeviceKind)i).ToString());
                else
                {
                    info = new DeviceInfo(i);
                    info.Save();
                }
                devicesInfo[i] = info;
                devicesInfo[i].CheckUnlock(Singleton<UserInfoHandler>.Instance.UserInfo.pilotRank);
            }
            // A subrank above 4 is reset to 3. For example, 5 becomes 3, while 4 is left as it is.
            if(devicesInfo[i].GetSubrank() > 4)
            {
                devicesInfo[i].SetSubrank(3);
            }
        }
        SetDataForServer();
    }

    public DeviceInfo GetDeviceInfo(DeviceKind kind)
    {
        if (devicesInfo == null)
            InitData();
        return devicesInfo[(int)kind];
    }

    /// <summary>
    /// The no-op initial handlers keep raising an event with no subscribers from throwing
    /// NullReferenceException.
    /// </summary>
    public static event Action<DeviceKind> OnUpgradedSuccess = (a) => { return; };
    public static event Action<DeviceKind, GameUnit, int> OnUpgradedFail = (a, b, c) => { return; };
    public static event Action<DeviceKind, int> OnModuleChanged = (a, b) => { return; };
    /// <summary>
    /// The price comes from DeviceUpgradeInfoWrapper for currentLevel + 1. For money costs,
    /// MinusMoney decides success, and on failure the third event argument is the shortfall: price
    /// minus current money. No max-level check happens here; CheckCanUpgrade makes that check.
    /// </summary>
    public bool Upgrade(DeviceKind kind)
    {
        int currentLevel = devicesInfo[(int)kind].GetLevel();
        GameUnitAndValue gameUnitInfo = DeviceUpgradeInfoWrapper.GetGameUnitToUpgrade(currentLevel + 1);
        if(gameUnitInfo.kind == GameUnit.Money)
        {
            if (!Singleton<GameUnitWrapper>.Instance.MinusMoney(gameUnitInfo.value))
            {
                OnUpgradedFail(kind, GameUnit.Money, gameUnitInfo.value - Singleton<GameUnitWrapper>.Instance.Money);
                return false;

            }
            devicesInfo[(int)kind].Upgrade();
            UpdateDeviceInfoServer(kind);
            PersistentSingleton<GameStatistic>.Instance.logForServer += "Module D " + kind + " -" + gameUnitInfo.value + " upgrade D";
            PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
            OnUpgradedSuccess(kind);
            Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.EngineeringSideJob, 1);
            return true;
        }
        // Module costs may draw on the shared golden pool, so the affordability test adds
        // ModuleGoldenDevice to the device's own modules.
        int totalModule = devicesInfo[(int)kind].moduleNumber + Singleton<GameUnitWrapper>.Instance.ModuleGoldenDevice;
        if(totalModule < gameUnitInfo.value)
        {
            OnUpgradedFail(kind,GameUnit.ModuleDevice, gameUnitInfo.value - totalModule);
            return false;
        }
        // Own modules are spent first and the golden pool covers the rest. For a cost of 10 with 4
        // own and 20 golden, golden drops by 6 and own drops by 4 to 0.
        if (devicesInfo[(int)kind].moduleNumber < gameUnitInfo.value)
        {
            PersistentSingleton<GameStatistic>.Instance.logForServer += "Module D " + kind + " -" + gameUnitInfo.value + ", Golden Device -" + (gameUnitInfo.value - devicesInfo[(int)kind].moduleNumber) + " upgrade D";
            Singleton<GameUnitWrapper>.Instance.MinusModuleGoldenDevice(gameUnitInfo.value - devicesInfo[(int)kind].moduleNumber);
            devicesInfo[(int)kind].MinusModule(devicesInfo[(int)kind].moduleNumber);
        }
        else
        {
            devicesInfo[(int)kind].MinusModule(gameUnitInfo.value);
            PersistentSingleton<GameStatistic>.Instance.logForServer += "Module D " + kind + " -" + gameUnitInfo.value + " upgrade D";
        }
        devicesInfo[(int)kind].Upgrade();
        UpdateDeviceInfoServer(kind);
        OnUpgradedSuccess(kind);
        // Only the module path raises OnModuleChanged; the money path leaves module counts alone.
        OnModuleChanged(kind, devicesInfo[(int)kind].moduleNumber);
        Singleton<QuestHandlerRework>.Instance.DoTheQuest(QuestName.EngineeringSideJob, 1);
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
        return true;
    }

    /// <summary>
    /// Runs the same price lookup and balance tests as Upgrade without spending anything, after
    /// first refusing at max level.
    /// </summary>
    public bool CheckCanUpgrade(DeviceKind kind)
    {
        if (devicesInfo[(int)kind].isMaxLevel())
            return false;
        int currentLevel = devicesInfo[(int)kind].GetLevel();
        GameUnitAndValue gameUnitInfo = DeviceUpgradeInfoWrapper.GetGameUnitToUpgrade(currentLevel + 1);
        if (gameUnitInfo.kind== GameUnit.Money)
        {
            if (Singleton<GameUnitWrapper>.Instance.Money < gameUnitInfo.value)
                return false;
        }
        else
        {
            int totalModule = devicesInfo[(int)kind].moduleNumber + Singleton<GameUnitWrapper>.Instance.ModuleGoldenDevice;
            if (totalModule < gameUnitInfo.value)
                return false;
        }
        return true;
    }
    public int[] GetDeviceIndexThatUsingInGame()
    {
        return betaDeviceIndex;
    }
    public DeviceKind[] GetCraftDeviceThatUsingInGame()
    {
        return craftDevice;
    }
    public List<DeviceInfo> GetListAfterSort()
    {
        var list = new List<DeviceInfo>(devicesInfo);
        List<DeviceInfo> result = new List<DeviceInfo>();
        // The first key comes from Fu.TH. Because OrderBy is stable, this key only orders devices
        // that tie under the next key.
        list = list.OrderBy(x =>
        {
            return Fu.TH((int)x.id, 0, 2, 5, 7, 8, 9) ? 0 : 1;
        }).ToList();
        // The second key is the position in betaDeviceIndex: DeviceKind 5 gets 2, and every
        // unlisted kind gets 8, so unlisted kinds share the tail.
        list = list.OrderBy(x =>
        {
            for (int i = 0; i < betaDeviceIndex.Length; i++)
            {
                if (x.id == (DeviceKind)betaDeviceIndex[i])
                {
                    return i;
                }
            }
            return betaDeviceIndex.Length;
        }).ToList();
        // Keeps only the first betaDeviceIndex.Length entries, which drops the tail of unlisted
        // devices.
        list.RemoveRange(betaDeviceIndex.Length, list.Count - betaDeviceIndex.Length);
        // Devices of equal rank keep their betaDeviceIndex order because OrderBy is stable.
        list = list.OrderBy(x =>
        {
            return x.GetRank(); // Sort the list by Device's rank
        }).ToList();

        // Add selected device to the first of list
        for(int i = 0; i < 4; i++)
        {
            // Each of the 4 slots that holds a device moves that device to the front of the
            // result, in slot order, and out of the working list.
            if (Singleton<SlotHandler>.Instance.GetSlot(i).deviceHolding != null)
            {
                DeviceKind kind = (DeviceKind)Singleton<SlotHandler>.Instance.GetSlot(i).deviceHolding;
                result.Add(devicesInfo[(int)kind]);
                list.Remove(devicesInfo[(int)kind]);
            }
        }

        // Sort the remained list
        int listCount = list.Count;
        var devicesGreaterThanOrEqualLevel2 = new List<DeviceInfo>();
        for (int i = 0; i < listCount; i++)
        {
            if (list[i].state == EquipmentState.Bought)
            {
                devicesGreaterThanOrEqualLevel2.Add(list[i]);
            }
        }
        // Sort the list before adding to parent list
        devicesGreaterThanOrEqualLevel2.Sort((x, y) =>
        {
            return x.GetLevel() - y.GetLevel();
        });
        result.AddRange(devicesGreaterThanOrEqualLevel2);

        // The devices left over are split: Unlocked ones come next and those in any other state go
        // last.
        var beforeSkipResultDevices = list.Except(devicesGreaterThanOrEqualLevel2).ToList();
        var unbuyDevices = new List<DeviceInfo>();
        for(int i = beforeSkipResultDevices.Count, j = 0; j < i; j++)
        {
            if (beforeSkipResultDevices[j].state == EquipmentState.Unlocked)
            {
                unbuyDevices.Add(beforeSkipResultDevices[j]);
            }
        }
        result.AddRange(unbuyDevices);
        var skipResultDevices = beforeSkipResultDevices.Except(unbuyDevices).ToList();

        // Add devices that has not unlocked (Chưa mở)
        result.AddRange(skipResultDevices);
        return result;
    }
    /// <summary>
    /// Returns the position of id in GetListAfterSort, or 0 when it is absent, which is also the
    /// first entry's index.
    /// </summary>
    public int GetIndexOfOnListAfterSort(int id)
    {
        int index = 0;
        List<DeviceInfo> newDeviceList = GetListAfterSort();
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
    public void Buy(DeviceKind kind)
    {
        if (devicesInfo == null)
            InitData();
        devicesInfo[(int)kind].Buy();
        UpdateDeviceInfoServer(kind);
    }
    /// <summary>
    /// After adding the modules, refreshes the snapshot and, in a menu scene, has SlotHandler
    /// re-check upgrades before OnModuleChanged is raised.
    /// </summary>
    public void PlusModule(DeviceKind kind, int amount)
    {
        devicesInfo[(int)kind].AddModule(amount);
        UpdateDeviceInfoServer(kind);
        CheckSlotNotification();
        OnModuleChanged(kind, devicesInfo[(int)kind].moduleNumber);
    }
    void CheckSlotNotification()
    {
        // Only scenes whose name contains "Menu" trigger the slot re-check.
        if (SceneManager.GetActiveScene().name.Contains("Menu"))
        {
            Singleton<SlotHandler>.Instance.CheckCanUpgrade();
        }
    }
    private void OnDestroy()
    {
        UserInfo.OnPilotPromoted -= OnPilotPromoted;
    }
}

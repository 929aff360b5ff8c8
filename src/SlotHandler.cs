/*
 * Owns the four loadout slots. It loads or creates each SlotInfo from save, keeps listSlot as an
 * int-coded copy for the server, and unlocks slots for gems or pilot rank. Data is loaded by Start
 * or by the first GetSlot call, and the other methods that index slotsInfo need that load done
 * first. Slot changes are followed by UpdateSlotInfoServer for the touched ids and by
 * CheckCanUpgrade, which raises OnSlotHasNotification with the unlocked slots whose aircraft or
 * wingman can be upgraded. The Equip methods keep each aircraft, wingman or device kind in at most
 * one slot.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine.SceneManagement;

public class SlotHandler : Singleton<SlotHandler>
{
    /// <summary>
    /// Both events start with empty handlers, so they can be raised with no null check even when
    /// nothing subscribes.
    /// </summary>
    public static event Action<int> OnSlotJustUnlocked = (a) => { };
    public static event Action<List<int>> OnSlotHasNotification = (a) => { };

    public List<SlotInfoServer> listSlot;

    private SlotInfo[] slotsInfo { get; set; }

    public int CurrentSlot { get; private set; }

    public void SetDataForServer()
    {
        // Rebuilt in slotsInfo order, so index i here matches slot i. An empty holding is written
        // as -1.
        listSlot = new List<SlotInfoServer>();
        var len = slotsInfo.Length;
        for (int i = 0; i < len; i++)
        {
            SlotInfoServer slot = new SlotInfoServer();
            slot.id = slotsInfo[i].id;
            slot.isUnlocked = slotsInfo[i].isUnlocked;
            slot.aircraftHoldingByInt = slotsInfo[i].aircraftHolding == null ? -1 : (int)slotsInfo[i].aircraftHolding;
            slot.wingmanHoldingByInt = slotsInfo[i].wingmanHolding == null ? -1 : (int)slotsInfo[i].wingmanHolding;
            slot.deviceHoldingByInt = slotsInfo[i].deviceHolding == null ? -1 : (int)slotsInfo[i].deviceHolding;
            listSlot.Add(slot);
        }
    }

    private void UpdateSlotInfoServer(int id)
    {
        // Finds the entry by id but copies from slotsInfo at the same index, relying on the order
        // SetDataForServer built.
        for (int i = 0; i < listSlot.Count; i++)
        {
            if (listSlot[i].id == id)
            {
                listSlot[i].isUnlocked = slotsInfo[i].isUnlocked;
                listSlot[i].aircraftHoldingByInt = slotsInfo[i].aircraftHolding == null ? -1 : (int)slotsInfo[i].aircraftHolding;
                listSlot[i].wingmanHoldingByInt = slotsInfo[i].wingmanHolding == null ? -1 : (int)slotsInfo[i].wingmanHolding;
                listSlot[i].deviceHoldingByInt = slotsInfo[i].deviceHolding == null ? -1 : (int)slotsInfo[i].deviceHolding;
            }
        }
    }

    private void Start()
    {
        if (slotsInfo == null)
            InitData();
        UserInfo.OnPilotPromoted += OnPilotPromoted;
        SceneManager.activeSceneChanged += OnSceneChanged;
    }

    private void OnSceneChanged(Scene arg0, Scene arg1)
    {
        // Runs on every active scene switch whose new scene name contains "Menu", refreshing the
        // upgrade notifications there.
        if (arg1.name.Contains("Menu"))
        {
            CheckCanUpgrade();
        }
    }

    private void OnPilotPromoted(int currentRank)
    {
        // Unlocks every still-locked slot below the rank's numberOfSlotCanUnlock. With 2, slots 0
        // and 1 end up unlocked, and slots already unlocked raise no event.
        int length = PilotRankSheet.Get(currentRank).numberOfSlotCanUnlock;
        for (int i = 0; i < length; i++)
        {
            if (!slotsInfo[i].isUnlocked)
            {
                slotsInfo[i].UnlockSlot();
                UpdateSlotInfoServer(i);
                CheckCanUpgrade();

                OnSlotJustUnlocked(i);
            }
        }
    }

    public bool BuySlot(int index)
    {
        bool flagUnlockSuccess = false;

        if (!slotsInfo[index].isUnlocked)
        {
            // The result of MinusGem decides the purchase; on false nothing changes and false is
            // returned. An already unlocked slot also returns false without charging.
            flagUnlockSuccess = GameUnitWrapper.Instance.MinusGem(slotsInfo[index].GemToBuy);
            if (flagUnlockSuccess)
            {
                slotsInfo[index].UnlockSlot();
                CheckCanUpgrade();

                OnSlotJustUnlocked(index);
                UpdateSlotInfoServer(index);
                
                // The price is read again from the sheet by slot id for the log text.
                PersistentSingleton<GameStatistic>.Instance.logForServer +=
                    "Gem -" + slotsInfo[index].GemToBuy + " buy slot";
                PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
            }
        }

        return flagUnlockSuccess;
    }

    private void InitData()
    {
        // check init and load data
        string idString = string.Format("SlotInfo_{0}", 0);
        slotsInfo = new SlotInfo[4];

        // Only the key of slot 0 is checked; if it is absent, all four slots are created with
        // defaults and saved.
        if (!SaveLoadHandler.Exist(idString))
        {
            for (int i = 0; i < 4; i++)
            {
                SlotInfo slot = new SlotInfo(i);
                slot.Save();
                slotsInfo[i] = slot;
            }
        }
        else
        {
            List<int> listCheckHoldingAircraft = new List<int>();
            List<int> listCheckHoldingWingman = new List<int>();
            List<int> listCheckHoldingDevice = new List<int>();

            for (int i = 0; i < 4; i++)
            {
                idString = string.Format("SlotInfo_{0}", i);

                SlotInfo slot = new SlotInfo(i);
                // The freshly constructed slot is replaced by the loaded one.
                slot = SaveLoadHandler.Load<SlotInfo>(idString);

                if (slot.aircraftHolding != null)
                {
                    // The first slot in index order to hold a kind keeps it, and later slots
                    // holding the same kind are emptied. If slots 1 and 3 hold the same aircraft,
                    // slot 3 is emptied, in memory only, because these setters do not save.
                    if (listCheckHoldingAircraft.Contains((int) slot.aircraftHolding))
                    {
                        slot.SetAircraftHoldingInInt(-1);
                    }
                    else
                    {
                        listCheckHoldingAircraft.Add((int) slot.aircraftHolding);
                    }
                }

                if (slot.wingmanHolding != null)
                {
                    if (listCheckHoldingWingman.Contains((int) slot.wingmanHolding))
                    {
                        slot.SetWingmanHoldingInInt(-1);
                    }
                    else
                    {
                        listCheckHoldingWingman.Add((int) slot.wingmanHolding);
                    }
                }

                if (slot.deviceHolding != null)
                {
                    if (listCheckHoldingDevice.Contains((int) slot.deviceHolding))
                    {
                        slot.SetDeviceHoldingInInt(-1);
                    }
                    else
                    {
                        listCheckHoldingDevice.Add((int) slot.deviceHolding);
                    }
                }

                slotsInfo[i] = slot;
            }
        }

        // Applies unlocks earned by the saved pilot rank before listSlot is built.
        OnPilotPromoted(UserInfoHandler.Instance.UserInfo.pilotRank);
        
        SetDataForServer();
    }

    public int GetNumberOfUnlockedSlot()
    {
        int count = 0;

        for (int i = 0; i < 4; i++)
        {
            if (slotsInfo[i].isUnlocked)
            {
                count++;
            }
        }

        return count;
    }

    public void OpenSlot(int index)
    {
        CurrentSlot = index;
    }

    public SlotInfo GetSlot(int slot)
    {
        // Indices of 4 and above give null; negative indices are not checked here.
        if (slot >= 4)
            return null;
        
        // Lets callers reach a slot before Start has run.
        if (slotsInfo == null)
        {
            InitData();
        }

        return slotsInfo[slot];
    }

    public void EquipAircraft(int slot, AircraftKind kind)
    {
        slotsInfo[slot].EquipAircraft(kind);

        //remove aircraft from other slot
        for (int i = 0; i < 4; i++)
        {
            if (i != slot)
            {
                // RemoveAircraft clears only a slot that holds this kind, so other slots keep
                // their aircraft.
                slotsInfo[i].RemoveAircraft(kind);
                UpdateSlotInfoServer(i);
            }
        }

        CheckCanUpgrade();
        UpdateSlotInfoServer(slot);
    }

    /// <summary>
    /// Clears this wingman from the other slots and refreshes their server entries too.
    /// </summary>
    public void EquipWingman(int slot, WingmanKind kind)
    {
        slotsInfo[slot].EquipWingman(kind);
        for (int i = 0; i < 4; i++)
        {
            if (i != slot)
            {
                slotsInfo[i].RemoveWingman(kind);
                UpdateSlotInfoServer(i);
            }
        }

        CheckCanUpgrade();
        UpdateSlotInfoServer(slot);
    }

    public void EquipDevice(int slot, DeviceKind kind)
    {
        slotsInfo[slot].EquipDevice(kind);
        for (int i = 0; i < 4; i++)
        {
            if (i != slot)
            {
                slotsInfo[i].RemoveDevice(kind);
                UpdateSlotInfoServer(i);
            }
        }

        CheckCanUpgrade();
        UpdateSlotInfoServer(slot);
    }

    public void CheckCanUpgrade()
    {
        List<int> notificationSlot = new List<int>();
        // Locked slots are skipped, and the device a slot holds is never checked.
        for (int i = 0; i < 4; i++)
        {
            //check if it is locked yet
            if (!slotsInfo[i].isUnlocked)
                continue;

            //check aircraft canupgrade
            if (slotsInfo[i].aircraftHolding != null)
            {
                var anotherPlane = (int)slotsInfo[i].aircraftHolding;
                if (AircraftHandler.Instance.CheckCanUpgrade((AircraftKind)anotherPlane))
                {
                    notificationSlot.Add(i);
                    // A slot is listed at most once: once its aircraft qualifies, the wingman
                    // check is skipped.
                    continue;
                }
            }

            //check wingman canupgrade
            if (slotsInfo[i].wingmanHolding != null)
            {
                var w = (int)slotsInfo[i].wingmanHolding;
                if (WingmanHandler.Instance.CheckCanUpgrade((WingmanKind)w))
                {
                    if (!notificationSlot.Contains(i))
                        notificationSlot.Add(i);
                    continue;
                };
            }
        }

        // Raised even when the list is empty.
        OnSlotHasNotification(notificationSlot);
    }

    void OnDestroy()
    {
        if(UserInfoHandler.Instance != null)
            UserInfo.OnPilotPromoted -= OnPilotPromoted;
        SceneManager.activeSceneChanged -= OnSceneChanged;
    }
}

/*
 * Creates the player's aircraft, and any wingmen and devices, at the first spawn point when
 * enabled, using the active scene name to choose the set. Gameplay scenes use the saved slots,
 * TryEquipment uses one aircraft plus the item being tried, Introduce uses a fixed set, and
 * combat-event scenes use sheet row 0. Every aircraft and wingman is created inactive, and Start
 * calls ActiveAirCraft to show the first. numberPlayerUser is the list index the next
 * ActiveAirCraft call shows, and listSlotUser turns that index back into a slot number for
 * OnSwitchPlayer listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using SkyGameKit;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class SpawnPlayer : SgkSingleton<SpawnPlayer>
{
    public Transform[] pointSpawn;
    public GameObject[] playerSpawn;
    public GameObject[] wingmanSpawn;
    public GameObject[] deviceSpawn;

    public int totalPlayerUser;
    public int numberPlayerUser = 0;

    public List<GameObject> listPlayerUser = new List<GameObject>();
    public List<GameObject> listWingmanUser = new List<GameObject>();
    public List<GameObject> listDeviceUser = new List<GameObject>();
    private List<int> listSlotUser = new List<int>();

    /// <summary>
    /// Starts as an empty delegate so Invoke works with no subscribers.
    /// </summary>
    public Action<int> OnSwitchPlayer = delegate(int num) { };

    /// <summary>
    /// Set by the CreateTrying methods. The wingman and device creators attach to tryingAircraft,
    /// so CreateTryingAircraft has to run first.
    /// </summary>
    private GameObject tryingAircraft;
    private GameObject tryingWingman;
    private GameObject tryingDevice;

    private void OnEnable()
    {
        // Runs on every enable, and the lists are never cleared, so each enable appends another
        // set of instances.
        StatPlayer();
    }

    private void Start()
    {
        ActiveAirCraft();
    }

    private void StatPlayer()
    {
        string name = SceneManager.GetActiveScene().name;

        // Slots 0 to 3 are read in order, and only filled slots add a plane. A list index
        // therefore matches the slot order with empty slots skipped; listSlotUser keeps the slot
        // number of each plane for OnSwitchPlayer.
        if (name.Contains("Level") || name.Contains("Bombarding") || name.Contains("Protect"))
        {
            for (int i = 0; i < 4; i++)
            {
                // Slot kinds are enum values cast to int and used directly as indexes into
                // playerSpawn, wingmanSpawn and deviceSpawn, so those arrays must be in enum
                // order.
                if (GetAircraftIndexInSlot(i) >= 0)
                {
                    SlotInfo slotInfo = Singleton<SlotHandler>.Instance.GetSlot(i);

                    GameObject objTemp = Instantiate(playerSpawn[GetAircraftIndexInSlot(i)], pointSpawn[0].position,
                        Quaternion.identity);
                    objTemp.SetActive(false);
                    listPlayerUser.Add(objTemp);
                    listSlotUser.Add(i);

                    if (slotInfo.wingmanHolding != null)
                    {
                        GameObject wingmanTemp = Instantiate(wingmanSpawn[GetWingmanIndexSlot(slotInfo, i)],
                            pointSpawn[0].position, Quaternion.identity);
                        // The wingman's Update lerps it toward this aircraft's transform.
                        wingmanTemp.GetComponent<WingmanController>().targetpos = objTemp.transform;
                        wingmanTemp.SetActive(false);
                        listWingmanUser.Add(wingmanTemp);

                        objTemp.GetComponent<PlayerState>().wingmanObject = wingmanTemp;
                    }

                    if (slotInfo.deviceHolding != null)
                    {
                        GameObject deviceTemp = Instantiate(deviceSpawn[GetDeviceIndexSlot(slotInfo, i)],
                            pointSpawn[0].position,
                            Quaternion.identity);

                        objTemp.GetComponent<PlayerState>().deviceObject = deviceTemp;
                        // The device is moved onto the aircraft and parented to it, so it follows
                        // and is hidden along with the aircraft.
                        deviceTemp.transform.position = objTemp.transform.position;
                        deviceTemp.transform.SetParent(objTemp.transform);
                        listDeviceUser.Add(deviceTemp);
                    }
                }
            }

            // Called only after gameplay scenes have spawned their slots.
            PersistentSingleton<GameStatistic>.Instance.ResetTryEquipmentStats();
        }
        else if (name.Contains("TryEquipment"))
        {
            // kindOfModuleToTry indexes the prefab array of the kind of item being tried. For
            // wingman and device trials, aircraft prefab 0 carries them.
            switch (PersistentSingleton<GameStatistic>.Instance.equipmentKind)
            {
                case TryEquipment.TryAircraft:
                    CreateTryingAircraft(PersistentSingleton<GameStatistic>.Instance.kindOfModuleToTry);
                    break;
                case TryEquipment.TryWingman:
                    CreateTryingAircraft(0);
                    CreateTryingWingman(PersistentSingleton<GameStatistic>.Instance.kindOfModuleToTry);
                    break;
                case TryEquipment.TryDevice:
                    CreateTryingAircraft(0);
                    CreateTryingDevice(PersistentSingleton<GameStatistic>.Instance.kindOfModuleToTry);
                    break;
            }
        }
        else if (name.Contains("Introduce"))
        {
            // Uses aircraft prefab 21 and device prefab 2 at height -5.69. Tutorial step 0 fires
            // after 0.02 s, and step 1 fires 14.2 s after that.
            CreateTryingAircraft(21);
            CreateTryingDevice(2);
            tryingAircraft.transform.position = Vector3.up * -5.69f;
            this.Delay(0.02f,
                () =>
                {
                    Singleton<TutorialSystem>.Instance.ForceCheckTutorial(0);
                    this.Delay(14.2f, () => { Singleton<TutorialSystem>.Instance.ForceCheckTutorial(1); });
                });
        }
        else if (name.Contains("CombatBossEventA") || name.Contains("DataForDesign"))
        {
            // Sheet ids are enum member names; Enum.Parse throws if a name isn't a member of the
            // enum.
            CreateTryingAircraft((int)Enum.Parse(typeof(AircraftKind), CombatEventPlayerInfoSheet.Get(0).id));
            CreateTryingWingman((int)Enum.Parse(typeof(WingmanKind),
                CombatEventWingmanInfoSheet.Get(0).id));
            CreateTryingDevice(
                (int)Enum.Parse(typeof(DeviceKind), CombatEventDeviceInfoSheet.Get(0).ID));
        }

        // Example: in trial scenes only one aircraft is added, so this is 1.
        totalPlayerUser = listPlayerUser.Count;
    }

    private IEnumerator Wait()
    {
        yield return new WaitForEndOfFrame();
        totalPlayerUser = listPlayerUser.Count;
    }


    private void CreateTryingAircraft(int kind)
    {
        tryingAircraft = Instantiate(playerSpawn[kind], pointSpawn[0].position, Quaternion.identity);
        tryingAircraft.SetActive(false);
        listPlayerUser.Add(tryingAircraft);
    }

    private void CreateTryingWingman(int kind)
    {
        tryingWingman = Instantiate(wingmanSpawn[kind], pointSpawn[0].position, Quaternion.identity);
        tryingWingman.GetComponent<WingmanController>().targetpos = tryingAircraft.transform;
        tryingWingman.SetActive(false);
        listWingmanUser.Add(tryingWingman);
        tryingAircraft.GetComponent<PlayerState>().wingmanObject = tryingWingman;
    }

    private void CreateTryingDevice(int kind)
    {
        tryingDevice = Instantiate(deviceSpawn[kind], pointSpawn[0].position, Quaternion.identity);
        tryingAircraft.GetComponent<PlayerState>().deviceObject = tryingDevice;
        tryingDevice.transform.position = tryingAircraft.transform.position;
        tryingDevice.transform.SetParent(tryingAircraft.transform);
        listDeviceUser.Add(tryingDevice);
    }

    public void ActiveAirCraft()
    {
        // Shows only the aircraft at numberPlayerUser, hides the rest, then advances the counter.
        // Example: slots 0 and 2 filled give list [A, B] and slots [0, 2]. The first call shows A
        // and sends 0, the second shows B and sends 2, and a third hides both and sends 2, since 2
        // is not below the count.
        for (int i = 0; i < listPlayerUser.Count; i++)
        {
            listPlayerUser[i].SetActive(i == numberPlayerUser);
        }

        // Outside gameplay scenes listSlotUser is empty, so the list index itself is sent.
        OnSwitchPlayer.Invoke(numberPlayerUser < listSlotUser.Count ? listSlotUser[numberPlayerUser] : numberPlayerUser);
        numberPlayerUser++;
    }

    public void ActiveExtraAircraft()
    {
        // Random.Range with ints excludes the upper bound, so any list index can be picked. Other
        // aircraft keep their current state, and numberPlayerUser does not change.
        int index = Random.Range(0, listPlayerUser.Count);

        listPlayerUser[index].transform.position = pointSpawn[0].position;
        listPlayerUser[index].SetActive(true);
        OnSwitchPlayer.Invoke(index < listSlotUser.Count ? listSlotUser[index] : index);
    }

    public void ActiveCombatEventEquipment()
    {
        // Always uses the first list entry.
        listPlayerUser[0].transform.position = pointSpawn[0].position;
        listPlayerUser[0].SetActive(true);
    }

    public void DisableAirCraft()
    {
        for (int i = 0; i < listPlayerUser.Count; i++)
        {
            listPlayerUser[i].SetActive(false);
        }

        // Wingmen are only moved back to the spawn point, not deactivated. Devices are children of
        // the aircraft, so they are hidden with it.
        DisableWingman();
    }

    private void DisableWingman()
    {
        for (int i = 0; i < listWingmanUser.Count; i++)
        {
            listWingmanUser[i].transform.position = pointSpawn[0].position;
        }
    }

    private int GetAircraftIndexInSlot(int indexOfSlot)
    {
        var aircraftKind = Singleton<SlotHandler>.Instance.GetSlot(indexOfSlot).aircraftHolding;
        if (aircraftKind == null)
        {
            // -1 marks an empty slot; StatPlayer skips slots with a negative index.
            return -1;
        }

        return (int)aircraftKind;
    }

    private int GetWingmanIndexSlot(SlotInfo slotInfo, int indexOfSlot)
    {
        var wingmanKind = slotInfo.wingmanHolding;
        if (wingmanKind == null)
        {
            return -1;
        }

        return (int)wingmanKind;
    }

    private int GetDeviceIndexSlot(SlotInfo slotInfo, int indexOfSlot)
    {
        var deviceKind = slotInfo.deviceHolding;
        if (deviceKind == null)
        {
            return -1;
        }

        return (int)deviceKind;
    }
}

/*
 * Spawns a hidden copy aircraft at start, then flies it in as a temporary wingman each time the
 * in-game device event fires. On each use the copy is shown with firing stopped and starts
 * shooting after one second. After duration + 1 seconds it stops, leaves the screen upward and is
 * reset and hidden. OnDisable unsubscribes and hides the copy.
 */
using UnityEngine;
using SkyGameKit;
using DG.Tweening;
using MoreMountains.Tools;
using UnityEngine.SceneManagement;

public class DiviceDoppelganger : DeviceStats
{
    public GameObject[] devicePlayerSpawn;
    private GameObject aircraftHoldDevice;
    public float duration = 1;
    /// <summary>
    /// posEnd is the exit point above the screen and posSpawn the parking point below it. The copy
    /// is reset to posSpawn after every exit.
    /// </summary>
    private Vector2 posEnd = new Vector2(0, 11);
    private Vector2 posSpawn = new Vector2(0, -11);

    protected override void Awake()
    {
        base.Awake();
        duration = DeviceUpgradeInfoWrapper.GetUpgradeInfo(deviceKind, GetLevel()).duration;
    }
    private void OnEnable()
    {
        UIStatePlayInGame.Instance.useDevice += ActiveHandleDevice;
    }

    private void Start()
    {
        SpawnDeviceCopyPlayer();
    }

    private void OnDisable()
    {
        if (UIStatePlayInGame.Instance != null && UIStatePlayInGame.Instance.useDevice != null)
        {
            UIStatePlayInGame.Instance.useDevice -= ActiveHandleDevice;
        }
        if (aircraftHoldDevice != null && aircraftHoldDevice.activeInHierarchy)
        {
            aircraftHoldDevice.SetActive(false);
        }

    }

    private void ActiveHandleDevice()
    {
        // Activating the copy also starts its own entry movement component. That entry chain lasts
        // 0.5 + 0.5 s, which matches the 1 s wait before firing starts.
        aircraftHoldDevice.SetActive(true);
        aircraftHoldDevice.GetComponent<PlayerShotManager>().StopShotControl();
        if (gameObject.activeInHierarchy)
        {
            
           this.Delay(1, () =>
            {
                aircraftHoldDevice.GetComponent<PlayerShotManager>().ShotControl();
                // Firing restarts with weapon index 0 every time.
                aircraftHoldDevice.GetComponent<PlayerShotManager>().SwitchWeapon(0);
            });
            // Example: with duration 5 the copy fires from about 1 s to 6 s, then spends 2 s
            // flying to posEnd.
            this.Delay(duration + 1, () =>
            {
                // If the copy was already hidden, for example by OnDisable, the exit tween is
                // skipped.
                if (aircraftHoldDevice.activeInHierarchy)
                {
                    aircraftHoldDevice.GetComponent<PlayerShotManager>().StopShotControl();
                    aircraftHoldDevice.GetComponent<MoveDeviceDoppelganger>()._splineMove.Stop();
                    aircraftHoldDevice.transform.DOMove(posEnd, 2f).OnComplete(() =>
                    {
                        aircraftHoldDevice.transform.position = posSpawn;
                        aircraftHoldDevice.SetActive(false);
                    });
                }

            });
        }
    }

    private void SpawnDeviceCopyPlayer()
    {
        // Trial scenes always copy the first prefab. Other scenes pick the prefab from the
        // aircraft held in the slot that carries this device.
        if (SceneManager.GetActiveScene().name.Contains("TryEquipment"))
        {
            aircraftHoldDevice = Instantiate(devicePlayerSpawn[0], posSpawn, Quaternion.identity);
            aircraftHoldDevice.SetActive(false);
        }
        else
        {
           // The result of GetAircraftIndexInSlot is used as an index into devicePlayerSpawn, so
           // the prefabs must be ordered by the aircraft value's integer.
           for (int i = 0; i < 4; i++)
            {

                if (GetAircraftIndexInSlot(i) >= 0)
                {
                    var slot = Singleton<SlotHandler>.Instance.GetSlot(i);
                    aircraftHoldDevice = Instantiate(devicePlayerSpawn[GetAircraftIndexInSlot(i)], posSpawn, Quaternion.identity);
                    aircraftHoldDevice.SetActive(false);
                }
            }
        }
        // The copy must exist by this point: if no prefab was instantiated, aircraftHoldDevice is
        // still null here.
        aircraftHoldDevice.SetActive(false);
    }

    /// <summary>
    /// Scans the unlocked slots in order and returns the aircraft of the first one holding the
    /// Doppelganger device. It returns -1 when none does.
    /// </summary>
    private int GetAircraftIndexInSlot(int indexOfSlot)
    {
        var slotNumber = Singleton<SlotHandler>.Instance.GetNumberOfUnlockedSlot();
        for (int i = 0; i < slotNumber; i++)
        {
            if (Singleton<SlotHandler>.Instance.GetSlot(i).deviceHolding == DeviceKind.Doppelganger)
            {
                return (int)Singleton<SlotHandler>.Instance.GetSlot(i).aircraftHolding.Value;
            }
        }
        return -1;
    }
}

/*
 * An editor-side cheat singleton. Odin's [Button] turns each method into an inspector button. The
 * aircraft, wingman and device fields pick the target for the Buy and Plus methods. Most buttons
 * call a game manager directly with a fixed amount or a fixed index range.
 */
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class DataCheat : PersistentSingleton<DataCheat>
{
    public AircraftKind aircraft;
    public WingmanKind wingman;
    public DeviceKind device;

    private void Start()
    {
    }

    /// <summary>
    /// Waits 20 seconds, then runs Open3LevelNormal.
    /// </summary>
    IEnumerator CoroutineOpenLevel()
    {
        yield return new WaitForSeconds(20);
        Open3LevelNormal();
    }

    [Button]
    public void Open3LevelNormal()
    {
        for (int i = 0; i < 85; i++)
        {
            CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Easy, i);
            CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Hard, i);
            CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Medium, i);
        }
    }

    [Button]
    public void Open80Level()
    {
        for (int i = 0; i < 6; i++)
        {
            CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Easy, i);
            CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Hard, i);
            CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Medium, i);
        }
    }

    [Button]
    public void OpenAllSlot()
    {
        for (int i = 0; i < 4; i++)
            SlotHandler.Instance.GetSlot(i).UnlockSlot();
    }

    [Button]
    public void OpenAllAircraft()
    {
        // Marks the kinds whose enum values are 0 to 4 as Bought. This uses SetState, not Buy.
        for (int i = 0; i < 5; i++)
            AircraftHandler.Instance.GetAircraftInfo((AircraftKind)i).SetState(EquipmentState.Bought);
    }

    [Button]
    public void OpenAllWingman()
    {
        for (int i = 0; i < 5; i++)
            WingmanHandler.Instance.GetWingmanInfo((WingmanKind)i).SetState(EquipmentState.Bought);
    }

    [Button]
    public void Promote()
    {
        UserInfoHandler.Instance.AddTempHonorPoint(50);
    }

    [Button]
    public void PlusAircraftModule()
    {
        AircraftHandler.Instance.GetAircraftInfo(aircraft).AddModule(20);
    }

    [Button]
    public void PlusAircraftCraft()
    {
        AircraftHandler.Instance.GetAircraftInfo(aircraft).AddCraft(100);
    }

    [Button]
    public void PlusGoldenAircraft()
    {
        GameUnitWrapper.Instance.AddModuleGoldenAircraft(20);
    }

    [Button]
    public void PlusDeviceCraft()
    {
        DeviceHandler.Instance.GetDeviceInfo(DeviceKind.Doppelganger).AddCraft(25);
    }

    [Button]
    public void OpenQuest()
    {
    }

    [Button]
    public void MinusEnergy()
    {
        GameUnitWrapper.Instance.MinusEnergy(160);
    }

    [Button]
    public void PlusBell() 
	{
        XmasEventManager.Instance.PlusBell(3000, false);
    }

    [Button]
    public void BuyAircraft()
    {
        AircraftHandler.Instance.GetAircraftInfo(aircraft).Buy();
    }

    [Button]
    public void BuyWingman()
    {
        WingmanHandler.Instance.GetWingmanInfo(wingman).Buy();
    }

    [Button]
    public void BuyDevice()
    {
        DeviceHandler.Instance.GetDeviceInfo(device).Buy();
    }

    [Button]
    public void CheatBuySubcription()
    {
        SubscriptionOfferWrapper.BuySubscriptionOffer("PremiumStatusSubscription");
    }

    [Button]
    public void LoadSceneBoss()
    {
        // The scene is loaded by name, so it must be listed in the build settings.
        SceneManager.LoadScene("CombatBossEventA");
    }

    [Button]
    public void SetHpSceneBoss()
    {
        // Requires at least 12 entries in listEnemies. The integer Random.Range gives 10 to 999,
        // because the upper bound is excluded.
        for (int i = 0; i < 12; i++)
        {
            CombatEventManager.Instance.CombatEventBoss.listEnemies[i].currentHp = Random.Range(10, 1000);
        }
    }

    [Button]
    public void PlusEventEnergy()
    {
        CombatEventManager.Instance.PlusEventEnergy(1000, false);
    }

    [Button]
    public void PlusCollectEventEnergy()
    {
        XmasEventManager.Instance.PlusBell(10000, false);
    }

    [Button]
    public void PlusBombardingScore()
    {
        FakeLeaderboardHandler.Instance.UpdateBombardingUserScore(300);
        // The marker is appended to the pending server log before UpdateToServer sends it.
        GameStatistic.Instance.logForServer += "end bombarding";
        GameStatistic.Instance.UpdateToServer();
    }
}

/*
 * Persistent store for per-run counters (currency, kills, distance, ad count) and session flags.
 * Start subscribes to active scene changes and loads or requests the advertising ID. When a menu
 * scene loads, ChangedActiveScene resets the run counters and event flags; it also sets the
 * campaign chapter for menu, try-equipment and intro scenes and increments countFullScreenAds on
 * level scenes. TryEquipment picks a random try scene, MoneyCollect turns flown distance into a
 * reward scaled by mode and difficulty, and UpdateToServer hands over the collected log and then
 * empties it.
 */
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStatistic : PersistentSingleton<GameStatistic>
{
    public enum ItemKind
    {
        Money,
        Bronze,
        Silver,
        Gems,
        Magnet,
        Powerup,
        HP,
        Shield,
        Ring,
        Holi,
        value
    }

    public int currentlevel;
    public int money;
    public int bronze;
    public int silver;
    public int ring;
    public int combatEnergy;
    public int gem;
    public int combatMoney;
    public int combatGem;
    public int enemyAircraftKilledNumber;
    public int enemyTankKilledNumber;
    public int enemyShipKilledNumber;
    public int enemyBossKilledNumber;
    public float flyKilometerNumber;
    public int countFullScreenAds;
    public TryEquipment equipmentKind;
    public int kindOfModuleToTry;
    public bool isStopDropMoney;
    public bool isTesting;

    public List<WavePowerInfoFirebase> listWavePowerInfoFireBase;

    public string deviceID;

    public int counterConversationIntroduce;
    public bool isCanClaim;
    public bool isFirstTimeOpen;

    public float totaltimeEasymode = 120f;
    public float totaltimeNormalmode = 180f;
    public float totaltimeHardmode = 240f;

    public bool isOpenEventNoel = true;
    public bool isOpenEventCombatEnergy = true;

    /// <summary>
    /// TryEquipment draws one of these names uniformly at random, so adding a name here adds it to
    /// the draw.
    /// </summary>
    public string[] SceneNameTry = new string[]
    { 
        "TryEquipment_mapbien",
        "TryEquipment_mapsong",
        "TryEquipment_maptuyet",
    };

    public string logForServer = string.Empty;

    private DifficultKind difficult;
    private int moneyRate;

   
    void Start()
    {
        countFullScreenAds = 0;

        counterConversationIntroduce = 1;
        listWavePowerInfoFireBase = new List<WavePowerInfoFirebase>();

        isFirstTimeOpen = true;

        SceneManager.activeSceneChanged += ChangedActiveScene;

        // The ID is cached under "GAID", so the platform is asked for it only when nothing has
        // been saved yet.
        if (SaveLoadHandler.Exist("GAID"))
        {
            deviceID = SaveLoadHandler.Load<string>("GAID");
        }
        else
        {
            var success = Application.RequestAdvertisingIdentifierAsync(
                (string advertisingId, bool trackingEnabled, string error) =>
                {
                    // Saving here means the next Start takes the load branch instead of asking
                    // again.
                    deviceID = advertisingId;
                    SaveLoadHandler.Save<string>("GAID", deviceID);
                });
        }
    }

    private void ChangedActiveScene(Scene current, Scene next)
    {
        // Names are matched by substring, so a name that contains several keywords runs every
        // matching branch, in order.
        if (next.name.Contains("Menu"))
        {
            money = 0;
            bronze = 0;
            silver = 0;
            enemyAircraftKilledNumber = 0;
            enemyTankKilledNumber = 0;
            enemyShipKilledNumber = 0;
            enemyBossKilledNumber = 0;
            flyKilometerNumber = 0;
            ring = 0;
            combatEnergy = 0;
            gem = 0;
            isOpenEventNoel = Singleton<XmasEventManager>.Instance.IsInEvent();
            isOpenEventCombatEnergy = Singleton<CombatEventManager>.Instance.IsInEvent();
            // Sets the chapter to that of the current level and then clamps it to the last
            // chapter, for example with 5 chapters a stored 5 becomes 4.
            Singleton<CampainLevelManager>.Instance.SetChapter(Singleton<CampainLevelManager>.Instance.totalNormalLevel[Singleton<CampainLevelManager>.Instance.CurrentLevel].chapterNumber);

            if (Singleton<CampainLevelManager>.Instance.CurrentChapter >= Singleton<CampainLevelManager>.Instance.totalNumberOfChapter)
            {
                Singleton<CampainLevelManager>.Instance.SetChapter(Singleton<CampainLevelManager>.Instance.totalNumberOfChapter - 1);
            }
        }

        if (next.name.Contains("TryEquipment"))
        {
            Singleton<CampainLevelManager>.Instance.SetChapter(3);
        }

        if (next.name.Contains("Level"))
        {
            // Entering a level sets equipmentKind back to None before normal play.
            ResetTryEquipmentStats();
            countFullScreenAds += 1;
        }

        if(next.name.Contains("Introduce"))
        {
            Singleton<CampainLevelManager>.Instance.SetChapter(1);
        }
    }

    public string TryEquipment(TryEquipment kind, int kindOfModuleInInt)
    {
        equipmentKind = kind;
        kindOfModuleToTry = kindOfModuleInInt;

        string sceneName = string.Empty;
        // Random.Range with int bounds excludes the upper bound, so any index from 0 to Length - 1
        // can come up.
        int sceneRandom = Random.Range(0, SceneNameTry.Length);
        sceneName = SceneNameTry[sceneRandom];

        Singleton<CampainLevelManager>.Instance.SetChapter(1);
     
        return sceneName;
    }

    public void ResetTryEquipmentStats()
    {
        equipmentKind = global::TryEquipment.None;
    }

    /// <summary>
    /// moneyRate is a tenth of the mode's gold reward, chosen by scene name, and it keeps its
    /// previous value when no branch matches.
    /// </summary>
    public int MoneyCollect()
    {
        string nameScene = SceneManager.GetActiveScene().name;
        if (nameScene.Contains("Level"))
        {
            difficult = Singleton<CampainLevelManager>.Instance.CurrentDifficult;
            moneyRate = LevelRewardWrapper.GetCampainLevelReward(currentlevel + 1, difficult).money / 10;
        }
        else if (nameScene.Contains("Protect"))
        {
            moneyRate = ProtectionLevelInfoWrapper.GetGoldTotalCollect(Singleton<ProtectionLevelManager>.Instance.GetCurrentDifficult()) / 10;
        }
        else if (nameScene.Contains("Bombarding"))
        {
            moneyRate = BombardingLevelInfoWrapper.GetGoldTotalCollect(Singleton<BombardingLevelManager>.Instance.GetCurrentDifficult()) / 10;
        }
        int dif = (int)Singleton<CampainLevelManager>.Instance.CurrentDifficult;
        float volueMinutes = 0f;

        // Returns 0 unless some money, bronze or silver was collected; otherwise it is rate times
        // kilometres over the mode's total time, for example rate 50, 12 km and easy 120 give 5.
        if (money + bronze + silver > 0)
        {
            switch (dif)
            {
                case 0:
                    volueMinutes = (moneyRate * flyKilometerNumber) / totaltimeEasymode;
                    break;
                case 1:
                    volueMinutes = (moneyRate * flyKilometerNumber) / totaltimeNormalmode;
                    break;
                case 2:
                    volueMinutes = (moneyRate * flyKilometerNumber) / totaltimeHardmode;
                    break;
            }
        }

        // A difficulty other than 0, 1 or 2 skips every case and yields 0, and the cast truncates
        // toward zero.
        return (int)volueMinutes;
    }

    public bool IsHasEvent()
    {
        if(Singleton<XmasEventManager>.Instance.IsInEvent())
        {
            return true;
        }

        if(Singleton<CombatEventManager>.Instance.IsInEvent())
        {
            return true;
        }

        return false;
    }

    public void UpdateToServer()
    {
        // The log is emptied right after it is handed over, so the next call starts from an empty
        // string.
        AccountManager.Instance.UpdateToServer(logForServer);
        logForServer = string.Empty;
    }
}

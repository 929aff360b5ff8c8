/*
 * Keeps the campaign's progression state: an array of levels indexed by global level number, and
 * an array of chapters that each hold a contiguous run of those levels. InitData loads both from
 * SaveLoadHandler, levels first because chapter assignment and highestChapter read them, then
 * repairs unlock state with CheckUnlockLevel and builds the server snapshot lists. CompleteLevel
 * handles a play result: it pays the reward, records the result, advances currentLevel, raises
 * highestLevel and the chapter through UnlockLevel, saves, and refreshes the server lists.
 * currentLevel and currentChapter track what the player is viewing, while highestLevel and
 * highestChapter track progress; static events tell listeners about chapter changes and refused
 * plays.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;

public class CampainLevelManager : Singleton<CampainLevelManager>
{
    /// <summary>
    /// Indexed by global level number; CheckUnlockLevel rewrites each level's number to match its
    /// index.
    /// </summary>
    public CampainLevel[] totalNormalLevel;

    /// <summary>
    /// Each chapter holds references into totalNormalLevel, and LoadChapterInfo rebuilds them.
    /// </summary>
    public CampainChapter[] totalChapter;

    public int totalNumberOfLevel;
    public int totalNumberOfChapter;

    private int currentLevel;
    private int currentChapter;
    private int highestChapter;
    /// <summary>
    /// Stays -1 until LoadLevelInfo finds an unlocked or passed level.
    /// </summary>
    private int highestLevel = -1;
    /// <summary>
    /// These events start with empty handlers so they can be raised without a null check;
    /// OnChooseDifficult below is a plain delegate and is checked before use.
    /// </summary>
    public static event Action<int> OnSwitchChapter = (a) => { };
    public static event Action<int> OnUnlockNewChapter = (a) => { };
    public static event Action<string> OnPlayGameFailed = (a) => { };
    public static Action<CampainLevel, LevelRewardInfo> OnChooseDifficult;
    /// <summary>
    /// True after a normal campaign level is completed, false after a special level or a loss.
    /// </summary>
    public static bool flagCompleteCampainLevel = false;
    /// <summary>
    /// Reward from the latest CompleteLevel or Lose, including collected money but not the
    /// subscription bonus added in ClaimReward.
    /// </summary>
    public LevelRewardInfo rewardToShow;

    /// <summary>
    /// Snapshots that SetDataForServer rebuilds and the two Update methods patch.
    /// </summary>
    public List<CampainLevelServer> listCampainLevelServer;
    public List<CampainChapterServer> listCampainChapterServer;
    #region Upload to Server

    /// <summary>
    /// Rebuilds both snapshot lists from scratch. Levels run from 0 through HighestLevel + 1,
    /// clamped to the last index, so the next level is included: HighestLevel 4 gives six entries
    /// (0..5), HighestLevel 89 gives 90. Chapters run from 0 through HighestChapter.
    /// </summary>
    public void SetDataForServer()
    {
        listCampainLevelServer = new List<CampainLevelServer>();
        int maxLevel = HighestLevel + 1;
        if (maxLevel >= totalNormalLevel.Length)
        { maxLevel = totalNormalLevel.Length - 1;  }

        for (var i = 0; i <= maxLevel; i++)
        {
            CampainLevelServer level = new CampainLevelServer();
            level.number = totalNormalLevel[i].number;
            level.star = totalNormalLevel[i].numberOfStar;
            level.state = totalNormalLevel[i].state.ToString();
            listCampainLevelServer.Add(level);
        }


        listCampainChapterServer = new List<CampainChapterServer>();
        for (var i=0;i<=HighestChapter;i++)
        {
            CampainChapterServer chapter = new CampainChapterServer();
            chapter.state = totalChapter[i].state.ToString();
            chapter.numberOfBoxOpened = totalChapter[i].GetNumberOfBoxOpened();
            listCampainChapterServer.Add(chapter);
        }
    }

    /// <summary>
    /// Rebuilds the lists first so the entry reflects current state; a level past the rebuilt range
    /// is appended at the end of the list rather than placed at its index.
    /// </summary>
    void UpdateCampaignLevelServer(int level)
    {
        Debug.LogError("UpdateCampaignLevelServer: " + level + " - "+listCampainLevelServer.Count);
        SetDataForServer();

        if (level >= listCampainLevelServer.Count)
        {
            CampainLevelServer levelServer = new CampainLevelServer();
            levelServer.number = totalNormalLevel[level].number;
            levelServer.star = totalNormalLevel[level].numberOfStar;
            levelServer.state = totalNormalLevel[level].state.ToString();
            listCampainLevelServer.Add(levelServer);

        }
        else
        {
            listCampainLevelServer[level].number = totalNormalLevel[level].number;
            listCampainLevelServer[level].star = totalNormalLevel[level].numberOfStar;
            listCampainLevelServer[level].state = totalNormalLevel[level].state.ToString();
        }
    }

    /// <summary>
    /// Patches or appends one chapter entry; needs listCampainChapterServer to exist, which
    /// InitData ensures through SetDataForServer. An appended entry goes at the end of the list,
    /// not at index chapter.
    /// </summary>
    void UpdateCampaignChapterServer(int chapter)
    {
        if (chapter >= listCampainChapterServer.Count)
        {
            CampainChapterServer chapterServer = new CampainChapterServer();
            chapterServer.state = totalChapter[chapter].state.ToString();
            chapterServer.numberOfBoxOpened = totalChapter[chapter].GetNumberOfBoxOpened();
            listCampainChapterServer.Add(chapterServer);
        }
        else
        {
            listCampainChapterServer[chapter].numberOfBoxOpened = totalChapter[chapter].GetNumberOfBoxOpened();
            listCampainChapterServer[chapter].state = totalChapter[chapter].state.ToString();
        }
    }
    #endregion

    #region Initialize
    /// <summary>
    /// GetLevelInfo and GetCampainChapter may already have initialized lazily, so data is loaded
    /// only once.
    /// </summary>
    private void Start()
    {
        if (totalNormalLevel == null)
        {
            InitData();
        }
    }                                                               

    /// <summary>
    /// Order matters: LoadLevelInfo sets highestLevel, LoadChapterInfo reads it and assigns
    /// chapterNumber to each level, CheckUnlockLevel needs those chapter numbers, and
    /// SetDataForServer reads the final highest values.
    /// </summary>
    private void InitData()
    {
        // total level
        totalNumberOfLevel = 90;
        totalNormalLevel = new CampainLevel[totalNumberOfLevel];

        // total chapter
        totalNumberOfChapter = 9;
        totalChapter = new CampainChapter[totalNumberOfChapter];

        LoadLevelInfo();
        LoadChapterInfo();

        // The player starts on the furthest unlocked level and its chapter.
        currentLevel = highestLevel;
        currentChapter = highestChapter;

        //update data
        CheckUnlockLevel();

        SetDataForServer();
    }
    #endregion
    #region Properties
    public int CurrentLevel
    {
        get { return currentLevel; }
    }
    public int CurrentChapter
    {
        get { return currentChapter; }
    }
    public int HighestLevel
    { get { return highestLevel; } }
    public int HighestChapter
    { get { return highestChapter; } }
    #endregion
    #region Event 
    /// <summary>
    /// level is a position inside the chapter; it is converted to the global level number before
    /// the highest unlocked difficulty is chosen.
    /// </summary>
    public void OpenLevel(int level, int chapter)
    {
        currentLevel = totalChapter[chapter].listLevelInChapter[level].number;
        currentChapter = chapter;
        PersistentSingleton<GameStatistic>.Instance.currentlevel = currentLevel;
        ChooseDifficult(totalNormalLevel[currentLevel].HighestDifficult());
    }
    /// <summary>
    /// level is the global level number; the chapter comes from that level's chapterNumber.
    /// </summary>
    public void OpenLevel(int level)
    {
        currentLevel = level;
        currentChapter = totalNormalLevel[currentLevel].chapterNumber;
        PersistentSingleton<GameStatistic>.Instance.currentlevel = currentLevel;
        ChooseDifficult(totalNormalLevel[currentLevel].HighestDifficult());
    }


    public DifficultKind CurrentDifficult;
    /// <summary>
    /// Stores the difficulty and, when a listener is attached, sends it the current level with its
    /// reward for that difficulty.
    /// </summary>
    public void ChooseDifficult(DifficultKind difficult)
    {
        CurrentDifficult = difficult;
        if (OnChooseDifficult == null)
        { return; }
        OnChooseDifficult( GetLevelInfo(currentLevel,difficult).Item1, GetLevelInfo(currentLevel, difficult).Item2);
    }
    /// <summary>
    /// Walks the levels in order to repair unlock state. The first Unlocked level ends the walk: if
    /// it already has stars, it becomes Passed and the next level is unlocked; either way
    /// highestLevel becomes its index. For example, levels 0–4 Passed and level 5 Unlocked with no
    /// stars gives highestLevel 5. If no level is Unlocked, the level after the last Passed one is
    /// unlocked and becomes highest.
    /// </summary>
    public void CheckUnlockLevel()
    {
        int lastLevelPassed = 0;
        for (int i = 0; i < totalNumberOfLevel; i++)
        {
            // Keeps number equal to the array index, which lookups by number elsewhere depend on.
            if (totalNormalLevel[i].number != i)
            {
                totalNormalLevel[i].SetNumber(i);
            }

            if ((totalNormalLevel[i].state == LevelStateData.Unlocked))
            {
                if ((totalNormalLevel[i].numberOfStar > 0))
                {
                    totalNormalLevel[i].SetState(LevelStateData.Passed);
                    if (i < totalNormalLevel.Length - 1)
                    {
                        totalNormalLevel[i + 1].UnlockLevel();
                        SaveLevel(LevelKind.CampainNormal, i + 1);
                    }
                    SaveLevel(LevelKind.CampainNormal, i);
                }
                highestLevel = i;
                highestChapter = totalNormalLevel[highestLevel].chapterNumber;
                return;
            }
            else if (totalNormalLevel[i].state == LevelStateData.Passed)
            {
                lastLevelPassed = i;
            }
        }

        // Stays on lastLevelPassed when it is already the last index, 89.
        highestLevel = lastLevelPassed + 1 < 90 ? lastLevelPassed + 1 : lastLevelPassed;
        highestChapter = totalNormalLevel[highestLevel].chapterNumber;
        if (lastLevelPassed < totalNormalLevel.Length - 1)
        {
            totalNormalLevel[lastLevelPassed + 1].UnlockLevel();
            SaveLevel(LevelKind.CampainNormal, lastLevelPassed + 1);
        }
    }

    /// <summary>
    /// Checks run in this order: lock, then difficulty, then energy. The first failure raises
    /// OnPlayGameFailed with its reason key and returns false.
    /// </summary>
    public bool CheckCanPlayLevel(int level, DifficultKind difficult)
    {
        if (totalNormalLevel[level].state == LevelStateData.Locking)
        {
            OnPlayGameFailed("NotUnlockLevel");
            return false;
        }
        // Difficulties are compared by enum order.
        if (totalNormalLevel[level].HighestDifficult() < difficult)
        {
            OnPlayGameFailed("NotUnlockDifficult");
            return false;
        }
        if (GameUnitWrapper.Instance.Energy < EnergyWrapper.GetEnergyToPlay(level, difficult))
        {
            OnPlayGameFailed("NotEnoughEnergy");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Loads each level from "LevelInfo_{i}", or creates and saves a new one. highestLevel ends as
    /// the last Unlocked index; if a Passed level lies beyond it, the level after that Passed one
    /// is used instead, capped at 89. For example, last Unlocked 3 and last Passed 7 gives 8.
    /// </summary>
    private void LoadLevelInfo()
    {
        string saveKey;
        int lastLevelPassed = 0;

        for (int i = 0; i < totalNumberOfLevel; i++)
        {
            saveKey = string.Format("LevelInfo_{0}", i);
            // CreateNewLevel reads this default instance when it checks the existing state.
            totalNormalLevel[i] = new CampainLevel();
            if (SaveLoadHandler.Exist(saveKey))
            {
                totalNormalLevel[i] = SaveLoadHandler.Load<CampainLevel>(saveKey);
            }
            else
            {
                totalNormalLevel[i] = CreateNewLevel(i);
                SaveLoadHandler.Save<CampainLevel>(saveKey, totalNormalLevel[i]);
            }

            if (totalNormalLevel[i].state == LevelStateData.Unlocked)
            {
                highestLevel = i;
            }
            else if (totalNormalLevel[i].state == LevelStateData.Passed)
            {
                lastLevelPassed = i;
            }
        }
        if (highestLevel < lastLevelPassed)
        {
            if (lastLevelPassed >= 89)
            {
                highestLevel = 89;
            }
            else
            {
                highestLevel = lastLevelPassed + 1;
            }
        }

        // Stored and logged as a 1-based level count.
        SaveLoadHandler.Save<int>("FirebaseMaxLevel", highestLevel + 1);
        FalconFirebaseLogger.MaxLevel = highestLevel + 1;
    }
    /// <summary>
    /// Initializes lazily if called before Start. Rewards are looked up by 1-based level number.
    /// </summary>
    public Tuple<CampainLevel, LevelRewardInfo> GetLevelInfo(int levelNumber, DifficultKind difficult)
    {
        if (totalNormalLevel == null)
        {
            InitData();
        }
        Tuple<CampainLevel, LevelRewardInfo> levelInfo = new Tuple<CampainLevel, LevelRewardInfo>(totalNormalLevel[levelNumber], LevelRewardWrapper.GetCampainLevelReward(levelNumber + 1, difficult));
        return levelInfo;
    }
    /// <summary>
    /// Converts a chapter position to the global level number, then does the same lookup as the
    /// other overload.
    /// </summary>
    public Tuple<CampainLevel, LevelRewardInfo> GetLevelInfo(int chapter, int levelNumberInChapter, DifficultKind difficult)
    {
        if (totalNormalLevel == null)
        {
            InitData();
        }

        int level = totalChapter[chapter].listLevelInChapter[levelNumberInChapter].number;

        Tuple<CampainLevel, LevelRewardInfo> levelInfo = new Tuple<CampainLevel, LevelRewardInfo>(totalNormalLevel[level], LevelRewardWrapper.GetCampainLevelReward(level + 1, difficult));
        return levelInfo;
    }

    /// <summary>
    /// Level 0 is always unlocked when created; it also becomes currentLevel and is saved under
    /// "CurrentLevel".
    /// </summary>
    private CampainLevel CreateNewLevel(int levelNumber)
    {
        var newLevel = new CampainLevel();
        newLevel.Init(levelNumber);

        if (levelNumber == 0)
        {
            newLevel.UnlockLevel();
            currentLevel = newLevel.number;
            SaveLoadHandler.Save<int>("CurrentLevel", currentLevel);
        }
        else if (totalNormalLevel[levelNumber].state == LevelStateData.Passed)
        {
            newLevel.UnlockLevel();
        }

        return newLevel;
    }

    public CampainChapter GetCampainChapter(int numberOfChapter)
    {
        if (totalChapter == null)
        {
            InitData();
        }
        return totalChapter[numberOfChapter];
    }

    /// <summary>
    /// The reward is computed before the level records the result, because IsRewardClaimed must see
    /// the stars and difficulty from before this play. Then currentLevel advances (never past 89),
    /// UnlockLevel may raise highestLevel and the chapter, and both the played level and the next
    /// one are saved. Server lists and statistics are updated for every kind.
    /// </summary>
    public void CompleteLevel(LevelKind kind, DifficultKind difficult, int numberOfLevel)
    {
        switch (kind)
        {
            case LevelKind.CampainNormal:
                rewardToShow = SetRewardWhenLevelEnd(difficult, numberOfLevel);
                ClaimReward(rewardToShow);

                totalNormalLevel[numberOfLevel].CompleteLevel(difficult);

                if (numberOfLevel < 89)
                {
                    currentLevel = numberOfLevel + 1;
                }
                // Works on currentLevel, so it must follow the advance above.
                UnlockLevel();
                CheckOpenNewChapter();
                SaveLevel(kind, numberOfLevel);
               
                if (numberOfLevel + 1 <= 89)
                {
                    SaveLevel(kind, numberOfLevel + 1);
                }
                flagCompleteCampainLevel = true;
                break;
            case LevelKind.CampainSpecial:
                flagCompleteCampainLevel = false;
                break;
            default:
                break;
        }
        
        // Updates the played level and, unless it was the last, the new currentLevel.
        UpdateCampaignLevelServer(numberOfLevel);
        if (numberOfLevel < 89)
        {
            UpdateCampaignLevelServer(currentLevel);
        }

        GameStatistic gamestat = PersistentSingleton<GameStatistic>.Instance;
        gamestat.logForServer += "complete cp " + (1 + numberOfLevel);
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();

    }
    /// <summary>
    /// A loss pays only the money collected during play and records no progress.
    /// </summary>
    public void Lose(LevelKind kind, DifficultKind difficult, int numberOfLevel)
    {

        rewardToShow = GetExtraLevelReward();
        ClaimReward(rewardToShow);
        flagCompleteCampainLevel = false;

        GameStatistic gamestat = PersistentSingleton<GameStatistic>.Instance;
        gamestat.logForServer += "end cp " + (1 + numberOfLevel);
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
    }
    /// <summary>
    /// When the newly reached level passes highestLevel, it is unlocked, chapter progress is
    /// checked and the 1-based max level is stored. The grants below then run on every call that
    /// gets past the guard, setting equipment to Bought once progress reaches highestLevel 1 and
    /// highestLevel 2.
    /// </summary>
    private void UnlockLevel()
    {
        if (currentLevel >= 90)
        {
            return;
        }

        if (currentLevel > highestLevel)
        {
            highestLevel = currentLevel;
            totalNormalLevel[highestLevel].UnlockLevel();
            CheckUnlockNewChapter();
            SaveLoadHandler.Save<int>("FirebaseMaxLevel", highestLevel + 1);
            FalconFirebaseLogger.MaxLevel = highestLevel + 1;
        }

        if (highestLevel + 1 > 1)
        {
            if (WingmanHandler.Instance.GetWingmanInfo(WingmanKind.P47Thunderbolt).state != EquipmentState.Bought)
            {
                WingmanHandler.Instance.GetWingmanInfo(WingmanKind.P47Thunderbolt).SetState(EquipmentState.Bought);
            }
            if (AircraftHandler.Instance.GetAircraftInfo(AircraftKind.GrummanF3F).state != EquipmentState.Bought)
            {
                AircraftHandler.Instance.GetAircraftInfo(AircraftKind.GrummanF3F).SetState(EquipmentState.Bought);
            }
        }
        if (highestLevel + 1 > 2)
        {
            if (DeviceHandler.Instance.GetDeviceInfo(DeviceKind.Missile).state != EquipmentState.Bought)
            {
                DeviceHandler.Instance.GetDeviceInfo(DeviceKind.Missile).SetState(EquipmentState.Bought);
            }
        }
    }

    /// <summary>
    /// Returns false, meaning the base reward is still payable, when the level has no stars, or
    /// when the chosen difficulty is at or above the highest unlocked one and stars are below 3;
    /// &amp;&amp; binds before ||. For example, 2 stars at the highest unlocked difficulty gives
    /// false, and 3 stars gives true.
    /// </summary>
    public bool IsRewardClaimed(DifficultKind difficult, int numberOfLevel)
    {
        DifficultKind highestDifficultUnlocked = totalNormalLevel[numberOfLevel].HighestDifficult();
        int star = totalNormalLevel[numberOfLevel].numberOfStar;
        if (star == 0 || (highestDifficultUnlocked <= difficult) && (star < 3))
        {
            return false;
        }
        return true;
    }
    public LevelRewardInfo GetExtraLevelReward()
    {
        return new LevelRewardInfo { money = PersistentSingleton<GameStatistic>.Instance.MoneyCollect() };
    }
    /// <summary>
    /// Pays the base reward only if it is not yet claimed, plus the money collected in play; for
    /// example, base 100 plus collected 40 gives 140.
    /// </summary>
    public LevelRewardInfo SetRewardWhenLevelEnd(DifficultKind difficult, int numberOfLevel)
    {
        LevelRewardInfo levelReward = new LevelRewardInfo();
        if (!IsRewardClaimed(difficult, numberOfLevel))
        {
            levelReward = LevelRewardWrapper.GetCampainLevelReward(numberOfLevel + 1, difficult);
        }
        LevelRewardInfo levelRewardExtra = GetExtraLevelReward();
        levelReward.money = levelReward.money + levelRewardExtra.money;
        return levelReward;
    }

    /// <summary>
    /// An active premium subscription adds 30% of the money, rounded down by integer division: 140
    /// money gives 42 more, 182 in total. Other currencies, modules and boosts are added unchanged.
    /// </summary>
    private void ClaimReward(LevelRewardInfo levelReward)
    {
        int moneyBonus = 0;
        if (SubscriptionOfferWrapper.GetSubscriptionOfferInfo("PremiumStatusSubscription") != null && !SubscriptionOfferWrapper.GetSubscriptionOfferInfo("PremiumStatusSubscription").IsOutOfDateSubscription())
        {
            moneyBonus = (levelReward.money * 30) / 100;
        }
        GameUnitWrapper.Instance.AddEnergy(levelReward.energy);
        GameUnitWrapper.Instance.AddGem(levelReward.gem);
        GameUnitWrapper.Instance.AddMoney(levelReward.money + moneyBonus);
        UserInfoHandler.Instance.AddTempHonorPoint(levelReward.honorPoint);


        foreach (KeyValuePair<AircraftKind, int> moduleAircraft in levelReward.moduleAircraft)
        {
            AircraftHandler.Instance.PlusModuleAircraft(moduleAircraft.Key, moduleAircraft.Value);
        }
        foreach (KeyValuePair<WingmanKind, int> moduleWingman in levelReward.moduleWingman)
        {
            WingmanHandler.Instance.PlusModuleWingman(moduleWingman.Key, moduleWingman.Value);
        }
        foreach (KeyValuePair<DeviceKind, int> moduleDevice in levelReward.moduleDevice)
        {
            DeviceHandler.Instance.PlusModule(moduleDevice.Key, moduleDevice.Value);
        }
        foreach (KeyValuePair<BoosterKind, int> boost in levelReward.boost)
        {
            BoostHandler.Instance.GetBoost(boost.Key).AddBoostNumber(boost.Value);
        }
    }

    /// <summary>
    /// Moves forward by at most one chapter per call, matching highestLevel rising one level at a
    /// time. The finished chapter is completed, the new one is unlocked, and both are saved and
    /// synced.
    /// </summary>
    private void CheckUnlockNewChapter()
    {
        if (totalNormalLevel[highestLevel].chapterNumber > highestChapter)
        {
            highestChapter++;
            totalChapter[highestChapter - 1].CompleteChapter();
            totalChapter[highestChapter].UnlockChapter();
            OnUnlockNewChapter(highestChapter);

            SaveCampainChapter(highestChapter - 1);
            SaveCampainChapter(highestChapter);

        }
    }

    /// <summary>
    /// Switches the viewed chapter when the next level belongs to a later chapter.
    /// </summary>
    private void CheckOpenNewChapter()
    {
        if (totalNormalLevel[currentLevel].chapterNumber > currentChapter)
        {
            currentChapter++;
            OnSwitchChapter(currentChapter);
        }
    }

    /// <summary>
    /// Only normal campaign levels are saved, under the same key LoadLevelInfo reads.
    /// </summary>
    public void SaveLevel(LevelKind kind, int numberOfLevel)
    {
        string saveKeyLevel = string.Format("LevelInfo_{0}", numberOfLevel);
        switch (kind)
        {
            case LevelKind.CampainNormal:
                SaveLoadHandler.Save<CampainLevel>(saveKeyLevel, totalNormalLevel[numberOfLevel]);
                break;
            case LevelKind.CampainSpecial:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Saving also patches the chapter's server snapshot.
    /// </summary>
    public void SaveCampainChapter(int numberOfChapter)
    {
        string saveKeyChapter = string.Format("ChapterInfo_{0}", numberOfChapter);
        SaveLoadHandler.Save<CampainChapter>(saveKeyChapter, totalChapter[numberOfChapter]);
        UpdateCampaignChapterServer(numberOfChapter);
    }

    /// <summary>
    /// Rebuilds each chapter's level list as a contiguous range of global levels, sized by
    /// GetNumberOfLevel, and writes chapterNumber and numberInChapter back into each level. For
    /// example, with 10 levels per chapter, chapter 1 holds levels 10–19, numbered 0–9 inside it.
    /// totalNormalLevel and highestLevel must already be loaded.
    /// </summary>
    private void LoadChapterInfo()
    {
        string saveKey;
        int levelNumberCount = 0;

        for (int i = 0; i < totalNumberOfChapter; i++)
        {
            saveKey = string.Format("ChapterInfo_{0}", i);

            totalChapter[i] = new CampainChapter();
            if (SaveLoadHandler.Exist(saveKey))
            {
                totalChapter[i] = SaveLoadHandler.Load<CampainChapter>(saveKey);
            }
            else
            {
                totalChapter[i] = CreateNewChapter(i);
                SaveLoadHandler.Save<CampainChapter>(saveKey, totalChapter[i]);
            }
            int levelNumberInChapterMax = totalChapter[i].GetNumberOfLevel(i) + levelNumberCount;
            // Clears any level list the chapter holds before filling it again, so no level is
            // added twice.
            totalChapter[i].ResetListLevel();
            for (int l = levelNumberCount; l < levelNumberInChapterMax; l++)
            {
                totalChapter[i].AddLevelToChapter(totalNormalLevel[l]);
                totalNormalLevel[l].chapterNumber = i;
                totalNormalLevel[l].numberInChapter = l - levelNumberCount;
            }
            levelNumberCount = levelNumberInChapterMax;
        }
        highestChapter = totalNormalLevel[highestLevel].chapterNumber;
    }

    /// <summary>
    /// Only chapter 0 starts unlocked.
    /// </summary>
    private CampainChapter CreateNewChapter(int numberOfChapter)
    {
        var newChapter = new CampainChapter();
        newChapter.Init(numberOfChapter);

        if (numberOfChapter == 0)
        {
            newChapter.UnlockChapter();
        }

        return newChapter;
    }

    /// <summary>
    /// The bounds use 0 and totalNumberOfChapter - 1, matching the 0-based chapter indices
    /// used elsewhere.
    /// </summary>
    public void NextChapter()
    {
        if (currentChapter >= totalNumberOfChapter - 1)
        {
            return;
        }
        currentChapter += 1;
        OnSwitchChapter(currentChapter);
    }

    /// <summary>
    /// Stops at chapter 0 and raises OnSwitchChapter only when the chapter changes.
    /// </summary>
    public void PreChapter()
    {
        if (currentChapter <= 0)
        {
            return;
        }
        currentChapter -= 1;
        OnSwitchChapter(currentChapter);
    }

    /// <summary>
    /// Sets the chapter without bounds checks and without raising OnSwitchChapter.
    /// </summary>
    public void SetChapter(int levelNumber)
    {
        currentChapter = levelNumber;
    }

    #endregion
}

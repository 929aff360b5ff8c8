/*
 * Most setters follow one of two patterns. Some compute the difference between the server's value
 * and the local one and pass it to the handler's own Add method, so the handler's change path
 * runs. Others assign fields on the handler's record and then call its save method, often followed
 * by SetDataForServer. Server dates arrive as longs read with DateTime.FromFileTime. Enum values
 * arrive as names parsed with Enum.Parse or as ints cast straight to the enum.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;

/// <summary>
/// Writes the server records (UserData in ClassesToServer) back into the game state, through the
/// handlers' own setters where they have them, and saves it; the mirror of ServerClassConverter.
/// </summary>
public static class ClientClassConverter
{
    public static void SetLanguage(string language)
    {
        I2.Loc.LocalizationManager.CurrentLanguage = language;
    }

    public static void SetUserName(string name)
    {
        UserInfoHandler.Instance.ChangeUserName(name);
    }

    public static void SetMoney(int money)
    {
        // The target is reached by adding the difference. With 500 from the server and 320 held,
        // AddMoney(180) runs; with 100 from the server it is AddMoney(-220).
        Singleton<GameUnitWrapper>.Instance.AddMoney(money - Singleton<GameUnitWrapper>.Instance.Money);
    }

    public static void SetGem(int gem)
    {
        Singleton<GameUnitWrapper>.Instance.AddGem(gem - Singleton<GameUnitWrapper>.Instance.Gem);
    }

    public static void SetEnergy(int energy)
    {
        Singleton<GameUnitWrapper>.Instance.AddEnergy(energy - Singleton<GameUnitWrapper>.Instance.Energy);
    }

    public static void SetGoldenModule(GoldenModule goldenModule)
    {
        GameUnitWrapper wrapper = Singleton<GameUnitWrapper>.Instance;
        // The three golden module counts are each set by the same difference step, one per
        // equipment kind.
        wrapper.AddModuleGoldenAircraft(goldenModule.aircraft - wrapper.ModuleGoldenAircraft);
        wrapper.AddModuleGoldenWingman(goldenModule.wingman - wrapper.ModuleGoldenWingman);
        wrapper.AddModuleGoldenDevice(goldenModule.device - wrapper.ModuleGoldenDevice);
    }

    public static void SetUserInfoServer(UserInfoServer userInfoServer)
    {
        UserInfo userInfo = UserInfoHandler.Instance.UserInfo;
        userInfo.pilotRank = userInfoServer.pilotRank;
        userInfo.honorPoint = userInfoServer.honorPoint;
        // Rank and honor are written straight into the record, but the avatar goes through
        // ChangeAvatar.
        userInfo.ChangeAvatar(userInfoServer.idAvatar);
    }

    public static void SetCampaignLevelServer(List<CampainLevelServer> listLevel)
    {
        CampainLevelManager manager = CampainLevelManager.Instance;
        foreach (CampainLevelServer levelServer in listLevel)
        {
            // Levels are matched by level number, not by list position, so a server level with no
            // local match is skipped. The found index is the array index that SaveLevel receives.
            int index = Array.FindIndex(manager.totalNormalLevel, level => level.number == levelServer.number);
            if (index >= 0)
            {
                manager.totalNormalLevel[index].numberOfStar = levelServer.star;
                // Enum.Parse throws ArgumentException for a name that is no LevelStateData member,
                // which ends the loop with the earlier levels already saved.
                manager.totalNormalLevel[index].SetState((LevelStateData)Enum.Parse(typeof(LevelStateData), levelServer.state));
                manager.SaveLevel(LevelKind.CampainNormal, index);
            }
        }
        // This runs once, after every matched level has been written and saved.
        manager.SetDataForServer();
    }

    /// <summary>
    /// Sets each chapter's state; the number of boxes opened follows from the chapter's own claims.
    /// </summary>
    public static void SetCampaignServerChapter(List<CampainChapterServer> listChapter)
    {
        CampainLevelManager manager = CampainLevelManager.Instance;
        // Chapters are matched by position and the loop stops at the shorter list. Extra server
        // entries are ignored, and extra local chapters keep their state.
        for (int i = 0; i < listChapter.Count && i < manager.totalChapter.Length; i++)
        {
            manager.totalChapter[i].state = (LevelStateData)Enum.Parse(typeof(LevelStateData), listChapter[i].state);
            manager.SaveCampainChapter(i);
        }
    }

    public static void SetXmasBellInfoServer(XmasBellGetInfoServer infoServer)
    {
        XmasEventManager.XmasBellGetInfo info = XmasEventManager.Instance.XmasBellInfo;
        // FromFileTime reads the long as a Windows file time (100-nanosecond ticks since 1601 UTC)
        // and returns it as local time.
        info.currentDate = DateTime.FromFileTime(infoServer.currentDate);
        info.numberOfBellGetPerday = infoServer.bell;
        XmasEventManager.Instance.SaveXmasBellGetInfo();
    }

    public static void SetNumberOfEventEnergy(int numberOfEventEnergy)
    {
        // The bell count is set and then saved in a separate call, so both are needed for it to
        // persist.
        XmasEventManager.Instance.SetBell(numberOfEventEnergy);
        XmasEventManager.Instance.SaveNumberOfBell();
    }

    public static void SetRewardEventDatumPoint(int rewardDatumPoint)
    {
        XmasEventManager.Instance.SetRewardDatumPointClaimed(rewardDatumPoint);
        XmasEventManager.Instance.SaveRewardDatumPointClaimed();
    }

    public static void SetListAircraftInfo(List<EquipmentInfoServer> listInfo)
    {
        foreach (EquipmentInfoServer infoServer in listInfo)
        {
            // The server id is cast to AircraftKind without a range check, so its number must
            // match the local enum.
            SetEquipmentInfo(AircraftHandler.Instance.GetAircraftInfo((AircraftKind)infoServer.id), infoServer);
        }
        AircraftHandler.Instance.SetDataForServer();
    }

    public static void SetListWingmanInfo(List<EquipmentInfoServer> listInfo)
    {
        foreach (EquipmentInfoServer infoServer in listInfo)
        {
            SetEquipmentInfo(WingmanHandler.Instance.GetWingmanInfo((WingmanKind)infoServer.id), infoServer);
        }
        WingmanHandler.Instance.SetDataForServer();
    }

    public static void SetListDeviceInfo(List<EquipmentInfoServer> listInfo)
    {
        foreach (EquipmentInfoServer infoServer in listInfo)
        {
            SetEquipmentInfo(DeviceHandler.Instance.GetDeviceInfo((DeviceKind)infoServer.id), infoServer);
        }
        DeviceHandler.Instance.SetDataForServer();
    }

    // SetState saves the whole record, with the rank and parts set before it.
    private static void SetEquipmentInfo(EquipmentInfo info, EquipmentInfoServer infoServer)
    {
        info.SetRank(infoServer.rank);
        info.SetSubrank(infoServer.subRank);
        info.SetModule(infoServer.moduleNumber);
        info.SetCraft(infoServer.craftNumber);
        // The state is a name parsed into EquipmentState, and it is set last of the five fields.
        info.SetState((EquipmentState)Enum.Parse(typeof(EquipmentState), infoServer.state));
    }

    /// <summary>
    /// Null (never bought) leaves the saved subscription as it is.
    /// </summary>
    public static void SetSubscriptionOfferServer(SubscriptionOfferServer offerServer)
    {
        if (offerServer == null)
        {
            return;
        }
        // The parameterless constructor, as the key constructor grants gems.
        SubscriptionOffer offer = new SubscriptionOffer();
        offer.key = offerServer.key;
        offer.id = (OfferKind)Enum.Parse(typeof(OfferKind), offerServer.id);
        // The end date goes through SetEndDate, while the three perk dates are assigned directly
        // before Save.
        offer.SetEndDate(DateTime.FromFileTime(offerServer.endDate));
        offer.plusGemDate = DateTime.FromFileTime(offerServer.plusGemDate);
        offer.plusAdvancedTechDate = DateTime.FromFileTime(offerServer.plusAdvancedTechDate);
        offer.freeEmergencyDate = DateTime.FromFileTime(offerServer.freeEmergencyDate);
        offer.Save();
    }

    public static void SetBombardingTurnNumberRemain(ModeGameTurnNumberRemain turnRemain)
    {
        // The server's current date and turn count are handed to the manager together.
        BombardingLevelManager.Instance.SetTurnRemain(DateTime.FromFileTime(turnRemain.currentDate), turnRemain.numberTurnRemain);
    }

    public static void SetProtectTurnNumberRemain(ModeGameTurnNumberRemain turnRemain)
    {
        ProtectionLevelManager.Instance.SetTurnRemain(DateTime.FromFileTime(turnRemain.currentDate), turnRemain.numberTurnRemain);
    }

    /// <summary>
    /// Saved for the daily gift, which loads it when it opens; null (not opened on the sending run)
    /// leaves the saved one.
    /// </summary>
    public static void SetDailyRewardDateServer(DailyRewardDateServer dailyServer)
    {
        if (dailyServer == null)
        {
            return;
        }
        // A fresh record replaces the saved one. Only lastDateTime is converted from file time;
        // month and currentDate are copied as they come.
        DailyRewardDate daily = new DailyRewardDate();
        daily.month = dailyServer.month;
        daily.currentDate = dailyServer.currentDate;
        daily.lastDateTime = DateTime.FromFileTime(dailyServer.lastDateTime);
        SaveLoadHandler.Save("DailyRewardDate", daily);
        // The server record itself is also kept on UserInfoHandler.
        UserInfoHandler.Instance.dailyRewardServer = dailyServer;
    }

    public static void SetBoostInfoServer(List<BoostInfoServer> listBoost)
    {
        foreach (BoostInfoServer boostServer in listBoost)
        {
            // The id arrives as a BoosterKind name to parse, yet UpdateBoostServer receives the
            // raw string.
            BoostInfo boost = BoostHandler.Instance.GetBoost((BoosterKind)Enum.Parse(typeof(BoosterKind), boostServer.id));
            boost.value = boostServer.value;
            // The count moves by the difference: 5 on the server and 2 held gives
            // AddBoostNumber(3). The value field is assigned directly.
            boost.AddBoostNumber(boostServer.numberOfBoost - boost.numberOfBoost);
            BoostHandler.Instance.UpdateBoostServer(boostServer.id);
        }
    }

    /// <summary>
    /// Unlocks and fills the slots as the server has them; a slot the server holds empty is
    /// emptied here too.
    /// </summary>
    public static void SetSlotInfoServer(List<SlotInfoServer> listSlot)
    {
        SlotHandler slots = SlotHandler.Instance;
        foreach (SlotInfoServer slotServer in listSlot)
        {
            SlotInfo slot = slots.GetSlot(slotServer.id);
            // Slots are only ever unlocked here. A slot the server reports as locked but that is
            // unlocked locally stays unlocked.
            if (slotServer.isUnlocked && !slot.isUnlocked)
            {
                slot.UnlockSlot();
            }
            // A negative holding number, such as -1, means the slot is empty; zero and above is
            // cast to the kind. The wingman and device checks below do the same.
            if (slotServer.aircraftHoldingByInt >= 0)
            {
                slots.EquipAircraft(slotServer.id, (AircraftKind)slotServer.aircraftHoldingByInt);
            }
            else
            {
                slot.RemoveAircraft();
            }
            if (slotServer.wingmanHoldingByInt >= 0)
            {
                slots.EquipWingman(slotServer.id, (WingmanKind)slotServer.wingmanHoldingByInt);
            }
            else
            {
                slot.RemoveWingman();
            }
            if (slotServer.deviceHoldingByInt >= 0)
            {
                slots.EquipDevice(slotServer.id, (DeviceKind)slotServer.deviceHoldingByInt);
            }
            else
            {
                slot.RemoveDevice();
            }
        }
        // This runs once, after every slot in the list has been applied.
        SlotHandler.Instance.SetDataForServer();
    }

    /// <summary>
    /// Sets the progress of the quests held and the last replace time; the round itself (chest,
    /// points, hand-outs) stays as this device has it.
    /// </summary>
    public static void SetQuest(QuestReworkServer questServer)
    {
        QuestRework quest = QuestHandlerRework.Instance.QuestRework;
        foreach (QuestItemDataServer itemServer in questServer.listQuest)
        {
            // Local quest ids are turned to strings and compared with the server id; quests the
            // device does not hold are skipped.
            QuestItemData item = quest.listQuest.Find(x => x.id.ToString() == itemServer.id);
            if (item != null)
            {
                item.questProgess = itemServer.progress;
            }
        }
        quest.lastTimeReplaceQuest = DateTime.FromFileTime(questServer.lastTimeReplaceQuest);
        QuestHandlerRework.Instance.Save();
        QuestHandlerRework.Instance.SetDataForServer();
    }

    /// <summary>
    /// Saves the boss and has the manager load it again, which also clamps its health to the sheet.
    /// </summary>
    public static void SetCombatEventBossState(CombatEventBossStateServer bossServer)
    {
        // The boss is rebuilt from scratch, with enemies appended in the server's order.
        CombatEventManager.CombatEventBossState boss = new CombatEventManager.CombatEventBossState(bossServer.eventName);
        boss.currentCompartment = bossServer.currentCompartment;
        boss.isFistTimeFighting = bossServer.isFistTimeFighting;
        foreach (EnemyInBossInfoServer enemyServer in bossServer.listEnemies)
        {
            boss.AddEnemyToBoss(enemyServer.id, (EnemyStates)Enum.Parse(typeof(EnemyStates), enemyServer.state), enemyServer.currentHp);
            // After each AddEnemyToBoss, the new enemy is the last element, and that is where
            // isCollectReward is set.
            boss.listEnemies[boss.listEnemies.Count - 1].isCollectReward = enemyServer.isCollectReward;
        }
        SaveLoadHandler.Save("CombatEventBossState", boss);
        // The boss is saved before InitBossInfo, so the manager loads the new record.
        CombatEventManager.Instance.InitBossInfo();
    }

    public static void SetCombatEventEnergy(int combatEventEnergy)
    {
        CombatEventManager.Instance.numberOfEventEnergy = combatEventEnergy;
        CombatEventManager.Instance.SaveNumberOfEnergy();
    }

    public static void SetCombatDatumPoint(int combatDatumPoint)
    {
        CombatEventManager.Instance.SetDatumPointGot(combatDatumPoint);
    }

    public static void SetCombatEnergyPerDay(XmasBellGetInfoServer infoServer)
    {
        // Read once first, so the record is loaded before it is set.
        CombatEventManager.EventEnergyPerDay loaded = CombatEventManager.Instance.EventEnergyGotPerDay;
        // The server's bell field carries the combat energy count for the day.
        CombatEventManager.Instance.SetEnergyGotPerDay(DateTime.FromFileTime(infoServer.currentDate), infoServer.bell);
    }

    public static void SetShopRankOffer(ShopRankOfferInfoServer infoServer)
    {
        ShopRankOfferInfo info = ShopHandler.Instance.ShopRankOffer;
        // The server list is copied into a new list rather than shared.
        info.listRankBought = new List<int>(infoServer.listRankBought);
        info.currentRankSellInShop = infoServer.currentRankSellInShop;
        info.lastSellDate = DateTime.FromFileTime(infoServer.lastSellDate);
        ShopHandler.Instance.SaveShopRankOffer();
    }

    public static void SetBombardingTopLeagueScore(int score)
    {
        // The difference is taken against the score read back by ServerClassConverter: 1200 from
        // the server against 900 held gives UpdateBombardingUserScore(300). The Protect and Event
        // setters below follow the same pattern.
        FakeLeaderboardHandler.Instance.UpdateBombardingUserScore(score - ServerClassConverter.GetBombardingTopLeagueScore());
    }

    public static void SetProtectTopLeagueScore(int score)
    {
        FakeLeaderboardHandler.Instance.UpdateProtectUserScore(score - ServerClassConverter.GetProtectTopLeagueScore());
    }

    public static void SetEventTopLeagueScore(int score)
    {
        FakeLeaderboardHandler.Instance.UpdateEventUserScore(score - ServerClassConverter.GetEventTopLeagueScore());
    }

    /// <summary>
    /// Dates the league scores to the week that starts on that Monday; a past week's scores are
    /// then settled as last week's when the leagues next read them.
    /// </summary>
    public static void SetCurrentMondayOfWeek(long currentMondayOfWeek)
    {
        // All three leagues are given the same Monday.
        foreach (LeaderboardKind kind in new[] { LeaderboardKind.Bombarding, LeaderboardKind.Protect, LeaderboardKind.Event })
        {
            FakeLeaderboardHandler.UserLeaderboardScore userScore = FakeLeaderboardHandler.Instance.GetUserLeaderboardScore(kind);
            userScore.weekDate = DateTime.FromFileTime(currentMondayOfWeek);
            // Each kind saves under its own key, for example "LeaderboardUserScore_Protect".
            SaveLoadHandler.Save("LeaderboardUserScore_" + kind, userScore);
        }
    }

    public static void SetBombardingAchievement(AchievementInfoServer achievement)
    {
        SetAchievement(LeaderboardKind.Bombarding, achievement);
    }

    public static void SetProtectAchievement(AchievementInfoServer achievement)
    {
        SetAchievement(LeaderboardKind.Protect, achievement);
    }

    public static void SetEventAchievement(AchievementInfoServer achievement)
    {
        SetAchievement(LeaderboardKind.Event, achievement);
    }

    private static void SetAchievement(LeaderboardKind kind, AchievementInfoServer achievementServer)
    {
        // The medal counts replace the saved record entirely rather than adding to it. They are
        // saved under a key per kind, such as "LeaderboardAchievement_Event".
        AchievementInfo achievement = new AchievementInfo();
        achievement.numberOfGoldAchievement = achievementServer.gold;
        achievement.numberOfSilverAchievement = achievementServer.silver;
        achievement.numberOfBronzeAchievement = achievementServer.bronze;
        SaveLoadHandler.Save("LeaderboardAchievement_" + kind, achievement);
    }
}

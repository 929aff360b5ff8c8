/*
 * Gathers the game state into server records, one getter per record. Balances and counts are read
 * straight from the singletons. Several getters return a handler's own list or object, so the
 * caller holds that same instance. The others build a fresh record field by field on each call and
 * convert dates with ToFileTime. The quest and boss getters first ask their manager to rebuild its
 * server copy and then return it.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;

/// <summary>
/// Reads the game state into the server records (UserData in ClassesToServer): the handlers' server
/// copies where they keep one, else records built from their live state. Dates go as ToFileTime,
/// as in the handlers' own server copies.
/// </summary>
public static class ServerClassConverter
{
    public static int GetMoney()
    {
        return Singleton<GameUnitWrapper>.Instance.Money;
    }

    public static int GetGem()
    {
        return Singleton<GameUnitWrapper>.Instance.Gem;
    }

    public static int GetEnergy()
    {
        return Singleton<GameUnitWrapper>.Instance.Energy;
    }

    public static GoldenModule GetGoldenModule()
    {
        // A new GoldenModule is built on each call, holding the three golden module counts as they
        // stand at that moment.
        GoldenModule goldenModule = new GoldenModule();
        goldenModule.aircraft = Singleton<GameUnitWrapper>.Instance.ModuleGoldenAircraft;
        goldenModule.wingman = Singleton<GameUnitWrapper>.Instance.ModuleGoldenWingman;
        goldenModule.device = Singleton<GameUnitWrapper>.Instance.ModuleGoldenDevice;
        return goldenModule;
    }

    public static UserInfoServer GetUserInfoServer()
    {
        // Only rank, honor points and avatar go into the record. Other UserInfo fields are not
        // sent.
        UserInfo userInfo = UserInfoHandler.Instance.UserInfo;
        UserInfoServer userInfoServer = new UserInfoServer();
        userInfoServer.pilotRank = userInfo.pilotRank;
        userInfoServer.honorPoint = userInfo.honorPoint;
        userInfoServer.idAvatar = userInfo.idAvatar;
        return userInfoServer;
    }

    public static int GetMaxLevel()
    {
        return FalconFirebaseLogger.MaxLevel;
    }

    public static List<CampainLevelServer> GetCampaignLevelServer()
    {
        // This is the manager's own list, not a copy, so whatever the caller does to it changes
        // the manager's data.
        return CampainLevelManager.Instance.listCampainLevelServer;
    }

    public static List<CampainChapterServer> GetCampaignServerChapter()
    {
        return CampainLevelManager.Instance.listCampainChapterServer;
    }

    public static XmasBellGetInfoServer GetXmasBellInfoServer()
    {
        XmasEventManager.XmasBellGetInfo info = XmasEventManager.Instance.XmasBellInfo;
        XmasBellGetInfoServer infoServer = new XmasBellGetInfoServer();
        // ToFileTime converts to UTC and counts 100-nanosecond intervals from the file-time epoch.
        // It throws ArgumentOutOfRangeException for a DateTime before that epoch, so currentDate
        // must have been set.
        infoServer.currentDate = info.currentDate.ToFileTime();
        infoServer.bell = info.numberOfBellGetPerday;
        return infoServer;
    }

    public static int GetNumberOfEventEnergy()
    {
        // This is the Xmas bell count. The combat event keeps its own energy, which
        // GetNumberOfCombatEventEnergy reads.
        return XmasEventManager.Instance.NumberOfBell;
    }

    public static int GetRewardEventDatumPoint()
    {
        return XmasEventManager.Instance.GetRewardDatumPointClaimed();
    }

    public static List<EquipmentInfoServer> GetListAircraftInfo()
    {
        return AircraftHandler.Instance.listAircraftsInfoServer;
    }

    public static List<EquipmentInfoServer> GetListWingmanInfo()
    {
        return WingmanHandler.Instance.listWingmanInfoServer;
    }

    public static List<EquipmentInfoServer> GetListDeviceInfo()
    {
        return DeviceHandler.Instance.listDeviceInfoServer;
    }

    /// <summary>
    /// Null while the premium subscription was never bought.
    /// </summary>
    public static SubscriptionOfferServer GetSubscriptionOfferServer()
    {
        // The subscription is looked up by the enum name as its string key.
        SubscriptionOffer offer = SubscriptionOfferWrapper.GetSubscriptionOfferInfo(SubscriptionKind.PremiumStatusSubscription.ToString());
        if (offer == null)
        {
            return null;
        }
        SubscriptionOfferServer offerServer = new SubscriptionOfferServer();
        offerServer.key = offer.key;
        offerServer.id = offer.id.ToString();
        // All four dates go through ToFileTime, so each must lie after the file-time epoch.
        offerServer.endDate = offer.endDate.ToFileTime();
        offerServer.plusGemDate = offer.plusGemDate.ToFileTime();
        offerServer.plusAdvancedTechDate = offer.plusAdvancedTechDate.ToFileTime();
        offerServer.freeEmergencyDate = offer.freeEmergencyDate.ToFileTime();
        return offerServer;
    }

    public static List<SlotInfoServer> GetSlotInfoServer()
    {
        return SlotHandler.Instance.listSlot;
    }

    public static ModeGameTurnNumberRemain GetBombardingTurnNumberRemain()
    {
        return TurnNumberRemain(BombardingLevelManager.Instance.GetTurnRemain());
    }

    public static ModeGameTurnNumberRemain GetProtectTurnNumberRemain()
    {
        return TurnNumberRemain(ProtectionLevelManager.Instance.GetTurnRemain());
    }

    // The turns left are always today's: the managers reset them on a new day.
    private static ModeGameTurnNumberRemain TurnNumberRemain(int numberTurnRemain)
    {
        ModeGameTurnNumberRemain turnRemain = new ModeGameTurnNumberRemain();
        // Date drops the time of day, so every call on the same day sends the same stamp.
        turnRemain.currentDate = DateTime1945.Now.Date.ToFileTime();
        turnRemain.numberTurnRemain = numberTurnRemain;
        return turnRemain;
    }

    /// <summary>
    /// Null until the daily gift has been opened this run.
    /// </summary>
    public static DailyRewardDateServer GetDailyRewardDateServer()
    {
        return UserInfoHandler.Instance.dailyRewardServer;
    }

    public static List<BoostInfoServer> GetBoostInfoServer()
    {
        return BoostHandler.Instance.listBoosters;
    }

    /// <summary>
    /// The quest loads on first use, so its server copy is built here from the live quest.
    /// </summary>
    public static QuestReworkServer GetQuestServer()
    {
        // SetDataForServer must run before the field is read, so that the returned record matches
        // the live quest at this call.
        QuestHandlerRework.Instance.SetDataForServer();
        return QuestHandlerRework.Instance.questReworkServer;
    }

    /// <summary>
    /// The boss loads on first use, so its server copy is built here from the live boss.
    /// </summary>
    public static CombatEventBossStateServer GetCombatEventBossStateServer()
    {
        // The same order as in GetQuestServer applies: the copy is rebuilt first and then
        // returned.
        CombatEventManager.Instance.SetDataForServer();
        return CombatEventManager.Instance.combatEventBossStateServer;
    }

    public static int GetNumberOfCombatEventEnergy()
    {
        return CombatEventManager.Instance.NumberOfEventEnergy;
    }

    public static int GetCombatDatumPoint()
    {
        return CombatEventManager.Instance.GetRewardDatumPointClaimed();
    }

    public static XmasBellGetInfoServer GetCombatEnergyPerDay()
    {
        // The combat energy reuses the Xmas bell record, with bell holding the combat count for
        // the day.
        CombatEventManager.EventEnergyPerDay info = CombatEventManager.Instance.EventEnergyGotPerDay;
        XmasBellGetInfoServer infoServer = new XmasBellGetInfoServer();
        infoServer.currentDate = info.currentDate.ToFileTime();
        infoServer.bell = info.numberOfEventEnergyGotCurrentDay;
        return infoServer;
    }

    public static ShopRankOfferInfoServer GetShopRankOffer()
    {
        ShopRankOfferInfo info = ShopHandler.Instance.ShopRankOffer;
        ShopRankOfferInfoServer infoServer = new ShopRankOfferInfoServer();
        // The list is copied, so ranks bought after this call do not change the record.
        infoServer.listRankBought = new List<int>(info.listRankBought);
        infoServer.currentRankSellInShop = info.currentRankSellInShop;
        infoServer.lastSellDate = info.lastSellDate.ToFileTime();
        return infoServer;
    }

    public static int GetBombardingTopLeagueScore()
    {
        // Only the score of the player's own leaderboard entry is sent.
        return FakeLeaderboardHandler.Instance.GetUserLeaderboardScore(LeaderboardKind.Bombarding).score;
    }

    public static int GetProtectTopLeagueScore()
    {
        return FakeLeaderboardHandler.Instance.GetUserLeaderboardScore(LeaderboardKind.Protect).score;
    }

    public static int GetEventTopLeagueScore()
    {
        return FakeLeaderboardHandler.Instance.GetUserLeaderboardScore(LeaderboardKind.Event).score;
    }

    public static AchievementInfoServer GetBombardingAchievement()
    {
        return Achievement(FakeLeaderboardHandler.Instance.BombardingAchievement);
    }

    public static AchievementInfoServer GetProtectAchievement()
    {
        return Achievement(FakeLeaderboardHandler.Instance.ProtectAchievement);
    }

    public static AchievementInfoServer GetEventAchievement()
    {
        return Achievement(FakeLeaderboardHandler.Instance.EventAchievement);
    }

    private static AchievementInfoServer Achievement(AchievementInfo info)
    {
        // Only the three medal counts are copied into the new record.
        AchievementInfoServer infoServer = new AchievementInfoServer();
        infoServer.gold = info.numberOfGoldAchievement;
        infoServer.silver = info.numberOfSilverAchievement;
        infoServer.bronze = info.numberOfBronzeAchievement;
        return infoServer;
    }

    /// <summary>
    /// The Monday that starts the leagues' current week.
    /// </summary>
    public static long GetCurrentMondayOfWeek()
    {
        // If GetEndDate falls on a Monday, subtracting seven days gives the Monday before it,
        // which is the start of the week that GetEndDate closes.
        return FakeLeaderboardHandler.Instance.GetEndDate().AddDays(-7).ToFileTime();
    }
}

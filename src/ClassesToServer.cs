/*
 * Plain data classes that carry the player's progress to and from the server. UserData nests
 * everything: user info, campaign levels and chapters, equipment, slots, turn counters, daily
 * gift, boosters, quests, combat event state, the rank offer, top scores and achievements.
 * LeaderData and LeagueReward describe leaderboard entries and league rewards. The classes hold
 * only public fields and no behavior. Handlers such as DailyGiftHandler and QuestHandlerRework
 * copy their runtime state into them, turning DateTime values into long with ToFileTime and enum
 * values into strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using uFunc;
using I2.Loc;
using JsonFx.Json;
using MoreMountains.Tools;
using Sirenix.Serialization;
using Sirenix.OdinInspector;

public class ClassesToServer
{
}

#region USER DATA
[Serializable]
public class UserData
{
    public UserInfoServer userInfo;
    public int maxLevel;
    public List<CampainLevelServer> campainLevel;
    public List<CampainChapterServer> campainChapter;
    /// <summary>
    /// Event energy reuses the bell info's shape, a date stored as long plus a count.
    /// combatEnergyInfo below does the same.
    /// </summary>
    public XmasBellGetInfoServer eventEnergyInfo;
    public int numberOfEventEnergy;
    public int rewardDatumPoint;

    public List<EquipmentInfoServer> aircraftsInfo;
    public List<EquipmentInfoServer> wingmansInfo;
    public List<EquipmentInfoServer> devicesInfo;
    public SubscriptionOfferServer subscriptionOffer;
    public List<SlotInfoServer> slots;
    /// <summary>
    /// Each turn counter pairs a date stored as long with the number of turns left for that mode.
    /// </summary>
    public ModeGameTurnNumberRemain numberTurnProtect;
    public ModeGameTurnNumberRemain numberTurnBombarding;
    /// <summary>
    /// DailyGiftHandler.SetDataForServer builds this shape from the local DailyRewardDate.
    /// </summary>
    public DailyRewardDateServer dailyGift;
    public List<BoostInfoServer> boosters;
    /// <summary>
    /// QuestHandlerRework.SetDataForServer rebuilds this shape from scratch each time the quest
    /// state changes.
    /// </summary>
    public QuestReworkServer quest;
    public CombatEventBossStateServer combatEventBoss;
    // số event energy cho event sự kiện combat
    public int combatEventEnergy;
    // số datum point cho event sự kiện combat
    public int combatDatumPoint;
    public XmasBellGetInfoServer combatEnergyInfo;
    public ShopRankOfferInfoServer rankOffer;
    public int bombardingTopScore;
    public int protectTopScore;
    public int eventTopScore;
    public AchievementInfoServer bombardingAchievement;
    public AchievementInfoServer protectAchievement;
    public AchievementInfoServer eventAchievement;
    public long currentMondayOfWeek;
}

// WordLevelProgress
[Serializable]
public class CampainLevelServer
{
    public int number;
    public int star;
    /// <summary>
    /// State is kept as a string rather than a typed value, and the same holds for chapter and
    /// equipment states below.
    /// </summary>
    public string state;
}

[Serializable]
public class CampainChapterServer
{
    public string state;
    public int numberOfBoxOpened;
}

[Serializable]
public class XmasBellGetInfoServer
{
    public long currentDate;
    public int bell;
}

[Serializable]
public class EquipmentInfoServer
{
    public int id;
    public int rank;
    public int subRank;
    public int moduleNumber;
    public int craftNumber;
    public string state;
}

[Serializable]
public class SubscriptionOfferServer
{
    public string key;
    public string id;
    public long endDate;
    public long plusGemDate;
    public long plusAdvancedTechDate;
    public long freeEmergencyDate;
}

[Serializable]
public class SlotInfoServer
{
    public int id;
    public bool isUnlocked;
    /// <summary>
    /// Each slot stores what it holds as plain ints for the aircraft, wingman and device.
    /// </summary>
    public int aircraftHoldingByInt;
    public int wingmanHoldingByInt;
    public int deviceHoldingByInt;
}

// QuestInfo
[Serializable]
public class QuestReworkServer
{
    /// <summary>
    /// Holds ChestKind.ToString() for the current chest round. The round's kind is chosen by
    /// stepping an index modulo 3, so kinds cycle 0, 1, 2, 0.
    /// </summary>
    public string chestKind;
    // điểm phải trả để đạt 1 rank
    public int targetPoint;
    // điểm đã tích lũy được
    public int pointProgess;
    /// <summary>
    /// Has one entry per local quest, in the local list's order. The id is the quest name's
    /// ToString() and progress is its questProgess.
    /// </summary>
    public List<QuestItemDataServer> listQuest;
    // thời gian cập nhật quest gần nhất
    public long lastUpdateNewQuest;
    // Thoi gian thay doi quest gan nhat
    public long lastTimeReplaceQuest;
    /// <summary>
    /// Copied from QuestRework.numberOfReplaceTime, which changes when a quest is replaced.
    /// </summary>
    public int numberOfReplaceTime;
}

// quest item
[Serializable]
public class QuestItemDataServer
{
    public string id;
    public int progress;
}

// DailyGiftInfo
[Serializable]
public class DailyRewardDateServer
{
    /// <summary>
    /// Both month and currentDate start at 0. After the last day of a month's reward table,
    /// DailyRewardDate.Claim resets currentDate to 0 and moves month on, but month never passes the
    /// last table.
    /// </summary>
    public int month;
    public int currentDate;
    // lastDateTime.ToFileTime();
    public long lastDateTime;
}

[Serializable]
public class BoostInfoServer
{
    public string id;
    public int numberOfBoost;
    public int value;
}

[Serializable]
public class UserLeaderboardScoreServer
{
    public int deltaScore;
    public int score;
}

[Serializable]
public class ModeGameTurnNumberRemain
{
    public long currentDate;
    public int numberTurnRemain;
}

[Serializable]
public class UserInfoServer
{
    public int pilotRank;
    public int honorPoint;
    public int idAvatar;
}

[Serializable]
public class GoldenModule
{
    public int aircraft;
    public int wingman;
    public int device;
}
public class EnemyInBossInfoServer
{
    public string id;
    public string state;
    /// <summary>
    /// Boss enemy HP is a long, while most other counters here are int.
    /// </summary>
    public long currentHp;
    public bool isCollectReward;
}
public class CombatEventBossStateServer
{
    public string eventName;
    // List các enemy để gửi về server
    public List<EnemyInBossInfoServer> listEnemies;
    public int currentCompartment;
    public bool isFistTimeFighting;
}

[Serializable]
public class ShopRankOfferInfoServer
{
    public List<int> listRankBought;
    public int currentRankSellInShop;
    public long lastSellDate;
}

[Serializable]
public class Achievements
{
    public AchievementInfoServer bombardingAchieve;
    public AchievementInfoServer protectAchieve;
    public AchievementInfoServer eventAchieve;
}

[Serializable]
public class AchievementInfoServer
{
    public int gold;
    public int silver;
    public int bronze;
    public int tempGold;
    public int tempSilver;
    public int tempBronze;
}

#endregion

[Serializable]
public class LeaderData
{
    public int code;
    public string name;
    public int idAvatar;
    public int maxLevel;
    public int pilotRank;
    public int rankChange;
    public int score;
    public int rank;
    public List<SlotInfoServer> slots;
    public Achievements achievement;
}

[Serializable]
public class LeagueReward
{
    public int type;
    public int rank;
    public string name;
    public int gem;
    public bool sent;

    /// <summary>
    /// Like the other dates in this file, it is stored as a long.
    /// </summary>
    public long date;
}

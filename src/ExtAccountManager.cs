/*
 * Copies account values between the game's runtime state and an ExtClientData snapshot.
 * GetExtClientData reads each value through a ServerClassConverter getter into a new
 * ExtClientData. SetAccountData takes an AccountData whose clientData holds such a snapshot,
 * pushes the values back through ClientClassConverter setters, and then reloads the menu if a Menu
 * scene is active. A value added to the snapshot needs a getter line in one method and a setter
 * line in the other to travel both ways. A lazily created singleton is the only access point, and
 * it holds no state of its own.
 */
using System;
using EmeraldAI.Utility;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExtAccountManager
{
    /// <summary>
    /// Stays null until Instance is first read, then holds the one shared instance for the rest of
    /// the run.
    /// </summary>
    private static ExtAccountManager _instance = null;

    public static ExtAccountManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ExtAccountManager();
            }

            return _instance;
        }
    }

  
    /// <summary>
    /// Builds a new snapshot on every call. The ExtClientData constructor already allocates
    /// goldenModule and data, which is why the data fields can be assigned directly. The default
    /// goldenModule object is then replaced by the getter's result.
    /// </summary>
    public ExtClientData GetExtClientData()
    {
        ExtClientData extClientData = new ExtClientData();
        
        // Currency totals sit at the top level of ExtClientData, and every other value goes under
        // data.
        extClientData.money = ServerClassConverter.GetMoney();
        extClientData.gem = ServerClassConverter.GetGem();
        extClientData.energy = ServerClassConverter.GetEnergy();
        
        extClientData.goldenModule = ServerClassConverter.GetGoldenModule();
        extClientData.data.userInfo = ServerClassConverter.GetUserInfoServer();
        extClientData.data.maxLevel = ServerClassConverter.GetMaxLevel();
        extClientData.data.campainLevel = ServerClassConverter.GetCampaignLevelServer();
        extClientData.data.campainChapter = ServerClassConverter.GetCampaignServerChapter();
        // Event energy info is read with the XmasBell getter and stored as eventEnergyInfo.
        // SetAccountData writes it back with SetXmasBellInfoServer, so both names refer to the
        // same value.
        extClientData.data.eventEnergyInfo = ServerClassConverter.GetXmasBellInfoServer();
        extClientData.data.numberOfEventEnergy = ServerClassConverter.GetNumberOfEventEnergy();
        extClientData.data.rewardDatumPoint = ServerClassConverter.GetRewardEventDatumPoint();
        extClientData.data.aircraftsInfo = ServerClassConverter.GetListAircraftInfo();
        extClientData.data.wingmansInfo = ServerClassConverter.GetListWingmanInfo();
        extClientData.data.devicesInfo = ServerClassConverter.GetListDeviceInfo();
        extClientData.data.subscriptionOffer = ServerClassConverter.GetSubscriptionOfferServer();
        extClientData.data.slots = ServerClassConverter.GetSlotInfoServer();
        extClientData.data.numberTurnBombarding = ServerClassConverter.GetBombardingTurnNumberRemain();
        extClientData.data.numberTurnProtect = ServerClassConverter.GetProtectTurnNumberRemain();
        extClientData.data.dailyGift = ServerClassConverter.GetDailyRewardDateServer();
        extClientData.data.boosters = ServerClassConverter.GetBoostInfoServer();
        extClientData.data.quest = ServerClassConverter.GetQuestServer();
        
        // The combat event values are boss state, energy count, datum points and daily energy.
        // SetAccountData restores each one with a matching SetCombat setter.
        extClientData.data.combatEventBoss = ServerClassConverter.GetCombatEventBossStateServer();
        extClientData.data.combatEventEnergy = ServerClassConverter.GetNumberOfCombatEventEnergy();
        extClientData.data.combatDatumPoint = ServerClassConverter.GetCombatDatumPoint();
        extClientData.data.combatEnergyInfo = ServerClassConverter.GetCombatEnergyPerDay();
        
        extClientData.data.rankOffer = ServerClassConverter.GetShopRankOffer();

        // Top scores and achievements each come in three variants, bombarding, protect and event,
        // and each variant has its own getter and setter.
        extClientData.data.bombardingTopScore = ServerClassConverter.GetBombardingTopLeagueScore();
        extClientData.data.protectTopScore = ServerClassConverter.GetProtectTopLeagueScore();
        extClientData.data.eventTopScore = ServerClassConverter.GetEventTopLeagueScore();
        
        extClientData.data.bombardingAchievement = ServerClassConverter.GetBombardingAchievement();
        extClientData.data.protectAchievement =ServerClassConverter.GetProtectAchievement();
        extClientData.data.eventAchievement = ServerClassConverter.GetEventAchievement() ;
        
        extClientData.data.currentMondayOfWeek = ServerClassConverter.GetCurrentMondayOfWeek();

        // Logs through Debug.LogError on every call, so each snapshot built shows up in the error
        // log.
        Debug.LogError("GetExtClientData");
        return extClientData;
    }

    /// <summary>
    /// Always returns null; no server-side snapshot is built.
    /// </summary>
    public ExtServerData GetExtServerData()
    {
        return null;
    }

    /// <summary>
    /// accountData and its clientData are dereferenced before any check, so both must be non-null.
    /// Only a null extClientData is handled.
    /// </summary>
    public void SetAccountData(AccountData accountData)
    {
        // Data without extClientData is logged and not applied at all.
        if (accountData.clientData.extClientData == null)
        {
            Debug.LogError("accountData.clientData.extClientData == null");
            return;
        }
        
        
        // Nothing is written until the extClientData check has passed, so a rejected AccountData
        // leaves the language and name unchanged as well.
        ClientClassConverter.SetLanguage(accountData.clientData.language);
        ClientClassConverter.SetUserName(accountData.clientData.name);
        
        // Values are written one setter at a time in this order. If a setter throws, the earlier
        // values stay applied, and the later setters and the scene reload do not run.
        ClientClassConverter.SetMoney(accountData.clientData.extClientData.money);
        ClientClassConverter.SetGem(accountData.clientData.extClientData.gem);
        ClientClassConverter.SetEnergy(accountData.clientData.extClientData.energy);
        
        ClientClassConverter.SetGoldenModule(accountData.clientData.extClientData.goldenModule);
        ClientClassConverter.SetUserInfoServer(accountData.clientData.extClientData.data.userInfo);
        ClientClassConverter.SetCampaignLevelServer(accountData.clientData.extClientData.data.campainLevel);
        ClientClassConverter.SetCampaignServerChapter(accountData.clientData.extClientData.data.campainChapter);
        ClientClassConverter.SetXmasBellInfoServer(accountData.clientData.extClientData.data.eventEnergyInfo);
        ClientClassConverter.SetNumberOfEventEnergy(accountData.clientData.extClientData.data.numberOfEventEnergy);
        ClientClassConverter.SetRewardEventDatumPoint(accountData.clientData.extClientData.data.rewardDatumPoint);
        ClientClassConverter.SetListAircraftInfo(accountData.clientData.extClientData.data.aircraftsInfo);
        ClientClassConverter.SetListWingmanInfo(accountData.clientData.extClientData.data.wingmansInfo);
        ClientClassConverter.SetListDeviceInfo(accountData.clientData.extClientData.data.devicesInfo);
        ClientClassConverter.SetSubscriptionOfferServer(accountData.clientData.extClientData.data.subscriptionOffer);
        ClientClassConverter.SetBombardingTurnNumberRemain(accountData.clientData.extClientData.data.numberTurnBombarding);
        ClientClassConverter.SetProtectTurnNumberRemain(accountData.clientData.extClientData.data.numberTurnProtect);
        ClientClassConverter.SetDailyRewardDateServer(accountData.clientData.extClientData.data.dailyGift);
        ClientClassConverter.SetBoostInfoServer(accountData.clientData.extClientData.data.boosters);
        ClientClassConverter.SetSlotInfoServer(accountData.clientData.extClientData.data.slots);
        ClientClassConverter.SetQuest(accountData.clientData.extClientData.data.quest);
        
        ClientClassConverter.SetCombatEventBossState(accountData.clientData.extClientData.data.combatEventBoss );
        ClientClassConverter.SetCombatEventEnergy(accountData.clientData.extClientData.data.combatEventEnergy );
        ClientClassConverter.SetCombatDatumPoint(accountData.clientData.extClientData.data.combatDatumPoint);
        ClientClassConverter.SetCombatEnergyPerDay(accountData.clientData.extClientData.data.combatEnergyInfo);
        ClientClassConverter.SetShopRankOffer(accountData.clientData.extClientData.data.rankOffer);

        ClientClassConverter.SetBombardingTopLeagueScore(accountData.clientData.extClientData.data.bombardingTopScore);
        ClientClassConverter.SetProtectTopLeagueScore(accountData.clientData.extClientData.data.protectTopScore);
        ClientClassConverter.SetEventTopLeagueScore(accountData.clientData.extClientData.data.eventTopScore);
        ClientClassConverter.SetCurrentMondayOfWeek(accountData.clientData.extClientData.data.currentMondayOfWeek);
        
        ClientClassConverter.SetBombardingAchievement(accountData.clientData.extClientData.data.bombardingAchievement);
        ClientClassConverter.SetProtectAchievement(accountData.clientData.extClientData.data.protectAchievement);
        ClientClassConverter.SetEventAchievement(accountData.clientData.extClientData.data.eventAchievement);
        
        // Runs only after every setter. When the active scene's name contains "Menu"
        // (case-sensitive), the scene named "Menu" is loaded through LoadingManager with
        // animation. An active scene named "MainMenu" also matches and leads to loading "Menu". In
        // any other scene the values are applied with no reload.
        if (SceneManager.GetActiveScene().name.Contains("Menu"))
        {
            LoadingManager.Instance.LoadingSceneWithAnimation("Menu");
        }
    }
}

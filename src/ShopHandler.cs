/*
 * Runs the in-game shop as a singleton. It keeps a daily stock of aircraft, wingman and device
 * modules, random-reward combos, an ads counter, gem and gold purchases, offer purchases, a rank
 * offer and a five-star equipment offer. Every piece of state is loaded lazily from
 * SaveLoadHandler under a fixed string key on first access and written back after each change.
 * Start subscribes to Clock.OnStartNewDay, which regenerates the module stock and resets the ads
 * counter each day, and it also attaches OnPurchaseSuccess to the delegate handed to IAPController
 * for gem purchases. OnDestroy undoes both subscriptions.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.Events;

public class ShopHandler : Singleton<ShopHandler>
{
    /// <summary>
    /// The date until which the current module stock is valid. InitData regenerates the stock once
    /// this date is today or earlier.
    /// </summary>
    public DateTime currentShopDay;
    /// <summary>
    /// The backing dictionaries stay null until InitData or GetNewItemInShop fills them. The Buy
    /// methods read them directly, so one of those must have run first.
    /// </summary>
    private Dictionary<AircraftKind, ItemModule> _listItemModuleAircraftInShop;
    private Dictionary<WingmanKind, ItemModule> _listItemModuleWingmanInShop;
    private Dictionary<DeviceKind, ItemModule> _listItemModuleDeviceInShop;

    /// <summary>
    /// Reading any of the three properties while its field is null runs InitData. That call fills
    /// all three dictionaries and the combo list together.
    /// </summary>
    public Dictionary<AircraftKind, ItemModule> listItemModuleAircraftInShop
    {
        get
        {
            if (_listItemModuleAircraftInShop == null)
            {
                InitData();
            }

            return _listItemModuleAircraftInShop;
        }
    }

    public Dictionary<WingmanKind, ItemModule> listItemModuleWingmanInShop
    {
        get
        {
            if (_listItemModuleWingmanInShop == null)
            {
                InitData();
            }

            return _listItemModuleWingmanInShop;
        }
    }

    public Dictionary<DeviceKind, ItemModule> listItemModuleDeviceInShop
    {
        get
        {
            if (_listItemModuleDeviceInShop == null)
            {
                InitData();
            }

            return _listItemModuleDeviceInShop;
        }
    }


    /// <summary>
    /// Built by CreateListCombo only when null or empty, then reused for the rest of the handler's
    /// life.
    /// </summary>
    private List<ItemComboInShop> listComboInShop;
    private ShopRankOfferInfo shopRankOfferInfo;

    #region Gem sale off

    /// <summary>
    /// Fetched from ShopGemSaleOffMechanim on the first read and cached after that. A negative
    /// field means it has not been read yet.
    /// </summary>
    public int ShopGemInDexSaleOff
    {
        get
        {
            if (shopGemIndexSaleOff < 0)
            {
                shopGemIndexSaleOff = ShopGemSaleOffMechanim.GetCurrentGemSaleOff().currentIndexOfGem;
            }

            return shopGemIndexSaleOff;
        }
    }

    #endregion

    #region Event

    /// <summary>
    /// Each event starts as an empty delegate, so it can be invoked without a null check.
    /// </summary>
    public Action<int> OnBuyComboCompleted = delegate { };
    public Action OnResetShopModule = delegate { };
    public Action OnResetShopAds = delegate { };
    public Action OnBuyPremiumSubscription = delegate { };
    public Action OnBuyShopGemSaleOff = delegate { };

    #endregion

    #region IAP Pay

    /// <summary>
    /// The purchase callback handed to IAPController by BuyGem and BuyGemSale. Those methods pass
    /// the delegate value current at call time, so Start must have attached OnPurchaseSuccess
    /// before they run.
    /// </summary>
    private UnityAction<string> callBack;

    #endregion

    /// <summary>
    /// -999 means the index has not been loaded yet. GetCurrentShopAdsIndex replaces it with the
    /// saved value, or with 0 if none is saved.
    /// </summary>
    private int currentShopAdsIndex = -999;

    private int shopGemIndexSaleOff = -1;

    #region ShopFiveStarOffer

    /// <summary>
    /// Loads the saved offer once. A new offer is picked when nothing is saved, or when the saved
    /// offer is null or dated other than today. SetFiveStarOffer can leave the field null, and then
    /// this getter tries again on every read.
    /// </summary>
    public EquipmentOfferImpl FiveStarOffer
    {
        get
        {
            if (fiveStarOffer == null)
            {
                if (!SaveLoadHandler.Exist("FiveStarOffer"))
                {
                    SetFiveStarOffer();
                }
                else
                {
                    fiveStarOffer = SaveLoadHandler.Load<EquipmentOfferImpl>("FiveStarOffer");
                    if (fiveStarOffer == null || fiveStarOffer.currentDate != DateTime1945.Now.Date)
                    {
                        SetFiveStarOffer();
                    }
                }
            }

            return fiveStarOffer;
        }
    }

    private EquipmentOfferImpl fiveStarOffer;

    #endregion

    private void Start()
    {
        // Builds the shop data here unless a property getter has already triggered InitData.
        if (listComboInShop == null)
        {
            InitData();
        }

        Clock.OnStartNewDay += ResetShopWhenStartNewDay;

        callBack += OnPurchaseSuccess;
    }

    /// <summary>
    /// Only the five gem sale-off product IDs are handled. Any other product ID that comes through
    /// callBack is ignored.
    /// </summary>
    private void OnPurchaseSuccess(string productID)
    {
        switch (productID)
        {
            //Shop Gem
            case "package_gem_2_sale_off":
            case "package_gem_3_sale_off":
            case "package_gem_4_sale_off":
            case "package_gem_5_sale_off":
            case "package_gem_6_sale_off":
                ShopGemSaleOffMechanim.BoughtGemSaleOff();
                OnBuyShopGemSaleOff();
                break;
        }
    }
    #region ShopRank
    /// <summary>
    /// Every read re-runs CheckOfferDate, so simply reading the offer can change which rank is on
    /// sale and save it. Exceptions from the check are logged rather than thrown, and the cached
    /// info is returned anyway.
    /// </summary>
    public ShopRankOfferInfo ShopRankOffer
    {
        get
        {
            if (shopRankOfferInfo == null)
            {
                InitShopRank();
            }

            try
            {
                CheckOfferDate();
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }

            return shopRankOfferInfo;
        }
    }
    #endregion
    #region ShopCollection

    //==========================
    private void InitData()
    {
        // On the very first run no day is saved. The container red dot is lit and fresh stock is
        // generated, valid until the next day.
        if (!SaveLoadHandler.Exist("ShopCurrentDay"))
        {
            PanelShop.ActiveRedDotNotifyTabShop(PanelShop.RedDotNotifyTab.RedDotContainer);
            GetNewItemInShop(UserInfoDataWrapper.GetUserInfo().pilotRank, Clock.GetTheNextDay());
        }
        else
        {
            currentShopDay = SaveLoadHandler.Load<DateTime>("ShopCurrentDay");
            // Example: with a stored day of tomorrow, the saved lists are loaded. With a stored
            // day of today or earlier, new stock is generated for the current pilot rank.
            if (currentShopDay.Date <= DateTime1945.Now.Date)
            {
                GetNewItemInShop(UserInfoDataWrapper.GetUserInfo().pilotRank, Clock.GetTheNextDay());
            }
            else
            {
                // Each loaded dictionary is wrapped in a new Dictionary, so the handler works on
                // its own instance.
                _listItemModuleAircraftInShop =
                    new Dictionary<AircraftKind, ItemModule>(SaveLoadHandler
                        .Load<Dictionary<AircraftKind, ItemModule>>("ListModuleAircraftInShop"));

                _listItemModuleWingmanInShop =
                    new Dictionary<WingmanKind, ItemModule>(SaveLoadHandler
                        .Load<Dictionary<WingmanKind, ItemModule>>("ListModuleWingmanInShop"));

                _listItemModuleDeviceInShop =
                    new Dictionary<DeviceKind, ItemModule>(SaveLoadHandler
                        .Load<Dictionary<DeviceKind, ItemModule>>("ListModuleDeviceInShop"));
            }
        }

        // The combo list is built here as well, so Start's null check sees it already filled.
        CreateListCombo();
    }

    /// <summary>
    /// A new rank offer puts the user's current pilot rank on sale. It is kept only in memory until
    /// SaveShopRankOffer runs.
    /// </summary>
    private void InitShopRank()
    {
        if (!SaveLoadHandler.Exist("ShopRankOfferInfo"))
        {
            shopRankOfferInfo = new ShopRankOfferInfo();
            shopRankOfferInfo.currentRankSellInShop = UserInfoHandler.Instance.UserInfo.pilotRank;
        }
        else
        {
            shopRankOfferInfo = SaveLoadHandler.Load<ShopRankOfferInfo>("ShopRankOfferInfo");
        }
    }

    /// <summary>
    /// Clock passes the new day, and it becomes the next stock refresh date. The ads counter is
    /// reset at the same time.
    /// </summary>
    private void ResetShopWhenStartNewDay(DateTime obj)
    {
        GetNewItemInShop(UserInfoDataWrapper.GetUserInfo().pilotRank, obj);
        ResetShopAds();
    }

    /// <summary>
    /// Replaces all three module stocks with lists built from rank, saves them and the target day,
    /// lights the module red dot, and then notifies listeners through OnResetShopModule.
    /// </summary>
    private void GetNewItemInShop(int rank, DateTime targetTime)
    {
        currentShopDay = targetTime;
        SaveLoadHandler.Save("ShopCurrentDay", currentShopDay);

        _listItemModuleAircraftInShop =
            new Dictionary<AircraftKind, ItemModule>(ShopWrapper.GetListItemModuleAircraft(rank));
        _listItemModuleWingmanInShop =
            new Dictionary<WingmanKind, ItemModule>(ShopWrapper.GetListItemModuleWingman(rank));
        _listItemModuleDeviceInShop =
            new Dictionary<DeviceKind, ItemModule>(ShopWrapper.GetListItemModuleDevice(rank));

        SaveListItemInShop(GameUnit.ModuleAircraft);
        SaveListItemInShop(GameUnit.ModuleWingman);
        SaveListItemInShop(GameUnit.ModuleDevice);
        PanelShop.ActiveRedDotNotifyTabShop(PanelShop.RedDotNotifyTab.RedDotModule);

        OnResetShopModule();
    }

    /// <summary>
    /// MinusMoney returns whether the gold could be taken. Only then is the item marked bought, the
    /// stock saved, the modules granted to the aircraft and the spend logged. A kind that is not in
    /// today's stock throws KeyNotFoundException.
    /// </summary>
    public bool BuyModuleAircraft(AircraftKind kind)
    {
        if (GameUnitWrapper.Instance.MinusMoney(_listItemModuleAircraftInShop[kind].GoldToBuy))
        {
            _listItemModuleAircraftInShop[kind].BoughtThisItem();
            SaveListItemInShop(GameUnit.ModuleAircraft);
            AircraftHandler.Instance.GetAircraftInfo(kind).AddModule(_listItemModuleAircraftInShop[kind].NumberOfModule);
            PersistentSingleton<GameStatistic>.Instance.logForServer +=
                "Gold -" + _listItemModuleAircraftInShop[kind].GoldToBuy + " buy module";
            PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same flow as BuyModuleAircraft, but for wingman stock and WingmanHandler.
    /// </summary>
    public bool BuyModuleWingman(WingmanKind kind)
    {
        if (GameUnitWrapper.Instance.MinusMoney(_listItemModuleWingmanInShop[kind].GoldToBuy))
        {
            _listItemModuleWingmanInShop[kind].BoughtThisItem();
            SaveListItemInShop(GameUnit.ModuleWingman);
            WingmanHandler.Instance.GetWingmanInfo(kind).AddModule(_listItemModuleWingmanInShop[kind].NumberOfModule);
            PersistentSingleton<GameStatistic>.Instance.logForServer +=
                "Gold -" + _listItemModuleWingmanInShop[kind].GoldToBuy + " buy module";
            PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same flow as BuyModuleAircraft, but for device stock and DeviceHandler.
    /// </summary>
    public bool BuyModuleDevice(DeviceKind kind)
    {
        if (GameUnitWrapper.Instance.MinusMoney(_listItemModuleDeviceInShop[kind].GoldToBuy))
        {
            _listItemModuleDeviceInShop[kind].BoughtThisItem();
            SaveListItemInShop(GameUnit.ModuleDevice);
            DeviceHandler.Instance.GetDeviceInfo(kind).AddModule(_listItemModuleDeviceInShop[kind].NumberOfModule);
            PersistentSingleton<GameStatistic>.Instance.logForServer +=
                "Gold -" + _listItemModuleDeviceInShop[kind].GoldToBuy + " buy module";
            PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes one stock dictionary under its own key. Any other GameUnit value saves nothing.
    /// </summary>
    private void SaveListItemInShop(GameUnit kind)
    {
        switch (kind)
        {
            case GameUnit.ModuleAircraft:
                SaveLoadHandler.Save("ListModuleAircraftInShop", _listItemModuleAircraftInShop);
                break;
            case GameUnit.ModuleWingman:
                SaveLoadHandler.Save("ListModuleWingmanInShop", _listItemModuleWingmanInShop);
                break;
            case GameUnit.ModuleDevice:
                SaveLoadHandler.Save("ListModuleDeviceInShop", _listItemModuleDeviceInShop);
                break;
        }
    }

    /// <summary>
    /// The list is fixed by the pilot rank at the time it is first built. A later rank change does
    /// not rebuild it while it holds entries.
    /// </summary>
    public List<ItemComboInShop> GetListComboInShop()
    {
        CreateListCombo();
        return listComboInShop;
    }

    private void CreateListCombo()
    {
        if (listComboInShop == null || listComboInShop.Count == 0)
        {
            listComboInShop = ShopWrapper.GetListComboInShop(UserInfoDataWrapper.GetUserInfo().pilotRank);
        }
    }

    /// <summary>
    /// Rolls the rewards of combo index, claims them, logs the event and fires WhenBuyComboSuccess,
    /// then returns the rolled list. No currency is taken here. An index outside listComboInShop
    /// throws.
    /// </summary>
    public List<ItemRewardData> BuyCombo(int index)
    {
        List<ItemRewardData> reward = new List<ItemRewardData>();
        int numberOfReward = listComboInShop[index].lstItem.Count;
        for (int i = 0; i < numberOfReward; i++)
        {
            // Unity's float Range includes both ends, so rda lies in [0, 0.99]. An item with ratio
            // 0.5 drops about half the time, one with ratio 1 always drops, and one with ratio 0
            // never drops.
            float rda = UnityEngine.Random.Range(0f, 0.99f);
            if (rda < listComboInShop[index].lstItem[i].ratio)
            {
                // The int overload excludes the upper bound, hence max + 1. With min 2 and max 5,
                // numb is 2, 3, 4 or 5.
                int numb = UnityEngine.Random.Range(listComboInShop[index].lstItem[i].min,
                    listComboInShop[index].lstItem[i].max + 1);
                switch (listComboInShop[index].lstItem[i].kind)
                {
                    case GameUnit.Energy:
                    case GameUnit.Money:
                    case GameUnit.Gem:
                    case GameUnit.HonorPoint:
                    case GameUnit.ModuleGoldenAircraft:
                    case GameUnit.ModuleGoldenWingman:
                    case GameUnit.ModuleGoldenDevice:
                        // Plain currencies and golden modules give a single reward, and only when
                        // the rolled amount is positive.
                        if (numb > 0)
                        {
                            ItemRewardData itemReward = new ItemRewardData(listComboInShop[index].lstItem[i].kind,
                                numb);
                            reward.Add(itemReward);
                        }

                        break;
                    case GameUnit.ModuleAircraft:
                        // numb is split across numberOfKind entries. With numberOfKind 0, the
                        // target array is empty, Array.Copy copies nothing and the loop below adds
                        // no reward.
                        int[] numberOfModuleForEachKind =
                            new int[listComboInShop[index].lstItem[i].numberOfKind];
                        Array.Copy(
                            GetNumberOfAllModule(numb, listComboInShop[index].lstItem[i].numberOfKind),
                            numberOfModuleForEachKind, listComboInShop[index].lstItem[i].numberOfKind);
                        List<int> upgradeLevels = new List<int>();
                        int numberOfAciraftUsing =
                            AircraftHandler.Instance.GetAircraftIndexThatUsingInGame().Length;
                        List<int> indexOfListUnlockedAircraft =
                            new List<int>(AircraftHandler.Instance.GetAircraftIndexThatUsingInGame());
                        // Shuffling and then taking the first numberOfKind entries gives distinct
                        // random aircraft. numberOfKind must not exceed the number of aircraft in
                        // use, or the indexer throws.
                        indexOfListUnlockedAircraft.Shuffle();
                        for (int j = 0; j < numberOfModuleForEachKind.Length; j++)
                        {
                            int indexOfLockAircraft = indexOfListUnlockedAircraft[j];
                            upgradeLevels.Add(indexOfLockAircraft);

                            ItemRewardData itemReward =
                                new ItemRewardData(listComboInShop[index].lstItem[i].kind,
                                    numberOfModuleForEachKind[j], indexOfLockAircraft);
                            reward.Add(itemReward);
                        }

                        break;
                    case GameUnit.ModuleWingman:
                        int[] numberOfModuleForEachKind2 =
                            new int[listComboInShop[index].lstItem[i].numberOfKind];
                        Array.Copy(GetNumberOfAllModule(numb, listComboInShop[index].lstItem[i].numberOfKind),
                            numberOfModuleForEachKind2, listComboInShop[index].lstItem[i].numberOfKind);
                        List<int> upgradeLevels2 = new List<int>();
                        int numberOfWingmanUsing =
                            WingmanHandler.Instance.GetWingmanIndexThatUsingInGame().Length;
                        List<int> indexOfListUnlockedWingman =
                            new List<int>(WingmanHandler.Instance.GetWingmanIndexThatUsingInGame());
                        // Distinct random wingmen, picked the same way as aircraft. The same limit
                        // applies to numberOfKind.
                        indexOfListUnlockedWingman.Shuffle();
                        for (int j = 0; j < numberOfModuleForEachKind2.Length; j++)
                        {
                            int indexOfLockWingman = indexOfListUnlockedWingman[j];
                            upgradeLevels2.Add(indexOfLockWingman);

                            ItemRewardData itemReward =
                                new ItemRewardData(listComboInShop[index].lstItem[i].kind,
                                    numberOfModuleForEachKind2[j], indexOfLockWingman);
                            reward.Add(itemReward);
                        }

                        break;
                    case GameUnit.ModuleDevice:
                        int[] numberOfModuleForEachKind3 =
                            new int[listComboInShop[index].lstItem[i].numberOfKind];
                        Array.Copy(GetNumberOfAllModule(numb, listComboInShop[index].lstItem[i].numberOfKind),
                            numberOfModuleForEachKind3, listComboInShop[index].lstItem[i].numberOfKind);
                        int numberOfDeviceUsing =
                            DeviceHandler.Instance.GetDeviceIndexThatUsingInGame().Length;
                        List<int> upgradeLevels3 = new List<int>();
                        List<int> indexOfListUnlockedDevice =
                            new List<int>(DeviceHandler.Instance.GetDeviceIndexThatUsingInGame());
                        // Distinct random devices, picked the same way as aircraft. The same limit
                        // applies to numberOfKind.
                        indexOfListUnlockedDevice.Shuffle();
                        for (int j = 0; j < numberOfModuleForEachKind3.Length; j++)
                        {
                            int indexOfLockDevice = indexOfListUnlockedDevice[j];
                            upgradeLevels3.Add(indexOfLockDevice);

                            ItemRewardData itemReward =
                                new ItemRewardData(listComboInShop[index].lstItem[i].kind,
                                    numberOfModuleForEachKind3[j], indexOfLockDevice);
                            reward.Add(itemReward);
                        }

                        break;
                    case GameUnit.Boost:
                        int[] numberOfModuleForEachKind4 =
                            new int[listComboInShop[index].lstItem[i].numberOfKind];
                        Array.Copy(GetNumberOfAllModule(numb, listComboInShop[index].lstItem[i].numberOfKind),
                            numberOfModuleForEachKind4, listComboInShop[index].lstItem[i].numberOfKind);
                        List<int> upgradeLevels4 = new List<int>();
                        // Boost targets are every BoosterKind position, from 0 to the enum's name
                        // count minus 1, shuffled the same way.
                        int numberOfBoostUsing = Enum.GetNames(typeof(BoosterKind)).Length;
                        List<int> indexOfListUnlockedBoost = new List<int>();
                        for (int j = 0; j < numberOfBoostUsing; ++j)
                        {
                            indexOfListUnlockedBoost.Add(j);
                        }

                        indexOfListUnlockedBoost.Shuffle();
                        for (int j = 0; j < numberOfModuleForEachKind4.Length; j++)
                        {
                            int indexOfLockBoost = indexOfListUnlockedBoost[j];
                            upgradeLevels4.Add(indexOfLockBoost);

                            ItemRewardData itemReward =
                                new ItemRewardData(listComboInShop[index].lstItem[i].kind,
                                    numberOfModuleForEachKind4[j], indexOfLockBoost);
                            reward.Add(itemReward);
                        }

                        break;
                    case GameUnit.CraftAircraft:
                        int[] numberOfModuleForEachKind5 =
                            new int[listComboInShop[index].lstItem[i].numberOfKind];
                        Array.Copy(GetNumberOfAllModule(numb, listComboInShop[index].lstItem[i].numberOfKind),
                            numberOfModuleForEachKind5, listComboInShop[index].lstItem[i].numberOfKind);
                        int numberOfAircraftCraft =
                            AircraftHandler.Instance.GetAircraftIndexThatCraft().Length;
                        List<int> upgradeLevels5 = new List<int>();

                        // Candidates come from the aircraft craft list converted to int.
                        // numberOfKind must not exceed its length.
                        List<int> list_AircraftCraft = new List<int>();
                        for (int j = 0; j < numberOfAircraftCraft; ++j)
                        {
                            list_AircraftCraft.Add((int)AircraftHandler.Instance.GetAircraftIndexThatCraft()[j]);
                        }

                        list_AircraftCraft.Shuffle();

                        for (int j = 0; j < numberOfModuleForEachKind5.Length; j++)
                        {
                            int indexOfModule = list_AircraftCraft[j];
                            upgradeLevels5.Add(indexOfModule);

                            ItemRewardData itemReward =
                                new ItemRewardData(listComboInShop[index].lstItem[i].kind,
                                    numberOfModuleForEachKind5[j], indexOfModule);
                            reward.Add(itemReward);
                        }

                        break;
                    case GameUnit.CraftWingman:
                        int[] numberOfModuleForEachKind6 =
                            new int[listComboInShop[index].lstItem[i].numberOfKind];
                        Array.Copy(GetNumberOfAllModule(numb, listComboInShop[index].lstItem[i].numberOfKind),
                            numberOfModuleForEachKind6, listComboInShop[index].lstItem[i].numberOfKind);
                        int numberOfWingmanCraft =
                            WingmanHandler.Instance.GetCraftWingmanThatUsingInGame().Length;

                        List<int> upgradeLevels6 = new List<int>();

                        // Candidates come from the wingman craft list in use, converted to int.
                        List<int> list_WingmanCraft = new List<int>();
                        for (int j = 0; j < numberOfWingmanCraft; ++j)
                        {
                            list_WingmanCraft.Add((int)WingmanHandler.Instance.GetCraftWingmanThatUsingInGame()[j]);
                        }

                        list_WingmanCraft.Shuffle();

                        for (int j = 0; j < numberOfModuleForEachKind6.Length; j++)
                        {
                            int indexOfModule = list_WingmanCraft[j];
                            upgradeLevels6.Add(indexOfModule);

                            ItemRewardData itemReward =
                                new ItemRewardData(listComboInShop[index].lstItem[i].kind,
                                    numberOfModuleForEachKind6[j], indexOfModule);
                            reward.Add(itemReward);
                        }

                        break;
                    case GameUnit.CraftDevice:
                        int[] numberOfModuleForEachKind7 =
                            new int[listComboInShop[index].lstItem[i].numberOfKind];
                        Array.Copy(GetNumberOfAllModule(numb, listComboInShop[index].lstItem[i].numberOfKind),
                            numberOfModuleForEachKind7, listComboInShop[index].lstItem[i].numberOfKind);
                        int numberOfDeviceCraft =
                            DeviceHandler.Instance.GetCraftDeviceThatUsingInGame().Length;
                        List<int> upgradeLevels7 = new List<int>();

                        // Candidates come from the device craft list in use, converted to int.
                        List<int> list_DeviceCraft = new List<int>();
                        for (int j = 0; j < numberOfDeviceCraft; ++j)
                        {
                            list_DeviceCraft.Add((int)DeviceHandler.Instance.GetCraftDeviceThatUsingInGame()[j]);
                        }

                        list_DeviceCraft.Shuffle();

                        for (int j = 0; j < numberOfModuleForEachKind7.Length; j++)
                        {
                            int indexOfDevice = list_DeviceCraft[j];
                            upgradeLevels7.Add(indexOfDevice);

                            ItemRewardData itemReward =
                                new ItemRewardData(listComboInShop[index].lstItem[i].kind,
                                    numberOfModuleForEachKind7[j], indexOfDevice);
                            reward.Add(itemReward);
                        }

                        break;


                    default:
                        break;
                }
            }
        }


        // Rewards are granted only after every item has been rolled, in the order they were added.
        ClaimReward(reward);
        PersistentSingleton<GameStatistic>.Instance.logForServer +=
            "Change many in open chest " + index;
        PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
        WhenBuyComboSuccess(index);
        return reward;
    }

    /// <summary>
    /// Loads the counter once. When nothing is saved, it starts at 0 and is saved immediately.
    /// </summary>
    public int GetCurrentShopAdsIndex()
    {
        if (currentShopAdsIndex == -999)
        {
            if (!SaveLoadHandler.Exist("ShopAdsCurrentItemIndex"))
            {
                currentShopAdsIndex = 0;
                SaveLoadHandler.Save("ShopAdsCurrentItemIndex", currentShopAdsIndex);
            }
            else
            {
                currentShopAdsIndex = SaveLoadHandler.Load<int>("ShopAdsCurrentItemIndex");
            }
        }

        return currentShopAdsIndex;
    }

    /// <summary>
    /// Sets the counter back to 0, lights the container red dot, saves, and notifies listeners
    /// through OnResetShopAds.
    /// </summary>
    public void ResetShopAds()
    {
        currentShopAdsIndex = 0;
        PanelShop.ActiveRedDotNotifyTabShop(PanelShop.RedDotNotifyTab.RedDotContainer);
        SaveLoadHandler.Save("ShopAdsCurrentItemIndex", currentShopAdsIndex);

        OnResetShopAds();
    }

    /// <summary>
    /// Splits amount into numberOfModule parts. All parts but the last get amount / numberOfModule,
    /// and the last part takes the remainder. Example: 10 over 3 gives [3, 3, 4]. 2 over 3 gives
    /// [0, 0, 2], so parts can be zero. A count of 0 is treated as 1 and gives [amount].
    /// </summary>
    private int[] GetNumberOfAllModule(int amount, int numberOfModule)
    {
        if (numberOfModule == 0)
        {
            numberOfModule = 1;
        }

        int[] numberOfModuleReward = new int[numberOfModule];
        int avg = amount / numberOfModule;
        int valueAdd = 0;
        for (int i = 0; i < numberOfModule - 1; i++)
        {
            numberOfModuleReward[i] = avg;
            valueAdd += avg;
        }

        numberOfModuleReward[numberOfModule - 1] = amount - valueAdd;
        return numberOfModuleReward;
    }

    /// <summary>
    /// Only combo index 3 advances the ads counter. The increment works on the in-memory field, so
    /// GetCurrentShopAdsIndex or ResetShopAds should have set it first.
    /// </summary>
    public void WhenBuyComboSuccess(int index)
    {
        if (index == 3)
        {
            currentShopAdsIndex++;
            SaveLoadHandler.Save("ShopAdsCurrentItemIndex", currentShopAdsIndex);
        }

        OnBuyComboCompleted(index);
    }

    public void BuyGem(int index, Vector3 pos, UnityAction<Vector3> callBackPosition)
    {
        // The regular gem package from the sheet row. Its product ID has no case in
        // OnPurchaseSuccess.
        IAPController.Instance.Purchase(ShopGemSheet.Get(index).packageName, callBack, pos, callBackPosition);
    }

    public void BuyGemSale(int index, Vector3 pos, UnityAction<Vector3> callBackPosition)
    {
        // The sale-off package name. A successful purchase reaches OnPurchaseSuccess, which
        // records the sale and raises OnBuyShopGemSaleOff.
        IAPController.Instance.Purchase(ShopGemSheet.Get(index).packageNameSaleOff, callBack, pos, callBackPosition);
    }


    /// <summary>
    /// Gold is added only when MinusGem reports that the row's gem price was taken. The return
    /// value tells the caller whether the exchange happened.
    /// </summary>
    public bool BuyGold(int index)
    {
        bool reward = false;
        reward = GameUnitWrapper.Instance.MinusGem(ShopGoldSheet.Get(index).gems);
        if (reward)
        {
            GameUnitWrapper.Instance.AddMoney(ShopGoldSheet.Get(index).gold);
            PersistentSingleton<GameStatistic>.Instance.logForServer +=
                "Gem -" + ShopGoldSheet.Get(index).gems + ", " +
                "Gold +" + ShopGoldSheet.Get(index).gold + " buy gold";
            PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
        }

        return reward;
    }

    /// <summary>
    /// Each reward's kind, module index and amount go to RewardConverter one at a time.
    /// </summary>
    public void ClaimReward(List<ItemRewardData> reward)
    {
        int number = reward.Count;
        for (int i = 0; i < number; i++)
        {
            RewardConverter.ClaimReward(reward[i].kind, reward[i].kindOfModule, reward[i].amount);
        }
    }

    /// <summary>
    /// Returns the saved package for kind. Without a saved one, the string constructor creates it,
    /// marks it unlocked and saves it.
    /// </summary>
    public OfferPackage GetOfferInfo(OfferKind kind)
    {
        OfferPackage info =new OfferPackage();
        if (SaveLoadHandler.Exist(kind.ToString()))
        {
            info = SaveLoadHandler.Load<OfferPackage>(kind.ToString());
        }
        else
        {
            info = new OfferPackage(kind.ToString());
        }

        return info;
    }

    public void BuyOffer(OfferKind kind, UnityAction<string> callBack)
    {
        // The product ID comes from the offer row's sale product ID, through ShopOfferWrapper.
        IAPController.Instance.Purchase(ShopOfferWrapper.GetProductID(kind), callBack);
    }

    public void BuyXmasEventOffer(XmasIAPKind kind, UnityAction<string> callBack)
    {
        IAPController.Instance.Purchase(XmasEventInfoWrapper.GetIAPProductID(kind), callBack);
    }

    public void BuyCombatEventOffer(CombatEventIAPKind kind, UnityAction<string> callBack)
    {
        IAPController.Instance.Purchase(CombatEventWrapper.GetIAPProductID(kind), callBack);
    }
    #endregion

    #region ShopSpecialSales

    #region Rank

    /// <summary>
    /// Puts the user's current rank on sale from today and saves. Reading ShopRankOffer here also
    /// runs CheckOfferDate first.
    /// </summary>
    public void UserGetNewRank()
    {
        ShopRankOffer.currentRankSellInShop = UserInfoHandler.Instance.UserInfo.pilotRank;
        ShopRankOffer.lastSellDate = DateTime.Now.Date;
        SaveShopRankOffer();
    }

    /// <summary>
    /// Records the rank on sale as bought. -1 then means nothing is on sale, until CheckOfferDate
    /// or UserGetNewRank picks a rank again.
    /// </summary>
    public void BuyOffer()
    {
        ShopRankOffer.listRankBought.Add(ShopRankOffer.currentRankSellInShop);
        ShopRankOffer.currentRankSellInShop = -1;
        SaveShopRankOffer();
    }

    /// <summary>
    /// Does nothing at pilot rank 0. Once more than 3 days have passed since the last sale date,
    /// the highest unbought rank from the current rank down to 0 is put on sale and saved. With
    /// rank 5 and ranks 5 and 4 bought, rank 3 is offered.
    /// </summary>
    public void CheckOfferDate()
    {
        if (UserInfoHandler.Instance.UserInfo.pilotRank == 0)
        {
            return;
        }

        if ((DateTime1945.Now.Date.Subtract(shopRankOfferInfo.lastSellDate)) > TimeSpan.FromDays(3))
        {
            // When the number of ranks bought equals the pilot rank, no new offer is picked and
            // the sale date stays unchanged.
            if (shopRankOfferInfo.listRankBought.Count == UserInfoHandler.Instance.UserInfo.pilotRank)
            {
                return;
            }

            shopRankOfferInfo.currentRankSellInShop = UserInfoHandler.Instance.UserInfo.pilotRank;
            // If every rank from the current one down to 0 is bought, the current rank set just
            // above stays. A pick of 0 counts as not selling in IsSellingRankOffer.
            for (int i = UserInfoHandler.Instance.UserInfo.pilotRank; i >= 0; --i)
            {
                if (!shopRankOfferInfo.listRankBought.Contains(i))
                {
                    shopRankOfferInfo.currentRankSellInShop = i;
                    break;
                }
            }

            shopRankOfferInfo.lastSellDate = DateTime.Now.Date;
            SaveShopRankOffer();
        }
        else if ((DateTime1945.Now.Date.Subtract(shopRankOfferInfo.lastSellDate)) > TimeSpan.FromDays(1))
        {
            if (shopRankOfferInfo.currentRankSellInShop > 0)
            {
                shopRankOfferInfo.currentRankSellInShop = -1;
            }
        }
    }

    /// <summary>
    /// Reading ShopRankOffer runs CheckOfferDate first. Only a rank above 0 counts as an offer on
    /// sale.
    /// </summary>
    public bool IsSellingRankOffer()
    {
        if (ShopRankOffer.currentRankSellInShop <= 0)
        {
            return false;
        }

        return true;
    }

    public void SaveShopRankOffer()
    {
        SaveLoadHandler.Save("ShopRankOfferInfo", shopRankOfferInfo);
    }

    #endregion

    #region Five Star

    /// <summary>
    /// True only on Tuesday, Thursday and Saturday of DateTime1945's current day.
    /// </summary>
    private bool IsInCanSoldDays()
    {
        return DateTime1945.Now.DayOfWeek == DayOfWeek.Tuesday ||
               DateTime1945.Now.DayOfWeek == DayOfWeek.Thursday ||
               DateTime1945.Now.DayOfWeek == DayOfWeek.Saturday;
    }

    /// <summary>
    /// The day check comes first, so on other days the FiveStarOffer getter is not touched and
    /// picks or saves nothing.
    /// </summary>
    public bool IsShowFiveStarPack()
    {
        if (!IsInCanSoldDays())
        {
            return false;
        }

        if (FiveStarOffer == null)
        {
            return false;
        }

        if (FiveStarOffer.isBought)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Keeps every five-star offer index whose aircraft, wingman and device are all not yet bought.
    /// It shuffles those and saves the first as the new offer. When no index qualifies, the field
    /// is set to null and nothing is saved.
    /// </summary>
    private void SetFiveStarOffer()
    {
        int numOfFiveStar = EquipmentOfferMechanim.GetNumberOfOfferFiveStar();
        List<int> filterOffer = new List<int>();
        for (int i = 0; i < numOfFiveStar; ++i)
        {
            //Check if bouht equip in pack => don't get pack
            if (AircraftHandler.Instance.GetAircraftInfo(EquipmentOfferMechanim.GetAircraftKind(i)).state ==
                EquipmentState.Bought
                || WingmanHandler.Instance.GetWingmanInfo(EquipmentOfferMechanim.GetListWingmanKind(i)).state ==
                EquipmentState.Bought
                || DeviceHandler.Instance.GetDeviceInfo(EquipmentOfferMechanim.GetListDeviceKind(i)).state ==
                EquipmentState.Bought)
            {
                continue;
            }

            filterOffer.Add(i);
        }

        if (filterOffer.Count > 0)
        {
            filterOffer.Shuffle();
            fiveStarOffer = new EquipmentOfferImpl(EquipmentOfferMechanim.GetOfferID(filterOffer[0]));
            SaveFiveStarOffer();
        }
        else
        {
            fiveStarOffer = null;
        }
    }

    /// <summary>
    /// Uses the field directly, so FiveStarOffer must have been read and be non-null before this
    /// call.
    /// </summary>
    public void BoughtFiveStarOffer()
    {
        fiveStarOffer.isBought = true;
        SaveFiveStarOffer();
    }

    private void SaveFiveStarOffer()
    {
        SaveLoadHandler.Save("FiveStarOffer", fiveStarOffer);
    }

    #endregion

    /// <summary>
    /// Removes the subscriptions made in Start, so the day-change event and the purchase callback
    /// stop reaching this handler once it is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        Clock.OnStartNewDay -= ResetShopWhenStartNewDay;

        callBack -= OnPurchaseSuccess;
    }
}

/// <summary>
/// Maps an offer kind to the sale product ID of its sheet row, which is the ID BuyOffer purchases.
/// </summary>
public class ShopOfferWrapper
{
    public static string GetProductID(OfferKind kind)
    {
        return ShopOfferInitInfoSheet.Get(kind.ToString()).productIDSale;
    }
}
#endregion

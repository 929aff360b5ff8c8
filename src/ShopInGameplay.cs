/*
 * Turns the shop config sheets into item objects for the gameplay shop: gem packs, gem-to-gold
 * exchanges, daily module offers, combo containers, and the weekly craft trio. ShopWrapper's
 * static methods read the sheets by index or by enumerating them. The daily module methods all
 * build on GetListItemModule and then draw random kinds from the lists the handler singletons
 * return. GetCraftAircraftKindInComboShop keeps one CraftKindInShopCombo in SaveLoadHandler under
 * a fixed key and replaces it only when the stored date falls in an earlier week. ItemComboInShop
 * turns one container row into reward slots, split into above, below and small-chance groups.
 */
using System;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;

public class ShopWrapper
{
    /// <summary>
    /// Reads rows by the keys 0 to Count-1, so the gem sheet must be keyed by those consecutive
    /// integers. An empty sheet gives an empty list.
    /// </summary>
    public static List<ItemGemInShop> GetListItemGemInShop()
    {
        List<ItemGemInShop> listItems = new List<ItemGemInShop>();
        int amountItem = ShopGemSheet.GetDictionary().Count;
        for (int i = 0; i < amountItem; i++)
        {
            // Name, gem amount, IAP price text and package name are copied as read. The price
            // stays a string.
            var item = new ItemGemInShop(ShopGemSheet.Get(i).name, ShopGemSheet.Get(i).gems, ShopGemSheet.Get(i).moneyIAP, ShopGemSheet.Get(i).packageName);
            listItems.Add(item);
        }
        return listItems;
    }


    #region -Version_2.0.0-

    /// <summary>
    /// Walks the gold sheet by index in the same way as the gem sheet. Each entry pairs a gem cost
    /// with the gold it gives.
    /// </summary>
    public static List<ItemExchangeGemToGold> GetListItemExchangeGemToGold()
    {
        List<ItemExchangeGemToGold> listItems = new List<ItemExchangeGemToGold>();
        int amountItem = ShopGoldSheet.GetDictionary().Count;
        for (int i = 0; i < amountItem; i++)
        {
            var item = new ItemExchangeGemToGold(ShopGoldSheet.Get(i).name, ShopGoldSheet.Get(i).gems, ShopGoldSheet.Get(i).gold);
            listItems.Add(item);
        }
        return listItems;
    }

    /// <summary>
    /// Makes one entry per module-sheet row, taking the per-rank columns at index rank. rank must
    /// be a valid index into both per-rank arrays of every row, or the array access throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static List<ItemModuleInShop> GetListItemModule(int rank = 0)
    {
        List<ItemModuleInShop> listItems = new List<ItemModuleInShop>();
        int amountItem = ShopModuleSheet.GetDictionary().Count;
        for (int i = 0; i < amountItem; i++)
        {
            // Enum.Parse throws ArgumentException when the kind text matches no GameUnit member
            // name.
            var item = new ItemModuleInShop((GameUnit)Enum.Parse(typeof(GameUnit), ShopModuleSheet.Get(i).kind)
                                            , ShopModuleSheet.Get(i).numberOfModuleKindEachDay
                                            , ShopModuleSheet.Get(i).numberOfEachModulePerRank[rank]
                                            , ShopModuleSheet.Get(i).goldToBuyPerRank[rank]);
            listItems.Add(item);
        }
        return listItems;
    }


    /// <summary>
    /// Uses the first ModuleAircraft row for the rank. It offers that row's
    /// NumberOfModuleKindEachDay aircraft, and each one gets the same module count and gold price.
    /// With no such row the dictionary comes back empty.
    /// </summary>
    public static Dictionary<AircraftKind, ItemModule> GetListItemModuleAircraft(int rank = 0)
    {
        Dictionary<AircraftKind, ItemModule> dictionary = new Dictionary<AircraftKind, ItemModule>();
        List<ItemModuleInShop> list = new List<ItemModuleInShop>(GetListItemModule(rank));
        int aircraftAmount = Singleton<AircraftHandler>.Instance.GetAircraftIndexThatUsingInGame().Length;
        List<int> listIndexOfAircraft = new List<int>(Singleton<AircraftHandler>.Instance.GetAircraftIndexThatUsingInGame());
        // Shuffling before taking the first N entries picks a random subset each call. For
        // example, in-game [2,5,7,9] shuffled to [7,2,9,5] with N = 2 gives aircraft 7 and 2.
        listIndexOfAircraft.Shuffle();
        AircraftKind aircraft = AircraftKind.BoeingP26Peashooter;
        foreach (var item in list)
        {
            if (item.KindModule == GameUnit.ModuleAircraft)
            {
                // N must not exceed the number of in-game aircraft, or listIndexOfAircraft[i]
                // throws ArgumentOutOfRangeException. A repeated index in the handler's array
                // would make dictionary.Add throw on the duplicate key.
                for (int i = 0; i < item.NumberOfModuleKindEachDay; i++)
                {
                    // The int is cast straight to AircraftKind, so the handler's values must match
                    // the enum values.
                    aircraft = (AircraftKind)listIndexOfAircraft[i];
                    var menuItem = new ItemModule(item.NumberItemOfEachModule, item.GoldToBuy);
                    dictionary.Add(aircraft, menuItem);
                }
                // Stops after the first matching row, so any later ModuleAircraft rows are
                // ignored.
                break;
            }
        }
        return dictionary;
    }


    /// <summary>
    /// Works like the aircraft version but uses the ModuleWingman row and the wingman handler's
    /// list. The same limits on N and duplicates hold.
    /// </summary>
    public static Dictionary<WingmanKind, ItemModule> GetListItemModuleWingman(int rank = 0)
    {
        Dictionary<WingmanKind, ItemModule> dictionary = new Dictionary<WingmanKind, ItemModule>();
        List<ItemModuleInShop> list = new List<ItemModuleInShop>(GetListItemModule(rank));
        int wingmanAmount = Singleton<WingmanHandler>.Instance.GetWingmanIndexThatUsingInGame().Length;
        WingmanKind wingman = WingmanKind.P47Thunderbolt;
        List<int> listIndexOfWingman = new List<int>(Singleton<WingmanHandler>.Instance.GetWingmanIndexThatUsingInGame());
        listIndexOfWingman.Shuffle();

        foreach (var item in list)
        {
            if (item.KindModule == GameUnit.ModuleWingman)
            {
                for (int i = 0; i < item.NumberOfModuleKindEachDay; i++)
                {
                    wingman = (WingmanKind)listIndexOfWingman[i];
                    var menuItem = new ItemModule(item.NumberItemOfEachModule, item.GoldToBuy);
                    dictionary.Add(wingman, menuItem);
                }
                break;
            }
        }
        return dictionary;
    }

    /// <summary>
    /// Works like the aircraft version but uses the ModuleDevice row and the device handler's list.
    /// The same limits on N and duplicates hold.
    /// </summary>
    public static Dictionary<DeviceKind, ItemModule> GetListItemModuleDevice(int rank = 0)
    {
        Dictionary<DeviceKind, ItemModule> dictionary = new Dictionary<DeviceKind, ItemModule>();
        List<ItemModuleInShop> list = new List<ItemModuleInShop>(GetListItemModule(rank));
        int deviceAmount = Singleton<DeviceHandler>.Instance.GetDeviceIndexThatUsingInGame().Length;
        int amountOfAllDevice = Enum.GetNames(typeof(DeviceKind)).Length;
        DeviceKind device = DeviceKind.Missile;
        List<int> listIndexOfDevice = new List<int>(Singleton<DeviceHandler>.Instance.GetDeviceIndexThatUsingInGame());
        listIndexOfDevice.Shuffle();

        foreach (var item in list)
        {
            if (item.KindModule == GameUnit.ModuleDevice)
            {
                for (int i = 0; i < item.NumberOfModuleKindEachDay; i++)
                {
                    device = (DeviceKind)listIndexOfDevice[i];
                    var menuItem = new ItemModule(item.NumberItemOfEachModule, item.GoldToBuy);
                    dictionary.Add(device, menuItem);
                }
                break;
            }
        }
        return dictionary;
    }

    /// <summary>
    /// Builds one combo per ShopContainerSheet entry, in the order the sheet dictionary enumerates
    /// them.
    /// </summary>
    public static List<ItemComboInShop> GetListComboInShop(int rank)
    {
        List<ItemComboInShop> listItems = new List<ItemComboInShop>();
        foreach (var item in ShopContainerSheet.GetDictionary())
        {
            var shop = new ItemComboInShop(item.Value);
            listItems.Add(shop);
        }

        return listItems;
    }

    /// <summary>
    /// Returns the aircraft, wingman and device craft kinds shown in the combo shop for the current
    /// week. The trio is created on first use, reloaded within the same week, and rerolled when a
    /// new week starts.
    /// </summary>
    public static CraftKindInShopCombo GetCraftAircraftKindInComboShop()
    {
        AircraftKind aircraftKind = AircraftKind.AradoAr195;
        WingmanKind wingmanKind = WingmanKind.AlbatrosDIII;
        DeviceKind deviceKind = DeviceKind.B52;

        int aircraftLength = Singleton<AircraftHandler>.Instance.GetAircraftIndexThatCraft().Length;
        int wingmanLength = Singleton<WingmanHandler>.Instance.GetCraftWingmanThatUsingInGame().Length;
        int deviceLength = Singleton<DeviceHandler>.Instance.GetCraftDeviceThatUsingInGame().Length;

        List<AircraftKind> listCraftAircraft = new List<AircraftKind>(Singleton<AircraftHandler>.Instance.GetAircraftIndexThatCraft());
        List<WingmanKind> listCraftWingman = new List<WingmanKind>(Singleton<WingmanHandler>.Instance.GetCraftWingmanThatUsingInGame());
        List<DeviceKind> listCraftDevice = new List<DeviceKind>(Singleton<DeviceHandler>.Instance.GetCraftDeviceThatUsingInGame());

        CraftKindInShopCombo obj = null;

        // First run: each pick is uniform over its handler's array, because Random.Range(int,int)
        // excludes the maximum. Each array must be non-empty, or the index 0 that Range returns
        // fails.
        if (!SaveLoadHandler.Exist("CraftAircraftKindInComboShopEachWeek"))
        {
            aircraftKind = Singleton<AircraftHandler>.Instance.GetAircraftIndexThatCraft()[UnityEngine.Random.Range(0, aircraftLength)];
            wingmanKind = Singleton<WingmanHandler>.Instance.GetCraftWingmanThatUsingInGame()[UnityEngine.Random.Range(0, wingmanLength)];
            deviceKind = Singleton<DeviceHandler>.Instance.GetCraftDeviceThatUsingInGame()[UnityEngine.Random.Range(0, deviceLength)];

            obj = GetNewCraftKindInShop(DateTime1945.Now, aircraftKind, wingmanKind, deviceKind);

        }
        else
        {
            // Within the same week the loaded object is returned as is, without saving, so
            // repeated calls return the same trio.
            obj = SaveLoadHandler.Load<CraftKindInShopCombo>("CraftAircraftKindInComboShopEachWeek");

            AircraftKind oldKindAircraft = obj.aircraftKind;
            WingmanKind oldKindWingman = obj.wingmanKind;
            DeviceKind oldKindDevice = obj.deviceKind;

            // In a new week, each category with more than one option first drops last week's pick,
            // so the new pick differs. For example, [A,B,C] with old B becomes [A,C] after
            // shuffling, giving A or C.
            if (!DateTime1945.IsDatesInSameWeek(obj.currentDate, DateTime1945.Now))
            {
                if (aircraftLength > 1)
                {
                    listCraftAircraft.Remove(oldKindAircraft);
                    listCraftAircraft.Shuffle();
                    aircraftKind = listCraftAircraft[0];
                }
                else
                {
                    // With only one craftable aircraft, last week's kind is kept.
                    aircraftKind = oldKindAircraft;
                }

                // Wingman
                if (wingmanLength > 1)
                {
                    listCraftWingman.Remove(oldKindWingman);
                    listCraftWingman.Shuffle();
                    wingmanKind = listCraftWingman[0];
                }
                else
                {
                    wingmanKind = oldKindWingman;
                }

                // Device
                if (deviceLength > 1)
                {
                    listCraftDevice.Remove(oldKindDevice);
                    listCraftDevice.Shuffle();
                    deviceKind = listCraftDevice[0];
                }
                else
                {
                    deviceKind = oldKindDevice;
                }

                // The new trio is saved with the current date, which starts the week count again.
                obj = GetNewCraftKindInShop(DateTime1945.Now, aircraftKind, wingmanKind, deviceKind);
            }
        }


        return obj;
    }

    /// <summary>
    /// Stamps the object with DateTime1945.Now and saves it under the key
    /// GetCraftAircraftKindInComboShop checks, so the next call loads it instead of rolling again.
    /// </summary>
    private static CraftKindInShopCombo GetNewCraftKindInShop(DateTime date, AircraftKind aircraft, WingmanKind wingman, DeviceKind device)
    {
        CraftKindInShopCombo obj = new CraftKindInShopCombo(DateTime1945.Now, aircraft, wingman, device);
        SaveLoadHandler.Save<CraftKindInShopCombo>("CraftAircraftKindInComboShopEachWeek", obj);
        return obj;
    }

    #endregion
}

/// <summary>
/// One gem pack as read from the sheet. Its properties can be set only in the constructor.
/// </summary>
public class ItemGemInShop
{
    public ItemGemInShop(string name, int gem, string moneyToBuy, string packageName)
    {
        this.Name = name;
        this.Gem = gem;
        this.MoneyToBuy = moneyToBuy;
        this.PackageName = packageName;
    }

    public string Name { get; private set; }
    public int Gem { get; private set; }
    public string MoneyToBuy { get; private set; }
    public string PackageName { get; private set; }
}

public class ItemExchangeGemToGold
{
    public ItemExchangeGemToGold(string name, int gem, int gold)
    {
        this.Name = name;
        this.Gem = gem;
        this.Gold = gold;
    }

    public string Name { get; private set; }
    public int Gem { get; private set; }
    public int Gold { get; private set; }
}

/// <summary>
/// One module-sheet row resolved for a single rank: how many kinds are offered per day, how many
/// modules of each kind, and the gold price.
/// </summary>
public class ItemModuleInShop
{
    public ItemModuleInShop(GameUnit kind, int numberOfModuleKind, int numberOfItem, int goldToBuy)
    {
        this.KindModule = kind;
        this.NumberOfModuleKindEachDay = numberOfModuleKind;
        this.NumberItemOfEachModule = numberOfItem;
        this.GoldToBuy = goldToBuy;
    }

    public GameUnit KindModule { get; private set; }
    public int NumberOfModuleKindEachDay { get; private set; }
    public int NumberItemOfEachModule { get; private set; }
    public int GoldToBuy { get; private set; }

}


/// <summary>
/// One offered module stack. IsBought starts false and only BoughtThisItem sets it. Nothing here
/// sets it back to false.
/// </summary>
public class ItemModule
{

    public ItemModule(int numberOfModule, int goldToBuy)
    {
        NumberOfModule = numberOfModule;
        GoldToBuy = goldToBuy;
        IsBought = false;
    }

    public int NumberOfModule { get; protected set; }
    public int GoldToBuy { get; protected set; }
    public bool IsBought { get; protected set; }

    public void BoughtThisItem()
    {
        IsBought = true;
    }
}


/// <summary>
/// Builds the reward slots of one shop container row. It tries every GameUnit kind, keeps the
/// non-null containers in enum order, and splits the non-craft ones into two display groups.
/// </summary>
public class ItemComboInShop
{
    public ItemComboInShop(ShopContainerSheet shop)
    {
        lstItem = new List<ItemContainerShowInShop>();
        lstItemAbove = new List<ItemContainerShowInShop>();
        lstItemBelow = new List<ItemContainerShowInShop>();
        lstItemSmallChance = new List<ItemContainerShowInShop>();

        Name = shop.name;
        GemToBuy = shop.gemsToBuy;
        // Casting 0 to Count-1 to GameUnit assumes the enum values run contiguously from 0, since
        // GetNames only counts members.
        int amountOfItem = Enum.GetNames(typeof(GameUnit)).Length;
        for (int i = 0; i < amountOfItem; i++)
        {
            ItemContainerShowInShop item = CreateItemContainer((GameUnit)i, shop);
            if (item != null)
            {
                // Craft containers go into both lstItemSmallChance and lstItem.
                if (item.kind == GameUnit.CraftAircraft
                    || item.kind == GameUnit.CraftWingman
                    || item.kind == GameUnit.CraftDevice)
                {
                    lstItemSmallChance.Add(item);
                }

                lstItem.Add(item);
            }
        }

        // Must run after both lists are filled, because it works from their counts.
        SplitListItemToAboveAndBelow();
    }

    public string Name { get; protected set; }
    public int GemToBuy { get; private set; }

    /// <summary>
    /// lstItem has every container. Above and Below split the non-craft ones between them, and
    /// SmallChance has the craft ones.
    /// </summary>
    public List<ItemContainerShowInShop> lstItem;
    public List<ItemContainerShowInShop> lstItemAbove;
    public List<ItemContainerShowInShop> lstItemBelow;
    public List<ItemContainerShowInShop> lstItemSmallChance;

    private void SplitListItemToAboveAndBelow()
    {
        List<ItemContainerShowInShop> temp = new List<ItemContainerShowInShop>(lstItem);
        // Drops the last lstItemSmallChance.Count entries. These are the craft containers only
        // when the craft kinds come after every other kind that yields a container in GameUnit
        // order.
        temp.RemoveRange(lstItem.Count - lstItemSmallChance.Count, lstItemSmallChance.Count);
        int itemNumberMinusSmallNumber = temp.Count;
        // Example: 6 containers, 3 of them craft, leave temp with 3. That count is odd, so above
        // gets 3/2+1 = 2 and below gets 1. With no non-craft containers, both groups stay empty.
        if (itemNumberMinusSmallNumber % 2 == 0)
        {
            // Nếu là số chẵn thì chia đều 2 bên. Ví dụ: { 0,1 | 2,3 } 
            for (int i = 0; i < itemNumberMinusSmallNumber / 2; i++)
            {
                lstItemAbove.Add(temp[i]);
            }
            for (int i = itemNumberMinusSmallNumber / 2; i < itemNumberMinusSmallNumber; i++)
            {
                lstItemBelow.Add(temp[i]);
            }
        }
        else
        {
            // Nếu là số lẻ thì nhóm trên nhiều hơn 1 số. Ví dụ: { 0,1,2 | 3,4 } 
            for (int i = 0; i < (itemNumberMinusSmallNumber / 2) + 1; i++)
            {
                lstItemAbove.Add(temp[i]);
            }
            for (int i = (itemNumberMinusSmallNumber / 2) + 1; i < itemNumberMinusSmallNumber; i++)
            {
                lstItemBelow.Add(temp[i]);
            }
        }

    }


    /// <summary>
    /// Returns null for Energy, Gem, HonorPoint and kinds with no case. It also returns null for
    /// any kind whose sheet maximum is 0 or less, so setting a maximum to 0 hides that reward.
    /// </summary>
    public ItemContainerShowInShop CreateItemContainer(GameUnit kind, ShopContainerSheet shop)
    {
        ItemContainerShowInShop obj = null;

        switch (kind)
        {
            case GameUnit.Energy:
                break;
            case GameUnit.Money:
                if (shop.Money_Max > 0)
                {
                    // Money and the golden module kinds always use a kind count of 1. The other
                    // kinds take their count from the sheet.
                    obj = new ItemContainerShowInShop(kind, shop.Money_Min, shop.Money_Max, shop.ratioMoney, 1);
                }
                break;
            case GameUnit.Gem:
                break;
            case GameUnit.ModuleAircraft:
                if (shop.ModuleAircraft_Max > 0)
                {
                    obj = new ItemContainerShowInShop(kind, shop.ModuleAircraft_Min, shop.ModuleAircraft_Max, shop.ratioModuleAircraft, shop.numberOfModuleAircraftKind);
                }
                break;
            case GameUnit.ModuleWingman:
                if (shop.ModuleWingman_Max > 0)
                {
                    obj = new ItemContainerShowInShop(kind, shop.ModuleWingman_Min, shop.ModuleWingman_Max, shop.ratioModuleWingman, shop.numberOfModuleWingmanKind);
                }
                break;
            case GameUnit.ModuleDevice:
                if (shop.ModuleDevice_max > 0)
                {
                    obj = new ItemContainerShowInShop(kind, shop.ModuleDevice_Min, shop.ModuleDevice_max, shop.ratioModuleDevice, shop.numberOfModuleDeviceKind);
                }
                break;
            case GameUnit.HonorPoint:
                break;
            case GameUnit.Boost:
                if (shop.Boost_Max > 0)
                {
                    obj = new ItemContainerShowInShop(kind, shop.Boost_Min, shop.Boost_Max, shop.ratioBoost, shop.numberOfBoostKind);
                }
                break;
            case GameUnit.ModuleGoldenAircraft:
                if (shop.GoldenAircraftModule_Max > 0)
                {
                    obj = new ItemContainerShowInShop(kind, shop.GoldenAircraftModule_Min, shop.GoldenAircraftModule_Max, shop.ratioGoldenAircraftModule, 1);
                }
                break;


            case GameUnit.ModuleGoldenWingman:
                if (shop.GoldenWingmanModule_Max > 0)
                {
                    obj = new ItemContainerShowInShop(kind, shop.GoldenWingmanModule_Min, shop.GoldenWingmanModule_Max, shop.ratioGoldenWingmanModule, 1);
                }
                break;


            case GameUnit.ModuleGoldenDevice:
                if (shop.GoldenDeviceModule_Max > 0)
                {
                    obj = new ItemContainerShowInShop(kind, shop.GoldenDeviceModule_Min, shop.GoldenDeviceModule_Max, shop.ratioGoldenDeviceModule, 1);
                }
                break;
            case GameUnit.CraftAircraft:
                if (shop.CraftAircraft_Max > 0)
                {
                    obj = new ItemContainerShowInShop(kind, shop.CraftAircraft_Min, shop.CraftAircraft_Max, shop.ratioCraftAircraft, shop.numberOfCraftAircraftKind);
                }
                break;
            case GameUnit.CraftWingman:
                if (shop.CraftWingman_Max > 0)
                {
                    obj = new ItemContainerShowInShop(kind, shop.CraftWingman_Min, shop.CraftWingman_Max, shop.ratioCraftWingman, shop.numberOfCraftWingmanKind);
                }
                break;
            case GameUnit.CraftDevice:
                if (shop.CraftDevice_Max > 0)
                {
                    obj = new ItemContainerShowInShop(kind, shop.CraftDevice_Min, shop.CraftDevice_Max, shop.ratioCraftDevice, shop.numberOfCraftDeviceKind);
                }
                break;
            default:
                break;
        }
        return obj;
    }
}

/// <summary>
/// One reward slot: an amount range from min to max, a ratio, and a number of kinds. ratio and
/// numberOfKind default to 1.
/// </summary>
public class ItemContainerShowInShop
{
    public ItemContainerShowInShop(GameUnit kind, int min, int max, float ratio = 1, int numberOfKind = 1)
    {
        this.kind = kind;
        this.min = min;
        this.max = max;

        this.ratio = ratio;
        this.numberOfKind = numberOfKind;
    }

    public GameUnit kind { get; private set; }
    public int min { get; private set; }
    public int max { get; private set; }
    public float ratio { get; private set; }
    public int numberOfKind { get; private set; }
}

/// <summary>
/// kindOfModule is -1 when the caller gives none. amount and kindOfModule are public fields that
/// can change after construction; kind cannot.
/// </summary>
public class ItemRewardData
{
    public ItemRewardData(GameUnit kind, int amount, int kindOfModule = -1)
    {
        this.kind = kind;
        this.amount = amount;
        this.kindOfModule = kindOfModule;
    }

    public GameUnit kind { get; private set; }
    public int amount;
    public int kindOfModule;
}

/// <summary>
/// A reward kind with its min and max amount. All three are public fields.
/// </summary>
public class ItemRandomReward
{

    public ItemRandomReward(GameUnit itemKind, int amountMin, int amountMax)
    {
        this.kind = itemKind;
        this.min = amountMin;
        this.max = amountMax;
    }

    public GameUnit kind;
    public int min;
    public int max;
}


public class ItemComboInShopAfterRandom
{
    public ItemComboInShopAfterRandom()
    {

    }

}


/// <summary>
/// The record saved under the weekly combo key. GetCraftAircraftKindInComboShop compares
/// currentDate with now to decide when to reroll.
/// </summary>
public class CraftKindInShopCombo
{
    public CraftKindInShopCombo(DateTime currentDate, AircraftKind aircraft, WingmanKind wingman, DeviceKind device)
    {
        this.currentDate = currentDate;
        this.aircraftKind = aircraft;
        this.wingmanKind = wingman;
        this.deviceKind = device;
    }

    public DateTime currentDate;
    public AircraftKind aircraftKind;
    public WingmanKind wingmanKind;
    public DeviceKind deviceKind;
}

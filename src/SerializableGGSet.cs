/// <summary>
/// Defines the data that Deserializer reads. SerializableSet is a Unity ScriptableObject asset that
/// holds one array per table, and the shop and slot sheet classes are row types that also own a
/// static key-to-row dictionary. Unity stores the arrays and the row fields in the asset.
/// Deserializer then walks each array and adds its rows to the matching class's dictionary through
/// GetDictionary. Each shown sheet's Get indexes that same dictionary, so a lookup works only after
/// Deserialize has run, and only for keys present in the data.
/// </summary>
[System.Serializable]
public class SerializableSet : UnityEngine.ScriptableObject
{
    /// <summary>
    /// One public array per table, typed by the row class itself. Unity stores each array under its
    /// field name, so renaming a field drops the values already saved in existing assets.
    /// Deserializer names every field directly, so the two files must change together.
    /// </summary>
    public GemAdsDataSheet[] GemAdsDatas; public WaveTemplateNew30sSheet[] WaveTemplateNew30ss; public DeviceUpgradeFakeinfoSheet[] DeviceUpgradeFakeinfos; public WaveInfoSheet[] WaveInfos; public WaveTemplateInfoSheet[] WaveTemplateInfos; public BombardingLevelInfoSheet[] BombardingLevelInfos; public ProtectionLevelInfoSheet[] ProtectionLevelInfos; public UserRankOfferRewardSheet[] UserRankOfferRewards; public CombatEventBossInfoSheet[] CombatEventBossInfos; public CombatEventPlayerInfoSheet[] CombatEventPlayerInfos; public CombatEventRewardSheet[] CombatEventRewards; public CombatEventShopIAPSheet[] CombatEventShopIAPs; public CombatEventWingmanInfoSheet[] CombatEventWingmanInfos; public CombatEventDeviceInfoSheet[] CombatEventDeviceInfos; public LeaderboardFakeDataSheet[] LeaderboardFakeDatas; public LeaderboardFakeSystemSheet[] LeaderboardFakeSystems; public LeaderboardFakeUserDataSheet[] LeaderboardFakeUserDatas; public ShopOfferInitInfoSheet[] ShopOfferInitInfos; public ShopSupplyOfferInitInfoSheet[] ShopSupplyOfferInitInfos; public ShopEquipmentOfferInitInfoSheet[] ShopEquipmentOfferInitInfos; public DailyRewardSheet[] DailyRewards; public SlotInfoSheet[] SlotInfos; public BoostInfoSheet[] BoostInfos; public EnergyInfoSheet[] EnergyInfos; public GameUnitToUpgradeWingmanSheet[] GameUnitToUpgradeWingmans; public GameUnitToUpgradeAircraftSheet[] GameUnitToUpgradeAircrafts; public GameUnitToUpgradeDeviceSheet[] GameUnitToUpgradeDevices; public EnemysInfoEasySheet[] EnemysInfoEasys; public EnemysInfoNormalSheet[] EnemysInfoNormals; public EnemysInfoHardSheet[] EnemysInfoHards; public ChapterInitSheet[] ChapterInits; public LevelPowerSheet[] LevelPowers; public PilotRankSheet[] PilotRanks; public LevelRewardSheet[] LevelRewards; public XmasEventInfoSheet[] XmasEventInfos; public XmasEventRewardSheet[] XmasEventRewards; public QuestSheet[] Quests; public ShopGemSheet[] ShopGems; public ShopXmasEventSheet[] ShopXmasEvents; public ShopContainerSheet[] ShopContainers; public ShopGoldSheet[] ShopGolds; public ShopModuleSheet[] ShopModules; public SupplyAdsMechanimSheet[] SupplyAdsMechanims; public DeviceUpgradeInfoSheet[] DeviceUpgradeInfos; public WingmanUpgradeInfoSheet[] WingmanUpgradeInfos; public AircraftInfoInitSheet[] AircraftInfoInits; public WingmanInfoInitSheet[] WingmanInfoInits; public DeviceInfoInitSheet[] DeviceInfoInits; public WingmanUpgradeinfofakeSheet[] WingmanUpgradeinfofakes; public BoeingP26PeashooterAircraftSheet[] BoeingP26PeashooterAircrafts; public GrummanF4FWildcatSheet[] GrummanF4FWildcats; public GrummanF3FSheet[] GrummanF3Fs; public AradoAr195Sheet[] AradoAr195s; public ArsenalDelanne10Sheet[] ArsenalDelanne10s; public GrummanF6FHellcatSheet[] GrummanF6FHellcats; public GrummanF9FCougarSheet[] GrummanF9FCougars; public LockheedP38LightningSheet[] LockheedP38Lightnings; public B17EFlyingFortressSheet[] B17EFlyingFortresss; public NakajimaKi43Sheet[] NakajimaKi43s; public MartinB10Sheet[] MartinB10s; public MartinB57CanberraSheet[] MartinB57Canberras; public BristolBeaufighterSheet[] BristolBeaufighters; public CurtissP36HawkSheet[] CurtissP36Hawks; public F86F25SabreSheet[] F86F25Sabres; public DouglasB18BoloSheet[] DouglasB18Bolos; public B25MitchellSheet[] B25Mitchells; public P51MustangSheet[] P51Mustangs; public P61BlackWidowSheet[] P61BlackWidows; public XP55AscenderSheet[] XP55Ascenders; public BeechcraftModel17StaggerwingSheet[] BeechcraftModel17Staggerwings; public P82TwinMustangSheet[] P82TwinMustangs; public deHavillandVampireSheet[] deHavillandVampires; public Su34FullbackSheet[] Su34Fullbacks; public KF88WhiteTigerSheet[] KF88WhiteTigers; public AH64DApacheLongbowSheet[] AH64DApacheLongbows;
}

/// <summary>
/// Unity serializes a custom class as an array element only when the class is marked Serializable,
/// which is what lets these rows live inside SerializableSet.
/// </summary>
[System.Serializable]
public class ShopContainerSheet
{
    /// <summary>
    /// Most fields come in groups per reward kind: a ratio, an optional numberOf…Kind count, then a
    /// _Min/_Max pair. Money, Gem and the three Golden groups have no kind count. Unity saves each
    /// field under its name.
    /// </summary>
    public int numberOrder; public string name; public int gemsToBuy; public float ratioModuleAircraft; public int numberOfModuleAircraftKind; public int ModuleAircraft_Min; public int ModuleAircraft_Max; public float ratioModuleWingman; public int numberOfModuleWingmanKind; public int ModuleWingman_Min; public int ModuleWingman_Max; public float ratioModuleDevice; public int numberOfModuleDeviceKind; public int ModuleDevice_Min; public int ModuleDevice_max; public float ratioBoost; public int numberOfBoostKind; public int Boost_Min; public int Boost_Max; public float ratioMoney; public int Money_Min; public int Money_Max; public float ratioGem; public int Gem_Min; public int Gem_Max; public float ratioGoldenAircraftModule; public int GoldenAircraftModule_Min; public int GoldenAircraftModule_Max; public float ratioGoldenWingmanModule; public int GoldenWingmanModule_Min; public int GoldenWingmanModule_Max; public float ratioGoldenDeviceModule; public int GoldenDeviceModule_Min; public int GoldenDeviceModule_Max; public float ratioCraftAircraft; public int numberOfCraftAircraftKind; public int CraftAircraft_Min; public int CraftAircraft_Max; public float ratioCraftWingman; public int numberOfCraftWingmanKind; public int CraftWingman_Min; public int CraftWingman_Max; public float ratioCraftDevice; public int numberOfCraftDeviceKind; public int CraftDevice_Min; public int CraftDevice_Max;

    /// <summary>
    /// Indexes the static dictionary directly. A numberOrder absent from the loaded data, or any
    /// call made before Deserialize fills the table, throws KeyNotFoundException rather than
    /// returning null.
    /// </summary>
    public static ShopContainerSheet Get(int numberOrder)
    {
        return dictionary[numberOrder];
    }

    /// <summary>
    /// Hands out the live dictionary, not a copy, which is how Deserializer fills it. Any caller
    /// can add or remove rows here, and every later Get sees the change.
    /// </summary>
    public static System.Collections.Generic.Dictionary<int, ShopContainerSheet> GetDictionary()
    {
        return dictionary;
    }

    /// <summary>
    /// Static and created once per type, so one table serves the whole program and stays filled
    /// across calls. Unity does not serialize static fields, so the asset's rows never hold this
    /// table themselves.
    /// </summary>
    static System.Collections.Generic.Dictionary<int, ShopContainerSheet> dictionary
        = new System.Collections.Generic.Dictionary<int, ShopContainerSheet>();
}

[System.Serializable]
public class ShopEquipmentOfferInitInfoSheet
{
    /// <summary>
    /// Only numberOrder acts as the lookup key; id, packageOriginalID and packageSaleID are stored
    /// as plain values on the row.
    /// </summary>
    public int numberOrder; public string id; public string aircraftKind; public string wingmanKind; public string deviceKind; public int gold; public int gem; public string[] chestKind; public int[] amountChest; public string packageOriginalID; public string packageSaleID;

    /// <summary>
    /// Takes numberOrder, matching the key Deserializer uses for this table. A missing order throws
    /// KeyNotFoundException.
    /// </summary>
    public static ShopEquipmentOfferInitInfoSheet Get(int numberOrder)
    {
        return dictionary[numberOrder];
    }

    public static System.Collections.Generic.Dictionary<int, ShopEquipmentOfferInitInfoSheet> GetDictionary()
    {
        return dictionary;
    }

    static System.Collections.Generic.Dictionary<int, ShopEquipmentOfferInitInfoSheet> dictionary
        = new System.Collections.Generic.Dictionary<int, ShopEquipmentOfferInitInfoSheet>();
}

[System.Serializable]
public class ShopGemSheet
{
    public int numberOrder; public string name; public int gems; public string moneyIAP; public string packageName; public string packageNameSaleOff;

    /// <summary>
    /// Same direct indexing as the other sheets. An order not present in the loaded ShopGems array
    /// throws KeyNotFoundException.
    /// </summary>
    public static ShopGemSheet Get(int numberOrder)
    {
        return dictionary[numberOrder];
    }

    public static System.Collections.Generic.Dictionary<int, ShopGemSheet> GetDictionary()
    {
        return dictionary;
    }

    static System.Collections.Generic.Dictionary<int, ShopGemSheet> dictionary
        = new System.Collections.Generic.Dictionary<int, ShopGemSheet>();
}

[System.Serializable]
public class ShopGoldSheet
{
    public int numberOrder; public string name; public int gems; public int gold;

    /// <summary>
    /// Throws KeyNotFoundException for any numberOrder that was not in the ShopGolds array when
    /// Deserialize ran.
    /// </summary>
    public static ShopGoldSheet Get(int numberOrder)
    {
        return dictionary[numberOrder];
    }

    public static System.Collections.Generic.Dictionary<int, ShopGoldSheet> GetDictionary()
    {
        return dictionary;
    }

    static System.Collections.Generic.Dictionary<int, ShopGoldSheet> dictionary
        = new System.Collections.Generic.Dictionary<int, ShopGoldSheet>();
}

[System.Serializable]
public class ShopModuleSheet
{
    /// <summary>
    /// numberOfEachModulePerRank and goldToBuyPerRank are separate arrays indexed by rank position.
    /// This class reads neither of them.
    /// </summary>
    public int numberOrder; public string kind; public int numberOfModuleKindEachDay; public int[] numberOfEachModulePerRank; public int[] goldToBuyPerRank;

    public static ShopModuleSheet Get(int numberOrder)
    {
        return dictionary[numberOrder];
    }

    public static System.Collections.Generic.Dictionary<int, ShopModuleSheet> GetDictionary()
    {
        return dictionary;
    }

    static System.Collections.Generic.Dictionary<int, ShopModuleSheet> dictionary
        = new System.Collections.Generic.Dictionary<int, ShopModuleSheet>();
}

[System.Serializable]
public class ShopOfferInitInfoSheet
{
    /// <summary>
    /// The only string-keyed shop table with a sale ratio. The key is id, and productID and
    /// productIDSale are plain values.
    /// </summary>
    public string id; public string productID; public string productIDSale; public int ratioSale;

    /// <summary>
    /// The lookup is ordinal and case-sensitive under the default string comparer. A null id throws
    /// ArgumentNullException, and an unknown id throws KeyNotFoundException.
    /// </summary>
    public static ShopOfferInitInfoSheet Get(string id)
    {
        return dictionary[id];
    }

    public static System.Collections.Generic.Dictionary<string, ShopOfferInitInfoSheet> GetDictionary()
    {
        return dictionary;
    }

    static System.Collections.Generic.Dictionary<string, ShopOfferInitInfoSheet> dictionary
        = new System.Collections.Generic.Dictionary<string, ShopOfferInitInfoSheet>();
}

[System.Serializable]
public class ShopSupplyOfferInitInfoSheet
{
    public string id; public string[] chestKind; public int[] amountChest; public string[] boostKind; public int[] amountOfBoost; public int gem; public int gold;

    /// <summary>
    /// Same string-key behaviour as ShopOfferInitInfoSheet.Get: a null id throws
    /// ArgumentNullException, and a case mismatch finds nothing.
    /// </summary>
    public static ShopSupplyOfferInitInfoSheet Get(string id)
    {
        return dictionary[id];
    }

    public static System.Collections.Generic.Dictionary<string, ShopSupplyOfferInitInfoSheet> GetDictionary()
    {
        return dictionary;
    }

    static System.Collections.Generic.Dictionary<string, ShopSupplyOfferInitInfoSheet> dictionary
        = new System.Collections.Generic.Dictionary<string, ShopSupplyOfferInitInfoSheet>();
}

[System.Serializable]
public class ShopXmasEventSheet
{
    public string ID; public int number; public string productID;

    /// <summary>
    /// Keyed by ID exactly as written in the data, so ID values that differ only in letter case are
    /// separate entries.
    /// </summary>
    public static ShopXmasEventSheet Get(string ID)
    {
        return dictionary[ID];
    }

    public static System.Collections.Generic.Dictionary<string, ShopXmasEventSheet> GetDictionary()
    {
        return dictionary;
    }

    static System.Collections.Generic.Dictionary<string, ShopXmasEventSheet> dictionary
        = new System.Collections.Generic.Dictionary<string, ShopXmasEventSheet>();
}

[System.Serializable]
public class SlotInfoSheet
{
    /// <summary>
    /// slotID is the dictionary key. gemToUnlock and userRankToUnlock are per-slot values read by
    /// other code.
    /// </summary>
    public int slotID; public int gemToUnlock; public int userRankToUnlock;

    /// <summary>
    /// Throws KeyNotFoundException for any slotID that had no row in the SlotInfos array.
    /// </summary>
    public static SlotInfoSheet Get(int slotID)
    {
        return dictionary[slotID];
    }

    public static System.Collections.Generic.Dictionary<int, SlotInfoSheet> GetDictionary()
    {
        return dictionary;
    }

    static System.Collections.Generic.Dictionary<int, SlotInfoSheet> dictionary
        = new System.Collections.Generic.Dictionary<int, SlotInfoSheet>();
}

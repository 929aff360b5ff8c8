/// <summary>
/// Copies the rows of each table array in a SerializableSet into the static lookup dictionary of
/// the matching sheet class, so that later lookups on those classes can find rows by key.
/// Deserialize is one pass of separate loops, one per array, and each loop adds row i under that
/// row's own key field. The dictionaries are filled in place and nothing here clears them, so the
/// required order is: load the set asset, call Deserialize once, then look rows up. A throw in any
/// loop ends the pass, leaving the tables before it filled and the ones after it empty.
/// </summary>
public class Deserializer
{
    /// <summary>
    /// Returns nothing; its only effect is on the static dictionaries. A null set throws
    /// NullReferenceException at the first Length read. So does a null array field, and the loops
    /// before that field have already added their rows. An empty array adds nothing, so the sheets
    /// shown in SerializableGGSet.cs, whose Get indexes the dictionary directly, would then throw
    /// KeyNotFoundException for every key.
    /// </summary>
    public static void Deserialize(SerializableSet set)
    {
        // Every loop uses Add rather than the indexer, so a repeated key throws instead of letting
        // the later row replace the earlier one. The key field differs per table (numberOrder, ID,
        // WaveID, difficult, level, id and others) and must match the key type and meaning that
        // table's lookups use.
        for (int i = 0; i < set.GemAdsDatas.Length; i++)
            GemAdsDataSheet.GetDictionary().Add(set.GemAdsDatas[i].numberOrder, set.GemAdsDatas[i]);

        // Rows go in in array order, so if a loop throws part-way, the rows with a smaller index
        // are already stored and the rest of that array is not.
        for (int i = 0; i < set.WaveTemplateNew30ss.Length; i++)
            WaveTemplateNew30sSheet.GetDictionary().Add(set.WaveTemplateNew30ss[i].ID, set.WaveTemplateNew30ss[i]);

        for (int i = 0; i < set.DeviceUpgradeFakeinfos.Length; i++)
            DeviceUpgradeFakeinfoSheet.GetDictionary().Add(set.DeviceUpgradeFakeinfos[i].ID, set.DeviceUpgradeFakeinfos[i]);

        for (int i = 0; i < set.WaveInfos.Length; i++)
            WaveInfoSheet.GetDictionary().Add(set.WaveInfos[i].ID, set.WaveInfos[i]);

        // Keyed by WaveID rather than by ID, so lookups on this table take the wave identifier
        // stored in each row.
        for (int i = 0; i < set.WaveTemplateInfos.Length; i++)
            WaveTemplateInfoSheet.GetDictionary().Add(set.WaveTemplateInfos[i].WaveID, set.WaveTemplateInfos[i]);

        // Keyed by difficult, so the array may hold only one row per difficult value; a second row
        // with the same value stops the whole pass.
        for (int i = 0; i < set.BombardingLevelInfos.Length; i++)
            BombardingLevelInfoSheet.GetDictionary().Add(set.BombardingLevelInfos[i].difficult, set.BombardingLevelInfos[i]);

        for (int i = 0; i < set.ProtectionLevelInfos.Length; i++)
            ProtectionLevelInfoSheet.GetDictionary().Add(set.ProtectionLevelInfos[i].difficult, set.ProtectionLevelInfos[i]);

        for (int i = 0; i < set.UserRankOfferRewards.Length; i++)
            UserRankOfferRewardSheet.GetDictionary().Add(set.UserRankOfferRewards[i].userRank, set.UserRankOfferRewards[i]);

        for (int i = 0; i < set.CombatEventBossInfos.Length; i++)
            CombatEventBossInfoSheet.GetDictionary().Add(set.CombatEventBossInfos[i].numberOrder, set.CombatEventBossInfos[i]);

        for (int i = 0; i < set.CombatEventPlayerInfos.Length; i++)
            CombatEventPlayerInfoSheet.GetDictionary().Add(set.CombatEventPlayerInfos[i].numberOrder, set.CombatEventPlayerInfos[i]);

        for (int i = 0; i < set.CombatEventRewards.Length; i++)
            CombatEventRewardSheet.GetDictionary().Add(set.CombatEventRewards[i].id, set.CombatEventRewards[i]);

        for (int i = 0; i < set.CombatEventShopIAPs.Length; i++)
            CombatEventShopIAPSheet.GetDictionary().Add(set.CombatEventShopIAPs[i].ID, set.CombatEventShopIAPs[i]);

        for (int i = 0; i < set.CombatEventWingmanInfos.Length; i++)
            CombatEventWingmanInfoSheet.GetDictionary().Add(set.CombatEventWingmanInfos[i].numberOrder, set.CombatEventWingmanInfos[i]);

        for (int i = 0; i < set.CombatEventDeviceInfos.Length; i++)
            CombatEventDeviceInfoSheet.GetDictionary().Add(set.CombatEventDeviceInfos[i].numberOrder, set.CombatEventDeviceInfos[i]);

        for (int i = 0; i < set.LeaderboardFakeDatas.Length; i++)
            LeaderboardFakeDataSheet.GetDictionary().Add(set.LeaderboardFakeDatas[i].type, set.LeaderboardFakeDatas[i]);

        for (int i = 0; i < set.LeaderboardFakeSystems.Length; i++)
            LeaderboardFakeSystemSheet.GetDictionary().Add(set.LeaderboardFakeSystems[i].increaseType, set.LeaderboardFakeSystems[i]);

        for (int i = 0; i < set.LeaderboardFakeUserDatas.Length; i++)
            LeaderboardFakeUserDataSheet.GetDictionary().Add(set.LeaderboardFakeUserDatas[i].No, set.LeaderboardFakeUserDatas[i]);

        // ShopOfferInitInfoSheet is keyed by a string id. With the default string comparer the
        // match is ordinal and case-sensitive, so ids differing only in letter case become two
        // entries. A row whose id is null makes Add throw ArgumentNullException.
        for (int i = 0; i < set.ShopOfferInitInfos.Length; i++)
            ShopOfferInitInfoSheet.GetDictionary().Add(set.ShopOfferInitInfos[i].id, set.ShopOfferInitInfos[i]);

        // Same string-key rules as the loop above. A null id throws, and ids that differ in case
        // are kept apart.
        for (int i = 0; i < set.ShopSupplyOfferInitInfos.Length; i++)
            ShopSupplyOfferInitInfoSheet.GetDictionary().Add(set.ShopSupplyOfferInitInfos[i].id, set.ShopSupplyOfferInitInfos[i]);

        // Keyed by numberOrder even though each row also carries a string id. Code that looks
        // these offers up must pass the int order, not the id.
        for (int i = 0; i < set.ShopEquipmentOfferInitInfos.Length; i++)
            ShopEquipmentOfferInitInfoSheet.GetDictionary().Add(set.ShopEquipmentOfferInitInfos[i].numberOrder, set.ShopEquipmentOfferInitInfos[i]);

        for (int i = 0; i < set.DailyRewards.Length; i++)
            DailyRewardSheet.GetDictionary().Add(set.DailyRewards[i].numberOfMonth, set.DailyRewards[i]);

        // Keyed by slotID, so each slot number may appear only once in the array.
        for (int i = 0; i < set.SlotInfos.Length; i++)
            SlotInfoSheet.GetDictionary().Add(set.SlotInfos[i].slotID, set.SlotInfos[i]);

        for (int i = 0; i < set.BoostInfos.Length; i++)
            BoostInfoSheet.GetDictionary().Add(set.BoostInfos[i].numberOrder, set.BoostInfos[i]);

        for (int i = 0; i < set.EnergyInfos.Length; i++)
            EnergyInfoSheet.GetDictionary().Add(set.EnergyInfos[i].level, set.EnergyInfos[i]);

        for (int i = 0; i < set.GameUnitToUpgradeWingmans.Length; i++)
            GameUnitToUpgradeWingmanSheet.GetDictionary().Add(set.GameUnitToUpgradeWingmans[i].level, set.GameUnitToUpgradeWingmans[i]);

        for (int i = 0; i < set.GameUnitToUpgradeAircrafts.Length; i++)
            GameUnitToUpgradeAircraftSheet.GetDictionary().Add(set.GameUnitToUpgradeAircrafts[i].level, set.GameUnitToUpgradeAircrafts[i]);

        for (int i = 0; i < set.GameUnitToUpgradeDevices.Length; i++)
            GameUnitToUpgradeDeviceSheet.GetDictionary().Add(set.GameUnitToUpgradeDevices[i].level, set.GameUnitToUpgradeDevices[i]);

        for (int i = 0; i < set.EnemysInfoEasys.Length; i++)
            EnemysInfoEasySheet.GetDictionary().Add(set.EnemysInfoEasys[i].ID, set.EnemysInfoEasys[i]);

        for (int i = 0; i < set.EnemysInfoNormals.Length; i++)
            EnemysInfoNormalSheet.GetDictionary().Add(set.EnemysInfoNormals[i].ID, set.EnemysInfoNormals[i]);

        for (int i = 0; i < set.EnemysInfoHards.Length; i++)
            EnemysInfoHardSheet.GetDictionary().Add(set.EnemysInfoHards[i].ID, set.EnemysInfoHards[i]);

        for (int i = 0; i < set.ChapterInits.Length; i++)
            ChapterInitSheet.GetDictionary().Add(set.ChapterInits[i].chapterNumber, set.ChapterInits[i]);

        // One of several tables keyed by level. Any level value missing from the array simply has
        // no entry in this dictionary.
        for (int i = 0; i < set.LevelPowers.Length; i++)
            LevelPowerSheet.GetDictionary().Add(set.LevelPowers[i].level, set.LevelPowers[i]);

        for (int i = 0; i < set.PilotRanks.Length; i++)
            PilotRankSheet.GetDictionary().Add(set.PilotRanks[i].numberOrder, set.PilotRanks[i]);

        for (int i = 0; i < set.LevelRewards.Length; i++)
            LevelRewardSheet.GetDictionary().Add(set.LevelRewards[i].level, set.LevelRewards[i]);

        for (int i = 0; i < set.XmasEventInfos.Length; i++)
            XmasEventInfoSheet.GetDictionary().Add(set.XmasEventInfos[i].id, set.XmasEventInfos[i]);

        for (int i = 0; i < set.XmasEventRewards.Length; i++)
            XmasEventRewardSheet.GetDictionary().Add(set.XmasEventRewards[i].missionKind, set.XmasEventRewards[i]);

        for (int i = 0; i < set.Quests.Length; i++)
            QuestSheet.GetDictionary().Add(set.Quests[i].numberOrder, set.Quests[i]);

        // Duplicate-key example with a shown class: if two rows of ShopGems both have numberOrder
        // 3, the first is stored. The second Add throws ArgumentException, so ShopXmasEvents and
        // every later table stay unloaded.
        for (int i = 0; i < set.ShopGems.Length; i++)
            ShopGemSheet.GetDictionary().Add(set.ShopGems[i].numberOrder, set.ShopGems[i]);

        // Keyed by the string ID, under the same ordinal, case-sensitive matching as the other
        // string-keyed shop tables.
        for (int i = 0; i < set.ShopXmasEvents.Length; i++)
            ShopXmasEventSheet.GetDictionary().Add(set.ShopXmasEvents[i].ID, set.ShopXmasEvents[i]);

        // Keyed by numberOrder, which is also the value ShopContainerSheet.Get takes.
        for (int i = 0; i < set.ShopContainers.Length; i++)
            ShopContainerSheet.GetDictionary().Add(set.ShopContainers[i].numberOrder, set.ShopContainers[i]);

        for (int i = 0; i < set.ShopGolds.Length; i++)
            ShopGoldSheet.GetDictionary().Add(set.ShopGolds[i].numberOrder, set.ShopGolds[i]);

        for (int i = 0; i < set.ShopModules.Length; i++)
            ShopModuleSheet.GetDictionary().Add(set.ShopModules[i].numberOrder, set.ShopModules[i]);

        for (int i = 0; i < set.SupplyAdsMechanims.Length; i++)
            SupplyAdsMechanimSheet.GetDictionary().Add(set.SupplyAdsMechanims[i].chapter, set.SupplyAdsMechanims[i]);

        for (int i = 0; i < set.DeviceUpgradeInfos.Length; i++)
            DeviceUpgradeInfoSheet.GetDictionary().Add(set.DeviceUpgradeInfos[i].ID, set.DeviceUpgradeInfos[i]);

        for (int i = 0; i < set.WingmanUpgradeInfos.Length; i++)
            WingmanUpgradeInfoSheet.GetDictionary().Add(set.WingmanUpgradeInfos[i].level, set.WingmanUpgradeInfos[i]);

        // Keyed by idByInteger, as are the next two tables, so each row's integer id must be
        // unique within its own array.
        for (int i = 0; i < set.AircraftInfoInits.Length; i++)
            AircraftInfoInitSheet.GetDictionary().Add(set.AircraftInfoInits[i].idByInteger, set.AircraftInfoInits[i]);

        for (int i = 0; i < set.WingmanInfoInits.Length; i++)
            WingmanInfoInitSheet.GetDictionary().Add(set.WingmanInfoInits[i].idByInteger, set.WingmanInfoInits[i]);

        for (int i = 0; i < set.DeviceInfoInits.Length; i++)
            DeviceInfoInitSheet.GetDictionary().Add(set.DeviceInfoInits[i].idByInteger, set.DeviceInfoInits[i]);

        for (int i = 0; i < set.WingmanUpgradeinfofakes.Length; i++)
            WingmanUpgradeinfofakeSheet.GetDictionary().Add(set.WingmanUpgradeinfofakes[i].level, set.WingmanUpgradeinfofakes[i]);

        // From here to the end, each array is a per-unit table keyed by level, so each array needs
        // exactly one row per level value.
        for (int i = 0; i < set.BoeingP26PeashooterAircrafts.Length; i++)
            BoeingP26PeashooterAircraftSheet.GetDictionary().Add(set.BoeingP26PeashooterAircrafts[i].level, set.BoeingP26PeashooterAircrafts[i]);

        for (int i = 0; i < set.GrummanF4FWildcats.Length; i++)
            GrummanF4FWildcatSheet.GetDictionary().Add(set.GrummanF4FWildcats[i].level, set.GrummanF4FWildcats[i]);

        for (int i = 0; i < set.GrummanF3Fs.Length; i++)
            GrummanF3FSheet.GetDictionary().Add(set.GrummanF3Fs[i].level, set.GrummanF3Fs[i]);

        for (int i = 0; i < set.AradoAr195s.Length; i++)
            AradoAr195Sheet.GetDictionary().Add(set.AradoAr195s[i].level, set.AradoAr195s[i]);

        for (int i = 0; i < set.ArsenalDelanne10s.Length; i++)
            ArsenalDelanne10Sheet.GetDictionary().Add(set.ArsenalDelanne10s[i].level, set.ArsenalDelanne10s[i]);

        for (int i = 0; i < set.GrummanF6FHellcats.Length; i++)
            GrummanF6FHellcatSheet.GetDictionary().Add(set.GrummanF6FHellcats[i].level, set.GrummanF6FHellcats[i]);

        for (int i = 0; i < set.GrummanF9FCougars.Length; i++)
            GrummanF9FCougarSheet.GetDictionary().Add(set.GrummanF9FCougars[i].level, set.GrummanF9FCougars[i]);

        for (int i = 0; i < set.LockheedP38Lightnings.Length; i++)
            LockheedP38LightningSheet.GetDictionary().Add(set.LockheedP38Lightnings[i].level, set.LockheedP38Lightnings[i]);

        for (int i = 0; i < set.B17EFlyingFortresss.Length; i++)
            B17EFlyingFortressSheet.GetDictionary().Add(set.B17EFlyingFortresss[i].level, set.B17EFlyingFortresss[i]);

        for (int i = 0; i < set.NakajimaKi43s.Length; i++)
            NakajimaKi43Sheet.GetDictionary().Add(set.NakajimaKi43s[i].level, set.NakajimaKi43s[i]);

        for (int i = 0; i < set.MartinB10s.Length; i++)
            MartinB10Sheet.GetDictionary().Add(set.MartinB10s[i].level, set.MartinB10s[i]);

        for (int i = 0; i < set.MartinB57Canberras.Length; i++)
            MartinB57CanberraSheet.GetDictionary().Add(set.MartinB57Canberras[i].level, set.MartinB57Canberras[i]);

        for (int i = 0; i < set.BristolBeaufighters.Length; i++)
            BristolBeaufighterSheet.GetDictionary().Add(set.BristolBeaufighters[i].level, set.BristolBeaufighters[i]);

        for (int i = 0; i < set.CurtissP36Hawks.Length; i++)
            CurtissP36HawkSheet.GetDictionary().Add(set.CurtissP36Hawks[i].level, set.CurtissP36Hawks[i]);

        for (int i = 0; i < set.F86F25Sabres.Length; i++)
            F86F25SabreSheet.GetDictionary().Add(set.F86F25Sabres[i].level, set.F86F25Sabres[i]);

        for (int i = 0; i < set.DouglasB18Bolos.Length; i++)
            DouglasB18BoloSheet.GetDictionary().Add(set.DouglasB18Bolos[i].level, set.DouglasB18Bolos[i]);

        for (int i = 0; i < set.B25Mitchells.Length; i++)
            B25MitchellSheet.GetDictionary().Add(set.B25Mitchells[i].level, set.B25Mitchells[i]);

        for (int i = 0; i < set.P51Mustangs.Length; i++)
            P51MustangSheet.GetDictionary().Add(set.P51Mustangs[i].level, set.P51Mustangs[i]);

        for (int i = 0; i < set.P61BlackWidows.Length; i++)
            P61BlackWidowSheet.GetDictionary().Add(set.P61BlackWidows[i].level, set.P61BlackWidows[i]);

        for (int i = 0; i < set.XP55Ascenders.Length; i++)
            XP55AscenderSheet.GetDictionary().Add(set.XP55Ascenders[i].level, set.XP55Ascenders[i]);

        for (int i = 0; i < set.BeechcraftModel17Staggerwings.Length; i++)
            BeechcraftModel17StaggerwingSheet.GetDictionary().Add(set.BeechcraftModel17Staggerwings[i].level, set.BeechcraftModel17Staggerwings[i]);

        for (int i = 0; i < set.P82TwinMustangs.Length; i++)
            P82TwinMustangSheet.GetDictionary().Add(set.P82TwinMustangs[i].level, set.P82TwinMustangs[i]);

        for (int i = 0; i < set.deHavillandVampires.Length; i++)
            deHavillandVampireSheet.GetDictionary().Add(set.deHavillandVampires[i].level, set.deHavillandVampires[i]);

        for (int i = 0; i < set.Su34Fullbacks.Length; i++)
            Su34FullbackSheet.GetDictionary().Add(set.Su34Fullbacks[i].level, set.Su34Fullbacks[i]);

        for (int i = 0; i < set.KF88WhiteTigers.Length; i++)
            KF88WhiteTigerSheet.GetDictionary().Add(set.KF88WhiteTigers[i].level, set.KF88WhiteTigers[i]);

        // Last table. Reaching the end of this loop means every array was added without a throw,
        // and every table is now ready for lookups.
        for (int i = 0; i < set.AH64DApacheLongbows.Length; i++)
            AH64DApacheLongbowSheet.GetDictionary().Add(set.AH64DApacheLongbows[i].level, set.AH64DApacheLongbows[i]);

    }
}

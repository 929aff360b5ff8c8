/*
 * Converts per-level rows from the aircraft sheet tables into small value objects and picks the
 * upgrade cost for a level. GetCurrentLevelAircraftUpgradeInfo reads the level from
 * CampainLevelManager.Instance.CurrentLevel and hands it to GetAircraftUpgradeInfo. That method
 * and GetAircraftInfoFake share one pattern: bound the level by the
 * BoeingP26PeashooterAircraftSheet row count, switch on AircraftKind to the matching sheet's
 * Get(level), and build an AircraftUpgradeInfo or AircraftUpgradeInfoFake from the row. Levels
 * that are too large and kinds with no case are logged with Debug.LogError and give null.
 * GetGameUnitToUpgrade reads GameUnitToUpgradeAircraftSheet and returns a module cost every
 * eleventh level and a money cost otherwise.
 */
using System;
using UnityEngine;
using MoreMountains.Tools;

/// <summary>
/// Holds only static lookups and keeps no state of its own; every call reads the static sheet
/// dictionaries at the moment it runs, so results follow whatever those dictionaries hold then.
/// </summary>
public class AircraftUpgradeInfoWrapper {
    /// <summary>
    /// Creates an empty instance; every method is static, so callers use the class name directly.
    /// </summary>
    public AircraftUpgradeInfoWrapper()
    {
    }
    /// <summary>
    /// Uses the campaign's current level as the aircraft level, so the stats returned follow
    /// campaign progress rather than a level the caller passes. It adds no bound check of its own:
    /// a level at or past the Boeing sheet's row count logs an error inside GetAircraftUpgradeInfo
    /// and comes back as null, so callers must handle null.
    /// </summary>
    public static AircraftUpgradeInfo GetCurrentLevelAircraftUpgradeInfo(AircraftKind kind) {
        int curAircraftLvl = 0;
        AircraftUpgradeInfo res = null; 
        // This always overwrites the 0 set above; CampainLevelManager.Instance is dereferenced
        // here, so a null Instance throws NullReferenceException.
        curAircraftLvl = CampainLevelManager.Instance.CurrentLevel;
        res = GetAircraftUpgradeInfo(kind, curAircraftLvl);
        return res;
    }

    /// <summary>
    /// Returns a new AircraftUpgradeInfo built from the row at level in the sheet that matches
    /// kind, or null after logging when the level is too large or the kind has no case. Each call
    /// creates a new object, so changing the result does not touch the sheet row.
    /// </summary>
    public static AircraftUpgradeInfo GetAircraftUpgradeInfo(AircraftKind kind, int level)
    {
        // Stays null on both error paths below; only a matched case assigns it.
        AircraftUpgradeInfo res = null;
        // Every kind is bounded by the Boeing sheet's row count, and the bound treats keys as 0
        // through Count-1: with 30 rows, level 29 passes and level 30 logs and returns null.
        // Another kind's sheet needs a row for each level below that count, or its Get throws
        // KeyNotFoundException. There is no lower bound, so a negative level goes straight to Get.
        if(level < BoeingP26PeashooterAircraftSheet.GetDictionary().Count)
        {
            // Each case reads one row from a different sheet class, because each aircraft kind has
            // its own table type; kinds with no case fall to default.
            switch(kind)
            {
                // Every case follows this shape: Get(level) is called once per field, each call
                // being a dictionary lookup that returns the same row, and only the first HP entry
                // is used. Adding a new AircraftKind needs a case here and a matching one in
                // GetAircraftInfoFake.
                case AircraftKind.BoeingP26Peashooter:
                {
                    // HP[0] throws IndexOutOfRangeException if this row's HP array is empty, and
                    // NullReferenceException if it is null.
                    res = new AircraftUpgradeInfo(BoeingP26PeashooterAircraftSheet.Get(level).HP[0], BoeingP26PeashooterAircraftSheet.Get(level).skillDamage, BoeingP26PeashooterAircraftSheet.Get(level).skillCooldown, BoeingP26PeashooterAircraftSheet.Get(level).crashingDamage, BoeingP26PeashooterAircraftSheet.Get(level).hitDamage);
                }
                    break;
                
                case AircraftKind.GrummanF4FWildcat:
                {
                    res = new AircraftUpgradeInfo(GrummanF4FWildcatSheet.Get(level).HP[0], GrummanF4FWildcatSheet.Get(level).skillDamage, GrummanF4FWildcatSheet.Get(level).skillCooldown, GrummanF4FWildcatSheet.Get(level).crashingDamage, GrummanF4FWildcatSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                case AircraftKind.GrummanF3F:
                {
                        res = new AircraftUpgradeInfo(GrummanF3FSheet.Get(level).HP[0], GrummanF3FSheet.Get(level).skillDamage, GrummanF3FSheet.Get(level).skillCooldown, GrummanF3FSheet.Get(level).crashingDamage, GrummanF3FSheet.Get(level).hitDamage);
                }
                    break;
                    
                case AircraftKind.AradoAr195:
                {
                    res = new AircraftUpgradeInfo(AradoAr195Sheet.Get(level).HP[0], AradoAr195Sheet.Get(level).skillDamage, AradoAr195Sheet.Get(level).skillCooldown, AradoAr195Sheet.Get(level).crashingDamage, AradoAr195Sheet.Get(level).hitDamage);
                    
                }
                    break;
                    
                    
                    
                case AircraftKind.ArsenalDelanne10:
                {
                        res = new AircraftUpgradeInfo(ArsenalDelanne10Sheet.Get(level).HP[0], ArsenalDelanne10Sheet.Get(level).skillDamage, ArsenalDelanne10Sheet.Get(level).skillCooldown, ArsenalDelanne10Sheet.Get(level).crashingDamage, ArsenalDelanne10Sheet.Get(level).hitDamage);
                }
                    break;
                    
                case AircraftKind.GrummanF6FHellcat:
                {
                    res = new AircraftUpgradeInfo(GrummanF6FHellcatSheet.Get(level).HP[0], GrummanF6FHellcatSheet.Get(level).skillDamage, GrummanF6FHellcatSheet.Get(level).skillCooldown, GrummanF6FHellcatSheet.Get(level).crashingDamage, GrummanF6FHellcatSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                case AircraftKind.GrummanF9FCougar:
                {
                    res = new AircraftUpgradeInfo(GrummanF9FCougarSheet.Get(level).HP[0], GrummanF9FCougarSheet.Get(level).skillDamage, GrummanF9FCougarSheet.Get(level).skillCooldown, GrummanF9FCougarSheet.Get(level).crashingDamage, GrummanF9FCougarSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                case AircraftKind.B17EFlyingFortress:
                {
                    res = new AircraftUpgradeInfo(B17EFlyingFortressSheet.Get(level).HP[0], B17EFlyingFortressSheet.Get(level).skillDamage, B17EFlyingFortressSheet.Get(level).skillCooldown, B17EFlyingFortressSheet.Get(level).crashingDamage, B17EFlyingFortressSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                
                
                case AircraftKind.MartinB10:
                {
                    res = new AircraftUpgradeInfo(MartinB10Sheet.Get(level).HP[0], MartinB10Sheet.Get(level).skillDamage, MartinB10Sheet.Get(level).skillCooldown, MartinB10Sheet.Get(level).crashingDamage, MartinB10Sheet.Get(level).hitDamage);
                    
                }
                    break;
                
                case AircraftKind.MartinB57Canberra:
                {
                    res = new AircraftUpgradeInfo(MartinB57CanberraSheet.Get(level).HP[0], MartinB57CanberraSheet.Get(level).skillDamage, MartinB57CanberraSheet.Get(level).skillCooldown, MartinB57CanberraSheet.Get(level).crashingDamage, MartinB57CanberraSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                case AircraftKind.LockheedP38Lightning:
                {
                    res = new AircraftUpgradeInfo(LockheedP38LightningSheet.Get(level).HP[0], LockheedP38LightningSheet.Get(level).skillDamage, LockheedP38LightningSheet.Get(level).skillCooldown, LockheedP38LightningSheet.Get(level).crashingDamage, LockheedP38LightningSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                case AircraftKind.BristolBeaufighter:
                {
                    res = new AircraftUpgradeInfo(BristolBeaufighterSheet.Get(level).HP[0], BristolBeaufighterSheet.Get(level).skillDamage, BristolBeaufighterSheet.Get(level).skillCooldown, BristolBeaufighterSheet.Get(level).crashingDamage, BristolBeaufighterSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                
                
                    
                case AircraftKind.CurtissP36Hawk:
                {
                    res = new AircraftUpgradeInfo(CurtissP36HawkSheet.Get(level).HP[0], CurtissP36HawkSheet.Get(level).skillDamage, CurtissP36HawkSheet.Get(level).skillCooldown, CurtissP36HawkSheet.Get(level).crashingDamage, CurtissP36HawkSheet.Get(level).hitDamage);
                    
                }
                    break;
                    
                    
                case AircraftKind.NakajimaKi43:
                {
                    res = new AircraftUpgradeInfo(NakajimaKi43Sheet.Get(level).HP[0], NakajimaKi43Sheet.Get(level).skillDamage, NakajimaKi43Sheet.Get(level).skillCooldown, NakajimaKi43Sheet.Get(level).crashingDamage, NakajimaKi43Sheet.Get(level).hitDamage);
                    
                }
                    break;
                    
                    
                
                case AircraftKind.DouglasB18Bolo:
                {
                    res = new AircraftUpgradeInfo(DouglasB18BoloSheet.Get(level).HP[0], DouglasB18BoloSheet.Get(level).skillDamage, DouglasB18BoloSheet.Get(level).skillCooldown, DouglasB18BoloSheet.Get(level).crashingDamage, DouglasB18BoloSheet.Get(level).hitDamage);
                    
                }
                    break;
                    
                case AircraftKind.B25Mitchell:
                {
                    res = new AircraftUpgradeInfo(B25MitchellSheet.Get(level).HP[0], B25MitchellSheet.Get(level).skillDamage, B25MitchellSheet.Get(level).skillCooldown, B25MitchellSheet.Get(level).crashingDamage, B25MitchellSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                case AircraftKind.P51Mustang:
                {
                    res = new AircraftUpgradeInfo(P51MustangSheet.Get(level).HP[0], P51MustangSheet.Get(level).skillDamage, P51MustangSheet.Get(level).skillCooldown, P51MustangSheet.Get(level).crashingDamage, P51MustangSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                case AircraftKind.P61BlackWidow:
                {
                    res = new AircraftUpgradeInfo(P61BlackWidowSheet.Get(level).HP[0], P61BlackWidowSheet.Get(level).skillDamage, P61BlackWidowSheet.Get(level).skillCooldown, P61BlackWidowSheet.Get(level).crashingDamage, P61BlackWidowSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                case AircraftKind.XP55Ascender:
                {
                        res = new AircraftUpgradeInfo(XP55AscenderSheet.Get(level).HP[0], XP55AscenderSheet.Get(level).skillDamage, XP55AscenderSheet.Get(level).skillCooldown, XP55AscenderSheet.Get(level).crashingDamage, XP55AscenderSheet.Get(level).hitDamage);
                }
                    break;
                    
                case AircraftKind.F86F25Sabre:
                {
                    res = new AircraftUpgradeInfo(F86F25SabreSheet.Get(level).HP[0], F86F25SabreSheet.Get(level).skillDamage, F86F25SabreSheet.Get(level).skillCooldown, F86F25SabreSheet.Get(level).crashingDamage, F86F25SabreSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                case AircraftKind.P82TwinMustang:
                {
                    res = new AircraftUpgradeInfo(P82TwinMustangSheet.Get(level).HP[0], P82TwinMustangSheet.Get(level).skillDamage, P82TwinMustangSheet.Get(level).skillCooldown, P82TwinMustangSheet.Get(level).crashingDamage, P82TwinMustangSheet.Get(level).hitDamage);
                }
                    break;
                
                case AircraftKind.deHavillandVampire:
                {
                    res = new AircraftUpgradeInfo(deHavillandVampireSheet.Get(level).HP[0], deHavillandVampireSheet.Get(level).skillDamage, deHavillandVampireSheet.Get(level).skillCooldown, deHavillandVampireSheet.Get(level).crashingDamage, deHavillandVampireSheet.Get(level).hitDamage);
                    
                }
                    break;
                    
                case AircraftKind.Su34Fullback:
                {
                    res = new AircraftUpgradeInfo(Su34FullbackSheet.Get(level).HP[0], Su34FullbackSheet.Get(level).skillDamage, Su34FullbackSheet.Get(level).skillCooldown, Su34FullbackSheet.Get(level).crashingDamage, Su34FullbackSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                case AircraftKind.KF88WhiteTiger:
                {
                    res = new AircraftUpgradeInfo(KF88WhiteTigerSheet.Get(level).HP[0], KF88WhiteTigerSheet.Get(level).skillDamage, KF88WhiteTigerSheet.Get(level).skillCooldown, KF88WhiteTigerSheet.Get(level).crashingDamage, KF88WhiteTigerSheet.Get(level).hitDamage);
                    
                }
                    break;

                case AircraftKind.BeechcraftModel17Staggerwing:
                {
                    res = new AircraftUpgradeInfo(BeechcraftModel17StaggerwingSheet.Get(level).HP[0], BeechcraftModel17StaggerwingSheet.Get(level).skillDamage, BeechcraftModel17StaggerwingSheet.Get(level).skillCooldown, BeechcraftModel17StaggerwingSheet.Get(level).crashingDamage, BeechcraftModel17StaggerwingSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                case AircraftKind.AH64DApacheLongbow:
                {
                    res = new AircraftUpgradeInfo(AH64DApacheLongbowSheet.Get(level).HP[0], AH64DApacheLongbowSheet.Get(level).skillDamage, AH64DApacheLongbowSheet.Get(level).skillCooldown, AH64DApacheLongbowSheet.Get(level).crashingDamage, AH64DApacheLongbowSheet.Get(level).hitDamage);
                    
                }
                    break;
                
                default:
                    // Reached for any AircraftKind value without a case above, including integers
                    // cast to the enum that match no member; res stays null.
                    Debug.LogError("There is no Aircraft has that name");
                    break;
                
                
            }
            
        }
        else
        {
            // Only this upper-bound failure is logged; res stays null and is returned.
            Debug.LogError("Level Wanna Get Is Too Big");
        }
        // Null on either logged failure; otherwise a new object that belongs to the caller.
        return res;
    }

    /// <summary>
    /// Mirrors GetAircraftUpgradeInfo with the same bound and the same set of kinds, but reads
    /// fakePower, fakeDPS, fakeDmg and fakehealth from the row into an AircraftUpgradeInfoFake. It
    /// does not go through the campaign level, so callers pass the level themselves.
    /// </summary>
    public static AircraftUpgradeInfoFake GetAircraftInfoFake(AircraftKind kind, int level)
    {
        AircraftUpgradeInfoFake res = null;
        
        // Same bound as in GetAircraftUpgradeInfo: the Boeing sheet's row count limits every kind,
        // and negative levels are not rejected here.
        if(level < BoeingP26PeashooterAircraftSheet.GetDictionary().Count)
        {
            switch(kind)
            {
                case AircraftKind.BoeingP26Peashooter:
                {
                    // Arguments follow constructor order power, dps, dmg, hp, so fakehealth ends
                    // up in the hp field. All four are int, so swapping the order on either side
                    // compiles and mixes up the values without any error.
                    res = new AircraftUpgradeInfoFake(BoeingP26PeashooterAircraftSheet.Get(level).fakePower, BoeingP26PeashooterAircraftSheet.Get(level).fakeDPS, BoeingP26PeashooterAircraftSheet.Get(level).fakeDmg, BoeingP26PeashooterAircraftSheet.Get(level).fakehealth);
                }
                    break;
                
                case AircraftKind.GrummanF4FWildcat:
                {
                    res = new AircraftUpgradeInfoFake(GrummanF4FWildcatSheet.Get(level).fakePower, GrummanF4FWildcatSheet.Get(level).fakeDPS, GrummanF4FWildcatSheet.Get(level).fakeDmg, GrummanF4FWildcatSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                case AircraftKind.GrummanF3F:
                {
                        res = new AircraftUpgradeInfoFake(GrummanF3FSheet.Get(level).fakePower, GrummanF3FSheet.Get(level).fakeDPS, GrummanF3FSheet.Get(level).fakeDmg, GrummanF3FSheet.Get(level).fakehealth);
                }
                    break;
                    
                case AircraftKind.AradoAr195:
                {
                    res = new AircraftUpgradeInfoFake(AradoAr195Sheet.Get(level).fakePower, AradoAr195Sheet.Get(level).fakeDPS, AradoAr195Sheet.Get(level).fakeDmg, AradoAr195Sheet.Get(level).fakehealth);
                    
                }
                    break;
                    
                    
                    
                case AircraftKind.ArsenalDelanne10:
                {
                        res = new AircraftUpgradeInfoFake(ArsenalDelanne10Sheet.Get(level).fakePower, ArsenalDelanne10Sheet.Get(level).fakeDPS, ArsenalDelanne10Sheet.Get(level).fakeDmg, ArsenalDelanne10Sheet.Get(level).fakehealth);
                }
                    break;
                    
                case AircraftKind.GrummanF6FHellcat:
                {
                    res = new AircraftUpgradeInfoFake(GrummanF6FHellcatSheet.Get(level).fakePower, GrummanF6FHellcatSheet.Get(level).fakeDPS, GrummanF6FHellcatSheet.Get(level).fakeDmg, GrummanF6FHellcatSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                case AircraftKind.GrummanF9FCougar:
                {
                    res = new AircraftUpgradeInfoFake(GrummanF9FCougarSheet.Get(level).fakePower, GrummanF9FCougarSheet.Get(level).fakeDPS, GrummanF9FCougarSheet.Get(level).fakeDmg, GrummanF9FCougarSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                case AircraftKind.B17EFlyingFortress:
                {
                    res = new AircraftUpgradeInfoFake(B17EFlyingFortressSheet.Get(level).fakePower, B17EFlyingFortressSheet.Get(level).fakeDPS, B17EFlyingFortressSheet.Get(level).fakeDmg, B17EFlyingFortressSheet.Get(level).fakehealth);
                    
                }
                    break;

                case AircraftKind.MartinB10:
                {
                    res = new AircraftUpgradeInfoFake(MartinB10Sheet.Get(level).fakePower, MartinB10Sheet.Get(level).fakeDPS, MartinB10Sheet.Get(level).fakeDmg, MartinB10Sheet.Get(level).fakehealth);
                    
                }
                    break;
                
                case AircraftKind.MartinB57Canberra:
                {
                    res = new AircraftUpgradeInfoFake(MartinB57CanberraSheet.Get(level).fakePower, MartinB57CanberraSheet.Get(level).fakeDPS, MartinB57CanberraSheet.Get(level).fakeDmg, MartinB57CanberraSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                case AircraftKind.LockheedP38Lightning:
                {
                    res = new AircraftUpgradeInfoFake(LockheedP38LightningSheet.Get(level).fakePower, LockheedP38LightningSheet.Get(level).fakeDPS, LockheedP38LightningSheet.Get(level).fakeDmg, LockheedP38LightningSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                case AircraftKind.BristolBeaufighter:
                {
                    res = new AircraftUpgradeInfoFake(BristolBeaufighterSheet.Get(level).fakePower, BristolBeaufighterSheet.Get(level).fakeDPS, BristolBeaufighterSheet.Get(level).fakeDmg, BristolBeaufighterSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                
                    
                case AircraftKind.CurtissP36Hawk:
                {
                    res = new AircraftUpgradeInfoFake(CurtissP36HawkSheet.Get(level).fakePower, CurtissP36HawkSheet.Get(level).fakeDPS, CurtissP36HawkSheet.Get(level).fakeDmg, CurtissP36HawkSheet.Get(level).fakehealth);
                    
                }
                    break;
                    
                    
                case AircraftKind.NakajimaKi43:
                {
                    res = new AircraftUpgradeInfoFake(NakajimaKi43Sheet.Get(level).fakePower, NakajimaKi43Sheet.Get(level).fakeDPS, NakajimaKi43Sheet.Get(level).fakeDmg, NakajimaKi43Sheet.Get(level).fakehealth);
                    
                }
                    break;
                    
                    
                
                case AircraftKind.DouglasB18Bolo:
                {
                    res = new AircraftUpgradeInfoFake(DouglasB18BoloSheet.Get(level).fakePower, DouglasB18BoloSheet.Get(level).fakeDPS, DouglasB18BoloSheet.Get(level).fakeDmg, DouglasB18BoloSheet.Get(level).fakehealth);
                    
                }
                    break;
                    
                case AircraftKind.B25Mitchell:
                {
                    res = new AircraftUpgradeInfoFake(B25MitchellSheet.Get(level).fakePower, B25MitchellSheet.Get(level).fakeDPS, B25MitchellSheet.Get(level).fakeDmg, B25MitchellSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                case AircraftKind.P51Mustang:
                {
                    res = new AircraftUpgradeInfoFake(P51MustangSheet.Get(level).fakePower, P51MustangSheet.Get(level).fakeDPS, P51MustangSheet.Get(level).fakeDmg, P51MustangSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                case AircraftKind.P61BlackWidow:
                {
                    res = new AircraftUpgradeInfoFake(P61BlackWidowSheet.Get(level).fakePower, P61BlackWidowSheet.Get(level).fakeDPS, P61BlackWidowSheet.Get(level).fakeDmg, P61BlackWidowSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                case AircraftKind.XP55Ascender:
                {
                        res = new AircraftUpgradeInfoFake(XP55AscenderSheet.Get(level).fakePower, XP55AscenderSheet.Get(level).fakeDPS, XP55AscenderSheet.Get(level).fakeDmg, XP55AscenderSheet.Get(level).fakehealth);
                }
                    break;
                    
                case AircraftKind.F86F25Sabre:
                {
                    res = new AircraftUpgradeInfoFake(F86F25SabreSheet.Get(level).fakePower, F86F25SabreSheet.Get(level).fakeDPS, F86F25SabreSheet.Get(level).fakeDmg, F86F25SabreSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                case AircraftKind.P82TwinMustang:
                {
                    res = new AircraftUpgradeInfoFake(P82TwinMustangSheet.Get(level).fakePower, P82TwinMustangSheet.Get(level).fakeDPS, P82TwinMustangSheet.Get(level).fakeDmg, P82TwinMustangSheet.Get(level).fakehealth);
                }
                    break;
                
                case AircraftKind.deHavillandVampire:
                {
                    res = new AircraftUpgradeInfoFake(deHavillandVampireSheet.Get(level).fakePower, deHavillandVampireSheet.Get(level).fakeDPS, deHavillandVampireSheet.Get(level).fakeDmg, deHavillandVampireSheet.Get(level).fakehealth);
                    
                }
                    break;
                    
                case AircraftKind.Su34Fullback:
                {
                    res = new AircraftUpgradeInfoFake(Su34FullbackSheet.Get(level).fakePower, Su34FullbackSheet.Get(level).fakeDPS, Su34FullbackSheet.Get(level).fakeDmg, Su34FullbackSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                case AircraftKind.KF88WhiteTiger:
                {
                    res = new AircraftUpgradeInfoFake(KF88WhiteTigerSheet.Get(level).fakePower, KF88WhiteTigerSheet.Get(level).fakeDPS, KF88WhiteTigerSheet.Get(level).fakeDmg, KF88WhiteTigerSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                case AircraftKind.BeechcraftModel17Staggerwing:
                {
                    res = new AircraftUpgradeInfoFake(BeechcraftModel17StaggerwingSheet.Get(level).fakePower, BeechcraftModel17StaggerwingSheet.Get(level).fakeDPS, BeechcraftModel17StaggerwingSheet.Get(level).fakeDmg, BeechcraftModel17StaggerwingSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                case AircraftKind.AH64DApacheLongbow:
                {
                    res = new AircraftUpgradeInfoFake(AH64DApacheLongbowSheet.Get(level).fakePower, AH64DApacheLongbowSheet.Get(level).fakeDPS, AH64DApacheLongbowSheet.Get(level).fakeDmg, AH64DApacheLongbowSheet.Get(level).fakehealth);
                    
                }
                    break;
                
                default:
                    // Same fallback as in GetAircraftUpgradeInfo: it logs and leaves res null.
                    Debug.LogError("There is no Aircraft has that name");
                    break;
                
                
            }
            
        }
        else
        {
            Debug.LogError("Level Wanna Get Is Too Big");
        }
        return res;
    }

    /// <summary>
    /// Returns the currency kind as Item1 and the amount as Item2 for upgrading at the given level,
    /// or null when the level is past the last row. Unlike the two lookups above, the out-of-range
    /// case is not logged.
    /// </summary>
    public static Tuple<GameUnit, int> GetGameUnitToUpgrade(int level)
    {
            Tuple<GameUnit, int> res = null;
            // Count - 1 is the highest level allowed, again treating keys as 0 through Count-1.
            // With an empty dictionary Count - 1 is -1, so level 0 already returns null. Negative
            // levels pass this check and reach Get.
            if(level > GameUnitToUpgradeAircraftSheet.GetDictionary().Count - 1)
            {
                return null;
            }

            
            // Levels that are multiples of 11 cost modules and all others cost gold. For example,
            // levels 0, 11 and 22 give remainder 0 and take moduleToPromote, while level 12 gives
            // remainder 1 and takes goldToUpgrade. In C# the remainder keeps the sign of the left
            // operand, so -11 gives 0 and -3 gives -3.
            int remain = level % 11;

            if(remain == 0)
            {
                // Only moduleToPromote is read on this path; the row's goldToUpgrade is ignored.
                res = Tuple.Create(GameUnit.ModuleAircraft, GameUnitToUpgradeAircraftSheet.Get(level).moduleToPromote);
            }
            else
            {
                // Only goldToUpgrade is read on this path.
                res = Tuple.Create(GameUnit.Money, GameUnitToUpgradeAircraftSheet.Get(level).goldToUpgrade);
            }
           

            // Null only comes from the early return above; otherwise both items are set.
            return res;
    }
}

#region ASSISTANCE

    /// <summary>
    /// Snapshot of one aircraft's combat stats at one level, filled by GetAircraftUpgradeInfo from
    /// a sheet row's HP[0], skillDamage, skillCooldown, crashingDamage and hitDamage.
    /// </summary>
    public class AircraftUpgradeInfo {
        public int hp;
        public int skillDamage;
        public int skillCooldown;
        public int crashingDamage;
        /// <summary>
        /// Belongs to this object when it is built through the five-argument constructor, which
        /// copies the source array.
        /// </summary>
        public int[] hitDamage;
        
        /// <summary>
        /// Leaves every number at zero and hitDamage null, so code that reads hitDamage.Length on
        /// such an object throws.
        /// </summary>
        public AircraftUpgradeInfo() {
            hp = 0;
            skillDamage = 0;
            skillCooldown = 0;
            crashingDamage = 0;
            hitDamage = null;
        }
        /// <summary>
        /// The parameter names differ from the fields (skillDmg, crashingDmg, hitDmg) but map one
        /// to one in the order hp, skill damage, skill cooldown, crashing damage, hit damage.
        /// </summary>
        public AircraftUpgradeInfo(int hp, int skillDmg, int skillCooldown, int crashingDmg, int[] hitDmg) {
            this.hp = hp;
            this.skillDamage = skillDmg;
            this.skillCooldown = skillCooldown;
            this.crashingDamage = crashingDmg;
            // Allocates a new array and copies every element, so later edits to the sheet row's
            // hitDamage do not reach this object, and the reverse holds too. A null hitDmg throws
            // NullReferenceException here when Length is read.
            this.hitDamage = new int[hitDmg.Length];
            Array.Copy(hitDmg, this.hitDamage, hitDmg.Length);

        }
        
    }

    /// <summary>
    /// Four plain numbers built by GetAircraftInfoFake from the fake columns of a sheet row; it has
    /// no parameterless constructor, so every instance must be given all four.
    /// </summary>
    public class AircraftUpgradeInfoFake
    {
        public int power;
        public int dps;
        public int dmg;
        public int hp;

        /// <summary>
        /// Stores the four arguments as given, with no checks.
        /// </summary>
        public AircraftUpgradeInfoFake(int power, int dps, int dmg, int hp)
        {
            this.power = power;
            this.dps = dps;
            this.dmg = dmg;
            this.hp = hp;   
        }
    }

    /// <summary>
    /// Pairs a GameUnit with an amount; the empty constructor leaves kind at the enum's zero value
    /// and value at 0 until the caller assigns them.
    /// </summary>
    public class GameUnitAndValue {
        public GameUnit kind;
        public int value;

        public GameUnitAndValue() {
            
        }
    }

    

#endregion

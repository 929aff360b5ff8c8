/*
 * Sets an Image's sprite from a GameUnit reward kind, using sprites held by the persistent
 * ResourceChapter singleton, and then sizes the image to that sprite's native size.
 * SetupImageWithUnitKind picks a specific icon from a per-kind array for the module, boost and
 * craft kinds. SetupImageWithGameUnit uses a single generic icon for those same kinds: the random
 * icons for modules and boosts, and the default icons for crafts. Energy, money, gem, honor point
 * and the golden modules map to the same fixed icons in both methods.
 */
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;

public class EzDataBindingMenu : Singleton<EzDataBindingMenu>
{
    /// <summary>
    /// indexKind is read only for ModuleAircraft, ModuleWingman, ModuleDevice, Boost and the three
    /// Craft kinds, and it must lie within the matching ResourceChapter array. For example,
    /// ModuleWingman with indexKind 2 shows iconWingManKinds[2]. Every other kind ignores
    /// indexKind.
    /// </summary>
    public void SetupImageWithUnitKind(Image img, GameUnit gameUnit, int indexKind)
    {
        switch (gameUnit)
        {
            case GameUnit.Energy:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconEnergy;
                break;
            case GameUnit.Money:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewMoney;
                break;
            case GameUnit.Gem:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewGem;
                break;
            // A module kind and the craft kind of the same family read from the same array, so
            // ModuleAircraft and CraftAircraft with equal indexKind show the same icon.
            case GameUnit.ModuleAircraft:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[indexKind];
                break;
            case GameUnit.ModuleWingman:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[indexKind];
                break;
            case GameUnit.ModuleDevice:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[indexKind];
                break;
            case GameUnit.HonorPoint:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconHonorPoint;
                break;
            case GameUnit.Boost:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconBoostKinds[indexKind];
                break;
            // Golden modules have a single sprite each, so indexKind plays no part here.
            case GameUnit.ModuleGoldenAircraft:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenAircraftModule;
                break;
            case GameUnit.ModuleGoldenWingman:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenWingmanModule;
                break;
            case GameUnit.ModuleGoldenDevice:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenDeviceModule;
                break;
            case GameUnit.CraftAircraft:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[indexKind];
                break;
            case GameUnit.CraftWingman:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[indexKind];
                break;
            case GameUnit.CraftDevice:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[indexKind];
                break;
        }
        
        // This runs for every kind, including kinds with no case such as Chest. For those the
        // image keeps its current sprite, which is then reset to its native size.
        img.SetNativeSize();
    }
    
    /// <summary>
    /// Use this when no specific kind index is known. Module and boost kinds get a random-kind icon
    /// and craft kinds get a default icon, so the result depends only on gameUnit.
    /// </summary>
    public void SetupImageWithGameUnit(Image img, GameUnit gameUnit)
    {
        switch (gameUnit)
        {
            case GameUnit.Energy:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconEnergy;
                break;
            case GameUnit.Money:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewMoney;
                break;
            case GameUnit.Gem:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewGem;
                break;
            // The three plain module kinds map to their random-module icons, not to a specific
            // module.
            case GameUnit.ModuleAircraft:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconAircraftModuleRandom;
                break;
            case GameUnit.ModuleWingman:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconWingmanModuleRandom;
                break;
            case GameUnit.ModuleDevice:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconDeviceModuleRandom;
                break;
            case GameUnit.HonorPoint:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconHonorPoint;
                break;
            // Boost maps to one icon for an unspecified boost kind.
            case GameUnit.Boost:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconBoostKindRandom;
                break;
            case GameUnit.ModuleGoldenAircraft:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenAircraftModule;
                break;
            case GameUnit.ModuleGoldenWingman:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenWingmanModule;
                break;
            case GameUnit.ModuleGoldenDevice:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenDeviceModule;
                break;
            // The craft kinds map to default icons, unlike SetupImageWithUnitKind, which indexes
            // the kind arrays for them.
            case GameUnit.CraftAircraft:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconAircraftDefault;
                break;
            case GameUnit.CraftWingman:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconWingmanDefault;
                break;
            case GameUnit.CraftDevice:
                img.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconDeviceDefault;
                break;
        }
        
        // Any scale a caller applied earlier is cleared here, so callers that enlarge the icon
        // must do it after this call.
        img.SetNativeSize();
    }
}

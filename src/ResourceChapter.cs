/*
 * Persistent singleton holding the sprites used across the menus: per-chapter layout data, reward
 * and currency icons, and per-kind icon arrays. ItemChapterWrap reads chapterDatas by chapter
 * index, and ItemSlotAircraft reads iconAircraftKinds by the integer value of AircraftKind.
 */
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;

public class ResourceChapter : PersistentHumbleSingleton<ResourceChapter>
{
    public Sprite sprUnlockLevel;
    public Sprite sprLockLevel;
    [ToggleGroup("resources", "Resources")]
    public bool resources;
    [ToggleGroup("resources")]
    public ChapterData[] chapterDatas;

    [Header("Resources Icon Reward")]
    public Sprite sprIconAircraftModuleRandom;
    public Sprite sprIconWingmanModuleRandom;
    public Sprite sprIconDeviceModuleRandom;
    public Sprite sprIconBoostKindRandom;
    public Sprite sprIconAircraftDefault;
    public Sprite sprIconWingmanDefault;
    public Sprite sprIconDeviceDefault;
    public Sprite sprIconGoldenAircraftModule;
    public Sprite sprIconGoldenWingmanModule;
    public Sprite sprIconGoldenDeviceModule;
    public Sprite sprIconMoney;
    public Sprite sprIconGem;
    public Sprite sprIconNewMoney;
    public Sprite sprIconNewGem;
    public Sprite sprIconHonorPoint;
    public Sprite sprIconQuestPoint;
    public Sprite sprIconEnergy;
    public Sprite sprIconEnergyGold;
    public Sprite[] sprIconContainer;
    public Sprite[] iconAircraftKinds;
    public Sprite[] iconWingManKinds;
    public Sprite[] iconDeviceKinds;
    public Sprite[] iconBoostKinds;
    
    [Header("Resources UI Unlock Rank Aircraft")]
    public Sprite[] sprIconRankUnlockAircraft;
    public Sprite spriteLockNewUpgradeSkill;
    public Sprite[] spriteNewUpgradeSkills;
    public Sprite[] spriteNewUpgradeSkillLocks;
    public Sprite[] spriteIconBells;
    public Sprite[] spriteAvatarPilots;

    const string Icon_Path = "Assets/VelviBex/UI/Sprites Small/item reward/";
    const string Icon_Path_Boost = "Assets/VelviBex/UI/Sprites/Mission/";

    [System.Serializable]
    public class ChapterData
    {
        public Sprite avatarBackground;
        /// <summary>
        /// Anchored position of each level button within the chapter, indexed by level. There are
        /// ten entries by default, and a page's level count must not exceed the length.
        /// </summary>
        public Vector3[] anchorPos3D = new Vector3[10];

        public void SetupAnchorPosition3D(RectTransform rect, int index)
        {
            rect.anchoredPosition3D = anchorPos3D[index];
        }

        public void SetupAvatarBackground(Image image)
        {
            image.sprite = avatarBackground;
            image.SetNativeSize();
            // Scales the native sprite size by 2.6, e.g. 400 by 300 becomes 1040 by 780.
            image.rectTransform.sizeDelta *= 2.6f;
        }
    }
}

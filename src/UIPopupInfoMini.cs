/*
 * Shows small info popups inside one popup object by turning on one panel from popupMinis and
 * filling it with a localized title, description and icon. ShowPopupMini first picks and activates
 * a panel, then writes the shared texts and sprite through property setters that update both
 * generic layouts at once. Icons are reset to their sprite size and then scaled by a per-kind
 * factor. ClosePopup hides one panel and closes the whole popup through ZUIManager only once every
 * panel is inactive. ShowInfoSkill shows the skill-upgrade panel, places it under a given button
 * position, and fills it from the skill kind string and an index from 0 to 3.
 */
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Derives from Singleton&lt;UIPopupInfoMini&gt;, so callers reach the single scene instance
/// through that base. Panel roles follow popupMinis indices: 0 and 1 are the two generic layouts, 2
/// to 5 are the random-kind panels, and 6 is the new-skill panel.
/// </summary>
public class UIPopupInfoMini : Singleton<UIPopupInfoMini>
{
    /// <summary>
    /// The trailing numbers match the implicit enum values. ShowPopupMini has a case for every
    /// member in its first switch, so a new member needs a case there or no panel opens. It also
    /// needs a case in the second switch, or the texts left by the previous call stay on screen.
    /// </summary>
    public enum PopupMiniKind
    {
        Money, //0
        Gems, //1
        HonorPoint, //2
        XAircraftModule,//3
        XWingmanModule,//4,
        XDeviceModule,//5
        GoldenAircraftModule, //6
        GoldenWingmanModule, //7
        GoldenDeviceModule, //8
        RefinedAmmo,//9
        RefinedGun,//10,
        SystemOverClocking,//11
        BackUpFuel,//12
        RandomAircraftModule,//13
        RandomWingmanModule, //14
        RandomDeviceModule, //15
        AircraftPlatinumTools, //16
        WingmanPlatinumTools, //17
        DevicePlatinumTools, //18
        Container, //19
        RandomBooster,//20
        PointQuest, //21
    }
    
    /// <summary>
    /// Order matters because the code uses fixed indices: 0 to 5 in ShowPopupMini and 6 in
    /// ShowInfoSkill. The array needs at least seven entries, and every entry must be non-null for
    /// CloseAllPanel and ClosePopup.
    /// </summary>
    [Header("All Popup by Index Hierarchy")]
    public GameObject[] popupMinis;

    /// <summary>
    /// Layout 1 has no button. Its texts and icon are written together with those of layout 2 by
    /// the TitlePopup, DescriptionPopup and SpriteIconInfo setters.
    /// </summary>
    [Header("Popup Mini 1")]
    public Image imgIconPopupMini1;
    public TextMeshProUGUI txtTitlePopupMini1;
    public TextMeshProUGUI txtDescriptionPopupMini1;
    
    [Header("Popup Mini 2")]
    public Image imgIconPopupMini2;
    public TextMeshProUGUI txtTitlePopupMini2;
    public TextMeshProUGUI txtDescriptionPopupMini2;
    /// <summary>
    /// Only SetupActionForButtonShopInPopupMini2 wires its click action, replacing any earlier one.
    /// </summary>
    public Button btnOpenShop;
    
    [Header("Popup Info New Skill Upgrade")]
    public GameObject navNewSkill;
    public RectTransform rectPanelPopupInfoNewSkillUpgrade;
    public GameObject bgOverlayNewSkill;
    /// <summary>
    /// Index i matches index i of the action and position arrays passed to OnClickBtnOpenNewSkill.
    /// </summary>
    public Button[] btnOpenNewSkills;
    public Image iconNewSkill;
    /// <summary>
    /// Set to 1, 3, 5 or 7 according to the upgrade index in ShowInfoSkill.
    /// </summary>
    public Slider sliderStarUnlockAt;
    public TextMeshProUGUI txtNameNewSkill;
    public TextMeshProUGUI txtDescriptionNewSkill;

    /// <summary>
    /// Backing fields that cache the last values pushed to the UI; the getters return these.
    /// </summary>
    private string _TitlePopup;
    private string _DescriptionPopup;
    private Sprite _SpriteIconInfo;

    /// <summary>
    /// Opens the popup by its registered name only; it does not activate any panel inside it.
    /// </summary>
    public static void ForceOpen() 
    {
        ZUIManager.Instance.OpenPopup("UI-PopupInfoMini");
    }

    /// <summary>
    /// Only hides the panels; unlike ClosePopup, it does not close the popup through ZUIManager.
    /// </summary>
    public void CloseAllPanel() 
    {
        for (int i = 0; i < popupMinis.Length; i++)
        {
            popupMinis[i].SetActive(false);
        }
    }

    /// <summary>
    /// The setter writes to both layouts, so the value shows whichever of panel 0 or 1 is active.
    /// </summary>
    public string TitlePopup
    {
        get => _TitlePopup;
        set
        {
            _TitlePopup = value;
            txtTitlePopupMini1.SetText(TitlePopup);
            txtTitlePopupMini2.SetText(TitlePopup);
        }
    }

    public string DescriptionPopup
    {
        get => _DescriptionPopup;
        set
        {
            _DescriptionPopup = value;
            txtDescriptionPopupMini1.SetText(DescriptionPopup);
            txtDescriptionPopupMini2.SetText(DescriptionPopup);
        }
    }

    /// <summary>
    /// SetNativeSize resets each image's sizeDelta to the sprite's own pixel size. This is why
    /// ResizeDeltaIcon must run after this setter: otherwise the scale would apply to the previous
    /// size.
    /// </summary>
    public Sprite SpriteIconInfo
    {
        get => _SpriteIconInfo;
        set
        {
            _SpriteIconInfo = value;
            imgIconPopupMini1.sprite = SpriteIconInfo;
            imgIconPopupMini1.SetNativeSize();
            
            imgIconPopupMini2.sprite = SpriteIconInfo;
            imgIconPopupMini2.SetNativeSize();
        }
    }

    /// <summary>
    /// Multiplies the current size rather than setting an absolute one, so calling it twice
    /// compounds. For example, a 32x32 native icon with input 4 becomes 128x128, and a second call
    /// would make it 512x512.
    /// </summary>
    void ResizeDeltaIcon(float input)
    {
        imgIconPopupMini1.rectTransform.sizeDelta *= input;
        imgIconPopupMini2.rectTransform.sizeDelta *= input;
    }
    
    
    /// <summary>
    /// Index 0 opens layout 0; any other value, including negatives, opens layout 1, which holds
    /// btnOpenShop. For example, indexPopupMini 3 activates popupMinis[1].
    /// </summary>
    void OpenPopupByMiniKind(int indexPopupMini)
    {
        switch (indexPopupMini)
        {
            case 0:
                popupMinis[0].SetActive(true);
                break;
            default:
                popupMinis[1].SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Maps each of the four random kinds to panels 2 to 5; any other kind activates nothing. The
    /// second switch in ShowPopupMini has no case for these kinds, so the content shown comes from
    /// those panels as built.
    /// </summary>
    void OpenPopupRandomMini(PopupMiniKind popupMiniKindInput)
    {
        switch (popupMiniKindInput)
        {
            case PopupMiniKind.RandomAircraftModule:
                popupMinis[2].SetActive(true);
                break;
            case PopupMiniKind.RandomWingmanModule:
                popupMinis[3].SetActive(true);
                break;
            case PopupMiniKind.RandomDeviceModule:
                popupMinis[4].SetActive(true);
                break;
            case PopupMiniKind.RandomBooster:
                popupMinis[5].SetActive(true);
                break;
        }
    }
    
    /// <summary>
    /// Must be set by the caller before ShowPopupMini for the X and PlatinumTools kinds, since
    /// those cases read the fields for names and icon indices.
    /// </summary>
    [HideInInspector] public AircraftKind aircraftKind;
    [HideInInspector] public WingmanKind wingmanKind;
    [HideInInspector] public DeviceKind deviceKind;

    /// <summary>
    /// Does not hide panels opened earlier; they stay active until CloseAllPanel or ClosePopup
    /// turns them off.
    /// </summary>
    public void ShowPopupMini(PopupMiniKind popupMiniKindInput, int indexPopupMini = 0)
    {
        switch (popupMiniKindInput)
        {
            case PopupMiniKind.Money:
            case PopupMiniKind.Gems:
            case PopupMiniKind.HonorPoint:
            case PopupMiniKind.XAircraftModule:
            case PopupMiniKind.XWingmanModule:
            case PopupMiniKind.XDeviceModule:
            case PopupMiniKind.GoldenAircraftModule:
            case PopupMiniKind.GoldenWingmanModule:
            case PopupMiniKind.GoldenDeviceModule:
            case PopupMiniKind.RefinedAmmo:
            case PopupMiniKind.RefinedGun:
            case PopupMiniKind.SystemOverClocking:
            case PopupMiniKind.BackUpFuel:
            case PopupMiniKind.AircraftPlatinumTools:
            case PopupMiniKind.WingmanPlatinumTools:
            case PopupMiniKind.DevicePlatinumTools:
            case PopupMiniKind.Container:
            case PopupMiniKind.PointQuest:
                // indexPopupMini is used only here; it picks the layout and does not affect the
                // content.
                OpenPopupByMiniKind(indexPopupMini);
                break;
            case PopupMiniKind.RandomAircraftModule:
            case PopupMiniKind.RandomWingmanModule:
            case PopupMiniKind.RandomDeviceModule:
            case PopupMiniKind.RandomBooster:
                OpenPopupRandomMini(popupMiniKindInput);
                break;
        }

        // The panel is already active when the content is set. The random kinds have no case here,
        // so the shared texts and icon keep their previous values.
        switch (popupMiniKindInput)
        {
            case PopupMiniKind.Money:
                TitlePopup = I2.Loc.LocalizationManager.GetTermTranslation("shop_money_gold_title");
                DescriptionPopup = I2.Loc.ScriptLocalization.info_mini_gold;
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewMoney;
                // The factor differs by kind (2, 3, 4 or 8) and multiplies the native size just
                // applied by the SpriteIconInfo setter.
                ResizeDeltaIcon(4);
                break;
            case PopupMiniKind.Gems:
                TitlePopup = I2.Loc.LocalizationManager.GetTermTranslation("shop_money_gem_title");
                DescriptionPopup = I2.Loc.ScriptLocalization.info_mini_gem;
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewGem;
                ResizeDeltaIcon(4);
                break;
            case PopupMiniKind.HonorPoint:
                TitlePopup = I2.Loc.LocalizationManager.GetTermTranslation("info_mini_hornorPoint_title");
                DescriptionPopup = I2.Loc.LocalizationManager.GetTermTranslation("info_mini_hornorPoint_des");
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconHonorPoint;
                ResizeDeltaIcon(3);
                break;
            case PopupMiniKind.XAircraftModule:
                // The display name comes from the handler's info for the current aircraftKind
                // field.
                string nameAircraftInfo = Singleton<AircraftHandler>.Instance.GetAircraftInfo(aircraftKind).name;
                // The translated term is appended to "{0} - ", and then the name fills {0}. For
                // example, name "Falcon" and term "Module" give "Falcon - Module".
                TitlePopup = string.Format("{0} - " + I2.Loc.LocalizationManager.GetTermTranslation("shop_module_aircraft_title"), nameAircraftInfo);
                // Replaces the literal placeholder token in the translated text with the aircraft
                // name; a missing token leaves the text unchanged.
                DescriptionPopup = I2.Loc.ScriptLocalization.info_mini_aircraft.Replace("%{name_aircraft}", nameAircraftInfo);
                // The enum value is cast to an index, so iconAircraftKinds must be ordered like
                // AircraftKind and be long enough for every value.
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[(int)aircraftKind];
                ResizeDeltaIcon(4);
                break;
            case PopupMiniKind.XWingmanModule:
                string nameWingmanInfo = Singleton<WingmanHandler>.Instance.GetWingmanInfo(wingmanKind).name;
                TitlePopup = string.Format("{0} - " + I2.Loc.LocalizationManager.GetTermTranslation("shop_module_wingman_title"), nameWingmanInfo);
                DescriptionPopup = I2.Loc.ScriptLocalization.info_mini_wingman.Replace("%{name_wingman}", nameWingmanInfo);
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[(int)wingmanKind];
                ResizeDeltaIcon(3);
                break;
            case PopupMiniKind.XDeviceModule:
                string nameDeviceInfo = Singleton<DeviceHandler>.Instance.GetDeviceInfo(deviceKind).name;
                TitlePopup = string.Format("{0} - " + I2.Loc.LocalizationManager.GetTermTranslation("shop_module_device_title"), nameDeviceInfo);
                DescriptionPopup = I2.Loc.ScriptLocalization.info_mini_aircraft.Replace("%{name_aircraft}", nameDeviceInfo);
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[(int)deviceKind];
                ResizeDeltaIcon(3);
                break;
            case PopupMiniKind.GoldenAircraftModule:
                TitlePopup = I2.Loc.ScriptLocalization.info_mini_aircraft_golden_title;
                DescriptionPopup = I2.Loc.ScriptLocalization.info_mini_aircraft_golden_des;
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenAircraftModule;
                ResizeDeltaIcon(4);
                break;
            case PopupMiniKind.GoldenWingmanModule:
                TitlePopup = I2.Loc.ScriptLocalization.info_mini_wingman_golden_title;
                DescriptionPopup = I2.Loc.ScriptLocalization.info_mini_wingman_golden_des;
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenWingmanModule;
                ResizeDeltaIcon(4);
                break;
            case PopupMiniKind.GoldenDeviceModule:
                TitlePopup = I2.Loc.ScriptLocalization.info_mini_device_golden_title;
                DescriptionPopup = I2.Loc.ScriptLocalization.info_mini_device_golden_des;
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconGoldenDeviceModule;
                ResizeDeltaIcon(4);
                break;
            case PopupMiniKind.RefinedAmmo:
                TitlePopup = I2.Loc.LocalizationManager.GetTermTranslation("adTech_title_damage");
                // A fixed "25" fills the %{number} token; the other three boost kinds below do the
                // same.
                DescriptionPopup = I2.Loc.ScriptLocalization.adTech_des_damage.Replace("%{number}", "25");
                // The four boost kinds use iconBoostKinds entries 0 to 3 in the order RefinedAmmo,
                // RefinedGun, SystemOverClocking, BackUpFuel.
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.iconBoostKinds[0];
                ResizeDeltaIcon(2);
                break;
            case PopupMiniKind.RefinedGun:
                TitlePopup = I2.Loc.LocalizationManager.GetTermTranslation("adTech_title_rating");
                DescriptionPopup = I2.Loc.ScriptLocalization.adTech_des_rating.Replace("%{number}", "25");
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.iconBoostKinds[1];
                ResizeDeltaIcon(2);
                break;
            case PopupMiniKind.SystemOverClocking:
                TitlePopup = I2.Loc.LocalizationManager.GetTermTranslation("adTech_title_skill");
                DescriptionPopup = I2.Loc.ScriptLocalization.adTech_des_skill.Replace("%{number}", "25");
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.iconBoostKinds[2];
                ResizeDeltaIcon(2);
                break;
            case PopupMiniKind.BackUpFuel:
                TitlePopup = I2.Loc.LocalizationManager.GetTermTranslation("adTech_title_hp");
                DescriptionPopup = I2.Loc.ScriptLocalization.adTech_des_hp.Replace("%{number}", "25");
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.iconBoostKinds[3];
                ResizeDeltaIcon(2);
                break;
            case PopupMiniKind.Container:
                TitlePopup = I2.Loc.LocalizationManager.GetTermTranslation("key_container");
                DescriptionPopup = I2.Loc.LocalizationManager.GetTermTranslation("info_mini_container");
                // Always uses the first container sprite and scales it by 8, the largest factor
                // here.
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconContainer[0];
                ResizeDeltaIcon(8);
                break;
            case PopupMiniKind.PointQuest:
                TitlePopup = I2.Loc.LocalizationManager.GetTermTranslation("info_mini_questPoint_title");
                DescriptionPopup = I2.Loc.LocalizationManager.GetTermTranslation("info_mini_questPoint_des");
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconQuestPoint;
                ResizeDeltaIcon(3);
                break;
            case PopupMiniKind.AircraftPlatinumTools:
                TitlePopup = I2.Loc.LocalizationManager.GetTermTranslation("info_mini_platinumAircraft_title");
                DescriptionPopup = I2.Loc.LocalizationManager.GetTermTranslation("info_mini_platinumAircraft_des");
                // Reuses the per-kind icon chosen by the current aircraftKind field; the wingman
                // and device cases below do the same with their own fields.
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[(int)aircraftKind];
                ResizeDeltaIcon(4);
                break;
            case PopupMiniKind.WingmanPlatinumTools:
                TitlePopup = I2.Loc.LocalizationManager.GetTermTranslation("info_mini_platinumWingman_title");
                DescriptionPopup = I2.Loc.LocalizationManager.GetTermTranslation("info_mini_platinumWingman_des");
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[(int)wingmanKind];
                ResizeDeltaIcon(3);
                break;
            case PopupMiniKind.DevicePlatinumTools:
                TitlePopup = I2.Loc.LocalizationManager.GetTermTranslation("info_mini_platinumDevice_title");
                DescriptionPopup = I2.Loc.LocalizationManager.GetTermTranslation("info_mini_platinumDevice_des");
                SpriteIconInfo = PersistentHumbleSingleton<ResourceChapter>.Instance.iconDeviceKinds[(int)deviceKind];
                ResizeDeltaIcon(3);
                break;
        }
    }

    /// <summary>
    /// Clearing the listeners first keeps repeated calls from stacking actions, so one click runs
    /// only the latest action. A null action fails only when the button is clicked.
    /// </summary>
    public void SetupActionForButtonShopInPopupMini2(System.Action action)
    {
        btnOpenShop.onClick.RemoveAllListeners();
        btnOpenShop.onClick.AddListener(() =>
        {
            action();
        });
    }
    

    /// <summary>
    /// Hides the given panel, then counts how many panels are inactive. The popup closes only when
    /// the count equals the array length. For example, with seven panels and layouts 0 and 1 both
    /// open, closing one leaves six inactive and the popup stays open. activeInHierarchy is also
    /// false when a parent is inactive, and those panels count as closed.
    /// </summary>
    public void ClosePopup(GameObject panel)
    {
        int totalLengthArray = popupMinis.Length;
        int countPopupNonActiveInHierarchy = 0;
        
        // The panel must be hidden before the count, or the last open panel would count itself as
        // active and the popup would never close.
        panel.SetActive(false);
        
        for (int i = 0; i < totalLengthArray; i++)
        {
            if (!popupMinis[i].activeInHierarchy) 
            {
                countPopupNonActiveInHierarchy++;
            }
        }

        if (countPopupNonActiveInHierarchy == totalLengthArray)
        {
            // The Popup component is looked up on this same GameObject and handed to ZUIManager to
            // close.
            ZUIManager.Instance.ClosePopup(GetComponent<Popup>());
        }
    }

    #region PopupNewSkillInforView

    /// <summary>
    /// Wires each skill button to the action at the same index and moves it to the matching world
    /// position. Both arrays must be at least as long as btnOpenNewSkills, or indexing throws.
    /// </summary>
    public void OnClickBtnOpenNewSkill(System.Action[] action, Vector3[] positionButtonSkills)
    {
        for (int i = 0; i < btnOpenNewSkills.Length; i++)
        {
            // The for-loop variable is one shared variable, so each lambda needs its own copy.
            // Without the copy, every click would read the final value, which equals the array
            // length, and would index past the end of action.
            int indexInput = i;
            btnOpenNewSkills[indexInput].onClick.RemoveAllListeners();
            btnOpenNewSkills[indexInput].onClick.AddListener(() =>
            {
                action[indexInput]();
            });

            btnOpenNewSkills[indexInput].transform.position = positionButtonSkills[indexInput];
        }
    }

    /// <summary>
    /// Activates panel 6 and shows the background overlay only when showBG is true.
    /// </summary>
    public void ShowInfoSkill(string kindNewSkill, int indexNewUpgradeSkill, Vector3 postionBtnNewUpgradeSkill, bool showBG = true)
    {
        popupMinis[6].SetActive(true);
        bgOverlayNewSkill.SetActive(showBG);
        
        // The marker goes 0.6 world units below the button and keeps its own z. The panel then
        // goes 2.1 below the marker and keeps its own x and z. For example, a button at y 1.0 puts
        // the marker at 0.4 and the panel at -1.7.
        navNewSkill.transform.position = new Vector3(postionBtnNewUpgradeSkill.x, postionBtnNewUpgradeSkill.y - 0.6f, navNewSkill.transform.position.z);
        rectPanelPopupInfoNewSkillUpgrade.transform.position = new Vector3(rectPanelPopupInfoNewSkillUpgrade.transform.position.x, navNewSkill.transform.position.y - 2.1f, rectPanelPopupInfoNewSkillUpgrade.transform.position.z);

        // The kind is matched by case-sensitive substring. "Aircraft" is tested first, so a string
        // containing both words takes this branch, and any string with neither falls to the last
        // branch.
        if (kindNewSkill.Contains("Aircraft"))
        {
            // Maps the upgrade index to a sprite index; here the mapping is 0 to 3 unchanged. An
            // index outside 0 to 3 throws here before the switch.
            int[] arrIconSkill = new[]
            {
                0,
                1,
                2,
                3,
            };

            iconNewSkill.sprite =
                PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkills[arrIconSkill[indexNewUpgradeSkill]];
            iconNewSkill.SetNativeSize();
            // Doubles the native size set on the line before; the order matters for the same
            // reason as in ResizeDeltaIcon.
            iconNewSkill.rectTransform.sizeDelta *= 2;

            // Each index sets the star level on the slider (1, 3, 5, 7) and a fixed number for the
            // %{number} token in terms 01 to 04.
            switch (indexNewUpgradeSkill)
            {
                case 0:
                    sliderStarUnlockAt.value = 1;
                    txtNameNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_title_new_upgrade_01);
                    txtDescriptionNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_new_upgrade_01.Replace("%{number}", "6"));
                    break;
                case 1:
                    sliderStarUnlockAt.value = 3;
                    txtNameNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_title_new_upgrade_02);
                    txtDescriptionNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_new_upgrade_02.Replace("%{number}", "25"));
                    break;
                case 2:
                    sliderStarUnlockAt.value = 5;
                    txtNameNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_title_new_upgrade_03);
                    txtDescriptionNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_new_upgrade_03.Replace("%{number}", "15"));
                    break;
                case 3:
                    sliderStarUnlockAt.value = 7;
                    txtNameNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_title_new_upgrade_04);
                    txtDescriptionNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_new_upgrade_04.Replace("%{number}", "20"));
                    break;
            }
        }
        else if (kindNewSkill.Contains("Wingman"))
        {
            // Wingman upgrades alternate between sprites 4 and 5, so indices 0 and 2 share an
            // icon, as do 1 and 3.
            int[] arrIconSkill = new[]
            {
                4,
                5,
                4,
                5,
            };

            iconNewSkill.sprite =
                PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkills[arrIconSkill[indexNewUpgradeSkill]];
            iconNewSkill.SetNativeSize();
            iconNewSkill.rectTransform.sizeDelta *= 2;
            
            // Uses terms 05 to 08 with the same star levels, and fills the token with 10, 10, 20
            // and 20.
            switch (indexNewUpgradeSkill)
            {
                case 0:
                    sliderStarUnlockAt.value = 1;
                    txtNameNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_title_new_upgrade_05);
                    txtDescriptionNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_new_upgrade_05.Replace("%{number}", "10"));
                    break;
                case 1:
                    sliderStarUnlockAt.value = 3;
                    txtNameNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_title_new_upgrade_06);
                    txtDescriptionNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_new_upgrade_06.Replace("%{number}", "10"));
                    break;
                case 2:
                    sliderStarUnlockAt.value = 5;
                    txtNameNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_title_new_upgrade_07);
                    txtDescriptionNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_new_upgrade_07.Replace("%{number}", "20"));
                    break;
                case 3:
                    sliderStarUnlockAt.value = 7;
                    txtNameNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_title_new_upgrade_08);
                    txtDescriptionNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_new_upgrade_08.Replace("%{number}", "20"));
                    break;
            }
        }
        else
        {
            // The fallback branch alternates sprites 7 and 6 in the same way.
            int[] arrIconSkill = new[]
            {
                7,
                6,
                7,
                6,
            };

            iconNewSkill.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.spriteNewUpgradeSkills[arrIconSkill[indexNewUpgradeSkill]];
            iconNewSkill.SetNativeSize();
            iconNewSkill.rectTransform.sizeDelta *= 2;
            
            // Uses terms 09 to 12 with the same star levels, and fills the token with 10, 10, 20
            // and 20.
            switch (indexNewUpgradeSkill)
            {
                case 0:
                    sliderStarUnlockAt.value = 1;
                    txtNameNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_title_new_upgrade_09);
                    txtDescriptionNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_new_upgrade_09.Replace("%{number}", "10"));
                    break;
                case 1:
                    sliderStarUnlockAt.value = 3;
                    txtNameNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_title_new_upgrade_10);
                    txtDescriptionNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_new_upgrade_10.Replace("%{number}", "10"));
                    break;
                case 2:
                    sliderStarUnlockAt.value = 5;
                    txtNameNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_title_new_upgrade_11);
                    txtDescriptionNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_new_upgrade_11.Replace("%{number}", "20"));
                    break;
                case 3:
                    sliderStarUnlockAt.value = 7;
                    txtNameNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_title_new_upgrade_12);
                    txtDescriptionNewSkill.SetText(I2.Loc.ScriptLocalization.info_skill_new_upgrade_12.Replace("%{number}", "20"));
                    break;
            }
        }
    }
    #endregion
}

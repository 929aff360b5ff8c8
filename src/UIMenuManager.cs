/*
 * Builds the main menu scene. Start resets the time scale and runs a staged setup coroutine. The
 * coroutine sizes the five scroll-snap pages to the parent canvas, spawns the audio objects and
 * instantiates the UI prefabs under their parent slots. It then registers the buttons each
 * tutorial step points at, decides whether a tutorial starts, and opens the menu chosen by
 * AutoNextMenu.keyMenu. Update stays inert for Escape until the coroutine re-enables
 * ZUIManager.EscIsBack, and it drives the snap lerp every frame. Static fields carry state across
 * scene reloads.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using ScrollSnapExtension;
using DarkTonic.MasterAudio;
using System;
using SkyGameKit;
/// <summary>
/// Holds a static menu key that setup reads near its end: 1 opens chapter select, 2 opens the
/// upgrade menu, 3 snaps to page 4, and -1 or any other value opens nothing. Setup forces it to 1
/// when fewer than four levels are unlocked, and resets it to -1 after use.
/// </summary>
public class AutoNextMenu
{
    public static int keyMenu = -1;
}
/// <summary>
/// Scene singleton from MoreMountains.Tools. Other code reaches it through Instance, for example to
/// call BlockScrollMenu or PlayAnimBorderLightAircraf.
/// </summary>
public class UIMenuManager : MoreMountains.Tools.Singleton<UIMenuManager>
{
    [Header("Scroll Snap Menu")]
    public RectTransform canvasRoot;
    /// <summary>
    /// Its content holds a GridLayoutGroup whose cell size and width are set at setup so that
    /// exactly five pages, each one canvas in size, fit side by side.
    /// </summary>
    public ScrollRect scrollRectMenu;
    /// <summary>
    /// actualIndex is the current page. Page 2 is where Escape returns to before offering the quit
    /// popup.
    /// </summary>
    public ScrollSnapMenu scrollSnap;
    [Header("UI Upgrade")]
    public RectTransform rootParentUIUpgrade;
    public RectTransform uiUpgrade;
    [Header("UI Select Chapter")]
    public RectTransform rootParentUISelectChapter;
    public RectTransform uiChapterManager;
    [Header("UI Notify News")]
    public RectTransform rootParentUINotifyNews;
    public RectTransform uiNotifyNews;
    [Header("UI Shop")]
    public RectTransform rootParentUIShop;
    public RectTransform uiShop;
    [Header("UI Quest")]
    public RectTransform rootParentUIQuest;
    public RectTransform uiQuestManager;
    [Header("UI Aircraft Field")]
    public RectTransform rootParentUIAircraftField;
    public RectTransform uiProfiler;
    public RectTransform uiAircraftField;
    [Header("UI Event")]
    public RectTransform rootParentUIEvent;
    public RectTransform uiEventManager;
    [Header("Instance UI Idle Preload")]
    public RectTransform rootParentHUD;
    /// <summary>
    /// These four HUD prefabs are instantiated under rootParentHUD, but the fields keep pointing at
    /// the prefabs, not at the clones.
    /// </summary>
    public RectTransform uiTutorialSystemObject;
    public RectTransform UIOfferManagerObject;
    public RectTransform UIAnimationSpawnItemUIObject;
    public RectTransform UINotificationManagerObject;
    [Header("Quit Game Popup")]
    public Popup popupQuitGame;
    /// <summary>
    /// Exactly one of these two objects is shown during setup, chosen by switchHideObject. Both are
    /// hidden once setup ends.
    /// </summary>
    public GameObject hideObject1;
    public GameObject hideObject2;
    [Header("Animation Border Light Aircraft Field")]
    public Animator borderLightAircraftFieldLeft;
    public Animator borderLightAircraftFieldRight;
    [Header("Master Audio AAA Objects")]
    public GameObject masterAudioMenu;
    public GameObject playlistMenu;
    /// <summary>
    /// Animator state names, played on both border light animators at once.
    /// </summary>
    const string stateAnimLightOpen = "Open";
    const string stateAnimLightClose = "Close";
    /// <summary>
    /// Set true only when setup starts a tutorial. It keeps Escape disabled, skips the user-data
    /// check and news setup, and leaves the chapter menu's navigation untouched.
    /// </summary>
    public bool isCanTutorial = false;
    /// <summary>
    /// Static, so it is true only for the first setup in this process. Every later load of the
    /// scene shows hideObject2 instead of hideObject1.
    /// </summary>
    private static bool switchHideObject = true;
    void Start()
    {
        // Time.timeScale is global and survives scene loads. At 0, the WaitForSeconds steps in the
        // setup coroutine would never complete.
        Time.timeScale = 1;
        StartCoroutine(IESetupUIMenuManager());
    }
    IEnumerator IESetupUIMenuManager()
    {
        // Keeps Update from acting on Escape while the UI is still being built across several
        // frames.
        ZUIManager.Instance.EscIsBack = false;
        // Example: a parent rect of 1080x1920 gives grid cells of 1080x1920 and a content width of
        // 5400, which is five pages.
        Rect sizeDeltaCanvasRoot = transform.parent.GetComponent<RectTransform>().rect;
        scrollRectMenu.content.GetComponent<GridLayoutGroup>().cellSize = new Vector2(sizeDeltaCanvasRoot.width, sizeDeltaCanvasRoot.height);
        scrollRectMenu.content.sizeDelta = new Vector2(sizeDeltaCanvasRoot.width * 5, scrollRectMenu.content.sizeDelta.y);
        if (switchHideObject == true)
        {
            hideObject1.SetActive(true);
        }
        else
        {
            hideObject2.SetActive(true);
        }
        // The short waits spread the instantiations over several frames instead of creating
        // everything in one.
        yield return new WaitForSeconds(0.1f);
        // StartPlaylist later names a controller ending in "(Clone)", the suffix Unity gives
        // instantiated objects, so these instances must exist before that call.
        Instantiate(masterAudioMenu);
        Instantiate(playlistMenu);
        yield return new WaitForEndOfFrame();
        //Restore UI Tutorial System
        var cloneTutorialSystem = Instantiate(uiTutorialSystemObject);
        // Passes the clone's own position, size and scale, so they are reapplied after
        // reparenting. Passing the prefab's name drops the "(Clone)" suffix.
        RestoreUI(cloneTutorialSystem, rootParentHUD, uiTutorialSystemObject.name, cloneTutorialSystem.anchoredPosition, cloneTutorialSystem.sizeDelta, cloneTutorialSystem.localScale);
        //Restore UI Offer
        var cloneUIOffer = Instantiate(UIOfferManagerObject);
        RestoreUI(cloneUIOffer, rootParentHUD, UIOfferManagerObject.name, cloneUIOffer.anchoredPosition, cloneUIOffer.sizeDelta, cloneUIOffer.localScale);
        yield return null;
        //Restore UI Notification
        var cloneUINotifyManager = Instantiate(UINotificationManagerObject);
        RestoreUI(cloneUINotifyManager, rootParentHUD, UINotificationManagerObject.name, cloneUINotifyManager.anchoredPosition, cloneUINotifyManager.sizeDelta, cloneUINotifyManager.localScale);
        //Restore UI AnimSpawn Item KindOf UI
        var cloneUIAnimationSpawn = Instantiate(UIAnimationSpawnItemUIObject);
        RestoreUI(cloneUIAnimationSpawn, rootParentHUD, UIAnimationSpawnItemUIObject.name, cloneUIAnimationSpawn.anchoredPosition, cloneUIAnimationSpawn.sizeDelta, cloneUIAnimationSpawn.localScale);
        yield return new WaitForSeconds(0.05f);
        //Restore UI Shop
        var cloneShop = Instantiate(uiShop);
        RestoreUI(cloneShop, rootParentUIShop, uiShop.name, cloneShop.anchoredPosition, cloneShop.sizeDelta, cloneShop.localScale);
        //Assign clone object to slot UI
        uiShop = cloneShop;
        yield return new WaitForSeconds(0.05f);
        //Restore UI Quest
        var cloneQuest = Instantiate(uiQuestManager);
        RestoreUI(cloneQuest, rootParentUIQuest, uiQuestManager.name, cloneQuest.anchoredPosition, cloneQuest.sizeDelta, cloneQuest.localScale);
        yield return new WaitForSeconds(0.05f);
        //Restore UI Profiler
        var cloneUIProfiler = Instantiate(uiProfiler);
        RestoreUI(cloneUIProfiler, rootParentUIAircraftField, uiProfiler.name, cloneUIProfiler.anchoredPosition, cloneUIProfiler.sizeDelta, cloneUIProfiler.localScale);
        //Restore UI Aircraft Field
        var cloneUIAircraftField = Instantiate(uiAircraftField);
        RestoreUI(cloneUIAircraftField, rootParentUIAircraftField, uiAircraftField.name, cloneUIAircraftField.anchoredPosition, cloneUIAircraftField.sizeDelta, cloneUIAircraftField.localScale);
        //Assign clone object to slot UI
        uiAircraftField = cloneUIAircraftField;
        yield return new WaitForSeconds(0.05f);
        //Restore UI Event Manager
        var cloneUIEventManager = Instantiate(uiEventManager);
        RestoreUI(cloneUIEventManager, rootParentUIEvent, uiEventManager.name, cloneUIEventManager.anchoredPosition, cloneUIEventManager.sizeDelta, cloneUIEventManager.localScale);
        yield return new WaitForSeconds(0.05f);
        //Restore UI Upgrade
        var cloneUIUpgrade = Instantiate(uiUpgrade);
        RestoreUI(cloneUIUpgrade, rootParentUIUpgrade, uiUpgrade.name, cloneUIUpgrade.anchoredPosition, cloneUIUpgrade.sizeDelta, cloneUIUpgrade.localScale);
        //Assign clone object to slot UI
        uiUpgrade = cloneUIUpgrade;
        //Restore UI Select Chapter
        var cloneUISelectChapter = Instantiate(uiChapterManager);
        RestoreUI(cloneUISelectChapter, rootParentUISelectChapter, uiChapterManager.name, cloneUISelectChapter.anchoredPosition, cloneUISelectChapter.sizeDelta, cloneUISelectChapter.localScale);
        //Assign clone object to slot UI
        uiChapterManager = cloneUISelectChapter;
        //Restore UI Notify News
        var cloneUINotifyNews = Instantiate(uiNotifyNews);
        RestoreUI(cloneUINotifyNews, rootParentUINotifyNews, uiNotifyNews.name, cloneUINotifyNews.anchoredPosition, cloneUINotifyNews.sizeDelta, cloneUINotifyNews.localScale);
        //Assign clone object to slot UI
        uiNotifyNews = cloneUINotifyNews;
        // A frame boundary gives the new instances time to initialise before their components are
        // read below.
        yield return new WaitForEndOfFrame();
        TutorialSystem.Instance.CheckQuitTutorial();
        UIChapterManager cacheComUIChapterManager = uiChapterManager.GetComponent<UIChapterManager>();
        UISlotUpgrade cacheComUISlotUpgrade = uiUpgrade.GetComponent<UISlotUpgrade>();
        AircraftField cacheComUIAircraftField = uiAircraftField.GetComponent<AircraftField>();
        // Each tutorial block runs only while its PlayerPrefs key is 0, which GetInt also returns
        // for a missing key. Each call binds step (second argument) of tutorial (first argument)
        // to the button it should highlight.
        if (PlayerPrefs.GetInt("1945_TUTORIAL_1") == 0)
        {
            TutorialSystem.Instance.ForceChangeContentTutorial(
                0,
                1,
                cacheComUIChapterManager.btnCloseSelectChapter
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               0,
               2,
               cacheComUIAircraftField.slotFields[0].btnSelectSlot
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               0,
               3,
               cacheComUISlotUpgrade.btnOpenTabUpgrades[1]
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               0,
               4,
               cacheComUISlotUpgrade.uiSelectWingmanManager.btnUseWingman
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               0,
               5,
               cacheComUISlotUpgrade.btnCloseUpgrade
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               0,
               6,
               cacheComUIAircraftField.btnPlayGame
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               0,
               7,
               cacheComUIChapterManager.itemChapters[0].uiSelectLevels[2].btnSelectLevel
            );
        }
        // Follows tutorial 0's sequence but uses upgrade tab 2 and the device button, where
        // tutorial 0 used tab 1 and the wingman button.
        if (PlayerPrefs.GetInt("1945_TUTORIAL_2") == 0)
        {
            TutorialSystem.Instance.ForceChangeContentTutorial(
                1,
                1,
                cacheComUIChapterManager.btnCloseSelectChapter
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               1,
               2,
               cacheComUIAircraftField.slotFields[0].btnSelectSlot
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               1,
               3,
               cacheComUISlotUpgrade.btnOpenTabUpgrades[2]
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               1,
               4,
               cacheComUISlotUpgrade.uiSelectDeviceManager.btnUseDevice
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               1,
               5,
               cacheComUISlotUpgrade.btnCloseUpgrade
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               1,
               6,
               cacheComUIAircraftField.btnPlayGame
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               1,
               7,
               cacheComUIChapterManager.itemChapters[0].uiSelectLevels[3].btnSelectLevel
            );
        }
        // Registers steps 0, 1, 3, 4 and 6 only, and targets slot 1 instead of slot 0.
        if (PlayerPrefs.GetInt("1945_TUTORIAL_3") == 0)
        {
            TutorialSystem.Instance.ForceChangeContentTutorial(
                2,
                0,
                cacheComUIChapterManager.btnCloseSelectChapter
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               2,
               1,
               cacheComUIAircraftField.slotFields[1].btnSelectSlot
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               2,
               3,
               cacheComUISlotUpgrade.uiSelectAircraftManager.btnUseAircraft
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               2,
               4,
               cacheComUISlotUpgrade.btnCloseUpgrade
            );
            TutorialSystem.Instance.ForceChangeContentTutorial(
               2,
               6,
               cacheComUIAircraftField.btnPlayGame
            );
        }
        // Registers a single step, pointing at the shop-money button.
        if (PlayerPrefs.GetInt("1945_TUTORIAL_4") == 0)
        {
            TutorialSystem.Instance.ForceChangeContentTutorial(
            3,
            0,
            cacheComUISlotUpgrade.btnOpenShopMoney
            );
        }
        // The count of unlocked levels in chapter 0 decides which tutorial, if any, may start.
        int countLevelUnlock = CampainLevelManager.Instance.GetCampainChapter(0).NumberOfUnlockedLevel();
        // Tutorials are only considered when the tutorial system is on and the menu key is 1 as
        // set by the previous scene. The key is forced to 1 only after this check.
        if (TutorialSystem.Instance.turnOnTutorial && AutoNextMenu.keyMenu == 1)
        {
            // Example: with 3 unlocked levels, if slot 0 already holds a wingman, the key is set
            // to 2 and no tutorial runs. Otherwise tutorial 0 starts. Counts of 5 to 7 start
            // nothing.
            if (countLevelUnlock == 3)
            {
                if (PlayerPrefs.GetInt("1945_TUTORIAL_1") == 0)
                {
                    if (SlotHandler.Instance.GetSlot(0).wingmanHolding != null)
                    {
                        PlayerPrefs.SetInt("1945_TUTORIAL_1", 2);
                    }
                    else
                    {
                        isCanTutorial = true;
                        TutorialSystem.Instance.CheckTutorial(0);
                    }
                }
            }
            else if (countLevelUnlock == 4)
            {
                if (PlayerPrefs.GetInt("1945_TUTORIAL_2") == 0)
                {
                    if (SlotHandler.Instance.GetSlot(0).deviceHolding != null)
                    {
                        PlayerPrefs.SetInt("1945_TUTORIAL_2", 2);
                    }
                    else
                    {
                        isCanTutorial = true;
                        TutorialSystem.Instance.CheckTutorial(1);
                    }
                }
            }
            else if (countLevelUnlock > 7)
            {
                if (PlayerPrefs.GetInt("1945_TUTORIAL_3") == 0)
                {
                    if (SlotHandler.Instance.GetSlot(2).isUnlocked == true || SlotHandler.Instance.GetSlot(3).isUnlocked == true)
                    {
                        PlayerPrefs.SetInt("1945_TUTORIAL_3", 2);
                    }
                    else if (SlotHandler.Instance.GetSlot(1).isUnlocked == true)
                    {
                        if (SlotHandler.Instance.GetSlot(1).aircraftHolding != null)
                        {
                            PlayerPrefs.SetInt("1945_TUTORIAL_3", 2);
                        }
                        else
                        {
                            isCanTutorial = true;
                            TutorialSystem.Instance.CheckTutorial(2);
                        }
                    }
                }
                else if (PlayerPrefs.GetInt("1945_TUTORIAL_4") == 0)
                {
                    isCanTutorial = true;
                    TutorialSystem.Instance.CheckTutorial(3);
                }
            }
        }
        // Below four unlocked levels, chapter select is forced open. Without a tutorial, the
        // PreviousMenu of the menu at AllMenus index 2 is cleared and the chapter navigation
        // buttons are hidden.
        if (countLevelUnlock < 4)
        {
            AutoNextMenu.keyMenu = 1;
            if (!isCanTutorial)
            {
                ZUIManager.Instance.AllMenus[2].PreviousMenu = null;
                uiChapterManager.GetComponent<UIChapterManager>().groupButtonNavUIChapterManager.gameObject.SetActive(false);
            }
        }
        //Play Music menu
        MasterAudio.StartPlaylist("PlaylistController_Menu(Clone)", "Menu");
        scrollSnap.SetupSnap();
        yield return new WaitForSeconds(0.2f);
        //Show popup offer
        ZUIManager.Instance.OpenPopup("Popup_UIPanelOpenShopContainer");
        yield return null;
        ZUIManager.Instance.ClosePopup("Popup_UIPanelOpenShopContainer");
        //Open Preload UI
        switch (AutoNextMenu.keyMenu)
        {
            case 1:
                ZUIManager.Instance.OpenMenu("UISelectChapterManager");
                break;
            case 2:
                ZUIManager.Instance.OpenMenu("UISlotUpgrade");
                break;
            case 3:
                scrollSnap.SnapToIndex(4);
                break;
        }
        yield return null;
        // Cleared after use so that a later load opens no preset menu unless the key is set again.
        AutoNextMenu.keyMenu = -1;
        // Lights start closed. tempIndexAnim starts at 2, so the subscription's first value plays
        // an animation only if the page is not 2.
        PlayAnimBorderLightAircraf(stateAnimLightClose);
        switchHideObject = false;
        hideObject1.SetActive(false);
        hideObject2.SetActive(false);
        // Escape and the startup data and news checks are enabled only when no tutorial was
        // started.
        if (!isCanTutorial)
        {
            ZUIManager.Instance.EscIsBack = true;
            UserInfoHandler.Instance.CheckUserData();
            uiNotifyNews.GetComponent<UINotifyNews>().SetupNotifyNewsToDay();
        }
        else
        {
            ZUIManager.Instance.EscIsBack = false;
        }
        SubcribeEventPlayAnimLightAircraft();
    }
    /// <summary>
    /// SetParent keeps world position by default, so the given anchored position, size and scale
    /// are written afterwards to express the layout in the new parent's space. The object is then
    /// renamed.
    /// </summary>
    public static void RestoreUI(RectTransform inputRect, RectTransform rootParent, string nameObject, Vector2 inputAnchorPos, Vector2 inputSizeDelta, Vector3 inputScale)
    {
        Vector3 cacheLocalPosUI = Vector3.zero;
        Vector2 cacheSizeDeltaUI = Vector2.zero;
        Vector3 cacheLocalScaleUI = Vector3.one;
        cacheLocalPosUI = inputAnchorPos;
        cacheSizeDeltaUI = inputSizeDelta;
        cacheLocalScaleUI = inputScale;
        inputRect.transform.SetParent(rootParent);
        inputRect.anchoredPosition = cacheLocalPosUI;
        inputRect.sizeDelta = cacheSizeDeltaUI;
        inputRect.transform.localScale = cacheLocalScaleUI;
        inputRect.name = nameObject;
    }
    private void Update()
    {
        // Acts only once setup has enabled EscIsBack. Off page 2 with popup stack 0 empty, it
        // snaps home. While the scroll menu is visible, it opens the quit popup on an empty stack
        // and otherwise goes back. When the scroll menu is hidden, it always goes back.
        if (ZUIManager.Instance.EscIsBack == true && Input.GetKeyUp(KeyCode.Escape))
        {
            if (scrollSnap.actualIndex != 2 && ZUIPopupStack.Instance.mAllStack[0].Count == 0)
            {
                scrollSnap.SnapToIndex(2);
            }
            else if (scrollRectMenu.gameObject.activeInHierarchy)
            {
                if (ZUIPopupStack.Instance.mAllStack[0].Count == 0)
                {
                    ZUIManager.Instance.OpenPopup(popupQuitGame);
                }
                else
                {
                    ZUIManager.Instance.Back();
                }
            }
            else
            {
                ZUIManager.Instance.Back();
            }
        }
        // Runs every frame whatever the Escape state. Because it is a direct call, snap movement
        // continues even while BlockScrollMenu has disabled scrollSnap.
        scrollSnap.UpdateLerp();
    }
    public void PlayAnimBorderLightAircraf(string nameState)
    {
        borderLightAircraftFieldLeft.Play(nameState);
        borderLightAircraftFieldRight.Play(nameState);
    }
    private int tempIndexAnim = 2;
    /// <summary>
    /// ObserveEveryValueChanged polls actualIndex each frame, and AddTo(this) ends the subscription
    /// when this component is destroyed. tempIndexAnim filters out repeated values, so each page
    /// change plays open or close once.
    /// </summary>
    private void SubcribeEventPlayAnimLightAircraft()
    {
        scrollSnap.ObserveEveryValueChanged(x => x.actualIndex)
        .Subscribe(a =>
        {
            if (tempIndexAnim != a)
            {
                tempIndexAnim = a;
                if (SkyGameKit.Fu.TH(a, 0, 1, 4))
                {
                    PlayAnimBorderLightAircraf(stateAnimLightOpen);
                }
                else
                {
                    PlayAnimBorderLightAircraf(stateAnimLightClose);
                }
            }
        }).AddTo(this);
    }
    /// <summary>
    /// Passing false stops both dragging and the snap component. Passing true restores both.
    /// </summary>
    public void BlockScrollMenu(bool active)
    {
        scrollRectMenu.enabled = active;
        scrollSnap.enabled = active;
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    [Button]
    public void CheatUnlock10Level()
    {
        for (int i = 0; i < 80; i++)
        {
            CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Easy, i);
            CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Hard, i);
            CampainLevelManager.Instance.CompleteLevel(LevelKind.CampainNormal, DifficultKind.Medium, i);
        }
    }
}

/*
 * Shows one chapter page of a wrapping chapter carousel: its level buttons, the path line between
 * unlocked levels, and their stars. ResetIndexWrap commits the page's chapter to UIChapterManager
 * and CampainLevelManager when the page sits exactly at posXMiddle. Otherwise it waits one frame
 * and retargets the page to the chapter before or after the manager's current one, wrapping at
 * both ends. SetupUI then redraws the page from CampainLevelManager progress and the
 * ResourceChapter entry for tempIndexChapter, and wires each level button to open its level.
 */
using System.Collections;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using MoreMountains.Tools;
using TMPro;

public class ItemChapterWrap : MonoBehaviour
{
    public UIChapterManager chapterManager;
    /// <summary>
    /// Chapter index this page currently shows; SetupUI and the level button handlers read it, and
    /// ResetIndexWrap commits it when the page is centred.
    /// </summary>
    [LabelText("Index Chapter")]
    public int tempIndexChapter;
    /// <summary>
    /// Single effect object shared by all level buttons of this page; SetupUI hides it, then moves
    /// it onto the running level if there is one.
    /// </summary>
    public Transform uiFxLevelRunning;

    /// <summary>
    /// Only the inspector toggle for the Odin group holding the fields below.
    /// </summary>
    [ToggleGroup("uiGroup", "UI Group")]
    public bool uiGroup;
    [ToggleGroup("uiGroup")]
    public Image backgroundChapter;
    [ToggleGroup("uiGroup")]
    public UILineRenderer uiLineRender;
    [ToggleGroup("uiGroup")]
    public UISelectLevel[] uiSelectLevels;

    private Vector3 tempPosition;
    private RectTransform rectTransform;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    public void ResetIndexWrap()
    {
        // Exact float equality with posXMiddle, so only a page resting precisely on the middle
        // position commits its chapter.
        if (rectTransform.anchoredPosition3D.x == chapterManager.posXMiddle)
        {
            chapterManager.indexChapter = tempIndexChapter;
            Singleton<CampainLevelManager>.Instance.SetChapter(tempIndexChapter);
        }
        else
        {
            StartCoroutine(DelayResetIndexWrap());
        }
    }

    IEnumerator DelayResetIndexWrap()
    {
        // Waiting one frame lets the carousel position settle before anchoredPosition3D is read.
        yield return null;
        // Pages left of the middle take the previous chapter, wrapping from 0 to maxCountChapter -
        // 1 (with 5 chapters, 0 becomes 4). Pages right of it take the next one, wrapping back to
        // 0 (4 becomes 0). A page exactly at the middle keeps its index and is only redrawn.
        if (rectTransform.anchoredPosition3D.x < chapterManager.posXMiddle)
        {
            int indexChapter = chapterManager.indexChapter - 1;
            if (indexChapter < 0)
            {
                indexChapter = chapterManager.maxCountChapter - 1;
            }
            tempIndexChapter = indexChapter;
        }
        else if (rectTransform.anchoredPosition3D.x > chapterManager.posXMiddle)
        {
            int indexChapter = chapterManager.indexChapter + 1;
            if (indexChapter >= chapterManager.maxCountChapter)
            {
                indexChapter = 0;
            }
            tempIndexChapter = indexChapter;
        }
        SetupUI();
    }

    public void SetupUI()
    {
        int numberOfLevelUnlocked = Singleton<CampainLevelManager>.Instance.GetCampainChapter(tempIndexChapter).NumberOfUnlockedLevel();
        int maxLevel = uiSelectLevels.Length;
        // Setup Position LineRender
        ResourceChapter.ChapterData chapterData = PersistentHumbleSingleton<ResourceChapter>.Instance.chapterDatas[tempIndexChapter];

        chapterData.SetupAvatarBackground(backgroundChapter);

        // Path points for unlocked levels follow the chapter anchors, and every locked level
        // reuses the last unlocked anchor so the line stops there. With 10 levels and 3 unlocked,
        // points 3 to 9 all equal anchor 2. With no unlocked level, tempPosition keeps its value
        // from the previous call, or zero on the first.
        for (int i = 0; i < maxLevel; i++)
        {
            if (i <= numberOfLevelUnlocked - 1)
            {
                tempPosition = chapterData.anchorPos3D[i];
                uiLineRender.Points[i] = tempPosition;
            }
            else
            {
                uiLineRender.Points[i] = tempPosition;
            }
        }
        uiLineRender.Resoloution = 1;
        uiFxLevelRunning.gameObject.SetActive(false);
        CampainChapter campainChapter = Singleton<CampainLevelManager>.Instance.GetCampainChapter(tempIndexChapter);
        int getindexLevelunlock = 0;
        // Counts levels with at least one star; that count becomes the index of the running level,
        // e.g. stars on levels 0 and 1 make level 2 the running one.
        for (int i = 0; i < maxLevel; i++)
        {
            if (campainChapter.listLevelInChapter[i].numberOfStar == 0) continue;
            getindexLevelunlock ++;
        }
        for (int index = 0; index < maxLevel; index++)
        {
            // Copy for the lambdas below, which would otherwise all capture the single shared loop
            // variable.
            int indexCache = index;
            var uiSelectLevel = uiSelectLevels[indexCache];
            CampainLevel campainLevel = campainChapter.listLevelInChapter[indexCache];

            chapterData.SetupAnchorPosition3D(uiSelectLevel.rectObjectSelect, indexCache);
            System.Action showLevelUnlocked = () =>
            {
                uiSelectLevel.iconLevelLock.gameObject.SetActive(false);
                uiSelectLevel.iconLevelNormal.gameObject.SetActive(true);
                uiSelectLevel.iconLevelRunning.gameObject.SetActive(false);
                uiSelectLevel.parentObjectStar.SetActive(true);
            };
            System.Action showLevelRunning = () =>
            {
                uiSelectLevel.iconLevelLock.gameObject.SetActive(false);
                uiSelectLevel.iconLevelNormal.gameObject.SetActive(false);
                uiSelectLevel.iconLevelRunning.gameObject.SetActive(true);
                uiSelectLevel.parentObjectStar.SetActive(true);
                uiFxLevelRunning.gameObject.SetActive(true);
                uiFxLevelRunning.transform.position = uiSelectLevel.iconLevelRunning.transform.position;
            };
            System.Action showLevelLocked = () =>
            {
                uiSelectLevel.iconLevelLock.gameObject.SetActive(true);
                uiSelectLevel.iconLevelNormal.gameObject.SetActive(false);
                uiSelectLevel.iconLevelRunning.gameObject.SetActive(false);
                uiSelectLevel.parentObjectStar.SetActive(false);
            };
            // Setup hide or unlock level
            if (indexCache < numberOfLevelUnlocked)
            {
                // If every unlocked level already has stars, no index matches, so no level is
                // shown as running and the effect stays hidden.
                if (indexCache == getindexLevelunlock)
                {
                    showLevelRunning();
                }
                else
                {
                    showLevelUnlocked();
                }
            }
            else
            {
                showLevelLocked();
            }

            // Level numbers are stored from zero and shown from one.
            uiSelectLevel.textNumberLevel.SetText("{0}", (campainLevel.number + 1));
            // Clearing first keeps repeated SetupUI calls from stacking handlers on the same
            // button.
            uiSelectLevel.btnSelectLevel.onClick.RemoveAllListeners();
            uiSelectLevel.btnSelectLevel.onClick.AddListener(() =>
            {
                // Levels below three stars set acceptFxStarLevel. tempIndexChapter is read at
                // click time, so the chapter opened is the page's current one, not the one at
                // setup.
                if (campainLevel.numberOfStar < 3)
                {
                    UIChapterManager.acceptFxStarLevel = true;
                }
                UIChapterManager.positionLevelSelected = uiSelectLevel.rectObjectSelect.transform.position;
                Singleton<CampainLevelManager>.Instance.OpenLevel(indexCache, tempIndexChapter);
                ZUIManager.Instance.OpenPopup("UIRoot_SelectModeGameManager");
            });
            // Exactly three star objects per level; star i shows when i is below numberOfStar, so
            // 2 stars show stars 0 and 1.
            for (int i = 0; i < 3; i++)
            {
                uiSelectLevel.stars[i].gameObject.SetActive(i < campainLevel.numberOfStar);
            }
        }
    }

    /// <summary>
    /// Widgets of one level button, serialized so each element is assigned in the inspector.
    /// </summary>
    [System.Serializable]
    public class UISelectLevel
    {
        public RectTransform rectObjectSelect;
        public Button btnSelectLevel;
        public Image iconLevelNormal;
        public Image iconLevelRunning;
        public Image iconLevelLock;
        public TextMeshProUGUI textNumberLevel;
        public GameObject parentObjectStar;
        public RectTransform[] stars;
    }
}

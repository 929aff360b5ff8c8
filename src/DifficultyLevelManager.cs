/*
 * Keeps the three difficulty buttons' sprites and selection markers in step with the campaign
 * level and difficulty reported by CampainLevelManager. The OnChooseDifficult event drives the
 * redraw and stores the level and its state. SetupActiveDifficulty re-applies the current
 * difficulty and, for a locked level, swaps in lock sprites. SelectDifficulty maps a button index
 * to a difficulty and skips repeats of the last index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;

public class DifficultyLevelManager : MonoBehaviour
{
    /// <summary>
    /// Groups one difficulty's button and images. Entries in uiGroupDifficultys are matched by
    /// their position, which is compared with the highest unlocked difficulty.
    /// </summary>
    [Serializable]
    public class UIGroupDifficulty
    {
        public DifficultKind difficultKind;
        public Button btnSelectDifficulty;
        public Image iconDifficulty;
        public Image iconSelectedState;
    }

    public UIGroupDifficulty[] uiGroupDifficultys;

    [Header("Resources Difficulty")]
    public Sprite sprEasyIdle;

    public Sprite sprMediumIdle;
    public Sprite sprHardIdle;
    public Sprite sprEasySelect;
    public Sprite sprMediumSelect;
    public Sprite sprHardSelect;
    public Sprite sprEasyLock;
    public Sprite sprMediumLock;
    public Sprite sprHardLock;

    private CampainLevel campainLevelInfo;
    private LevelStateData stateLevel;

    [SerializeField] private UISelectModeGameManager parentSelectModeGameManagerScript;

    /// <summary>
    /// A value of -1 means no index has been chosen yet, so the next SelectDifficulty call always
    /// goes through.
    /// </summary>
    [HideInInspector] public int tempIndexDifficulty = -1;
    
    private void Awake()
    {
        // The event is static, so the handler is removed in OnDestroy. Otherwise the event would
        // keep calling into a destroyed component.
        CampainLevelManager.OnChooseDifficult += EventChooseDifficult;
    }

    private void OnDestroy()
    {
        CampainLevelManager.OnChooseDifficult -= EventChooseDifficult;
    }

    private void OnDisable()
    {
        // Resetting on disable makes reopening the panel re-apply a difficulty, even if it has the
        // same index as before.
        tempIndexDifficulty = -1;
    }

    private void EventChooseDifficult(CampainLevel arg1, LevelRewardInfo arg2)
    {
        campainLevelInfo = arg1;
        // stateLevel is kept for SetupActiveDifficulty, which checks it later.
        stateLevel = campainLevelInfo.state;
        foreach (UIGroupDifficulty uiGroupDifficulty in uiGroupDifficultys)
        {
            if (uiGroupDifficulty.difficultKind == Singleton<CampainLevelManager>.Instance.CurrentDifficult)
            {
                uiGroupDifficulty.iconSelectedState.gameObject.SetActive(true);
            }
            else
            {
                uiGroupDifficulty.iconSelectedState.gameObject.SetActive(false);
            }
        }

        // Sprites change here only for unlocked or passed levels. Lock sprites for a locked level
        // are set in SetupActiveDifficulty.
        if (stateLevel == LevelStateData.Unlocked || stateLevel == LevelStateData.Passed)
        {
            // Relies on the array order matching the enum's integer order. For example, if the
            // highest difficulty casts to 1, positions 0 and 1 get select or idle sprites and
            // position 2 gets its lock sprite.
            int maxDifficultUnlock = (int)campainLevelInfo.HighestDifficult();
            int i = 0;
            foreach (UIGroupDifficulty uiGroupDifficulty in uiGroupDifficultys)
            {
                if (i <= maxDifficultUnlock)
                {
                    if (uiGroupDifficulty.difficultKind == Singleton<CampainLevelManager>.Instance.CurrentDifficult)
                    {
                        switch (uiGroupDifficulty.difficultKind)
                        {
                            case DifficultKind.Easy:
                                uiGroupDifficulty.iconDifficulty.sprite = sprEasySelect;
                                break;

                            case DifficultKind.Medium:
                                uiGroupDifficulty.iconDifficulty.sprite = sprMediumSelect;
                                break;

                            case DifficultKind.Hard:
                                uiGroupDifficulty.iconDifficulty.sprite = sprHardSelect;
                                break;
                        }
                    }
                    else
                    {
                        switch (uiGroupDifficulty.difficultKind)
                        {
                            case DifficultKind.Easy:
                                uiGroupDifficulty.iconDifficulty.sprite = sprEasyIdle;
                                break;

                            case DifficultKind.Medium:
                                uiGroupDifficulty.iconDifficulty.sprite = sprMediumIdle;
                                break;

                            case DifficultKind.Hard:
                                uiGroupDifficulty.iconDifficulty.sprite = sprHardIdle;
                                break;
                        }
                    }
                }
                else
                {
                    // There is no Easy case here, so an Easy entry past the unlocked range keeps
                    // whatever sprite it already had.
                    switch (uiGroupDifficulty.difficultKind)
                    {
                        case DifficultKind.Medium:
                            uiGroupDifficulty.iconDifficulty.sprite = sprMediumLock;
                            break;

                        case DifficultKind.Hard:
                            uiGroupDifficulty.iconDifficulty.sprite = sprHardLock;
                            break;
                    }
                }

                i++;
            }
        }
    }

    public void SetupActiveDifficulty()
    {
        // Passes the current difficulty's integer value, which relies on Easy, Medium and Hard
        // being 0, 1 and 2, as the switch in SelectDifficulty expects.
        SelectDifficulty((int)Singleton<CampainLevelManager>.Instance.CurrentDifficult);
        // stateLevel is whatever the last OnChooseDifficult event stored, so this check needs that
        // event to have fired first.
        if (stateLevel == LevelStateData.Locking)
        {
            foreach (UIGroupDifficulty uiGroupDifficulty in uiGroupDifficultys)
            {
                switch (uiGroupDifficulty.difficultKind)
                {
                    case DifficultKind.Easy:
                        uiGroupDifficulty.iconDifficulty.sprite = sprEasyLock;
                        break;

                    case DifficultKind.Medium:
                        uiGroupDifficulty.iconDifficulty.sprite = sprMediumLock;
                        break;

                    case DifficultKind.Hard:
                        uiGroupDifficulty.iconDifficulty.sprite = sprHardLock;
                        break;
                }
            }
        }
    }

    public void SelectDifficulty(int index)
    {
        // Repeating the stored index does nothing. An index outside 0 to 2 is still stored, but no
        // difficulty is chosen.
        if (tempIndexDifficulty != index)
        {
            tempIndexDifficulty = index;
            switch (tempIndexDifficulty)
            {
                case 0:
                    Singleton<CampainLevelManager>.Instance.ChooseDifficult(DifficultKind.Easy);
                    break;

                case 1:
                    Singleton<CampainLevelManager>.Instance.ChooseDifficult(DifficultKind.Medium);
                    break;

                case 2:
                    Singleton<CampainLevelManager>.Instance.ChooseDifficult(DifficultKind.Hard);
                    break;
            }
        }
    }
}

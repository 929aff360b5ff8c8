/*
 * Fills a promotion info panel for an aircraft, a wingman or a device. Each setup method hides the
 * item picture shown by the previous call and shows the one for the new item's id. It sets a rank
 * slider to the item's rank plus a level offset. Then it uses thresholds at 3, 5 and 7 to pick,
 * for skill buttons 1 to 3, either the open or the locked sprite and lock icon. Last, it replaces
 * every skill button's click handler with one that opens a mini popup for the tapped skill and
 * passes it an action and a position for each button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using MoreMountains.Tools;
using UnityEngine.Events;
using Spine.Unity;
using Sirenix.OdinInspector;

public class ItemInfoPromote : MonoBehaviour
{
    /// <summary>
    /// Set to rank plus levelState by each setup method; a Unity Slider clamps this to the min and
    /// max set on the component.
    /// </summary>
    [FoldoutGroup("RankState", expanded: false)] public Slider sliderRankState;
    /// <summary>
    /// Indexed by the aircraft id cast to int, so the array order must follow that id order and
    /// cover every id, or the lookup throws.
    /// </summary>
    [FoldoutGroup("Skill New", expanded: false)] public RectTransform[] rectSpineAircrafts;
    /// <summary>
    /// The aircraft rect shown last, kept so ResetRectSpine can hide it when any setup method runs
    /// next.
    /// </summary>
    private RectTransform cacheRectSpineAircraft;
    [FoldoutGroup("Skill New", expanded: false)] public RectTransform[] rectSpineWingmans;
    private RectTransform cacheRectSpineWingman;
    [FoldoutGroup("Skill New", expanded: false)] public RectTransform[] rectSpineDevices;
    private RectTransform cacheRectSpineDevice;
    /// <summary>
    /// The code reads indices 0 to 3 directly, so at least four buttons are needed. Slot 0 always
    /// gets an open sprite, slots 1 to 3 switch with rank, and the popup loops use the full length.
    /// </summary>
    [FoldoutGroup("Skill New", expanded: false)] public Button[] imgNewUpgradeSkills;
    /// <summary>
    /// Paired one slot behind the buttons: iconLockSkills[k] covers imgNewUpgradeSkills[k + 1].
    /// </summary>
    [FoldoutGroup("Skill New", expanded: false)] public RectTransform[] iconLockSkills;

    /// <summary>
    /// Aircraft skills use sprite indices 0 to 3 in both sprite arrays, one per slot.
    /// </summary>
    public void SetupInfoAircraft(AircraftInfo aircraftInfo, int levelState)
    {
        // Runs before the new rect is shown, so moving from a wingman to an aircraft does not
        // leave both pictures active.
        ResetRectSpine();

        cacheRectSpineAircraft = rectSpineAircrafts[(int)aircraftInfo.id];

        // For example, rank 4 with levelState 1 gives 5, which falls in the second branch: slots 1
        // and 2 open, slot 3 locked.
        var rankState = aircraftInfo.GetRank() + levelState;
        sliderRankState.value = rankState;
        cacheRectSpineAircraft.gameObject.SetActive(true);

        // Checked from highest to lowest, so each value takes exactly one branch. 7 and up opens
        // all three, 5 to 6 opens two, 3 to 4 opens one, and anything below 3, negatives included,
        // opens none.
        if (rankState >= 7)
        {
            imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[1];
            imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[2];
            imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[3];
            iconLockSkills[0].gameObject.SetActive(false);
            iconLockSkills[1].gameObject.SetActive(false);
            iconLockSkills[2].gameObject.SetActive(false);
        }
        else if (rankState >= 5)
        {
            imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[1];
            imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[2];
            imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[3];
            iconLockSkills[0].gameObject.SetActive(false);
            iconLockSkills[1].gameObject.SetActive(false);
            iconLockSkills[2].gameObject.SetActive(true);
        }
        else if (rankState >= 3)
        {
            imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[1];
            imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[2];
            imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[3];
            iconLockSkills[0].gameObject.SetActive(false);
            iconLockSkills[1].gameObject.SetActive(true);
            iconLockSkills[2].gameObject.SetActive(true);
        }
        else
        {
            imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[1];
            imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[2];
            imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[3];
            iconLockSkills[0].gameObject.SetActive(true);
            iconLockSkills[1].gameObject.SetActive(true);
            iconLockSkills[2].gameObject.SetActive(true);
        }

        // Slot 0 is the same at every rank, so it is set once after the branch.
        imgNewUpgradeSkills[0].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[0];
        // Resizes every slot to its new sprite, because the open and locked sprites are separate
        // assets.
        imgNewUpgradeSkills[0].image.SetNativeSize();
        imgNewUpgradeSkills[1].image.SetNativeSize();
        imgNewUpgradeSkills[2].image.SetNativeSize();
        imgNewUpgradeSkills[3].image.SetNativeSize();

        // Captured by every handler below and passed to the popup as the skill kind.
        var kindSkill = "Aircraft";
        // Reads button positions when it runs, not during setup, so the popup gets the positions
        // the layout has at click time.
        System.Action funcOpenNewSkillToPopupMini = () =>
        {
            var actionPopups = new System.Action[imgNewUpgradeSkills.Length];
            var poss = new Vector3[actionPopups.Length];
            for (var i = 0; i < actionPopups.Length; i++)
            {
                // A for loop shares one variable across all iterations, so without this copy every
                // lambda would see the final value of i.
                var _i = i;
                poss[_i] = imgNewUpgradeSkills[_i].transform.position;
                actionPopups[_i] = () =>
                {
                    UIPopupInfoMini.Instance.ShowInfoSkill(kindSkill, _i, poss[_i]);
                };
            }
            // Hands the popup one action per button, each showing that button's skill at the
            // position captured just above.
            UIPopupInfoMini.Instance.OnClickBtnOpenNewSkill(actionPopups, poss);
        };
        for (var i = 0; i < imgNewUpgradeSkills.Length; i++)
        {
            var _i = i;
            // Clears handlers from earlier setups. Without it, one click would fire the popup once
            // per earlier call, some with an old kindSkill.
            imgNewUpgradeSkills[_i].onClick.RemoveAllListeners();
            imgNewUpgradeSkills[_i].onClick.AddListener(() =>
            {
                // Click order: force the popup open, show the tapped skill at its button, then
                // give the popup the actions for all buttons.
                UIPopupInfoMini.ForceOpen();
                UIPopupInfoMini.Instance.ShowInfoSkill(kindSkill, _i, imgNewUpgradeSkills[_i].transform.position);
                funcOpenNewSkillToPopupMini();
            });
        }
    }

    /// <summary>
    /// Same flow as SetupInfoAircraft, but wingman skills use sprite indices 4 and 5. Slots 1 and 3
    /// share index 5.
    /// </summary>
    public void SetupInfoWingman(WingmanInfo wingmanInfo, int levelState)
    {
        ResetRectSpine();

        // Indexed by the wingman id cast to int, under the same order and length rule as the
        // aircraft array.
        cacheRectSpineWingman = rectSpineWingmans[(int)wingmanInfo.id];

        var rankState = wingmanInfo.GetRank() + levelState;
        sliderRankState.value = rankState;
        cacheRectSpineWingman.gameObject.SetActive(true);

        // Same three thresholds as for aircraft. Only the sprite indices differ.
        if (rankState >= 7)
        {
            imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[5];
            imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[4];
            imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[5];
            iconLockSkills[0].gameObject.SetActive(false);
            iconLockSkills[1].gameObject.SetActive(false);
            iconLockSkills[2].gameObject.SetActive(false);
        }
        else if (rankState >= 5)
        {
            imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[5];
            imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[4];
            imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[5];
            iconLockSkills[0].gameObject.SetActive(false);
            iconLockSkills[1].gameObject.SetActive(false);
            iconLockSkills[2].gameObject.SetActive(true);
        }
        else if (rankState >= 3)
        {
            imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[5];
            imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[4];
            imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[5];
            iconLockSkills[0].gameObject.SetActive(false);
            iconLockSkills[1].gameObject.SetActive(true);
            iconLockSkills[2].gameObject.SetActive(true);
        }
        else
        {
            imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[5];
            imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[4];
            imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[5];
            iconLockSkills[0].gameObject.SetActive(true);
            iconLockSkills[1].gameObject.SetActive(true);
            iconLockSkills[2].gameObject.SetActive(true);
        }
        
        // Slot 0 uses index 4 here, the same picture slot 2 shows when open.
        imgNewUpgradeSkills[0].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[4];
        imgNewUpgradeSkills[0].image.SetNativeSize();
        imgNewUpgradeSkills[1].image.SetNativeSize();
        imgNewUpgradeSkills[2].image.SetNativeSize();
        imgNewUpgradeSkills[3].image.SetNativeSize();

        // Given to the popup so it shows wingman skill info.
        var kindSkill = "Wingman";
        System.Action funcOpenNewSkillToPopupMini = () =>
        {
            var actionPopups = new System.Action[imgNewUpgradeSkills.Length];
            var poss = new Vector3[actionPopups.Length];
            for (var i = 0; i < actionPopups.Length; i++)
            {
                var _i = i;
                poss[_i] = imgNewUpgradeSkills[_i].transform.position;
                actionPopups[_i] = () =>
                {
                    UIPopupInfoMini.Instance.ShowInfoSkill(kindSkill, _i, poss[_i]);
                };
            }
            UIPopupInfoMini.Instance.OnClickBtnOpenNewSkill(actionPopups, poss);
        };
        for (var i = 0; i < imgNewUpgradeSkills.Length; i++)
        {
            var _i = i;
            // Clears the handlers left by any earlier setup call, which may have been for another
            // item kind.
            imgNewUpgradeSkills[_i].onClick.RemoveAllListeners();
            imgNewUpgradeSkills[_i].onClick.AddListener(() =>
            {
                // Same click order as the aircraft handler, with the wingman kind.
                UIPopupInfoMini.ForceOpen();
                UIPopupInfoMini.Instance.ShowInfoSkill(kindSkill, _i, imgNewUpgradeSkills[_i].transform.position);
                funcOpenNewSkillToPopupMini();
            });
        }
    }

    /// <summary>
    /// Same flow again with sprite indices 6 and 7. Slots 1 and 3 share index 6, and slot 0 shares
    /// index 7 with slot 2.
    /// </summary>
    public void SetupInfoDevice(DeviceInfo deviceInfo, int levelState)
    {
        ResetRectSpine();

        // Indexed by the device id cast to int. The array must hold an entry for every id.
        cacheRectSpineDevice = rectSpineDevices[(int)deviceInfo.id];

        var rankState = deviceInfo.GetRank() + levelState;
        sliderRankState.value = rankState;
        cacheRectSpineDevice.gameObject.SetActive(true);

        // Thresholds match the other two item kinds, so a given rankState opens the same number of
        // slots here.
        if (rankState >= 7)
        {
            imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[6];
            imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[7];
            imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[6];
            iconLockSkills[0].gameObject.SetActive(false);
            iconLockSkills[1].gameObject.SetActive(false);
            iconLockSkills[2].gameObject.SetActive(false);
        }
        else if (rankState >= 5)
        {
            imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[6];
            imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[7];
            imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[6];
            iconLockSkills[0].gameObject.SetActive(false);
            iconLockSkills[1].gameObject.SetActive(false);
            iconLockSkills[2].gameObject.SetActive(true);
        }
        else if (rankState >= 3)
        {
            imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[6];
            imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[7];
            imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[6];
            iconLockSkills[0].gameObject.SetActive(false);
            iconLockSkills[1].gameObject.SetActive(true);
            iconLockSkills[2].gameObject.SetActive(true);
        }
        else
        {
            imgNewUpgradeSkills[1].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[6];
            imgNewUpgradeSkills[2].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[7];
            imgNewUpgradeSkills[3].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkillLocks[6];
            iconLockSkills[0].gameObject.SetActive(true);
            iconLockSkills[1].gameObject.SetActive(true);
            iconLockSkills[2].gameObject.SetActive(true);
        }

        // Set after the rank branch because slot 0 never shows a lock.
        imgNewUpgradeSkills[0].image.sprite = ResourceChapter.Instance.spriteNewUpgradeSkills[7];
        imgNewUpgradeSkills[0].image.SetNativeSize();
        imgNewUpgradeSkills[1].image.SetNativeSize();
        imgNewUpgradeSkills[2].image.SetNativeSize();
        imgNewUpgradeSkills[3].image.SetNativeSize();

        // Given to the popup so it shows device skill info.
        var kindSkill = "Device";
        System.Action funcOpenNewSkillToPopupMini = () =>
        {
            var actionPopups = new System.Action[imgNewUpgradeSkills.Length];
            var poss = new Vector3[actionPopups.Length];
            for (var i = 0; i < actionPopups.Length; i++)
            {
                var _i = i;
                poss[_i] = imgNewUpgradeSkills[_i].transform.position;
                actionPopups[_i] = () =>
                {
                    UIPopupInfoMini.Instance.ShowInfoSkill(kindSkill, _i, poss[_i]);
                };
            }
            UIPopupInfoMini.Instance.OnClickBtnOpenNewSkill(actionPopups, poss);
        };
        for (var i = 0; i < imgNewUpgradeSkills.Length; i++)
        {
            var _i = i;
            // Clears the handlers left by any earlier setup call, which may have been for another
            // item kind.
            imgNewUpgradeSkills[_i].onClick.RemoveAllListeners();
            imgNewUpgradeSkills[_i].onClick.AddListener(() =>
            {
                // Same click order as the other kinds: open, show the tapped skill, then pass
                // every button to the popup.
                UIPopupInfoMini.ForceOpen();
                UIPopupInfoMini.Instance.ShowInfoSkill(kindSkill, _i, imgNewUpgradeSkills[_i].transform.position);
                funcOpenNewSkillToPopupMini();
            });
        }
    }

    /// <summary>
    /// Hides whichever rects earlier calls showed. The null checks cover the first call, when
    /// nothing is cached yet. The fields are not cleared, so a later call may hide an already
    /// hidden object again, which has no effect.
    /// </summary>
    private void ResetRectSpine()
    {
        if(cacheRectSpineAircraft != null)
            cacheRectSpineAircraft.gameObject.SetActive(false);
        if (cacheRectSpineWingman != null)
            cacheRectSpineWingman.gameObject.SetActive(false);
        if (cacheRectSpineDevice != null)
            cacheRectSpineDevice.gameObject.SetActive(false);
    }
}

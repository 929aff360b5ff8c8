/*
 * Keeps the player profile bar in sync: the avatar, the name, honor progress toward the next rank,
 * the rank icons, and red dots for the leaderboard and gem-ad availability. OnEnable subscribes to
 * the honor-point and can-watch-video events, and OnDisable removes the same handlers. A static
 * action, set one frame after enabling, lets other code refresh the avatar and name. The other
 * public methods open popups through ZUIManager.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;

public class UIBarProfiler : MonoBehaviour
{
    public Image iconAvatarPilot;
    public Text txtName;
    public TextMeshProUGUI txtValueRank;

    public Image sliderProgressRank;
    public Image iconCurrentRank, iconNextRank;
    public GameObject redDotNotify; 
    public ClockCountDownToTargetDay txtTimerLeaderboard;

    /// <summary>
    /// Assigned by ListenRefreshUIBarProfiler. It stays null until a bar has been enabled for a
    /// frame, and it points at whichever bar was enabled last.
    /// </summary>
    public static System.Action listenRefreshUIBarProfiler;

    [SerializeField] private GemAdsController gemAdsController;
    [SerializeField] private GameObject redDotGemAds;

    /// <summary>
    /// Static, so once the leaderboard is opened, every bar instance keeps the red dot hidden for
    /// the rest of the run.
    /// </summary>
    private static bool isShowNotify = true;

    private UserInfo userProfiler;

    private void Awake()
    {
        userProfiler = UserInfoHandler.Instance.UserInfo;
    }

    private void OnEnable()
    {
        UserInfoHandler.Instance.OnHonorPointChanged += OnHornorPointChanged;
        GetRank();
        StartCoroutine(ListenRefreshUIBarProfiler());
        RefeshAvatarAndNamePilot();


        redDotNotify.SetActive(isShowNotify);
        redDotGemAds.SetActive(gemAdsController.IsCanWatchVideo());
        gemAdsController.OnUserCanWatchVideo += OnCanWatchVideo;
        
        // The countdown targets the Monday that starts the current week plus 7 days, which is the
        // next Monday.
        txtTimerLeaderboard.SetTargetDate(
            DateTime1945.Now.StartOfWeek(DayOfWeek.Monday).AddDays(7));
    }

    private void OnCanWatchVideo() {
        redDotGemAds.SetActive(true);
    }

    IEnumerator ListenRefreshUIBarProfiler()
    {
        // Waits one frame before assigning the static action.
        yield return null;
        listenRefreshUIBarProfiler = () =>
        {
            RefeshAvatarAndNamePilot();
        };
    }

    private void OnDisable()
    {
        UserInfoHandler.Instance.OnHonorPointChanged -= OnHornorPointChanged;
        
        gemAdsController.OnUserCanWatchVideo -= OnCanWatchVideo;
    }

    void OnHornorPointChanged()
    {
        GetRank();
    }

    public void GetRank()
    {
        // Multiplying by 1f makes the division floating point. For example, 30 honor against a
        // target of 120 fills 0.25 instead of the integer result 0.
        sliderProgressRank.fillAmount = userProfiler.honorPoint * 1f / userProfiler.TargetHonor();
        txtValueRank.SetText("{0}/{1}", userProfiler.honorPoint, userProfiler.TargetHonor());

        int indexCurrentRank = userProfiler.pilotRank;
        int indexNextRank = indexCurrentRank + 1;

        // Rank 21 is treated as the last one: index 22 is never read from the sprite array, and
        // the next-rank icon is disabled.
        if (indexNextRank >= 22)
        {
            iconCurrentRank.sprite = ResourceChapter.Instance.sprIconRankUnlockAircraft[indexCurrentRank];
            iconCurrentRank.SetNativeSize();
            iconCurrentRank.rectTransform.sizeDelta *= 1.5f;
            iconNextRank.enabled = false;
        }
        else
        {
            iconCurrentRank.sprite = ResourceChapter.Instance.sprIconRankUnlockAircraft[indexCurrentRank];
            iconNextRank.sprite = ResourceChapter.Instance.sprIconRankUnlockAircraft[indexNextRank];
            iconCurrentRank.SetNativeSize();
            iconNextRank.SetNativeSize();
            // Each icon is set to its native size and then scaled to 1.5 times that size.
            iconCurrentRank.rectTransform.sizeDelta *= 1.5f;
            iconNextRank.rectTransform.sizeDelta *= 1.5f;
        }
    }

    public void RefeshAvatarAndNamePilot()
    {
        // idAvatar indexes spriteAvatarPilots directly, and the avatar is shown at twice its
        // native size.
        iconAvatarPilot.sprite = ResourceChapter.Instance.spriteAvatarPilots[userProfiler.idAvatar];
        iconAvatarPilot.SetNativeSize();
        iconAvatarPilot.rectTransform.sizeDelta *= 2;
        txtName.text = userProfiler.name;
    }
    
    public void OpenUILeaderboard()
    {
        isShowNotify = false;
        redDotNotify.SetActive(isShowNotify);
        ZUIManager.Instance.OpenPopup("UI-Leaderboard");
    }

    public void OpenUISetting()
    {
        ZUIManager.Instance.OpenPopup("UI_Setting_Staff");
    }

    public void OpenUIFacebook()
    {
        ZUIManager.Instance.OpenPopup("UI-AdSpinRewardGem");
        // The gem-ad dot stays hidden until OnCanWatchVideo or the next OnEnable turns it on
        // again.
        redDotGemAds.SetActive(false);
    }

    public void OpenUIProfiler()
    {
        ZUIManager.Instance.OpenPopup("UI-Profiler");
        // CurActivePopup is read right after OpenPopup, so it is expected to be the profiler
        // popup. The flag is set before UpdateUIProfiler so that the refresh can use it.
        var panelProfiler = ZUIManager.Instance.CurActivePopup.GetComponent<UIProfiler>();
        panelProfiler.isProfilePlayer = true;
        panelProfiler.UpdateUIProfiler();
    }

    public void ClosePopup()
    {
        ZUIManager.Instance.Back();
    }
}

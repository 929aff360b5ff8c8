/*
 * Runs a gem reward wheel popup driven by rewarded video ads. Awake loads gem amounts and
 * probabilities into the wheel slots and hooks a completed video to StartSpinWheel. Open resets
 * the state flags and shows either the watch button or a timer until gemAdsController reports an
 * ad. OnFinishWheel records the landed slot, offers a retry when allowed and opens the claim
 * window, and Close grants the gem amount of the last recorded slot. isRunningWheel blocks Back
 * and Escape during a spin, and each OnAdsAvail callback set here clears itself after running
 * once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using I2.MiniGames;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class AdSpineRewardGem : Popup
{
    [Header("Manager")]
    public PrizeWheel wheelController;

    /// <summary>
    /// One wheel slot with its reward element, icon, amount label and highlight image; slot i takes
    /// reward i from GetListReward.
    /// </summary>
    [System.Serializable]
    public class ItemWheel
    {
        public PrizeWheel_Reward element;
        public Image icon;
        public TMPro.TextMeshProUGUI txtAmount;
        public Image iconElementSelector;
    }

    public GemAdsController gemAdsController;

    public SkeletonGraphic spineSysWheel;
    public SkeletonGraphic spineWheel;
    public SkeletonGraphic spineLightButtonClaim;
    public SkeletonGraphic spineWindowClaim;
    public GameObject boxTimer;
    public Button btnShowAds;
    public GameObject showAdsText;
    public GameObject noAdsText;
    public GameObject boxLoadingRetry;
    public Button btnRetryAds;
    public Button btnClaimReward;
    public ItemWheel[] itemWheels;
    Coroutine CoroutineAnimationLayoutWheel;

    public bool isRunningWheel = false;

    /// <summary>
    /// Stays -1 until OnFinishWheel records a landed slot; Close and CloseWindowClaim index
    /// itemWheels and the reward list with it.
    /// </summary>
    public int indexRewardWheel = -1;

    /// <summary>
    /// Set by OnFinishWheel and reset by Open; Close claims only when this is true, so closing
    /// before any spin grants nothing.
    /// </summary>
    public bool onFinishWheelDone = false;

    public bool activeRetry = false;

    public override void Awake()
    {
        base.Awake();
        // Subscribed once here, so each completed video starts a spin for as long as this popup
        // exists.
        gemAdsController.OnWatchVideoCompleted += StartSpinWheel;

        List<GemAdsController.GemAdsReward> rewards = gemAdsController.GetListReward();
        // Assumes the reward list has at least as many entries as itemWheels; slot i shows reward
        // i's gem count and takes its ratio as the element's Probability.
        for (int i = 0; i < itemWheels.Length; i++)
        {
            itemWheels[i].txtAmount.SetText("{0}",rewards[i].gem);
            itemWheels[i].element.Probability = rewards[i].ratio;
        }
    }
    public override void Open()
    {
        base.Open();

        bool isLoadVideoSuccess = IronSourceManager.Instance.IsVideoAdsAvailable();
        btnShowAds.interactable = isLoadVideoSuccess;
        showAdsText.SetActive(isLoadVideoSuccess);
        noAdsText.SetActive(!isLoadVideoSuccess);

        // The retry label starts at a fixed 3; ActiveRetry later rewrites it with the count from
        // GetRemainTimeToRetry.
        btnRetryAds.transform.GetChild(1).GetComponent<TMPro.TextMeshProUGUI>().SetText(ScriptLocalization.key_retry.Replace("%{number}", 3.ToString()));

        wheelController.SetupGame();
        indexRewardWheel = -1;
        isRunningWheel = false;
        onFinishWheelDone = false;
        activeRetry = false;

        // Used by both branches below: shows the watch button, hides the retry widgets and clears
        // OnAdsAvail so the callback fires only once.
        Action stateShowBtnWatchVideo = () =>
        {
            boxTimer.SetActive(false);
            btnShowAds.gameObject.SetActive(true);
            
            boxLoadingRetry.SetActive(false);
            btnRetryAds.gameObject.SetActive(false);

            gemAdsController.OnAdsAvail = null;
        };

        if (gemAdsController.IsCanWatchVideo())
        {
            stateShowBtnWatchVideo();
        }
        else
        {
            boxTimer.SetActive(true);
            btnShowAds.gameObject.SetActive(false);
            
            boxLoadingRetry.SetActive(false);
            btnRetryAds.gameObject.SetActive(false);

            // The timer box stays up until the controller invokes this callback, which swaps in
            // the watch button.
            gemAdsController.OnAdsAvail = () =>
            {
                stateShowBtnWatchVideo();
            };
        }
        CoroutineAnimationLayoutWheel = StartCoroutine(AnimationLayoutWheel());
    }

    /// <summary>
    /// Lights the slot highlights from the last slot to the first 0.035 s apart, holds 0.2 s, then
    /// turns them off in the same order; with 8 slots that takes about 0.28 + 0.2 + 0.28 = 0.76 s.
    /// </summary>
    IEnumerator AnimationLayoutWheel()
    {
        int lItemWheels = itemWheels.Length;
        WaitForSeconds nextTimer = new WaitForSeconds(0.035f);
        for (var i = lItemWheels - 1; i >= 0; i--)
        {
            itemWheels[i].iconElementSelector.gameObject.SetActive(true);
            yield return nextTimer;
        }

        yield return new WaitForSeconds(0.2f);

        for (var i = lItemWheels - 1; i >= 0; i--)
        {
            itemWheels[i].iconElementSelector.gameObject.SetActive(false);
            yield return nextTimer;
        }
    }

    public override void Close()
    {
        base.Close();

        // A retry spin overwrites indexRewardWheel, so only the last result is claimed; closing
        // during a spin grants nothing.
        if (!isRunningWheel && onFinishWheelDone)
        {
            Debug.Log($"Last Reward Amount: " + gemAdsController.GetListReward()[indexRewardWheel].gem);
            AnimationSpawnItemUI.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGem, wheelController._Selector.transform.position);
            gemAdsController.Claim(gemAdsController.GetListReward()[indexRewardWheel].gem);
        }

        // Drops any pending ad callback so it cannot toggle widgets of the closed popup.
        gemAdsController.OnAdsAvail = null; 

        // Returns the four spines to their resting poses so the next Open starts from the idle
        // layout.
        spineSysWheel.AnimationState.SetAnimation(0, "idle2", true);
        spineWheel.AnimationState.SetAnimation(0, "idle", true);
        spineLightButtonClaim.AnimationState.SetAnimation(0, "idle", false);
        spineWindowClaim.raycastTarget = true;
        spineWindowClaim.AnimationState.SetAnimation(0, "close idle", false);

        btnShowAds.interactable = true;
        btnRetryAds.interactable = true;

        for (var i = 0; i < itemWheels.Length; i++)
        {
            itemWheels[i].iconElementSelector.gameObject.SetActive(false);
        }

    }
    public void StartSpinWheel()
    {
        isRunningWheel = true;
        // Escape stays disabled until OnFinishWheel restores it, and both buttons are locked so
        // the player cannot start another video during the spin.
        ZUIManager.Instance.EscIsBack = false;
        btnShowAds.interactable = false;
        btnRetryAds.interactable = false;

        wheelController.StartSpinning();

        spineSysWheel.AnimationState.SetAnimation(0 , "spin idle", true);
        spineWheel.AnimationState.SetAnimation(0 , "open", false);
        spineWheel.AnimationState.AddAnimation(0 , "spin idle", true , 0);
        
        // Stops the intro highlight sweep so it cannot re-light slots while the wheel turns.
        StopCoroutine(CoroutineAnimationLayoutWheel);
        for (var i = 0; i < itemWheels.Length; i++)
        {
            itemWheels[i].iconElementSelector.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// indexReward must be a valid itemWheels index; Close also uses it to read the reward list.
    /// </summary>
    public void OnFinishWheel(int indexReward)
    {
        indexRewardWheel = indexReward;
        onFinishWheelDone = true;
        isRunningWheel = false;
        ZUIManager.Instance.EscIsBack = true;
        btnShowAds.gameObject.SetActive(false);

        // With retries left, the retry button appears at once if a video is ready; otherwise a
        // loading box waits for a one-shot OnAdsAvail callback.
        if (gemAdsController.IsCanRetry())
        {
            btnRetryAds.interactable = true;
            
            if (gemAdsController.IsVideoAvail())
            {
                btnRetryAds.gameObject.SetActive(true);
            }
            else
            {
                boxLoadingRetry.SetActive(true);
                gemAdsController.OnAdsAvail = () =>
                {
                    boxLoadingRetry.SetActive(false);
                    btnRetryAds.gameObject.SetActive(true);
                    gemAdsController.OnAdsAvail = null;
                };
            }
        }

        spineSysWheel.AnimationState.SetAnimation(0, "idle2", true);
        spineWheel.AnimationState.SetAnimation(0, "close", false);
        spineWheel.AnimationState.AddAnimation(0, "idle", true , 0);
        spineLightButtonClaim.AnimationState.SetAnimation(0, "close", false);
        spineLightButtonClaim.AnimationState.AddAnimation(0, "close idle", false , 0);
        // The claim window stops taking raycasts while open; CloseWindowClaim and Close turn
        // raycasts back on.
        spineWindowClaim.raycastTarget = false;
        spineWindowClaim.AnimationState.SetAnimation(0, "open", false);
        spineWindowClaim.AnimationState.AddAnimation(0, "open idle", false , 0);

        itemWheels[indexRewardWheel].iconElementSelector.gameObject.SetActive(true);
    }

    public void StartWatchVideo()
    {
        gemAdsController.WatchVideo();
    }
    /// <summary>
    /// Starts the retry through the controller and refreshes the label with the retries it reports
    /// as remaining.
    /// </summary>
    public void ActiveRetry()
    {
        activeRetry = true;
        gemAdsController.Retry();
        btnRetryAds.transform.GetChild(1).GetComponent<TMPro.TextMeshProUGUI>().SetText(ScriptLocalization.key_retry.Replace("%{number}", gemAdsController.GetRemainTimeToRetry().ToString()));
    }

    /// <summary>
    /// Only valid after OnFinishWheel, since it indexes itemWheels with indexRewardWheel.
    /// </summary>
    public void CloseWindowClaim()
    {
        spineLightButtonClaim.AnimationState.SetAnimation(0, "idle", false);
        spineWindowClaim.raycastTarget = true;
        spineWindowClaim.AnimationState.SetAnimation(0, "close", false);
        spineWindowClaim.AnimationState.AddAnimation(0, "close idle", false , 0);
        itemWheels[indexRewardWheel].iconElementSelector.gameObject.SetActive(false);
    }

    public void Back()
    {
        // Back requests are ignored during a spin so the popup cannot close before the result is
        // recorded.
        if(isRunningWheel)
        {
            return;
        }

        ZUIManager.Instance.Back();
    }
}

/*
 * Runs the extra-life popup, which offers to repair the player's aircraft through a free
 * subscription claim, a rewarded video or gems. InitExtra chooses the buttons from subscription
 * state and refillCounter. StartShowingExtraLife then runs a three-second realtime countdown that
 * dismisses the popup without a repair if nothing is chosen. Every dismissal plays the move-out
 * tween that matches isOpenOneButton, and a repair also sets isRepaired and increments
 * refillCounter. CompleteShowExtraLife reads isRepaired to either activate an extra aircraft or
 * disable it and end the level, closing the popup in both cases.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SkyGameKit;
using MoreMountains.Tools;
using DG.Tweening;

public class ExtraAircraftController : MonoBehaviour
{
    /// <summary>
    /// The smaller price backs the gem-plus-video button; the larger backs the gem-only button
    /// offered outside the free path once refillCounter is nonzero.
    /// </summary>
    private const int number_of_gem_use_first_time = 5;
    private const int number_of_gem_use_second_time = 30;

    [SerializeField]
    TextMeshProUGUI[] txtCountDown;

    [SerializeField]
    TextMeshProUGUI txtStateOfButton;

    string countDownString;

    int counter;

    Coroutine coroutineCountDown;

    [SerializeField]
    Button btnFree;

    [SerializeField]
    Button btnWatchVideo;

    [SerializeField]
    Button btnUseGemWithVideo;

    [SerializeField]
    Button btnUseGemOnly;

    UnityEngine.Events.UnityAction OnCompleteWatchAds;

    UnityEngine.Events.UnityAction OnSkipWatchAds;

    /// <summary>
    /// Set only by the repair path and read in CompleteShowExtraLife to decide between reviving and
    /// ending the level.
    /// </summary>
    bool isRepaired = false;

    /// <summary>
    /// Records which layout moved in so that either dismissal plays the matching move-out tween.
    /// </summary>
    bool isOpenOneButton;

    public void InitExtra()
    {
        // The coroutine decrements this from 3, so InitExtra must run before StartShowingExtraLife
        // or a stale count is shown.
        counter = 3;
        if (SubscriptionOfferWrapper.IsInSubscription("PremiumStatusSubscription"))
        {
            var subsInfo = SubscriptionOfferWrapper.GetSubscriptionOfferInfo("PremiumStatusSubscription");
            if (subsInfo.IsCanUseFreeEmergency())
            {
                OpenExtraLifeWhenInSubscription();
            }
            else
            {
                OpenExtraLifeNormal();
            }
        }
        else
        {
            OpenExtraLifeNormal();
        }

        // OnDisable removes one of each handler, so each InitExtra call is paired with a disable.
        OnCompleteWatchAds += OnWatchAdsCompleted;
        OnSkipWatchAds += OnWatchAdsSkiped;

        isRepaired = false;

        // This runs after the Open methods, so ad availability has the final say on the video
        // button on every path.
        if (Singleton<IronSourceManager>.Instance.IsVideoAdsAvailable())
        {
            btnWatchVideo.interactable = true;
            txtStateOfButton.SetText("Watch Ads");
        }
        else
        {
            btnWatchVideo.interactable = false;
            txtStateOfButton.SetText("No Ads");
        }


    }

    private void OpenExtraLifeWhenInSubscription()
    {
        // Each repair here increments refillCounter, so a subscriber gets the free button only
        // while it is still zero.
        if (SgkSingleton<UIStatePlayInGame>.Instance.refillCounter == 0)
        {
            btnFree.gameObject.SetActive(true);
            btnFree.onClick.RemoveAllListeners();
            btnFree.onClick.AddListener(() =>
            {
                TurnOffExtraLifeWithRepair();
                var subsInfo = SubscriptionOfferWrapper.GetSubscriptionOfferInfo("PremiumStatusSubscription");
                // The day's free use is consumed only when the free button is clicked, not when it
                // is shown.
                subsInfo.UseFreeEmergencyPerDay();
            });

            isOpenOneButton = true;
            DOTween.Play("MoveIn_OneButton");
        }
        else
        {
            btnWatchVideo.onClick.RemoveAllListeners();
            btnWatchVideo.onClick.AddListener(WatchVideo);

            if (Singleton<GameUnitWrapper>.Instance.Gem < number_of_gem_use_first_time)
            {
                btnUseGemWithVideo.interactable = false;
            }
            else
            {
                btnUseGemWithVideo.interactable = true;
                btnUseGemWithVideo.onClick.RemoveAllListeners();
                btnUseGemWithVideo.onClick.AddListener(() =>
                {
                    // Gems are checked again at click time, and the repair and log happen only
                    // when MinusGem returns true.
                    if (Singleton<GameUnitWrapper>.Instance.MinusGem(number_of_gem_use_first_time))
                    {
                        PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem -" + number_of_gem_use_first_time + " save aircraft,";
                        TurnOffExtraLifeWithRepair();
                    }
                });
            }
            isOpenOneButton = false;
            DOTween.Play("MoveIn_TwoButtons");
        }
    }

    private void OpenExtraLifeNormal()
    {
        if (SgkSingleton<UIStatePlayInGame>.Instance.refillCounter == 0)
        {
            btnWatchVideo.onClick.RemoveAllListeners();
            btnWatchVideo.onClick.AddListener(WatchVideo);

            if (Singleton<GameUnitWrapper>.Instance.Gem < number_of_gem_use_first_time)
            {
                btnUseGemWithVideo.interactable = false;
            }
            else
            {
                btnUseGemWithVideo.interactable = true;
                btnUseGemWithVideo.onClick.RemoveAllListeners();
                btnUseGemWithVideo.onClick.AddListener(() =>
                {
                    if (Singleton<GameUnitWrapper>.Instance.MinusGem(number_of_gem_use_first_time))
                    {
                        PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem -" + number_of_gem_use_first_time + " save aircraft,";
                        TurnOffExtraLifeWithRepair();
                    }
                });
            }
            isOpenOneButton = false;
            DOTween.Play("MoveIn_TwoButtons");
        }
        else
        {
            btnUseGemOnly.gameObject.SetActive(true);

            // For example, with 20 gems the check 20 < 30 holds, so the gem-only button is shown
            // but cannot be pressed.
            if (Singleton<GameUnitWrapper>.Instance.Gem < number_of_gem_use_second_time)
            {
                btnUseGemOnly.interactable = false;
            }
            else
            {
                btnUseGemOnly.interactable = true;
                btnUseGemOnly.onClick.RemoveAllListeners();
                btnUseGemOnly.onClick.AddListener(() =>
                {
                    if (Singleton<GameUnitWrapper>.Instance.MinusGem(number_of_gem_use_second_time))
                    {
                        PersistentSingleton<GameStatistic>.Instance.logForServer += "Gem -" + number_of_gem_use_second_time + " save aircraft,";
                        TurnOffExtraLifeWithRepair();
                    }
                });
            }
            isOpenOneButton = true;
            DOTween.Play("MoveIn_OneButton");
        }
    }

    private void OnWatchAdsSkiped()
    {
        TurnOffExtraLifeWithoutRepair();
    }

    private void OnWatchAdsCompleted()
    {
        TurnOffExtraLifeWithRepair();
    }

    public void StartShowingExtraLife()
    {
        coroutineCountDown = StartCoroutine(CoroutineStartCountDown());
    }

    IEnumerator CoroutineStartCountDown()
    {
        // The count shows 3, then 2, 1 and 0 after each second. WaitForSecondsRealtime ignores
        // Time.timeScale, so the countdown keeps running while the game is paused.
        SetTextCountDown();
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForSecondsRealtime(1);
            counter--;
            SetTextCountDown();
        }
        // When time runs out the popup moves out and isRepaired stays false, so completion ends
        // the level.
        TurnOffExtraLifeWithoutRepair();
    }

    void StopCountDown()
    {
        // The null guard covers dismissals that happen before the countdown was ever started.
        if (coroutineCountDown != null) StopCoroutine(coroutineCountDown);
    }

    void SetTextCountDown()
    {
        countDownString = string.Format(counter.ToString());
        for (int i = 0; i < txtCountDown.Length; i++)
        {
            txtCountDown[i].SetText(countDownString);
        }
    }

    /// <summary>
    /// Only plays the tween and leaves isRepaired untouched, so the false value set in InitExtra
    /// remains.
    /// </summary>
    private void TurnOffExtraLifeWithoutRepair()
    {
        if (isOpenOneButton)
        {
            DOTween.Play("MoveOut_OneButton");
        }
        else
        {
            DOTween.Play("MoveOut_TwoButtons");
        }
    }

    public void SkipExtraLife()
    {
        // Stopping the countdown first keeps the coroutine from later playing a second move-out.
        StopCountDown();
        TurnOffExtraLifeWithoutRepair();
    }

    private void TurnOffExtraLifeWithRepair()
    {
        if (isOpenOneButton)
        {
            DOTween.Play("MoveOut_OneButton");
        }
        else
        {
            DOTween.Play("MoveOut_TwoButtons");
        }
        isRepaired = true;
        // The increment sends the next InitExtra into the refill branch; for example, with
        // refillCounter at 1 a non-subscriber is offered only the 30-gem button.
        SgkSingleton<UIStatePlayInGame>.Instance.refillCounter++;
    }

    public void CompleteShowExtraLife()
    {
        if (isRepaired)
        {
            SgkSingleton<UIStatePlayInGame>.Instance.KillTweenSkill();
            SgkSingleton<UIStatePlayInGame>.Instance.KillTweenDevice();

            SgkSingleton<SpawnPlayer>.Instance.ActiveExtraAircraft();
        }
        else
        {
            SgkSingleton<SpawnPlayer>.Instance.DisableAirCraft();
            SgkSingleton<LevelManager>.Instance.EndLevel(false);
        }
        // The popup closes on both branches.
        ZUIManager.Instance.ClosePopup("UIShowExtraLife");
    }

    void WatchVideo()
    {
        // Stopped so the timer cannot dismiss the popup while the ad is playing.
        StopCountDown();

        Singleton<IronSourceManager>.Instance.ShowRewardedAds(OnCompleteWatchAds);
        // A completed ad repairs through OnCompleteWatchAds, while the closed listener dismisses
        // the popup without a repair.
        Singleton<IronSourceManager>.Instance.AddRewardedClosedListenner(OnSkipWatchAds);
    }

    private void OnDisable()
    {
        // Restores normal game speed whenever the popup is disabled.
        Time.timeScale = 1;
        OnCompleteWatchAds -= OnWatchAdsCompleted;
        OnSkipWatchAds -= OnWatchAdsSkiped;
    }
}

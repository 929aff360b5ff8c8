/*
 * Queues the day's menu notices and shows them one at a time. One frame after
 * SetupNotifyNewsToDay, each ShowNotify check tests its own condition, fills in its popup and
 * appends an entry to two parallel lists. The name list holds a popup name for ZUIManager to open
 * by name, and the object list holds a Popup, with the unused slot left null. CoroutineStackNotify
 * walks the entries in order, opens each one, waits until it leaves the hierarchy, then clears
 * both lists. Some notices need the scroll menu shown and others need it hidden.
 */
using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class UINotifyNews : MonoBehaviour
{
    public Popup panelChristmasEvent;
    public Popup panelPremiumPack;
    public Popup popupNotifyOfferStarterPack;
    public Popup popupNotifySupplyArrived;
    public Popup popupNotifyLeaderboard;
    public Popup popupNotifyLevelUpRankLocal;
    public Popup popupHoliFestivalEvent;
    
    [Header("Popup Up Rank Local")]
    public Image iconNewRank;
    /// <summary>
    /// The first numberOfSlotCanUnlock icons are shown and the rest hidden; for example, 2
    /// unlockable slots with 4 icons shows icons 0 and 1.
    /// </summary>
    public RectTransform[] iconUnlockSlotPlaneNewRanks;
    /// <summary>
    /// Index 0 gets the damage bonus, 1 the HP bonus and 2 the rank name.
    /// </summary>
    public TextMeshProUGUI[] txtValueNewRanks;
    
    [Header("Popup Daily Gift")]
    public DailyGiftHandler dailyGiftHandler;
    
    /// <summary>
    /// Static, so they are shared by every instance and outlive this component: once cleared, the
    /// matching event notice is not queued again while the static data lives.
    /// </summary>
    private static bool isShowChristmasEvent = true;
    private static bool isShowFestivalEvent = true;

    /// <summary>
    /// Parallel to stackNotifys, so one index describes one entry. A non-empty name means the entry
    /// is opened by name.
    /// </summary>
    private List<string> stackByNameNotifys = new List<string>();
    private List<Popup> stackNotifys = new List<Popup>();
    
    public void SetupNotifyNewsToDay()
    {
        StartCoroutine(GetKeyShowNotify());
    }
    
    IEnumerator GetKeyShowNotify()
    {
        yield return null;
        // The order of these calls is the order in which the queued popups are shown.
        ShowNotifyDailyGift();
        ShowNotifyPremiumPack();
        ShowNotifyLeaderboard();
        ShowNotifyChristmasEvent();
        ShowNotifyFestivalEvent();
        ShowNotifySupplyArrived();
        ShowNotifyOfferStarterPack();
        ShowNotifyLevelUpRankLocal();
        StartCoroutine(CoroutineStackNotify());
    }

    IEnumerator CoroutineStackNotify()
    {
        // While a tutorial can run, nothing is shown, but the lists are still cleared below, so
        // this pass's notices are dropped.
        if (!Singleton<UIMenuManager>.Instance.isCanTutorial)
        {
            // The count is taken once, so entries appended while this loop runs are not shown by
            // this pass but are cleared at its end.
            var countStack = stackNotifys.Count;
            var oIndex = 0;
            while (countStack > 0)
            {
                if (string.IsNullOrEmpty(stackByNameNotifys[oIndex]))
                {
                    ZUIManager.Instance.OpenPopup(stackNotifys[oIndex]);
                }
                else
                {
                    ZUIManager.Instance.OpenPopup(stackByNameNotifys[oIndex]);
                    // Stores the popup that opening by name produced, so the wait below has an
                    // object to watch.
                    stackNotifys[oIndex] = ZUIManager.Instance.CurActivePopup;
                }

                // Moves this object to the end of its parent's children, so it is drawn over its
                // siblings.
                transform.SetAsLastSibling();
                // The next notice opens only after this popup is deactivated; if it never is, the
                // pass waits forever.
                while (stackNotifys[oIndex].gameObject.activeInHierarchy)
                {
                    yield return null;
                }

                oIndex++;
                countStack--;
            }
        }
        
        stackByNameNotifys.Clear();
        stackNotifys.Clear();
        Debug.Log("Clear All Stack Notifys");
    }

    private void ShowNotifyChristmasEvent()
    {
        if (ScrollMenuIsActive() && Singleton<XmasEventManager>.Instance.IsInEvent() && isShowChristmasEvent)
        {
            isShowChristmasEvent = false;
            AddPopupToStack(null, panelChristmasEvent);
            // The button closes the top popup and snaps the menu scroll to index 4.
            panelChristmasEvent.transform.FindInChildren("btnOpenEvent").GetComponent<Button>().onClick.AddListener(() =>
            {
                ClosePopup();
                Singleton<UIMenuManager>.Instance.scrollSnap.SnapToIndex(4);
            });
        }
    }
    
    void ShowNotifyPremiumPack()
    {
        SubscriptionOffer subscriptionOffer = SubscriptionOfferWrapper.GetSubscriptionOfferInfo(SubscriptionKind.PremiumStatusSubscription.ToString());
        // Queued only with the menu shown, a premium subscription present and its gem claimable.
        if (ScrollMenuIsActive()&&subscriptionOffer!=null && subscriptionOffer.IsCanClaimGem())
        {
            AddPopupToStack(null, panelPremiumPack);
            
            var objectContent = panelPremiumPack.transform.FindInChildren("GroupReward");
            var conBox1 = objectContent.FindInChildren("Box (0)");
            var conBox2 = objectContent.FindInChildren("Box (1)");
            var conBox3 = objectContent.FindInChildren("Box (2)");
            string nameObject1 = "icon";
            string nameObject2 = "txtAmount";

            // Indexes 0 and 1 are cast to int to pick booster icons, so at least two entries are
            // needed.
            var premiumRewards = subscriptionOffer.PlusAdvancedTechPerDay();
            
            Image img1 = conBox1.FindInChildren(nameObject1).GetComponent<Image>();
            img1.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconNewGem;
            img1.SetNativeSize();
            // The gem icon is drawn at three times its native size, while the booster icons below
            // use 1.5 times.
            img1.rectTransform.sizeDelta *= 3f;
            conBox1.FindInChildren(nameObject2).GetComponent<TextMeshProUGUI>().SetText($"{subscriptionOffer.PlusGemPerDay()}"); 
            
            Image img2 = conBox2.FindInChildren(nameObject1).GetComponent<Image>();
            img2.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconBoostKinds[(int)premiumRewards[0]];
            img2.SetNativeSize();
            img2.rectTransform.sizeDelta *= 1.5f;
            conBox2.FindInChildren(nameObject2).GetComponent<TextMeshProUGUI>().SetText("1"); 
            
            Image img3 = conBox3.FindInChildren(nameObject1).GetComponent<Image>();
            img3.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconBoostKinds[(int)premiumRewards[1]];
            img3.SetNativeSize();
            img3.rectTransform.sizeDelta *= 1.5f;
            conBox3.FindInChildren(nameObject2).GetComponent<TextMeshProUGUI>().SetText("1"); 

            // The log is sent when the notice is queued, not when the player sees it.
            PersistentSingleton<GameStatistic>.Instance.logForServer += $"Gem +{30}, Booster +{1} {premiumRewards[0]}, Booster +{1} {premiumRewards[1]} premium gift";
            PersistentSingleton<GameStatistic>.Instance.UpdateToServer();
        }
    }

    /// <summary>
    /// Starts a separate pass over the same shared lists, which also clears them when it ends.
    /// </summary>
    public void ForceShowNotifyPremiumPack()
    {
        ShowNotifyPremiumPack();
        StartCoroutine(CoroutineStackNotify());
    }

    void ShowNotifyOfferStarterPack()
    {
        // Needs exactly 7 unlocked levels in chapter 0. The supply notice below needs more than 7,
        // so one call never queues both.
        if (!ScrollMenuIsActive() && Singleton<CampainLevelManager>.Instance.GetCampainChapter(0).NumberOfUnlockedLevel() == 7&&
            Singleton<ShopHandler>.Instance.GetOfferInfo(OfferKind.StarterPack).state !=
            OfferPackageState.Bought)
        {
            AddPopupToStack(null, popupNotifyOfferStarterPack);
            var btnOpenOffer =
                popupNotifyOfferStarterPack.transform.FindInChildren("btnOpenOfferShop").GetComponent<Button>();
            // Clearing old listeners stops repeated queuing from stacking several handlers on one
            // button.
            btnOpenOffer.onClick.RemoveAllListeners();
            btnOpenOffer.onClick.AddListener(() =>
            {
                ClosePopup();
                // Runs the shop's cached starter-pack function; the null-conditional skips it if
                // none is cached.
                Singleton<UIMenuManager>.Instance.uiShop.GetComponent<PanelShop>().cacheFunctionShowPopupOffer[(int)OfferKind.StarterPack]
                    ?.Invoke();
            });
        }
    }

    void ShowNotifySupplyArrived()
    {
        if (!ScrollMenuIsActive() && Singleton<CampainLevelManager>.Instance.GetCampainChapter(0).NumberOfUnlockedLevel() > 7 && Singleton<SupplyAdsController>.Instance.IsShowSupplyAds())
        {
            AddPopupToStack(null, popupNotifySupplyArrived);
            popupNotifySupplyArrived.transform.FindInChildren("txtAmountGold").GetComponent<TextMeshProUGUI>().SetText($"{Singleton<SupplyAdsController>.Instance.GetMoneyReward()}");
            popupNotifySupplyArrived.transform.FindInChildren("txtAmountGem").GetComponent<TextMeshProUGUI>().SetText($"{Singleton<SupplyAdsController>.Instance.GetGemReward()}");
            // The countdown starts when the notice is queued, not when it opens; it closes the
            // notice only if the notice is still the top popup when it runs out.
            var coroutineCountDownSupplyArrived = StartCoroutine(CoroutineCountDownSupplyArrivedPopUp());
            var btnWatchAdsSupplyArrived =
                popupNotifySupplyArrived.transform.FindInChildren("btnWatchAds").GetComponent<Button>();
            btnWatchAdsSupplyArrived.onClick.RemoveAllListeners();
            btnWatchAdsSupplyArrived.onClick.AddListener(() =>
            {
                // The callback runs after a rewarded ad. It spawns gem effects at the button,
                // stops the countdown, records the watch and closes the popup.
                Singleton<IronSourceManager>.Instance.ShowRewardedAds(() =>
                {
                    Singleton<AnimationSpawnItemUI>.Instance.PoolItem(AnimationSpawnItemUI.TypeItem.ItemGem,btnWatchAdsSupplyArrived.transform.position);
                    StopCoroutine(coroutineCountDownSupplyArrived);
                    Singleton<SupplyAdsController>.Instance.WatchedAds();
                    ClosePopup();
                });
            });
        }
    }

    public void ClosePopupAdsSupply()
    {
        Singleton<SupplyAdsController>.Instance.ClosePopup();
    }

    IEnumerator CoroutineCountDownSupplyArrivedPopUp()
    {
        var txtCountDownToClosePopUp =
            popupNotifySupplyArrived.transform.FindInChildren("txtCountDown").GetComponent<TextMeshProUGUI>();
        var delayOnesec = new WaitForSeconds(1f);
        // Counts down from 5 to 0, one second per step: six updates, about six seconds in all.
        for (int i = 5; i >= 0; i--)
        {
            txtCountDownToClosePopUp.SetText($"{i}");
            yield return delayOnesec;
        }
        // Skips closing if another popup is now on top, so the countdown never closes the wrong
        // one.
        if (ZUIManager.Instance.CurActivePopup != popupNotifySupplyArrived) yield break;
        // Tells the supply controller the popup closed before backing out of it.
        ClosePopupAdsSupply();
        ClosePopup();
    }
    
    private void ShowNotifyLeaderboard()
    {
        if (ScrollMenuIsActive()&&Singleton<FakeLeaderboardHandler>.Instance.IsShowPopupOpenLeaderboard())
        {
            AddPopupToStack(null, popupNotifyLeaderboard);
            // The leaderboard itself is queued by name right after the notice, so it opens when
            // the notice closes.
            AddPopupToStack("UI-Leaderboard", null);
            // The labels are found by child index, so reordering the popup's children changes
            // which label receives each fixed value.
            popupNotifyLeaderboard.transform.GetChild(7).GetComponent<TextMeshProUGUI>().SetText($"{100f} <sprite=3>");
            popupNotifyLeaderboard.transform.GetChild(8).GetComponent<TextMeshProUGUI>().SetText($"{75f} <sprite=3>");
            popupNotifyLeaderboard.transform.GetChild(6).GetComponent<TextMeshProUGUI>().SetText($"{50f} <sprite=3>");
        }
    }

    private void ShowNotifyLevelUpRankLocal()
    {
        if (!ScrollMenuIsActive()&&Singleton<UserInfoHandler>.Instance.IsGetNewRank())
        {
            AddPopupToStack(null, popupNotifyLevelUpRankLocal);
            var pilotRank = Singleton<UserInfoHandler>.Instance.UserInfo.pilotRank;
            // Gets the sheet row for the new rank. The sprite below is indexed by the same rank
            // number.
            var numberOfSlot = PilotRankSheet.Get(pilotRank).numberOfSlotCanUnlock;
            for (int i = 0; i < iconUnlockSlotPlaneNewRanks.Length; i++)
            {
                iconUnlockSlotPlaneNewRanks[i].gameObject.SetActive(i < numberOfSlot);
            }

            iconNewRank.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.sprIconRankUnlockAircraft[pilotRank];
            iconNewRank.SetNativeSize();
            iconNewRank.rectTransform.sizeDelta *= 2f;
            
            // Ratios are shown as percentages; for example, 0.1 becomes "+10%".
            txtValueNewRanks[0].SetText($"+{PilotRankSheet.Get(pilotRank).bonusDamageRatio*100}%");
            txtValueNewRanks[1].SetText($"+{PilotRankSheet.Get(pilotRank).bonusHpRatio*100}%");
            txtValueNewRanks[2].SetText($"{PilotRankSheet.Get(pilotRank).name}");

            // The close handler is replaced rather than added. On close, the shop refreshes its
            // airman supply offer and runs cached function 5 if one is set.
            popupNotifyLevelUpRankLocal.eventClose.RemoveAllListeners();
            popupNotifyLevelUpRankLocal.eventClose.AddListener(() =>
            {
                var panelShop = Singleton<UIMenuManager>.Instance.uiShop.GetComponent<PanelShop>();
                panelShop.GetInfoOfferAirmanSupplyPack();
                panelShop.cacheFunctionShowPopupOffer[5]?.Invoke();
            });
        }
    }

    void ShowNotifyFestivalEvent()
    {
        // Same pattern as the Christmas notice: it is queued at most once and its button snaps the
        // menu to index 4.
        if (ScrollMenuIsActive() && Singleton<CombatEventManager>.Instance.IsInEvent() && isShowFestivalEvent)
        {
            isShowFestivalEvent = false;
            AddPopupToStack(null, popupHoliFestivalEvent);
            popupHoliFestivalEvent.transform.FindInChildren("btnOpenEvent").GetComponent<Button>().onClick.AddListener(() =>
            {
                ClosePopup();
                Singleton<UIMenuManager>.Instance.scrollSnap.SnapToIndex(4);
            });
        }
    }
    
    void ShowNotifyDailyGift()
    {
        if (ScrollMenuIsActive() && dailyGiftHandler.IsCanClaim())
        {
            AddPopupToStack("UI-DailyGift", null);
        }
    }
    private bool ScrollMenuIsActive()
    {
        // Checks activeInHierarchy, so the menu counts as hidden when any parent is inactive.
        if (Singleton<UIMenuManager>.Instance.scrollRectMenu.gameObject.activeInHierarchy)
            return true;
        return false;
    }

    /// <summary>
    /// Callers pass exactly one of the two arguments, which keeps the lists aligned by index.
    /// </summary>
    private void AddPopupToStack(string namePopup, Popup objectPopup)
    {
        stackByNameNotifys.Add(namePopup);
        stackNotifys.Add(objectPopup);
    }
    
    public void ClosePopup()
    {
        // Backs out of whichever popup ZUIManager has on top, not a particular one.
        ZUIManager.Instance.Back();
    }
    
}

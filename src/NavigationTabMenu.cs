/*
 * Drives the five-tab bottom navigation: tab animations, snapping the page scroller, and the
 * shared tab red dots. The selected tab is kept in tempIndex, which starts at the middle tab 2.
 * ScrollSnapTab starts a coroutine that swaps the animations of the old and new tabs. It puts
 * every other tab into a left or right idle, depending on its side of the new tab, snaps the
 * scroller and stores the new index. The shop helpers snap to tab 0 and then open a shop tab
 * directly.
 */
using MoreMountains.Tools;
using ScrollSnapExtension;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NavigationTabMenu : Singleton<NavigationTabMenu>
{
    public ScrollSnapMenu scrollSnap;

    [Header("Animators")]
    public RectTransform[] navTabs;
    public Animator[] animatorNavigationTabMenu;

    const int countNavigationTabMenu = 5; //index 0 đến 4 , index = 2 luôn là cái to nhất y na home

    const string state_idle_left = "Idle_Left";
    const string state_idle_right = "idle_Right";
    const string state_pick_left = "Pick_Left";
    const string state_pick_right = "Pick_Right";
    const string state_idle_left_first = "idle_First_Left";
    const string state_idle_middle_first = "Pick";
    const string state_idle_right_first = "idle_First_Right";
    const string state_idle_left_first_tele = "idle_First_Left_Tele";
    const string state_idle_right_first_tele = "idle_First_Right_Tele";

    [Header("Red Dot Navigation")]
    public GameObject[] redDots;

    [Header("Icon Nav Tab")]
    public RectTransform iconOffer;
    public RectTransform iconEvent;

    /// <summary>
    /// Set while a tab change is running so a second change cannot start before it finishes.
    /// </summary>
    bool runningScrollSnap = false;
    int tempIndex = 2;


    private void Start()
    {
        // Initial layout with tab 2 selected: tabs 0 and 1 rest on the left, tabs 3 and 4 on the
        // right.
        animatorNavigationTabMenu[0].Play(state_idle_left_first_tele);
        animatorNavigationTabMenu[1].Play(state_idle_left_first_tele);
        animatorNavigationTabMenu[2].Play(state_idle_middle_first);
        animatorNavigationTabMenu[3].Play(state_idle_right_first_tele);
        animatorNavigationTabMenu[4].Play(state_idle_right_first_tele);
    }

    public void ShowIconNavTab(int a)
    {
        // The offer and event icons show only on the middle tab 2 and are hidden on every other
        // tab.
        if(a == 2)
        {
            iconOffer.gameObject.SetActive(true);
            iconEvent.gameObject.SetActive(true);
        }
        else
        {
            iconOffer.gameObject.SetActive(false);
            iconEvent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Thay đổi giao diện tương ứng với navigation tab
    /// </summary>
    /// <param name="index"></param>
    public void ScrollSnapTab(int index)
    {
        // Calls made while a change is running are dropped, not queued.
        if (runningScrollSnap == false)
        {
            runningScrollSnap = true;
            StartCoroutine(ChangeStateNavigation(index));
        }
    }

    IEnumerator ChangeStateNavigation(int index)
    {
        // Moving from tab 2 to tab 0 plays idle_Right on tab 2 and Pick_Left on tab 0. Tabs 1, 3
        // and 4 all lie right of 0, so each switches to idle_First_Right unless it is already in a
        // right idle state. Selecting the current tab skips all of this but still waits one frame.
        if (tempIndex != index)
        {
            //change state button pick
            if (index < tempIndex)
            {
                animatorNavigationTabMenu[tempIndex].Play(state_idle_right);
                animatorNavigationTabMenu[index].Play(state_pick_left);
            }
            else if (index > tempIndex)
            {
                animatorNavigationTabMenu[tempIndex].Play(state_idle_left);
                animatorNavigationTabMenu[index].Play(state_pick_right);
            }

            //change state button idle
            for (int i = 0; i < countNavigationTabMenu; i++)
            {
                int indexLoop = i;
                if (indexLoop != tempIndex && indexLoop != index)
                {
                    if (index < indexLoop)
                    {
                        var animatorIdleTabIndexLoop = animatorNavigationTabMenu[indexLoop].GetCurrentAnimatorStateInfo(0);
                        if (animatorIdleTabIndexLoop.IsName(state_idle_right) == false
                            && animatorIdleTabIndexLoop.IsName(state_idle_right_first_tele) == false)
                        {
                            animatorNavigationTabMenu[indexLoop].Play(state_idle_right_first);
                        }
                    }
                    else if (index > indexLoop)
                    {
                        var animatorIdleTabIndexLoop = animatorNavigationTabMenu[indexLoop].GetCurrentAnimatorStateInfo(0);
                        if (animatorIdleTabIndexLoop.IsName(state_idle_left) == false
                            && animatorIdleTabIndexLoop.IsName(state_idle_left_first_tele) == false)
                        {
                            animatorNavigationTabMenu[indexLoop].Play(state_idle_left_first);
                        }
                    }
                }
            }
            scrollSnap.SnapToIndex(index);
            tempIndex = index;
        }
        yield return null;

        // Cleared one frame later, so at most one change starts per frame.
        runningScrollSnap = false;
    }

    /// <summary>
    /// Move to Shop Gem
    /// </summary>
    public void ScrollToShopGem()
    {
        // If a tab change is still running, the snap is dropped, but the shop still switches to
        // its tab 3.
        ScrollSnapTab(0);
        UIMenuManager.Instance.uiShop.GetComponent<PanelShop>().ForceOpenTabShop(3);
    }

    /// <summary>
    /// Move to Shop Offer Tab
    /// </summary>
    public void ScrollToShopOffer()
    {
        ScrollSnapTab(0);
        UIMenuManager.Instance.uiShop.GetComponent<PanelShop>().ForceOpenTabShop(0);
    }

    /// <summary>
    /// Open Event popup
    /// </summary>
    public void OpenUIEvent()
    { 
        ZUIManager.Instance.OpenPopup("UI-EventCarnival");
    }
}

using UnityEngine;
using MoreMountains.Tools;
using Sirenix.OdinInspector;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;

/// <summary>
/// Offer book popup where each Animator is one page, flipped by moving it between the back and
/// front containers.
/// </summary>
public class UIBookOfferIAP : Popup
{
    public RectTransform orderBack;
    public RectTransform orderFront;

    public bool flagRunningFlip = false;

    public List<Animator> lstAnimatorBookOffer;

    public int currentPage = 0;
    private int maxPage;

    Vector3 fp;
    Vector3 lp;
    float dragDistance;
    float delayFlip = 1f;

    void Start()
    {
        maxPage = lstAnimatorBookOffer.Count;
        // A swipe must travel more than 15 percent of the screen height, for example 288 pixels on
        // a 1920-pixel-tall screen.
        dragDistance = (Screen.height * 15) / 100;
    }

    public override void Open()
    {
        base.Open();
        StartCoroutine(TimerAnimatorBookOffer());
    }

    public override void Close()
    {
        base.Close();
        for (int i = 0; i < maxPage; i++)
        {
            lstAnimatorBookOffer[i].gameObject.SetActive(false);
        }
    }

    void TouchSwipe()
    {
        if (Input.touchCount == 1) // user is touching the screen with a single touch
        {
            Touch touch = Input.GetTouch(0); // get the touch
            if (touch.phase == TouchPhase.Began) //check for the first touch
            {
                fp = touch.position;
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved) // update the last position based on where they moved
            {
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended) //check if the finger is removed from the screen
            {
                lp = touch.position;  //last touch position

                if (Math.Abs(lp.x - fp.x) > dragDistance || Math.Abs(lp.y - fp.y) > dragDistance)
                {//It's a drag
                 //check if the drag is vertical or horizontal
                    if (Math.Abs(lp.x - fp.x) > Math.Abs(lp.y - fp.y) && flagRunningFlip == false)
                    {   //If the horizontal movement is greater than the vertical movement...
                        flagRunningFlip = true;
                        if ((lp.x > fp.x))  //If the movement was to the right)
                        {   //Right swipe
                            Debug.Log("Right Swipe");

                        }
                        else
                        {   //Left swipe
                            Debug.Log("Left Swipe");

                        }
                    }
                }
            }
        }
    }

    public void NextPage()
    {
        // Stops on the last page; currentPage runs from 0 to maxPage minus 1.
        if(currentPage != maxPage - 1)
        {
            lstAnimatorBookOffer[currentPage].Play("FlipPrev");
            // Captures the page index before currentPage is incremented, so the delayed reparent
            // moves the page that flipped.
            var temp = currentPage;
            // The reparent waits for the one-second flip, and the final true makes this delay
            // ignore the time scale.
            DOVirtual.DelayedCall(delayFlip, () =>
            {
                lstAnimatorBookOffer[temp].transform.SetParent(orderBack);
                // Scale is reset after reparenting so the new parent's scale is not applied to the
                // page.
                lstAnimatorBookOffer[temp].transform.localScale = Vector3.one;
            }, true).SetId(lstAnimatorBookOffer[temp]);
            currentPage++;
        }      
    }

    public void PrevPage()
    {
        if (currentPage != 0)
        {
            // Decrements first, so the page flipped back is the one just behind the current page.
            currentPage--;
            DOTween.Kill(lstAnimatorBookOffer[currentPage]);
            lstAnimatorBookOffer[currentPage].Play("FlipNext");
            lstAnimatorBookOffer[currentPage].transform.SetParent(orderFront);
            lstAnimatorBookOffer[currentPage].transform.localScale = Vector3.one;
        }
    }

    public void ClosePopup()
    {
        ZUIManager.Instance.Back();
    }

    IEnumerator TimerAnimatorBookOffer()
    {
        // Turns the pages on one at a time, 0.16 seconds apart; Close turns all of them off again.
        for (int i = 0; i < maxPage; i++)
        {
            lstAnimatorBookOffer[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.16f);
        }
    }
}

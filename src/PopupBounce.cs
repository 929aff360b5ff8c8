/*
 * Shows a singleton text popup whose visibility is set by turning its animator's GameObject on or
 * off. Start hides it, and SetContentPopupBounce sets the text and then shows it.
 */
using DG.Tweening;
using I2.Loc;
using MoreMountains.Feedbacks;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

public class PopupBounce : Singleton<PopupBounce>
{
    public Animator animator;
    public TextMeshProUGUI txtContent;

    void Start()
    {
        animator.gameObject.SetActive(false);
    }

    [Button]
    void Test()
    {
        SetContentPopupBounce("Test Content Popup Bounce /n Yeah ! Baby");
    }

    public void SetContentPopupBounce(string content)
    {
        txtContent.SetText(content);
        AnimatorSetActive(1);
    }

    /// <summary>
    /// Takes an int rather than a bool: 0 hides the popup and any other value shows it.
    /// </summary>
    public void AnimatorSetActive(int isActive)
    {
        if (isActive == 0)
        {
            animator.gameObject.SetActive(false);
        }
        else
        {
            animator.gameObject.SetActive(true);
        }
    }
}

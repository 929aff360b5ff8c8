/*
 * Wraps a pop-up panel. ChangeVisibility activates the object when needed, runs Open or Close and
 * their events, passes the visibility to each attached UI element, and delays the call named by
 * nameFuncDeactiveMe by hidingTime seconds when hiding.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Класс, представляющий собой обертку для панели, которая находится в поп-ап-слое
/// </summary>
[AddComponentMenu("UI/ZUI/Pop-up", 2)]
public class Popup : ZUIElementBase {

    public UnityEvent eventAwake;
    public UnityEvent eventOpen;
    public UnityEvent eventClose;

    [Header("Time Max Hidding Panel")]
    public float hidingTime;

    public List<UIElement> uiElements;

    public override void Awake()
    {
        base.Awake();
        eventAwake.Invoke();
    }

    public virtual void Open()
    {
        eventOpen.Invoke();
        // Being the last sibling makes the popup draw above the other children of its parent.
        transform.SetAsLastSibling();
    }

    public virtual void Close()
    {
        eventClose.Invoke();
    }

    public override void ChangeVisibility(bool visible, bool trivial = false)
    {
        // An inactive popup asked to hide returns here, so Close and eventClose do not run.
        if (!gameObject.activeSelf)
        {
            if (visible)
            {
                gameObject.SetActive(true);
            }
            else return;
        }
        Visible = visible;
        if (visible)
        {
            Open();
        }
        else
        {
            Close();
        }
        foreach (var item in uiElements)
        {
            item.ChangeVisibility(visible);
        }
        // Showing the popup again cancels a pending delayed call from an earlier hide.
        if (!visible)
            Invoke(nameFuncDeactiveMe, hidingTime);
        else
            CancelInvoke(nameFuncDeactiveMe);
    }
}

using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Класс, представляющий собой обертку для панели, которая находится в основном содержании.
/// </summary>
[AddComponentMenu("UI/ZUI/Menu", 1)]
public class Menu : ZUIElementBase
{
    public Menu PreviousMenu;
    public Menu NextMenu;

    public UnityEvent eventOpen;
    public UnityEvent eventClose;

    [Header("Time Max Hidding Panel")]
    public float hidingTime;

    public List<UIElement> uiElements;

    public bool DeactivateWhileInvisible = true;

    public virtual void Open()
    {
        eventOpen.Invoke();
    }

    public virtual void Close()
    {
        eventClose.Invoke();
    }

    public override void ChangeVisibility(bool visible, bool trivial = false)
    {
        // With DeactivateWhileInvisible off, nothing changes: Visible, events and children stay as
        // they are.
        if (DeactivateWhileInvisible)
        {
            // Hiding an inactive menu returns early, so eventClose does not fire again and no
            // deactivation is queued.
            if (!gameObject.activeSelf)
            {
                if (visible)
                {
                    // Activation comes before Open so listeners run on an active object.
                    gameObject.SetActive(true);
                }
                else return;
            }
            Visible = visible;
            //если меню видимо, то есть пользователь провзаимодействовал с этим меню
            if (Visible)
                Open(); 
            else
                Close();
            //тоже самое применяем к UI-элементам, что прикреплены к панели
            foreach (var item in uiElements)
            {
                // Children get the same flag; trivial is not passed on.
                item.ChangeVisibility(visible);
            }
            //то есть, если пользователь скрывает это меню, происходит следующее
            if (!visible)
                Invoke(nameFuncDeactiveMe, hidingTime); //затем мы будем ждать, пока закончится анимация, а после нее - уже деактивируем
            else
                //весь отложенный функционал, предназначенный для скрытия панели - уничтожается
                CancelInvoke(nameFuncDeactiveMe);
        }
    }
}

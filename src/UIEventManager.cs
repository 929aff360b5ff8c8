/*
 * Keeps the carnival event button in step with XmasEventManager's state. It rebuilds the button on
 * Start and again whenever I2 Localization raises OnLocalizeEvent, so the label is translated
 * again. Awake subscribes the handler and OnDestroy unsubscribes the same handler.
 */
using I2.Loc;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
public class UIEventManager : MonoBehaviour
{
    [Header("Holi")]
    public RectTransform boxUIHoli;
    public Button btnOpenUIHoli;
    public ClockCountDownToTargetDayUseUTC txtTimerHoli;

    [Header("Carnival")]
    public RectTransform boxUICarnival;
    public Button btnOpenUICarnival;
    public ClockCountDownToTargetDayUseUTC txtTimerCarnival;

    private void Awake()
    {
        LocalizationManager.OnLocalizeEvent += RefeshEvent;
    }

    private void Start()
    {
        RefeshEvent();
    }

    private void OnDestroy()
    {
        LocalizationManager.OnLocalizeEvent -= RefeshEvent;
    }

    /// <summary>
    /// Runs repeatedly, so it clears the button's listeners before possibly adding one. While the
    /// event runs, the button opens the event popup, and its box moves to the first place in its
    /// parent's child order.
    /// </summary>
    private void RefeshEvent()
    {
        //Xmas
        btnOpenUICarnival.onClick.RemoveAllListeners();
        if (Singleton<XmasEventManager>.Instance.IsInEvent())
        {
            btnOpenUICarnival.interactable = true;

            btnOpenUICarnival.onClick.AddListener(()=> {
                ZUIManager.Instance.OpenPopup("UI-EventCarnival");
            });

            btnOpenUICarnival.transform.GetChild(0).GetComponent<TextMeshProUGUI>().SetText(LocalizationManager.GetTermTranslation("key_open"));

            txtTimerCarnival.GetComponent<TextMeshProUGUI>().SetText(string.Empty);

            boxUICarnival.transform.SetAsFirstSibling();
        }
        else
        {
            btnOpenUICarnival.interactable = false;

            // Before the event opens, the label says coming soon and the clock counts down to the
            // start date. Once the event is closed, the label says off and the timer is blanked.
            // If neither check holds, the label and timer keep their previous values.
            if (!Singleton<XmasEventManager>.Instance.IsEventOpen())
            {
                btnOpenUICarnival.transform.GetChild(0).GetComponent<TextMeshProUGUI>().SetText(LocalizationManager.GetTermTranslation("key_comming_soon"));

                txtTimerCarnival.SetTargetDate(Singleton<XmasEventManager>.Instance.GetStartDate());
            }
            else if (Singleton<XmasEventManager>.Instance.IsEventClosed())
            {
                btnOpenUICarnival.transform.GetChild(0).GetComponent<TextMeshProUGUI>().SetText(LocalizationManager.GetTermTranslation("key_off"));

                txtTimerCarnival.GetComponent<TextMeshProUGUI>().SetText(string.Empty);
            }
        }
    }
}

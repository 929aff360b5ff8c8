/*
 * Shows the aircraft slot field and keeps it in step with SlotHandler. On start it wires the play
 * button, subscribes to SlotHandler's static notification and unlock events, then asks SlotHandler
 * to check upgrades. Either event rebuilds every slot. Planes are first removed from all slots,
 * and each slot is then set up again from SlotHandler's data for its index. A notification also
 * updates the upgrade icons and navigation red dot 2.
 */
using System.Collections.Generic;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AircraftField : Singleton<AircraftField>
{
    [Header("Manager")]
    public SlotAircraftField[] slotFields;
    public GameObject[] iconSlotUpgrades;
    public ParticleSystem particleUnlockSlotField;

    [Header("Slot Plane")]
    public RectTransform slotStorePlane;
    public RectTransform[] slotAircrafts;
    public RectTransform[] slotWingmans;

    [Header("UI")]
    public Button btnPlayGame;

    [Header("Popup")]
    public TextMeshProUGUI txtValuePriceSlot;
    public Button btnBuySlot;
    public Image iconRank;
    public Popup popupBuySlotAircraft;
    public TextMeshProUGUI txtDescriptionNextSlot;
    public Popup popupNextSlot;

    [Header("Resources")]
    public Sprite sprSlotLock;
    public Sprite sprSlotUnlock;

    //******************************//

    List<bool> conditionApplyRedDotNotify = new List<bool>();

    //******************************//
    private void Start()
    {
        btnPlayGame.onClick.AddListener(() =>
        {
            ZUIManager.Instance.OpenMenu("UISelectChapterManager");
        });

        SlotHandler.OnSlotHasNotification += OnSlotHasNotification;
        SlotHandler.OnSlotJustUnlocked += OnSlotJustUnlocked;
        // Called after subscribing, so any notification this check raises already reaches
        // OnSlotHasNotification.
        Singleton<SlotHandler>.Instance.CheckCanUpgrade();
    }

    private void OnDestroy()
    {
        // The events are static, so without removing these handlers they would keep calling into
        // this destroyed component.
        SlotHandler.OnSlotHasNotification -= OnSlotHasNotification;
        SlotHandler.OnSlotJustUnlocked -= OnSlotJustUnlocked;
    }

    private void OnSlotJustUnlocked(int obj)
    {
        RefreshSlotUI();
    }

    private void OnSlotHasNotification(List<int> obj)
    {
        // All four icons are hidden before the listed slot indices are shown again, so
        // iconSlotUpgrades needs at least four entries and each index in obj must fall inside it.
        for (int i = 0; i < 4; i++)
        {
            iconSlotUpgrades[i].SetActive(false);
        }
        for (int i = 0; i < obj.Count; i++)
        {
            iconSlotUpgrades[obj[i]].SetActive(true);
        }

        if (obj.Count > 0)
        {
            conditionApplyRedDotNotify.Add(true);
        }

        RefreshSlotUI();

        // The list is filled and cleared within this one call, so red dot 2 ends up shown exactly
        // when obj was non-empty: {1,3} shows it, and an empty list hides it.
        if (conditionApplyRedDotNotify.Count > 0)
        {
            Singleton<NavigationTabMenu>.Instance.redDots[2].SetActive(true);
        }
        else
        {
            Singleton<NavigationTabMenu>.Instance.redDots[2].SetActive(false);
        }
        conditionApplyRedDotNotify.Clear();
    }
    void RefreshSlotUI()
    {
        // Every plane is removed before any slot is set up again, so no setup meets a plane left
        // from the previous state.
        for (int i = 0; i < slotFields.Length; i++)
        {
            int indexCurrentSlotInLoop = i;
            slotFields[indexCurrentSlotInLoop].RemovePlane();
        }

        // Restart SlotAircraftField
        RestartSlotAircraftField();
    }
    private void RestartSlotAircraftField()
    {
        // Setup SlotAircraftField
        for (int i = 0; i < slotFields.Length; i++)
        {
            int indexCurrentSlotInLoop = i;
            // Slot i is paired with SlotHandler.GetSlot(i), so the order of slotFields must match
            // SlotHandler's slot indices.
            slotFields[indexCurrentSlotInLoop].SetupSlotAircraftField(this, Singleton<SlotHandler>.Instance.GetSlot(indexCurrentSlotInLoop), indexCurrentSlotInLoop);
        }
    }

    //**************************************
    // UI FUNCTION
    public void Back()
    {
        ZUIManager.Instance.Back();
    }
    public void BlockUIMenuManager(bool isActive)
    {
        Singleton<UIMenuManager>.Instance.BlockScrollMenu(isActive);
    }
}

/*
 * Fills one reusable cell of the looping aircraft list. Init binds the cell to its
 * UISelectAircraftManager. Each SetItemData call reads the aircraft at that index from the
 * manager's listAircraftInfoCache and registers the cell in lstItemSlotAircraft. It also sets the
 * icon, lock tone, buy marker, rank slider, equipped slot number and a click handler that reports
 * the selection back to the manager.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Coffee.UIExtensions;
using MoreMountains.Tools;

public class ItemSlotAircraft : ScrollLoopSubItem
{
    public Button btnOpenDetailAircraft;
    public Image cursorSelect;
    public Slider sliderStar;
    public Image imgIconSlot;
    public UIEffect imgEffectIconSlot;
    public GameObject objIconCanBuy;
    public GameObject objNumberSlot;
    public TextMeshProUGUI txtNumberSlot;
    private UISelectAircraftManager uiSelectAircraftManager;
    private AircraftInfo aircraftInfo;
    private AircraftKind aircraftKindCache;
    private int indexRealAircraft;

    public override void Init(ScrollLoopManager input)
    {
        base.Init(input);
        // Null when the manager is another ScrollLoopManager type, which SetItemData then cannot
        // use.
        uiSelectAircraftManager = input as UISelectAircraftManager;
    }
    public override void SetItemData(int itemIndex)
    {
        base.SetItemData(itemIndex);
        if (uiSelectAircraftManager.indexSelectAircraft == itemIndex)
        {
            uiSelectAircraftManager.itemSelected = this;
        }
        // Cells are reused for many indexes, so the check keeps each cell in the list only once.
        if (!uiSelectAircraftManager.lstItemSlotAircraft.Contains(this))
        {
            uiSelectAircraftManager.lstItemSlotAircraft.Add(this);
        }
        aircraftInfo = uiSelectAircraftManager.listAircraftInfoCache[itemIndex];
        aircraftKindCache = aircraftInfo.id;
        // The AircraftKind value doubles as the index into iconAircraftKinds, so that array must
        // follow the enum order.
        indexRealAircraft = (int)aircraftKindCache;
        SetupSlotSelected(aircraftKindCache);
        imgIconSlot.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[indexRealAircraft];
        imgIconSlot.SetNativeSize();
        // Doubles the sprite's native size.
        imgIconSlot.rectTransform.sizeDelta *= 2f;
        SetupStateAircraft();
        sliderStar.value = aircraftInfo.GetRank();
        btnOpenDetailAircraft.onClick.RemoveAllListeners();
        btnOpenDetailAircraft.onClick.AddListener(() =>
        {
            uiSelectAircraftManager.OnClickSelectAircraft(itemIndex);
            uiSelectAircraftManager.itemSelected = this;
        });
        // Runs once: tutorial step 1 on the cell at index 1 advances the key to 2 and points the
        // tutorial at this button.
        if (PlayerPrefs.GetInt("1945_TUTORIAL_3", 0) == 1 && itemIndex == 1)
        {
            PlayerPrefs.SetInt("1945_TUTORIAL_3", 2);
            Singleton<TutorialSystem>.Instance.ForceChangeTargetDynamic(btnOpenDetailAircraft);
        }
    }

    public void SetupStateAircraft()
    {
        // Locked aircraft get full tone on the icon effect; the buy marker shows only for
        // Unlocked. Any other state leaves both as they were.
        switch (aircraftInfo.state)
        {
            case EquipmentState.Locking:
                imgEffectIconSlot.toneLevel = 1f;
                objIconCanBuy.SetActive(false);
                break;
            case EquipmentState.Unlocked:
                imgEffectIconSlot.toneLevel = 0f;
                objIconCanBuy.SetActive(true);
                break;
            case EquipmentState.Bought:
                imgEffectIconSlot.toneLevel = 0f;
                objIconCanBuy.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Shows the one-based number of the first unlocked slot using this cell's aircraft and stops
    /// there, so slot index 1 shows "2". Earlier slots not using it hide the marker. With no
    /// unlocked slots the marker keeps its previous state.
    /// </summary>
    public void SetupSlotSelected(AircraftKind aircraftKind)
    {
        int numberOfSlot = Singleton<SlotHandler>.Instance.GetNumberOfUnlockedSlot();
        for (int i = 0; i < numberOfSlot; i++)
        {
            SlotInfo slotInfo = Singleton<SlotHandler>.Instance.GetSlot(i);
            if (slotInfo.isUnlocked)
            {
                if (slotInfo.CheckUsingAircraftKind(aircraftKindCache))
                {
                    objNumberSlot.SetActive(true);
                    txtNumberSlot.SetText("{0}", i + 1);
                    break;
                }
                else
                {
                    objNumberSlot.SetActive(false);
                }
            }
            else
            {
                objNumberSlot.SetActive(false);
            }
        }
    }
}

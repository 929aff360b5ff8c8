/*
 * Recycled cell in a looping scroll list of devices. SetItemData rebinds the cell to an index in
 * the manager's device list. It sets the icon, state tone, rank slider and slot badge, plus a
 * click handler that selects that index. Each cell registers once in lstItemSlotDevice, so
 * ItemDeviceWrap can refresh all cells after a buy or equip.
 */
using Coffee.UIExtensions;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemSlotDevice : ScrollLoopSubItem
{
    public Button btnOpenDetailDevice;
    public Image cursorSelect;
    public Slider sliderStar;
    public Image imgIconSlot;
    public UIEffect imgEffectIconSlot;
    public GameObject objIconCanBuy;
    public GameObject objNumberSlot;
    public TextMeshProUGUI txtNumberSlot;
    private UISelectDeviceManager uiSelectDeviceManager;

    private DeviceInfo deviceInfo;
    private DeviceKind deviceKindCache;
    private int indexRealDevice;


    public override void Init(ScrollLoopManager input)
    {
        base.Init(input);
        // The as cast leaves the field null if the scroll manager is not a UISelectDeviceManager.
        uiSelectDeviceManager = input as UISelectDeviceManager;
    }

    public override void SetItemData(int itemIndex)
    {
        base.SetItemData(itemIndex);

        // Marks this cell as the manager's selected item when its index is the selected one.
        if (uiSelectDeviceManager.indexSelectDevice == itemIndex)
        {
            uiSelectDeviceManager.itemSelected = this;
        }
        // Add to collection for setallSet
        if (!uiSelectDeviceManager.lstItemSlotDevice.Contains(this))
        {
            uiSelectDeviceManager.lstItemSlotDevice.Add(this);
        }

        deviceInfo = uiSelectDeviceManager.listDeviceInfoCache[itemIndex];
        deviceKindCache = deviceInfo.id;
        indexRealDevice = (int)deviceKindCache;

        SetupSlotSelected(deviceKindCache);

        imgIconSlot.sprite = ResourceChapter.Instance.iconDeviceKinds[indexRealDevice];
        imgIconSlot.SetNativeSize();
        // SetNativeSize first resets the icon to its sprite size, then listed kinds are enlarged
        // 2x or 3x. Because of this reset, reused cells never compound the scaling.
        switch (deviceKindCache)
        {
            case DeviceKind.Missile:
            case DeviceKind.Shield:
            case DeviceKind.B52:
            case DeviceKind.LaserBall:
            case DeviceKind.Freeze:
            case DeviceKind.Flamethrower:
            case DeviceKind.Decoy:
            case DeviceKind.Doppelganger:
            case DeviceKind.Snowball:
            case DeviceKind.EmergencyRestoration:
                imgIconSlot.rectTransform.sizeDelta *= 2;
                break;
            case DeviceKind.BouncingShot:
            case DeviceKind.CoilOverload:
            case DeviceKind.DeadSaw:
                imgIconSlot.rectTransform.sizeDelta *= 3;
                break;
        }

        SetupStateDevice();

        sliderStar.value = deviceInfo.GetRank();

        btnOpenDetailDevice.onClick.RemoveAllListeners();
        btnOpenDetailDevice.onClick.AddListener(() =>
        {
            uiSelectDeviceManager.OnClickSelectDevice(itemIndex);
            uiSelectDeviceManager.itemSelected = this;
        });
    }

    public void SetupStateDevice()
    {
        // Locked devices get tone level 1 and no buy icon; unlocked ones get normal tone plus the
        // buy icon; bought ones get normal tone without it.
        switch (deviceInfo.state)
        {
            case EquipmentState.Locking:
                imgEffectIconSlot.toneLevel = 1;
                objIconCanBuy.SetActive(false);
                break;
            case EquipmentState.Unlocked:
                imgEffectIconSlot.toneLevel = 0;
                objIconCanBuy.SetActive(true);
                break;
            case EquipmentState.Bought:
                imgEffectIconSlot.toneLevel = 0;
                objIconCanBuy.SetActive(false);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Checks this cell's cached kind against each unlocked slot and shows the 1-based number of
    /// the first match. Slot index 1 shows 2. If no slot matches the badge ends hidden, and with
    /// zero slots it is left unchanged.
    /// </summary>
    public void SetupSlotSelected(DeviceKind deviceKind)
    {
        int max = SlotHandler.Instance.GetNumberOfUnlockedSlot();
        for (int i = 0; i < max; i++)
        {
            SlotInfo info = SlotHandler.Instance.GetSlot(i);
            if (info.isUnlocked)
            {
                if (info.CheckUsingDeviceKind(deviceKindCache))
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

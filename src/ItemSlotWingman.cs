/*
 * Fills one recycled row of the wingman selection list from the manager's cached wingman data.
 * Init stores the owning ScrollLoopManager as a UISelectWingmanManager, and each SetItemData call
 * rebinds the row to one index: it registers the row with the manager, shows which slot holds the
 * wingman, and sets the icon, tone, rank slider and click handler.
 */
using System;
using DG.Tweening;
using I2.Loc;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ItemSlotWingman : ScrollLoopSubItem
{
    public UnityEngine.UI.Button btnOpenDetailWingman;
    public Image cursorSelect;
    public Slider sliderStar;
    public Image imgIconSlot;
    public Coffee.UIExtensions.UIEffect imgEffectIconSlot;
    public GameObject objIconCanBuy;
    public GameObject objNumberSlot;
    public TextMeshProUGUI txtNumberSlot;
    private UISelectWingmanManager uiSelectWingmanManager;
    private WingmanInfo wingmanInfo;
    private WingmanKind wingmanKindCache;
    private int indexRealWingman;

    public override void Init(ScrollLoopManager input)
    {
        base.Init(input);
        // The cast gives null for any other manager type, and SetItemData dereferences it without
        // a check.
        uiSelectWingmanManager = input as UISelectWingmanManager;
    }

    public override void SetItemData(int itemIndex)
    {
        base.SetItemData(itemIndex);

        if (uiSelectWingmanManager.indexSelectWingman == itemIndex)
        {
            uiSelectWingmanManager.itemSelected = this;
        }

        // Rows are recycled, so this check keeps each row in the list only once, however often it
        // is rebound.
        if (!uiSelectWingmanManager.lstItemSlotWingman.Contains(this))
        {
            uiSelectWingmanManager.lstItemSlotWingman.Add(this);
        }

        wingmanInfo = uiSelectWingmanManager.listWingmanInfoCache[itemIndex];
        wingmanKindCache = wingmanInfo.id;
        // The enum value is used as the index into iconWingManKinds, so that array must follow
        // WingmanKind's order.
        indexRealWingman = (int)wingmanKindCache;
        SetupSlotSelected(wingmanKindCache);
        imgIconSlot.sprite = PersistentHumbleSingleton<ResourceChapter>.Instance.iconWingManKinds[indexRealWingman];
        imgIconSlot.SetNativeSize();
        imgIconSlot.rectTransform.sizeDelta *= 2f;
        SetupStateWingman();
        sliderStar.value = wingmanInfo.GetRank();
        // Clearing first stops handlers from earlier bindings of this recycled row from firing for
        // an old index.
        btnOpenDetailWingman.onClick.RemoveAllListeners();
        btnOpenDetailWingman.onClick.AddListener(() =>
        {
            uiSelectWingmanManager.OnClickSelectWingman(itemIndex);
            uiSelectWingmanManager.itemSelected = this;
        });
    }

    public void SetupStateWingman()
    {
        switch (wingmanInfo.state)
        {
            // Locked gets toneLevel 1 and no buy marker, Unlocked shows the buy marker, and Bought
            // shows neither; any other state leaves both unchanged.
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
        }
    }

    public void SetupSlotSelected(WingmanKind wingmanKind)
    {
        var totalSlotUnlocked = Singleton<SlotHandler>.Instance.GetNumberOfUnlockedSlot();
        // Stops at the first unlocked slot that uses this wingman and shows its 1-based number, so
        // slot index 2 shows "3".
        for (var i = 0; i < totalSlotUnlocked; i++)
        {
            var slotInfo = Singleton<SlotHandler>.Instance.GetSlot(i);
            if (slotInfo.isUnlocked)
            {
                if (slotInfo.CheckUsingWingmanKind(wingmanKindCache))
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

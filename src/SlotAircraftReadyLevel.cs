/*
 * Shows the four aircraft slots on the level screen: each frame sprite shows whether the slot is
 * locked, and each icon shows the aircraft it holds. It redraws once on Start and again whenever
 * SlotHandler raises OnSlotHasNotification, and it removes that handler on destroy.
 */
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using MoreMountains.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SlotAircraftReadyLevel : MonoBehaviour
{
    public Image[] itemSlotReadys,iconSlotAircrafts;

    [Header("Resources")] public Sprite sprSlotLock, sprSlotUnlock;


    private void Start()
    {
        // Draws the current state before subscribing; the handler ignores its list, so null is
        // fine.
        OnSlotHasNotification(null);
        SlotHandler.OnSlotHasNotification += OnSlotHasNotification;
    }

    private void OnDestroy()
    {
        SlotHandler.OnSlotHasNotification -= OnSlotHasNotification;
    }
    private void OnSlotHasNotification(List<int> obj)
    {
        // Always reads slots 0 to 3, so both image arrays need at least four entries.
        for (int i = 0; i < 4; i++)
        {
            var indexSlot = i;
            var slotInfo = Singleton<SlotHandler>.Instance.GetSlot(indexSlot);
            if (slotInfo.isUnlocked)
            {
                itemSlotReadys[indexSlot].sprite = sprSlotUnlock;
            }
            else
            {
                itemSlotReadys[indexSlot].sprite = sprSlotLock;
            }

            if (slotInfo.aircraftHolding.HasValue)
            {
                // A zero-length fade sets the alpha at once, hiding or showing the icon without
                // deactivating it.
                iconSlotAircrafts[indexSlot].DOFade(1,0);
                iconSlotAircrafts[indexSlot].sprite =
                    PersistentHumbleSingleton<ResourceChapter>.Instance.iconAircraftKinds[
                        (int)slotInfo.aircraftHolding.Value];
                iconSlotAircrafts[indexSlot].SetNativeSize();
                iconSlotAircrafts[indexSlot].rectTransform.sizeDelta *= 2f;
            }
            else
            {
                iconSlotAircrafts[indexSlot].DOFade(0f,0);
            }
        }
    }
}

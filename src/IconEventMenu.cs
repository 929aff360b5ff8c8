/*
 * Runs an auto-scrolling carousel of event icons. Awake clones the wrap template until there are
 * three wraps and binds their pack children. OnEnable builds the list of currently active event
 * indices. Start and CheckShowIconEvent step through that list and show the pack that matches the
 * chosen index. LateUpdate snaps the carousel backwards every 2.5 seconds, and the list and its
 * counter are rebuilt each time the object is enabled.
 */
using System.Collections.Generic;
using MoreMountains.Tools;
using ScrollSnapExtension;
using UnityEngine;

public class IconEventMenu : MonoBehaviour
{
    /// <summary>
    /// One carousel wrap: the pack at position i is the icon for event index i, as numbered in
    /// GetListEventIndex.
    /// </summary>
    [System.Serializable]
    public class RectStoreItem
    {
        public RectTransform[] rectPacks;
    }

    public RectTransform rootSliderWrap;
    public RectTransform itemWrapPack;
    public ScrollSnapWrap scrollWrap;
    /// <summary>
    /// Needs at least three entries. Entry 0 is the wrap set in the Inspector, and Awake overwrites
    /// the packs of entries 1 and 2.
    /// </summary>
    public RectStoreItem[] rectStoreItems;

    private float timeAutoScroll;
    private int[] cacheIndexOffer;
    private int counter;
    
    private int countCloneItemWrap = 3; // Special value 3: 3 items show around. 0,1,2

    private void Awake()
    {
        int numberItemWrapList = rectStoreItems[0].rectPacks.Length;

        // Starts at 1 because entry 0 already exists, so a count of 3 produces two clones.
        for (int i = 1; i < countCloneItemWrap; i++)
        {
            RectTransform rectItemNewOffer = Instantiate(itemWrapPack);
            rectItemNewOffer.SetParent(rootSliderWrap);
            rectItemNewOffer.transform.localScale = Vector3.one;

            RectTransform[] rectItemWrapPacks = new RectTransform[numberItemWrapList];
            
            for (int j = 0; j < numberItemWrapList; j++)
            {
                // Clone children are paired with entry 0's packs by name, so every pack name must
                // be found inside the template copy.
                rectItemWrapPacks[j] = rectItemNewOffer.FindInChildren(rectStoreItems[0].rectPacks[j].name).GetComponent<RectTransform>();
            }
            
            rectStoreItems[i].rectPacks = rectItemWrapPacks;
        }

        scrollWrap.countElementChilds = countCloneItemWrap;
        scrollWrap.SetupSnap();
    }
    
    void Start ()	
    {
        // OnEnable has already filled cacheIndexOffer, since Unity runs it before Start. With one
        // active event, counter goes 0 to 1, equals the length, wraps to 0 and returns entry 0. An
        // empty list returns -1, which matches no pack, so all packs are hidden.
        int indexOffer = GetNextOfferIndex(cacheIndexOffer);
        
        for (int j = 0; j < rectStoreItems.Length; j++)
        {
            for (int i = 0; i < rectStoreItems[j].rectPacks.Length; i++)
            {
                rectStoreItems[j].rectPacks[i].gameObject.SetActive(indexOffer == i);
            }
        }
    }

    void OnEnable()
    {
        ResetScrollEventIndex();
    }
    
    private void ResetScrollEventIndex()
    {   
        cacheIndexOffer = GetListEventIndex();
        counter = 0;
        
        // 10 is already past the 2.5 second threshold, so the first LateUpdate after enabling
        // snaps at once.
        timeAutoScroll = 10;
    }

    private void LateUpdate()
    {
        timeAutoScroll += Time.deltaTime;
        if (timeAutoScroll >= 2.5f)
        {
            timeAutoScroll = 0;
            scrollWrap.SnapToPrev();
        }

        // Called every frame, not just on snap frames, so the lerp toward the snapped position
        // keeps moving.
        scrollWrap.UpdateLerp();
    }

    /// <summary>
    /// Only index 0 has a case; any other index does nothing.
    /// </summary>
    public void OnClickShowEvent(int index)
    {
        switch (index)
        {
            case 0:
                ZUIManager.Instance.OpenPopup("UI-EventCarnival");
                break;
        }
    }

    /// <summary>
    /// index grows by one per candidate whether or not it is added, so an event keeps the same
    /// number and pack position. The result holds only the active ones, here either [0] or empty.
    /// </summary>
    private int[] GetListEventIndex()
    {
        List<int> newListOffer = new List<int>();
        int index = -1;
        
        //Event 1
        index += 1;
        if (Singleton<XmasEventManager>.Instance.IsInEvent())
        {
            newListOffer.Add(index);
        }
        
        return newListOffer.ToArray();
    }
    
    /// <summary>
    /// Increments first, then wraps to 0 at the end. With three entries and counter 0, successive
    /// calls return entries 1, 2, 0, 1.
    /// </summary>
    private int GetNextOfferIndex(int[] listOffer)
    {
        if (listOffer.Length == 0)
        {
            return -1;
        }
        
        counter += 1;
        
        if (counter == listOffer.Length)
        {
            counter = 0;
        }

        return listOffer[counter];
    }
    
    public void CheckShowIconEvent()
    {
        int indexOffer = GetNextOfferIndex(cacheIndexOffer);
        
        if (indexOffer != -1)
        {
            // If the object was inactive, this runs OnEnable, which rebuilds the list and zeroes
            // the counter after indexOffer was already picked.
            gameObject.SetActive(true);
            
            for (int j = 0; j < rectStoreItems.Length; j++)
            {
                // Only the wrap whose first pack's parent sits at sibling index 2 gets the new
                // icon. The loop stops there and other wraps keep theirs.
                if (rectStoreItems[j].rectPacks[0].transform.parent.GetSiblingIndex() == 2)
                {
                    for (int i = 0; i < rectStoreItems[j].rectPacks.Length; i++)
                    {
                        rectStoreItems[j].rectPacks[i].gameObject.SetActive(indexOffer == i);
                    }
                    break;
                }
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}

/*
 * Rotates a three-slot carousel of shop offer icons. Awake clones the wrap template to make three
 * wraps and binds each wrap's packs by name. OnEnable gathers which of seven offers are currently
 * available, and Start and CheckShowIconOffer step through that list to reveal the matching pack.
 * LateUpdate snaps forward every 2.5 seconds and advances the snap lerp each frame. Clicking a
 * pack calls the shop panel's stored popup function for that offer index.
 */
using System.Collections.Generic;
using MoreMountains.Tools;
using ScrollSnapExtension;
using UnityEngine;

public class IconOfferMenu : MonoBehaviour
{
    [System.Serializable]
    public class RectStoreItem
    {
        /// <summary>
        /// Packs are in offer order: position i is the icon for offer index i, 0 to 6 as numbered
        /// in GetListOfferIndex.
        /// </summary>
        public RectTransform[] rectPacks;
    }

    public RectTransform rootSliderWrap;
    public RectTransform itemWrapPack;
    public ScrollSnapWrap scrollWrap;
    /// <summary>
    /// Needs three entries; Awake replaces the packs of entries 1 and 2 with those found in the
    /// clones.
    /// </summary>
    public RectStoreItem[] rectStoreItems;

    private float timeAutoScroll;
    private int[] cacheIndexOffer;
    private int counter;
    
    private int countCloneItemWrap = 3; // Special value 3: 3 items show around. 0,1,2

    private void Awake()
    {
        int numberItemWrapList = rectStoreItems[0].rectPacks.Length;

        // Two clones plus the wrap already in the scene give the three elements handed to
        // scrollWrap.
        for (int i = 1; i < countCloneItemWrap; i++)
        {
            RectTransform rectItemNewOffer = Instantiate(itemWrapPack);
            rectItemNewOffer.SetParent(rootSliderWrap);
            rectItemNewOffer.transform.localScale = Vector3.one;

            RectTransform[] rectItemWrapPacks = new RectTransform[numberItemWrapList];
            
            for (int j = 0; j < numberItemWrapList; j++)
            {
                // Each clone's pack is found by the name of its counterpart in entry 0, so the
                // template's pack names must be present in every clone.
                rectItemWrapPacks[j] = rectItemNewOffer.FindInChildren(rectStoreItems[0].rectPacks[j].name).GetComponent<RectTransform>();
            }
            
            rectStoreItems[i].rectPacks = rectItemWrapPacks;
        }

        scrollWrap.countElementChilds = countCloneItemWrap;
        scrollWrap.SetupSnap();
    }
    
    private void Start()
    {
        // Relies on OnEnable having filled cacheIndexOffer, which Unity does before Start. If no
        // offer is available, -1 matches no pack and every pack is hidden.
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
        RefreshScrollOfferIndex();
    }

    private void RefreshScrollOfferIndex()
    {
        cacheIndexOffer = GetListOfferIndex();
        counter = 0;
        // Starting above 2.5 makes the first LateUpdate snap right away instead of waiting a full
        // interval.
        timeAutoScroll = 10;
    }

    private void LateUpdate()
    {
        timeAutoScroll += Time.deltaTime;
        if (timeAutoScroll >= 2.5f)
        {
            timeAutoScroll = 0;
            scrollWrap.SnapToNext();
        }
        
        scrollWrap.UpdateLerp();
    }
    
    public void OnClickShowPack(int index)
    {
        // index is the offer index. The ?. skips a null entry, but the shop panel and its list
        // must exist and hold that index.
        Singleton<UIMenuManager>.Instance.uiShop.GetComponent<PanelShop>().cacheFunctionShowPopupOffer[index]?.Invoke();
    }

    /// <summary>
    /// index rises by one per candidate whether or not the offer is added, so each offer keeps a
    /// fixed number matching its pack position. Example: if only the starter and supply packs
    /// apply, the result is [0, 3].
    /// </summary>
    private int[] GetListOfferIndex()
    {
        List<int> newListOffer = new List<int>();
        int index = -1;
        
        //StarterPack 0
        index += 1;
        if (Singleton<ShopHandler>.Instance.GetOfferInfo(OfferKind.StarterPack).state == OfferPackageState.Unlock)
        {
            newListOffer.Add(index);
        }
        
        //XMasPack 1
        index += 1;
        if (Singleton<XmasEventManager>.Instance.IsInEvent() && Singleton<XmasEventManager>.Instance.GetOffer() != null)
        {
            newListOffer.Add(index);
        }
        
        //PremiumStatusSubscription 2
        index += 1;
        // The premium subscription counts as an offer when there is no subscription info or the
        // subscription is out of date.
        if (SubscriptionOfferWrapper.GetSubscriptionOfferInfo("PremiumStatusSubscription") == null ||
            SubscriptionOfferWrapper.GetSubscriptionOfferInfo("PremiumStatusSubscription").IsOutOfDateSubscription())
        {
            newListOffer.Add(index);
        }
        
        //SupplyPack 3
        index += 1;
        if (SupplyOfferMechanim.IsShowSupplyPack())
        {
            newListOffer.Add(index);
        }
        
        //CombatOfferPack 4
        index += 1;
        if (Singleton<CombatEventManager>.Instance.IsInEvent() && Singleton<CombatEventManager>.Instance.GetOffer() != null)
        {
            newListOffer.Add(index);
        }
        
        //SellingRankPack 5
        index += 1;
        if (Singleton<ShopHandler>.Instance.IsSellingRankOffer())
        {
            newListOffer.Add(index);
        }
        
        //FiveStarPack 6
        index += 1;
        if (Singleton<ShopHandler>.Instance.IsShowFiveStarPack())
        {
            newListOffer.Add(index);
        }
        
        return newListOffer.ToArray();
    }
    
    /// <summary>
    /// Advances before reading and wraps to 0 at the end. With [0, 3] and counter 0, calls return
    /// 3, 0, 3 and so on; an empty list gives -1.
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
    
    public void CheckShowIconOffer()
    {
        int indexOffer = GetNextOfferIndex(cacheIndexOffer);
        
        if (indexOffer != -1)
        {
            // Activating an inactive object runs OnEnable, which rebuilds the offer list and
            // zeroes the counter after indexOffer was chosen.
            gameObject.SetActive(true);
            
            for (int j = 0; j < rectStoreItems.Length; j++)
            {
                // Only the wrap at sibling index 2 under its parent gets the new offer, then the
                // loop stops; the other wraps are left as they are.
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

/*
 * Drives a LoopListView2 in which each row holds mItemCountPerRow sub-items. SetupScrollLoopView
 * sizes the list in rows, and the list view calls OnGetItemByIndex to fill each row it shows. The
 * last row built is kept in mLoopListViewItem2, and JumpPanelToIndex uses it to scroll only once a
 * row exists.
 */
using System;
using UnityEngine;

using SuperScrollView;

public class ScrollLoopManager : MonoBehaviour
{
    public LoopListView2            mLoopListView;
    LoopListViewItem2               mLoopListViewItem2;
    int                             mListItemTotalCount;

    [Header("Super Scroll Manager")]
    public int                      mItemCountPerRow    = 1;
    public int                      totalItemCount  = 3;
    public string                   namePrefabItem  = "Item";

    protected virtual void OnEnable()
    {
    }
    protected virtual void OnDisable()
    {
        
    }

    public void SetupScrollLoopView()
    {
        mListItemTotalCount     = totalItemCount;
        
        // The row count is the item count divided by items per row, rounded up: 7 items at 3 per
        // row gives 2, plus 1 for the remainder, so 3 rows.
        int listItemCountCalc   = mListItemTotalCount / mItemCountPerRow;
        if (mListItemTotalCount % mItemCountPerRow > 0)
        {
            listItemCountCalc++;
        }

        mLoopListView.InitListView(listItemCountCalc, OnGetItemByIndex);
    }

    LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        if (index < 0 || index >= totalItemCount)
        {
            return null;
        }

        mLoopListViewItem2              = listView.NewListViewItem(namePrefabItem);

        ScrollLoopItem itemScript       = mLoopListViewItem2.GetComponent<ScrollLoopItem>();
        // The flag stays set on the item, so a later request that returns the same item skips
        // Init.
        if (mLoopListViewItem2.IsInitHandlerCalled == false)
        {
            mLoopListViewItem2.IsInitHandlerCalled = true;
            itemScript.Init(this);
        }

        if(itemScript.mItemList != null && itemScript.mItemList.Count > 0)
        {
            for (int i = 0; i < mItemCountPerRow; i++)
            {
                // Maps row and slot to a flat item index: row 2, slot 0 at 3 per row is item 6.
                // With 7 items, slots 1 and 2 of that row are hidden. mItemList needs at least
                // mItemCountPerRow entries.
                int itemIndex   = index * mItemCountPerRow + i;
                if (itemIndex >= mListItemTotalCount)
                {
                    itemScript.mItemList[i].gameObject.SetActive(false);
                }
                else
                {
                    itemScript.mItemList[i].gameObject.SetActive(true);

                    itemScript.mItemList[i].SetItemData(itemIndex);
                }
            }
        }

        itemScript.SetItemData(index);
        return mLoopListViewItem2;
    }

    public void JumpPanelToIndex(int index, float offset)
    {
        // Jumping is skipped until at least one row has been built and initialised.
        if (mLoopListViewItem2 != null && mLoopListViewItem2.IsInitHandlerCalled == true)
        {
            mLoopListView.MovePanelToItemIndex(index, offset);

            Debug.Log($"SuperScrollView {gameObject.name} - Jump Panel To Index: {index}");
        }
    }
}

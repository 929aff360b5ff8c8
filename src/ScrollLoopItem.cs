/*
 * Script on a row prefab for the loop scroll view. Init hands the manager to each sub-item, and
 * SetItemData records which row index this row currently shows.
 */
using System.Collections.Generic;
using UnityEngine;

using Sirenix.OdinInspector;

public class ScrollLoopItem : MonoBehaviour
{
    public List<ScrollLoopSubItem>  mItemList   = new List<ScrollLoopSubItem>();
    [ReadOnly]
    public int                      mItemDataIndex = -1;

    public virtual void Init(ScrollLoopManager input)
    {
        int count = mItemList.Count;
        if(mItemList != null && count > 0)
        {
            for(int i = 0; i < count; i ++)
            {
                mItemList[i].Init(input);
            }
        }
    }
    public virtual void SetItemData(int itemIndex)
    {
        mItemDataIndex   = itemIndex;
    }
}

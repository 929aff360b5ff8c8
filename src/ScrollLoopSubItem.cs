/*
 * One slot within a row that stores the flat item index ScrollLoopManager assigns; Init is an
 * empty hook.
 */
using UnityEngine;

using Sirenix.OdinInspector;

public class ScrollLoopSubItem : MonoBehaviour
{
    [ReadOnly]
    public int          mItemDataIndex = -1;

    public virtual void Init(ScrollLoopManager input)
    {

    }
    public virtual void SetItemData(int itemIndex)
    {
        mItemDataIndex   = itemIndex;
    }
}

// Stand-in for SuperScrollView's recycled list view (LoopListView2): it asks its item callback for
// each shown row and hands rows back for reuse. With no viewport to measure, every row is shown,
// top to bottom under the ScrollRect's content.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView
{
    [Serializable]
    public class ItemPrefabConfData
    {
        public GameObject mItemPrefab;
    }

    public class LoopListView2 : MonoBehaviour
    {
        [SerializeField] private List<ItemPrefabConfData> mItemPrefabDataList = new List<ItemPrefabConfData>();

        private Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex;
        private readonly List<LoopListViewItem2> shownItems = new List<LoopListViewItem2>();
        private readonly List<LoopListViewItem2> pooledItems = new List<LoopListViewItem2>();
        private bool listViewInited;

        public List<ItemPrefabConfData> ItemPrefabDataList
        {
            get { return mItemPrefabDataList; }
        }

        public int ItemTotalCount { get; private set; }

        private Transform ItemParent
        {
            get
            {
                ScrollRect scrollRect = GetComponent<ScrollRect>();
                return scrollRect != null && scrollRect.content != null ? scrollRect.content.transform : transform;
            }
        }

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex)
        {
            if (listViewInited)
            {
                Debug.LogError("LoopListView2.InitListView may be called only once.");
                return;
            }
            listViewInited = true;
            this.onGetItemByIndex = onGetItemByIndex;
            ItemTotalCount = Mathf.Max(itemTotalCount, 0);
            RefreshAllShownItem();
        }

        // Hands out a row made from the prefab of that name: a returned one when there is one,
        // else a new copy under the content.
        public LoopListViewItem2 NewListViewItem(string itemPrefabName)
        {
            LoopListViewItem2 item = pooledItems.Find(i => i != null && i.ItemPrefabName == itemPrefabName);
            if (item != null)
            {
                pooledItems.Remove(item);
                item.gameObject.SetActive(true);
                return item;
            }
            ItemPrefabConfData data = mItemPrefabDataList.Find(d => d != null && d.mItemPrefab != null && d.mItemPrefab.name == itemPrefabName);
            if (data == null)
            {
                Debug.LogError("LoopListView2: no item prefab named " + itemPrefabName);
                return null;
            }
            GameObject go = Instantiate(data.mItemPrefab, ItemParent);
            go.name = itemPrefabName;
            go.SetActive(true);
            item = go.GetComponent<LoopListViewItem2>() ?? go.AddComponent<LoopListViewItem2>();
            item.ItemPrefabName = itemPrefabName;
            item.ParentListView = this;
            return item;
        }

        public void SetListItemCount(int itemCount, bool resetPos = true)
        {
            ItemTotalCount = Mathf.Max(itemCount, 0);
            RefreshAllShownItem();
            if (resetPos) MovePanelToItemIndex(0, 0f);
        }

        // Returns every shown row and asks the callback again for rows 0 up, stopping at the
        // first index it has no row for.
        public void RefreshAllShownItem()
        {
            if (!listViewInited) return;
            foreach (LoopListViewItem2 shown in shownItems)
            {
                if (shown == null) continue;
                shown.gameObject.SetActive(false);
                pooledItems.Add(shown);
            }
            shownItems.Clear();
            for (int index = 0; index < ItemTotalCount; index++)
            {
                LoopListViewItem2 item = onGetItemByIndex(this, index);
                if (item == null) break;
                item.ItemIndex = index;
                item.transform.SetSiblingIndex(index);
                shownItems.Add(item);
            }
        }

        // Scrolls the content so the top of row itemIndex sits offset below the view's top, with
        // the rows' heights taken from their rects.
        public void MovePanelToItemIndex(int itemIndex, float offset)
        {
            ScrollRect scrollRect = GetComponent<ScrollRect>();
            if (scrollRect == null || scrollRect.content == null) return;
            float y = -offset;
            for (int i = 0; i < itemIndex && i < shownItems.Count; i++)
            {
                RectTransform rect = shownItems[i].transform as RectTransform;
                if (rect != null) y += rect.sizeDelta.y;
            }
            scrollRect.content.anchoredPosition = new Vector2(scrollRect.content.anchoredPosition.x, Mathf.Max(y, 0f));
        }
    }

    public class LoopListViewItem2 : MonoBehaviour
    {
        public int ItemIndex { get; set; } = -1;
        public string ItemPrefabName { get; set; }
        public LoopListView2 ParentListView { get; set; }
        public bool IsInitHandlerCalled { get; set; }
    }
}

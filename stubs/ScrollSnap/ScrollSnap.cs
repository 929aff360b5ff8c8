// Stand-in for the ScrollSnapExtension scroll views (snap a scroll list to one child): they keep
// the index they were sent to and glide the scroll content to it each time UpdateLerp is called.
using UnityEngine;
using UnityEngine.UI;

namespace ScrollSnapExtension
{
    // Shared by both views: the ScrollRect on the same object, one page per content cell laid out
    // left to right, and the content moved a little towards its target on each UpdateLerp.
    public abstract class ScrollSnapBase : MonoBehaviour
    {
        public float lerpSpeed = 10f;

        protected ScrollRect scrollRect;
        protected float pageWidth;
        private Vector2 target;
        private bool lerping;

        protected RectTransform Content
        {
            get { return scrollRect != null ? scrollRect.content : null; }
        }

        // Reads the layout: the page step is the content grid's cell plus spacing, else the width
        // of this view.
        protected void ReadLayout()
        {
            scrollRect = GetComponent<ScrollRect>();
            GridLayoutGroup grid = Content != null ? Content.GetComponent<GridLayoutGroup>() : null;
            RectTransform view = GetComponent<RectTransform>();
            if (grid != null) pageWidth = grid.cellSize.x + grid.spacing.x;
            else if (view != null) pageWidth = view.rect.width;
            else pageWidth = 0f;
        }

        protected void GlideToPage(int page)
        {
            if (Content == null) return;
            target = new Vector2(-page * pageWidth, Content.anchoredPosition.y);
            lerping = true;
        }

        protected void JumpToPage(int page)
        {
            lerping = false;
            if (Content == null) return;
            Content.anchoredPosition = new Vector2(-page * pageWidth, Content.anchoredPosition.y);
        }

        // Does nothing while disabled, so disabling the component stops the snapping.
        public void UpdateLerp()
        {
            if (!enabled || !lerping || Content == null) return;
            Vector2 position = Vector2.Lerp(Content.anchoredPosition, target, lerpSpeed * Time.unscaledDeltaTime);
            if (Vector2.Distance(position, target) < 0.5f)
            {
                position = target;
                lerping = false;
            }
            Content.anchoredPosition = position;
        }
    }

    // Pages 0 to the content's child count minus one; actualIndex is the page snapped to.
    public class ScrollSnapMenu : ScrollSnapBase
    {
        public int startingIndex;
        public int actualIndex;

        private int PageCount
        {
            get { return Content != null ? Content.transform.childCount : 0; }
        }

        public void SetupSnap()
        {
            ReadLayout();
            MoveToIndex(startingIndex);
        }

        public void SnapToIndex(int index)
        {
            actualIndex = Clamp(index);
            GlideToPage(actualIndex);
        }

        public void MoveToIndex(int index)
        {
            actualIndex = Clamp(index);
            JumpToPage(actualIndex);
        }

        private int Clamp(int index)
        {
            return PageCount > 0 ? Mathf.Clamp(index, 0, PageCount - 1) : Mathf.Max(index, 0);
        }
    }

    // An endless carousel over countElementChilds panels (the content's child count when 0):
    // the content keeps moving one page per snap while CurrentIndex wraps round the panels.
    public class ScrollSnapWrap : ScrollSnapBase
    {
        public int countElementChilds;
        private int page;

        public int CurrentIndex
        {
            get
            {
                int count = ElementCount;
                return count > 0 ? (page % count + count) % count : 0;
            }
        }

        private int ElementCount
        {
            get { return countElementChilds > 0 ? countElementChilds : Content != null ? Content.transform.childCount : 0; }
        }

        public void SetupSnap()
        {
            ReadLayout();
            page = 0;
            JumpToPage(page);
        }

        public void SnapToNext()
        {
            page++;
            GlideToPage(page);
        }

        public void SnapToPrev()
        {
            page--;
            GlideToPage(page);
        }
    }
}

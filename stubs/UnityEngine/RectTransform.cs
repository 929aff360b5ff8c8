// Stand-in for UnityEngine.RectTransform, the UI rect the scripts only hold and switch: its anchors
// are kept, not laid out. Nothing is drawn.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector3 anchoredPosition3D;
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMin;
        public Vector2 anchorMax;

        // The rect in local space around the pivot. Anchors are not modelled, so the size is
        // sizeDelta.
        public Rect rect
        {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }
    }
}

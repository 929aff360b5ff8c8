// Stand-in for the RectTransform anchors the menu layout reads. Nothing is drawn.
namespace UnityEngine
{
    public partial class RectTransform
    {
        public Vector2 anchorMin;
        public Vector2 anchorMax;
    }
}

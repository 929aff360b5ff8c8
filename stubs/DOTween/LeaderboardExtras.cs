// Stands in for DOTween's RectTransform shortcut DOAnchorPos3DY (the leaderboard's rank-movement icon).
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        public static Tweener DOAnchorPos3DY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.anchoredPosition3D.y,
                y => target.anchoredPosition3D = new Vector3(target.anchoredPosition3D.x, y, target.anchoredPosition3D.z),
                endValue, duration, snapping);
        }
    }
}

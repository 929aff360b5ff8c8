// Stands in for DOTween's RectTransform anchor shortcuts used by the daily quest rows
// and the leaderboard (DOAnchorPos3DX/Y): they tween one axis of anchoredPosition3D on the frame loop.
using UnityEngine;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        public static Tweener DOAnchorPos3DX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.anchoredPosition3D.x, x =>
            {
                Vector3 position = target.anchoredPosition3D;
                position.x = x;
                target.anchoredPosition3D = position;
            }, endValue, duration, snapping);
        }

        public static Tweener DOAnchorPos3DY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.anchoredPosition3D.y, y =>
            {
                Vector3 position = target.anchoredPosition3D;
                position.y = y;
                target.anchoredPosition3D = position;
            }, endValue, duration, snapping);
        }
    }
}

// Stands in for DOTween's UI shortcuts used by the in-level screen (UIStatePlayInGame): an Image's
// fill amount and a RectTransform's anchored position, tweened on the frame loop.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return FloatTween(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration, false);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return VectorTween(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, snapping);
        }
    }
}

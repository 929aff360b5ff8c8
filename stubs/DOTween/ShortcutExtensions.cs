// Stands in for DOTween's shortcut extensions (DO* methods on Transform, Slider, ScrollRect and TextMeshPro texts).
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        private static float LerpFloat(float a, float b, float t)
        {
            return a + (b - a) * t;
        }

        private static Vector3 LerpVector(Vector3 a, Vector3 b, float t)
        {
            return a + (b - a) * t;
        }

        private static float Snap(float value, bool snapping)
        {
            return snapping ? Mathf.Round(value) : value;
        }

        private static Vector3 Snap(Vector3 value, bool snapping)
        {
            return snapping ? new Vector3(Mathf.Round(value.x), Mathf.Round(value.y), Mathf.Round(value.z)) : value;
        }

        private static Tweener VectorTween(object target, System.Func<Vector3> getter, System.Action<Vector3> setter,
            Vector3 endValue, float duration, bool snapping)
        {
            return new ValueTweener<Vector3>(target, getter, v => setter(Snap(v, snapping)), endValue, duration,
                LerpVector, (a, b) => a + b, (a, b) => (b - a).magnitude);
        }

        private static Tweener FloatTween(object target, System.Func<float> getter, System.Action<float> setter,
            float endValue, float duration, bool snapping)
        {
            return new ValueTweener<float>(target, getter, v => setter(Snap(v, snapping)), endValue, duration,
                LerpFloat, (a, b) => a + b, (a, b) => System.Math.Abs(b - a));
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return FloatTween(target, () => target.color.a, a =>
            {
                Color color = target.color;
                color.a = a;
                target.color = color;
            }, endValue, duration, false);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return VectorTween(target, () => target.position, v => target.position = v, endValue, duration, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.position.y, y =>
            {
                Vector3 position = target.position;
                position.y = y;
                target.position = position;
            }, endValue, duration, snapping);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return VectorTween(target, () => target.localScale, v => target.localScale = v, endValue, duration, false);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOScale(target, new Vector3(endValue, endValue, endValue), duration);
        }

        /// <summary>Shakes the local position vibrato times over the duration, fading out unless fadeOut is false.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return new ShakeTweener(target, duration, strength, vibrato, fadeOut);
        }

        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10,
            float randomness = 90, bool snapping = false, bool fadeOut = true)
        {
            return DOShakePosition(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, snapping, fadeOut);
        }

        public static Tweener DOValue(this Slider target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.value, v => target.value = v, endValue, duration, snapping);
        }

        public static Tweener DOHorizontalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.normalizedPosition.x, x =>
            {
                Vector2 position = target.normalizedPosition;
                position.x = x;
                target.normalizedPosition = position;
            }, endValue, duration, snapping);
        }

        public static Tweener DOText(this TMP_Text target, string endValue, float duration, bool richTextEnabled = true,
            ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
        {
            return new TextTweener(target, () => target.text, v => target.text = v, endValue, duration, scrambleMode, scrambleChars);
        }
    }
}

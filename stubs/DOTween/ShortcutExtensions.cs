// Stands in for DOTween's shortcut extensions (DO* methods on Transform, Camera, Slider, ScrollRect, TextMeshPro
// texts, an Image's fill amount and a RectTransform's anchored position): DOPath moves along waypoints; all
// tween on the frame loop.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    /// <summary>
    /// Builds tweens for the DO* shortcuts. Most of them wrap a getter and setter closure over the
    /// target in a ValueTweener, with linear interpolation, addition and a distance measure for
    /// floats or Vector3s. Shakes, paths and text use their own tweeners. Snapping rounds each
    /// value just before the setter writes it, and single-axis shortcuts write back the whole
    /// vector with one component changed.
    /// </summary>
    public static class ShortcutExtensions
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

        /// <summary>Kills the tweens whose target is this component; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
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
            // The randomness and snapping arguments are ignored in this stub, whereas DOTween uses
            // randomness to vary the shake direction and snapping to round the values.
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
            // richTextEnabled is ignored here, while DOTween uses it to keep rich text tags whole
            // as the text is written.
            return new TextTweener(target, () => target.text, v => target.text = v, endValue, duration, scrambleMode, scrambleChars);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return FloatTween(target, () => target.position.x, x =>
            {
                Vector3 p = target.position;
                p.x = x;
                target.position = p;
            }, endValue, duration, snapping);
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return FloatTween(target, () => target.orthographicSize, v => target.orthographicSize = v, endValue, duration, false);
        }

        /// <summary>The path type and resolution only shape the curve in DOTween; here the path is straight segments.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // gizmoColor is ignored here, while DOTween uses it to draw the path in the editor.
            return new PathTweener(target, path, duration, pathMode);
        }

        /// <summary>Shakes the camera's transform.</summary>
        public static Tweener DOShakePosition(this Camera target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            // randomness is ignored here, unlike DOTween, where it varies the shake direction.
            return new ShakeTweener(target.transform, duration, strength, vibrato, fadeOut);
        }

        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            return DOShakePosition(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return FloatTween(target, () => target.fillAmount, f => target.fillAmount = f, endValue, duration, false);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return VectorTween(target, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue, duration, snapping);
        }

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

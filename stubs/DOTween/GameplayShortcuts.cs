// Stands in for the DOTween members the gameplay scripts use: DOMoveX, DOOrthoSize, DOPath along
// waypoints, TweenParams and SetAs, DOTween.To with a setter, DOTween.KillAll and sequences that play
// their tweens one after another.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    public enum PathType
    {
        Linear,
        CatmullRom,
        CubicBezier
    }

    public enum PathMode
    {
        Ignore,
        Full3D,
        TopDown2D,
        Sidescroller2D
    }

    /// <summary>Settings kept to be given to tweens with SetAs.</summary>
    public partial class TweenParams
    {
        internal float delay;
        internal bool isSpeedBased;
        internal bool isRelative;
        internal Ease easeType = Ease.Unset;

        public TweenParams SetDelay(float delay)
        {
            this.delay = delay;
            return this;
        }

        public TweenParams SetSpeedBased(bool isSpeedBased = true)
        {
            this.isSpeedBased = isSpeedBased;
            return this;
        }

        public TweenParams SetRelative(bool isRelative = true)
        {
            this.isRelative = isRelative;
            return this;
        }

        public TweenParams SetEase(Ease ease)
        {
            easeType = ease;
            return this;
        }
    }

    public partial class Tween
    {
        /// <summary>Sets the tween to the given time of its run (delay excluded), as its own frames would.</summary>
        internal void Goto(float time)
        {
            if (!active) return;
            Init();
            if (!startCalled)
            {
                startCalled = true;
                onStart?.Invoke();
            }
            float total = Math.Max(duration, 0f) * Math.Max(loops, 1);
            elapsed = Math.Min(Math.Max(time, 0f), total);
            bool finished = elapsed >= total;
            Apply(Position(finished));
            if (!finished || isComplete) return;
            isComplete = true;
            onComplete?.Invoke();
        }

        /// <summary>Delay plus run time; a speed-based tween only knows it once it has its start value.</summary>
        internal float FullDuration()
        {
            if (isSpeedBased) Init();
            return delay + Math.Max(duration, 0f) * Math.Max(loops, 1);
        }
    }

    /// <summary>Plays its appended tweens one after another.</summary>
    public partial class Sequence : Tween
    {
        private readonly List<Tween> items = new List<Tween>();

        public Sequence()
        {
            easeType = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            if (t == null) return this;
            DOTween.Detach(t);
            items.Add(t);
            duration = 0f;
            foreach (Tween item in items) duration += item.FullDuration();
            return this;
        }

        internal override void Apply(float t)
        {
            float time = t * duration;
            foreach (Tween item in items)
            {
                float full = item.FullDuration();
                if (time < item.delay && !item.startCalled) break;
                item.Goto(time - item.delay);
                time -= full;
                if (time < 0f) break;
            }
        }
    }

    public static partial class DOTween
    {
        internal static void Detach(Tween tween)
        {
            tweens.Remove(tween);
        }

        public static Sequence Sequence()
        {
            return new Sequence();
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float value = startValue;
            return new ValueTweener<float>(null, () => value, v =>
            {
                value = v;
                setter(v);
            }, endValue, duration, (a, b, t) => a + (b - a) * t, (a, b) => a + b, (a, b) => Math.Abs(b - a));
        }

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return new ValueTweener<int>(null, () => getter(), v => setter(v), endValue, duration,
                (a, b, t) => (int)Math.Round(a + (b - a) * t), (a, b) => a + b, (a, b) => Math.Abs(b - a));
        }

        /// <summary>Kills every tween; returns how many.</summary>
        public static int KillAll(bool complete = false)
        {
            var all = new List<Tween>(tweens);
            foreach (Tween tween in all) tween.Kill(complete);
            return all.Count;
        }
    }

    public static partial class TweenSettingsExtensions
    {
        /// <summary>A custom curve is not sampled here: the tween runs linear.</summary>
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            return t.SetEase(Ease.Linear);
        }

        public static T SetAs<T>(this T t, TweenParams tweenParams) where T : Tween
        {
            if (t == null || tweenParams == null) return t;
            t.SetDelay(tweenParams.delay);
            t.SetSpeedBased(tweenParams.isSpeedBased);
            t.SetRelative(tweenParams.isRelative);
            if (tweenParams.easeType != Ease.Unset) t.SetEase(tweenParams.easeType);
            return t;
        }
    }

    /// <summary>Moves a transform through points, straight from one to the next, at an even speed.</summary>
    internal sealed class PathTweener : Tweener
    {
        private readonly Transform transform;
        private readonly Vector3[] waypoints;
        private readonly PathMode pathMode;
        private Vector3[] points;
        private float length;

        public PathTweener(Transform transform, Vector3[] waypoints, float duration, PathMode pathMode)
        {
            target = transform;
            this.transform = transform;
            this.waypoints = waypoints ?? new Vector3[0];
            this.duration = duration;
            this.pathMode = pathMode;
        }

        internal override void Startup()
        {
            Vector3 start = transform.position;
            points = new Vector3[waypoints.Length + 1];
            points[0] = start;
            for (int i = 0; i < waypoints.Length; i++) points[i + 1] = isRelative ? start + waypoints[i] : waypoints[i];
            length = 0f;
            for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
            if (isSpeedBased) duration = duration > 0f ? length / duration : 0f;
        }

        internal override void Apply(float t)
        {
            float along = length * t;
            for (int i = 1; i < points.Length; i++)
            {
                float segment = Vector3.Distance(points[i - 1], points[i]);
                if (along <= segment || i == points.Length - 1)
                {
                    Vector3 from = points[i - 1];
                    Vector3 to = points[i];
                    transform.position = segment > 0f ? Vector3.Lerp(from, to, along / segment) : to;
                    if (pathMode == PathMode.TopDown2D || pathMode == PathMode.Sidescroller2D)
                    {
                        Vector3 d = to - from;
                        if (d.sqrMagnitude > 0f) transform.rotation = Quaternion.Euler(0f, 0f, (float)Math.Atan2(d.y, d.x) * Mathf.Rad2Deg);
                    }
                    return;
                }
                along -= segment;
            }
        }
    }

    public static partial class ShortcutExtensions
    {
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
            return new PathTweener(target, path, duration, pathMode);
        }
    }
}

namespace DG.Tweening
{
    public static partial class ShortcutExtensions
    {
        /// <summary>Shakes the camera's transform.</summary>
        public static Tweener DOShakePosition(this Camera target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            return new ShakeTweener(target.transform, duration, strength, vibrato, fadeOut);
        }

        public static Tweener DOShakePosition(this Camera target, float duration, float strength = 3f, int vibrato = 10,
            float randomness = 90f, bool fadeOut = true)
        {
            return DOShakePosition(target, duration, new Vector3(strength, strength, strength), vibrato, randomness, fadeOut);
        }
    }
}

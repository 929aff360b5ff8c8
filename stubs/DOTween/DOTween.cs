// Stands in for DOTween (Demigiant, namespace DG.Tweening): tweens run on a hidden runner on the engine loop.
// Also TweenParams and SetAs, DOTween.To with a setter, DOTween.KillAll, the path tween behind DOPath
// (along waypoints) and sequences that play their tweens one after another.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only these eases exist here; DOTween also has others, such as the Expo, Circ, Elastic and
    /// Bounce families.
    /// </summary>
    public enum Ease
    {
        Unset,
        Linear,
        InSine,
        OutSine,
        InOutSine,
        InQuad,
        OutQuad,
        InOutQuad,
        InCubic,
        OutCubic,
        InOutCubic,
        InBack,
        OutBack,
        InOutBack,
        OutQuart
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
        Incremental
    }

    public enum ScrambleMode
    {
        None,
        All,
        Uppercase,
        Lowercase,
        Numerals,
        Custom
    }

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

    /// <summary>
    /// A tween plays from the frame after it is made: it waits its delay, captures its start value,
    /// moves by the frame time over its duration (per loop), then calls onComplete and is killed.
    /// </summary>
    public class Tween
    {
        public object id;
        public object target;
        public TweenCallback onStart;
        public TweenCallback onComplete;
        public TweenCallback onKill;

        internal float duration;
        internal float delay;
        internal Ease easeType = Ease.OutQuad;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool isRelative;
        internal bool isSpeedBased;
        internal bool isIndependentUpdate;

        internal bool active = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool startedUp;
        internal bool startCalled;
        internal float delayLeft;
        internal float elapsed;
        internal int createdFrame;

        public Tween()
        {
            createdFrame = Time.frameCount;
            DOTween.Add(this);
        }

        /// <summary>Captures the start value (and the speed-based duration). Done once per tween.</summary>
        internal virtual void Startup()
        {
        }

        /// <summary>Sets the target to the value at eased position t (0 start, 1 end).</summary>
        internal virtual void Apply(float t)
        {
        }

        internal void Init()
        {
            if (startedUp) return;
            startedUp = true;
            Startup();
        }

        internal void Update(float deltaTime)
        {
            if (!active || !isPlaying || isComplete) return;
            if (target is UnityEngine.Object unityTarget && unityTarget == null)
            {
                // As in DOTween's safe mode: a tween whose target was destroyed is killed silently.
                DOTween.Remove(this);
                return;
            }
            if (delayLeft > 0f)
            {
                delayLeft -= deltaTime;
                if (delayLeft > 0f) return;
                deltaTime = -delayLeft;
                delayLeft = 0f;
            }
            Init();
            if (!startCalled)
            {
                startCalled = true;
                onStart?.Invoke();
                if (!active) return;
            }
            elapsed += deltaTime;
            bool finished = loops >= 0 && (duration <= 0f || elapsed >= duration * loops);
            if (finished) elapsed = Math.Max(duration, 0f) * loops;
            Apply(Position(finished));
            if (!finished) return;
            // A completed tween is always killed here; DOTween keeps it alive when
            // SetAutoKill(false) is used, which this stub does not offer.
            isComplete = true;
            onComplete?.Invoke();
            Kill(false);
        }

        /// <summary>Eased position inside the current loop; a Yoyo loop runs backwards every other time.</summary>
        private float Position(bool finished)
        {
            if (duration <= 0f) return EaseValue(loopType == LoopType.Yoyo && loops % 2 == 0 ? 0f : 1f);
            int loop = (int)(elapsed / duration);
            float inLoop = elapsed - loop * duration;
            if (finished && loop > 0)
            {
                loop--;
                inLoop = duration;
            }
            float t = inLoop / duration;
            // Only Yoyo is handled, so an Incremental loop plays like Restart here; in DOTween
            // each Incremental loop moves the end value on by the change of the previous loop.
            if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1f - t;
            return EaseValue(t);
        }

        private float EaseValue(float t)
        {
            const float back = 1.70158f;
            const float backInOut = back * 1.525f;
            switch (easeType)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
                case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
                case Ease.OutQuart: return 1f - (1f - t) * (1f - t) * (1f - t) * (1f - t);
                case Ease.InBack: return t * t * ((back + 1f) * t - back);
                case Ease.OutBack:
                    {
                        float u = t - 1f;
                        return u * u * ((back + 1f) * u + back) + 1f;
                    }
                case Ease.InOutBack:
                    {
                        float u = t * 2f;
                        if (u < 1f) return 0.5f * (u * u * ((backInOut + 1f) * u - backInOut));
                        u -= 2f;
                        return 0.5f * (u * u * ((backInOut + 1f) * u + backInOut) + 2f);
                    }
                default: return 1f - (1f - t) * (1f - t); // OutQuad, DOTween's default ease
            }
        }

        /// <summary>Back to the start value and the full delay, playing.</summary>
        internal void Restart(bool includeDelay, float changeDelayTo)
        {
            if (changeDelayTo >= 0f) delay = changeDelayTo;
            if (startedUp) Apply(EaseValue(0f));
            elapsed = 0f;
            delayLeft = includeDelay ? delay : 0f;
            isComplete = false;
            startCalled = false;
            isPlaying = true;
        }

        internal void Kill(bool complete)
        {
            if (!active) return;
            if (complete && !isComplete)
            {
                Init();
                elapsed = Math.Max(duration, 0f) * Math.Max(loops, 1);
                Apply(Position(true));
                isComplete = true;
                onComplete?.Invoke();
            }
            DOTween.Remove(this);
        }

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

    public class Tweener : Tween
    {
    }

    /// <summary>Plays its appended tweens one after another.</summary>
    public class Sequence : Tween
    {
        private readonly List<Tween> items = new List<Tween>();

        public Sequence()
        {
            easeType = Ease.Linear;
        }

        /// <summary>
        /// Append is the only way to build a sequence here; DOTween's Sequence also offers Join,
        /// Insert, Prepend, AppendInterval and AppendCallback.
        /// </summary>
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

    /// <summary>A tween between two values of one type, read and written through a getter and setter.</summary>
    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly Func<T, T, T> add;
        private readonly Func<T, T, float> distance;
        private readonly T endValue;
        private T startValue;
        private T resolvedEnd;

        public ValueTweener(object target, Func<T> getter, Action<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add = null, Func<T, T, float> distance = null)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.lerp = lerp;
            this.add = add;
            this.distance = distance;
        }

        internal override void Startup()
        {
            startValue = getter();
            resolvedEnd = isRelative && add != null ? add(startValue, endValue) : endValue;
            // A speed-based tween's duration is its speed in units per second.
            if (isSpeedBased && distance != null) duration = duration > 0f ? distance(startValue, resolvedEnd) / duration : 0f;
        }

        internal override void Apply(float t)
        {
            setter(lerp(startValue, resolvedEnd, t));
        }
    }

    /// <summary>Shakes a transform's local position around where it was; it ends back there.</summary>
    internal sealed class ShakeTweener : Tweener
    {
        private readonly Transform transform;
        private readonly Vector3 strength;
        private readonly int vibrato;
        private readonly bool fadeOut;
        private Vector3 startPosition;
        private Vector3 offset;
        private int shake = -1;

        public ShakeTweener(Transform transform, float duration, Vector3 strength, int vibrato, bool fadeOut)
        {
            target = transform;
            this.transform = transform;
            this.duration = duration;
            this.strength = strength;
            this.vibrato = Math.Max(vibrato, 1);
            this.fadeOut = fadeOut;
            easeType = Ease.Linear;
        }

        internal override void Startup()
        {
            startPosition = transform.localPosition;
        }

        internal override void Apply(float t)
        {
            if (t >= 1f || t <= 0f)
            {
                transform.localPosition = startPosition;
                return;
            }
            // A new random offset each of the vibrato shakes over the duration.
            int current = (int)(t * duration * vibrato);
            if (current != shake)
            {
                shake = current;
                offset = Vector3.Scale(strength, new Vector3(UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f), UnityEngine.Random.Range(-1f, 1f)));
            }
            transform.localPosition = startPosition + offset * (fadeOut ? 1f - t : 1f);
        }
    }

    /// <summary>Types a text over its start text; with a scramble mode the part not yet typed is random characters.</summary>
    internal sealed class TextTweener : Tweener
    {
        private readonly Func<string> getter;
        private readonly Action<string> setter;
        private readonly string endValue;
        private readonly ScrambleMode scrambleMode;
        private readonly string scrambleChars;
        private string startValue;

        public TextTweener(object target, Func<string> getter, Action<string> setter, string endValue, float duration,
            ScrambleMode scrambleMode, string scrambleChars)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue ?? "";
            this.duration = duration;
            this.scrambleMode = scrambleMode;
            this.scrambleChars = scrambleChars;
            easeType = Ease.Linear;
        }

        internal override void Startup()
        {
            startValue = getter() ?? "";
        }

        internal override void Apply(float t)
        {
            int typed = Mathf.Clamp((int)Math.Round(endValue.Length * t), 0, endValue.Length);
            string rest;
            if (scrambleMode == ScrambleMode.None) rest = startValue.Length > typed ? startValue.Substring(typed) : "";
            else rest = Scramble(endValue.Length - typed);
            setter(endValue.Substring(0, typed) + rest);
        }

        private string Scramble(int length)
        {
            string chars;
            switch (scrambleMode)
            {
                case ScrambleMode.Uppercase: chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; break;
                case ScrambleMode.Lowercase: chars = "abcdefghijklmnopqrstuvwxyz"; break;
                case ScrambleMode.Numerals: chars = "0123456789"; break;
                case ScrambleMode.Custom: chars = string.IsNullOrEmpty(scrambleChars) ? "0123456789" : scrambleChars; break;
                default: chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789"; break;
            }
            var result = new char[length];
            for (int i = 0; i < length; i++) result[i] = chars[UnityEngine.Random.Range(0, chars.Length)];
            return new string(result);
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
                    // Here a 2D path mode also turns the transform to face the current segment. In
                    // DOTween the path mode only shapes the orientation set with SetLookAt, and
                    // without that DOPath does not rotate.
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

    /// <summary>Keeps the live tweens and steps them once a frame from a hidden runner object.</summary>
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static TweenRunner runner;

        internal static void Add(Tween tween)
        {
            if (runner == null)
            {
                // The engine loop was reset (or never ran a tween): tweens of the old run are dropped.
                tweens.Clear();
                var holder = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(holder);
                runner = holder.AddComponent<TweenRunner>();
            }
            tweens.Add(tween);
        }

        internal static void Remove(Tween tween)
        {
            tween.active = false;
            tweens.Remove(tween);
            tween.onKill?.Invoke();
        }

        internal static void Step()
        {
            foreach (Tween tween in tweens.ToList())
            {
                if (!tween.active || tween.createdFrame == Time.frameCount) continue;
                tween.Update(tween.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            }
        }

        private static List<Tween> WithIdOrTarget(object targetOrId)
        {
            return tweens.Where(t => t.active && (Equals(t.id, targetOrId) || Equals(t.target, targetOrId))).ToList();
        }

        /// <summary>Plays the paused tweens with this id or target; returns how many.</summary>
        public static int Play(object targetOrId)
        {
            int count = 0;
            foreach (Tween tween in WithIdOrTarget(targetOrId))
            {
                if (tween.isPlaying || tween.isComplete) continue;
                tween.isPlaying = true;
                count++;
            }
            return count;
        }

        /// <summary>Restarts the tweens with this id or target from their start; returns how many.</summary>
        public static int Restart(object targetOrId, bool includeDelay = true, float changeDelayTo = -1f)
        {
            List<Tween> found = WithIdOrTarget(targetOrId);
            foreach (Tween tween in found) tween.Restart(includeDelay, changeDelayTo);
            return found.Count;
        }

        /// <summary>Kills the tweens with this id or target; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            List<Tween> found = WithIdOrTarget(targetOrId);
            foreach (Tween tween in found) tween.Kill(complete);
            return found.Count;
        }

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

    internal sealed class TweenRunner : MonoBehaviour
    {
        private void Update()
        {
            DOTween.Step();
        }
    }

    public static class DOVirtual
    {
        /// <summary>A tween that only waits: the callback runs when it completes.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var tween = new Tween { duration = delay, easeType = Ease.Linear, isIndependentUpdate = ignoreTimeScale };
            tween.onComplete = callback;
            return tween;
        }
    }

    /// <summary>Settings kept to be given to tweens with SetAs.</summary>
    public class TweenParams
    {
        /// <summary>
        /// Only delay, speed basing, relativity and ease are kept; DOTween's TweenParams also
        /// carries loops, id, target and callbacks over to SetAs.
        /// </summary>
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

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null) t.easeType = ease == Ease.Unset ? Ease.OutQuad : ease;
            return t;
        }

        /// <summary>-1 loops forever.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            if (t == null) return t;
            t.loops = loops == 0 ? 1 : loops;
            t.loopType = loopType;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t == null) return t;
            t.delay = delay;
            if (!t.startCalled) t.delayLeft = delay;
            return t;
        }

        /// <summary>The end value is added to the start value.</summary>
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (t != null && !t.startedUp) t.isRelative = isRelative;
            return t;
        }

        /// <summary>The duration is read as units per second.</summary>
        public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween
        {
            if (t != null && !t.startedUp) t.isSpeedBased = isSpeedBased;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        /// <summary>Called when the tween is killed, after it completes too.</summary>
        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onKill = action;
            return t;
        }

        /// <summary>The id that DOTween.Kill, Play and Restart find it by.</summary>
        public static T SetId<T>(this T t, object id) where T : Tween
        {
            if (t != null) t.id = id;
            return t;
        }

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

    public static class TweenExtensions
    {
        /// <summary>Takes the start values now instead of on the first frame; nothing on a null tween.</summary>
        public static void ForceInit(this Tween t)
        {
            if (t != null && t.active) t.Init();
        }

        /// <summary>Stops the tween; with complete it first jumps to the end and calls onComplete.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t != null) t.Kill(complete);
        }

        public static void Play(this Tween t)
        {
            if (t != null && t.active) t.isPlaying = true;
        }

        public static void Pause(this Tween t)
        {
            if (t != null && t.active) t.isPlaying = false;
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t != null && t.active) t.Restart(includeDelay, changeDelayTo);
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening.Plugins.Options
{
}

namespace DG
{
}

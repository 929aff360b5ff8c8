// Stand-in for UnityEngine.AnimationCurve and Keyframe.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    // A curve through its keys, straight lines between them and flat beyond the first and last.
    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] private List<Keyframe> m_Curve = new List<Keyframe>();

        public AnimationCurve()
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys;
        }

        public Keyframe[] keys
        {
            get { return m_Curve.ToArray(); }
            set
            {
                m_Curve = new List<Keyframe>(value ?? new Keyframe[0]);
                m_Curve.Sort((a, b) => a.time.CompareTo(b.time));
            }
        }

        public float Evaluate(float time)
        {
            if (m_Curve == null || m_Curve.Count == 0) return 0f;
            if (time <= m_Curve[0].time) return m_Curve[0].value;
            for (int i = 1; i < m_Curve.Count; i++)
            {
                Keyframe from = m_Curve[i - 1];
                Keyframe to = m_Curve[i];
                if (time > to.time) continue;
                float span = to.time - from.time;
                // Straight-line blend between neighbouring keys, unlike Unity, which interpolates
                // with the keys' tangents, so values between keys can differ: keys (0, 0) and (2,
                // 10) give 2.5 here at time 0.5.
                return span <= 0f ? to.value : from.value + (to.value - from.value) * (time - from.time) / span;
            }
            return m_Curve[m_Curve.Count - 1].value;
        }
    }
}

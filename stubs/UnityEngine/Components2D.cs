// Stand-in for the engine components that the scripts only hold and switch: the UI rect, the
// animator, 2D colliders, particle systems and animation curves. Nothing is drawn or simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector3 anchoredPosition3D;
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        // The rect in local space around the pivot. Anchors are not modelled, so the size is
        // sizeDelta.
        public Rect rect
        {
            get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); }
        }
    }

    // The animator keeps the name of the state it was last told to play; Rebind returns it to the
    // default state (none, as there is no controller here).
    public partial class Animator : Behaviour
    {
        private string stateName = "";

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            this.stateName = stateName ?? "";
        }

        public void Rebind()
        {
            stateName = "";
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateName);
        }
    }

    public partial struct AnimatorStateInfo
    {
        private readonly string stateName;

        internal AnimatorStateInfo(string stateName)
        {
            this.stateName = stateName;
        }

        // Matches the state's name, alone or behind its layer ("Base Layer.Idle").
        public bool IsName(string name)
        {
            if (string.IsNullOrEmpty(stateName) || name == null) return false;
            return name == stateName || name.EndsWith("." + stateName, StringComparison.Ordinal);
        }
    }

    public partial class Collider2D : Behaviour
    {
    }

    public partial class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true)
        {
            isPlaying = true;
            if (!withChildren) return;
            foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (child != this) child.isPlaying = true;
            }
        }
    }

    [Serializable]
    public partial struct Keyframe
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
    public partial class AnimationCurve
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
                return span <= 0f ? to.value : from.value + (to.value - from.value) * (time - from.time) / span;
            }
            return m_Curve[m_Curve.Count - 1].value;
        }
    }
}

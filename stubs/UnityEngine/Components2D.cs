// Stand-in for the engine components that the scripts only hold and switch: the UI rect, the
// animator, 2D colliders, particle systems and animation curves. Nothing is drawn or simulated.
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector3 anchoredPosition3D;
        public Vector2 sizeDelta;
    }

    public partial class Animator : Behaviour
    {
    }

    public partial class Collider2D : Behaviour
    {
    }

    public partial class ParticleSystem : Component
    {
    }

    public partial class AnimationCurve
    {
    }
}

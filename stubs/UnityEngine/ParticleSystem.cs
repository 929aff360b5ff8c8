// Stand-in for UnityEngine.ParticleSystem and ParticleCollisionEvent: a system keeps whether it
// plays and its main module's duration; nothing is simulated.
namespace UnityEngine
{
    public class ParticleSystem : Component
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

        public struct MainModule
        {
            internal ParticleSystem system;

            public float duration
            {
                get { return system != null ? system.mainDuration : 5f; }
            }
        }

        internal float mainDuration = 5f;

        public MainModule main
        {
            get { return new MainModule { system = this }; }
        }
    }

    public struct ParticleCollisionEvent
    {
        public Vector3 normal;
        public Vector3 velocity;
    }
}

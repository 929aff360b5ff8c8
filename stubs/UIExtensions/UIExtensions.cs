// Stand-in for the UI Extensions line renderer and the Coffee UIEffect component: they keep their
// values; nothing is drawn.
namespace UnityEngine.UI.Extensions
{
    public class UILineRenderer : MaskableGraphic
    {
        // The line's points in the rect's space; Points hands out this same array.
        public Vector2[] m_points = new Vector2[0];
        private float resolution;
        private bool useNativeSize;

        public Vector2[] Points
        {
            get { return m_points; }
            set { m_points = value ?? new Vector2[0]; }
        }

        // Spelt as in the package.
        public float Resoloution
        {
            get { return resolution; }
            set { resolution = value; }
        }

        public bool UseNativeSize
        {
            get { return useNativeSize; }
            set { useNativeSize = value; }
        }
    }
}

namespace Coffee.UIExtensions
{
    public class UIEffect : UnityEngine.UI.MaskableGraphic
    {
        private float tone = 1f;

        // How strongly the tone filter applies, 0 to 1.
        public float toneLevel
        {
            get { return tone; }
            set { tone = UnityEngine.Mathf.Clamp01(value); }
        }
    }
}

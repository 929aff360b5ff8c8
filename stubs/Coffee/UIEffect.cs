// Stand-in for the Coffee UIEffect component: it keeps its values; nothing is drawn.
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

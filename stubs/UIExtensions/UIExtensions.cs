// Stand-in for the UI Extensions line renderer and the Coffee UIEffect component: they keep their
// values; nothing is drawn.
namespace UnityEngine.UI.Extensions
{
    public partial class UILineRenderer : MaskableGraphic
    {
    }
}

namespace Coffee.UIExtensions
{
    public partial class UIEffect : UnityEngine.UI.MaskableGraphic
    {
    }
}

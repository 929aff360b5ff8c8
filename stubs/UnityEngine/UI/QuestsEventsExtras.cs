// Stand-in for the engine's uGUI layout groups used by the daily quest screen (UnityEngine.UI):
// the component is only switched on and off; nothing is laid out.
namespace UnityEngine.UI
{
    public partial class VerticalLayoutGroup : Behaviour
    {
    }
}

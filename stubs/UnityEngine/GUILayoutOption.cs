// Stand-in for UnityEngine.GUILayoutOption, a size given to a GUILayout control. Nothing is laid
// out here, so it holds nothing.
namespace UnityEngine
{
    public sealed class GUILayoutOption
    {
    }
}

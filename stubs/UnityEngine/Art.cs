// Stand-in for Unity's art assets: blank placeholder objects that nothing draws.
namespace UnityEngine
{
    public partial class Sprite : Object
    {
    }
}

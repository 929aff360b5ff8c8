// Stand-in for UnityEngine.Sprite, a blank placeholder art asset that nothing draws; its pixel rect
// is empty.
namespace UnityEngine
{
    public class Sprite : Object
    {

        public Rect rect;
    }
}

// Stand-in for the engine's AddComponentMenu attribute: the form with a menu order.
namespace UnityEngine
{
    public partial class AddComponentMenu
    {
        public AddComponentMenu(string menuName, int order)
        {
        }
    }
}

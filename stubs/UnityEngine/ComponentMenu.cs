namespace UnityEngine
{
    public partial class AddComponentMenu
    {
        public AddComponentMenu(string menuName, int order)
        {
        }
    }
}

// Stand-in for UnityEngine.GUI, the immediate-mode GUI that OnGUI draws with. Nothing is drawn and
// no pointer arrives here, so a button is never pressed.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Box(Rect position, string text)
        {
        }

        public static bool Button(Rect position, string text)
        {
            return false;
        }
    }
}

// Stand-in for UnityEngine.GUILayout, the immediate-mode GUI laid out in order. Nothing is drawn
// and no pointer arrives here, so a button is never pressed.
namespace UnityEngine
{
    public static class GUILayout
    {
        public static bool Button(string text, params GUILayoutOption[] options)
        {
            return false;
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }
    }
}

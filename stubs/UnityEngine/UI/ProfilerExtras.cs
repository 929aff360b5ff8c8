// Stand-in for uGUI members the profile screen uses: a graphic's raycastTarget (whether it takes
// taps) and the InputField that keeps its text.
namespace UnityEngine.UI
{
    public partial class Graphic
    {
        public bool raycastTarget = true;
    }

    public partial class InputField : Selectable
    {
        public string text;
    }
}

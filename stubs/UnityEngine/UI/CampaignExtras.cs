// Stand-in for uGUI's Selectable.colors (the ColorBlock of a button), read by the mode selection
// screen to tint the play button's label. Unity's default block is used.
namespace UnityEngine.UI
{
    public partial struct ColorBlock
    {
        public Color normalColor;
        public Color disabledColor;

        public static ColorBlock defaultColorBlock
        {
            get
            {
                ColorBlock block = new ColorBlock();
                block.normalColor = new Color(1f, 1f, 1f, 1f);
                block.disabledColor = new Color(0.78431374f, 0.78431374f, 0.78431374f, 0.5f);
                return block;
            }
        }
    }

    public partial class Selectable
    {
        public ColorBlock colors = ColorBlock.defaultColorBlock;
    }
}

// Stand-in for the Odin Inspector (Sirenix) editor package: its attributes only; nothing is drawn.
namespace Sirenix.OdinInspector
{
}

namespace Sirenix.Serialization
{
}

namespace Sirenix.OdinInspector
{
    public partial class ToggleGroupAttribute : System.Attribute
    {
        public ToggleGroupAttribute(string toggleMemberName, string groupTitle = null)
        {
        }
    }

    public partial class FoldoutGroupAttribute : System.Attribute
    {
        public FoldoutGroupAttribute(string groupName, bool expanded = false)
        {
        }
    }

    public partial class ButtonAttribute : System.Attribute
    {
        public ButtonAttribute(string name = null)
        {
        }
    }

    public partial class ReadOnlyAttribute : System.Attribute
    {
    }

    public partial class LabelTextAttribute : System.Attribute
    {
        public LabelTextAttribute(string text)
        {
        }
    }

    public partial class DisplayAsStringAttribute : System.Attribute
    {
    }
}

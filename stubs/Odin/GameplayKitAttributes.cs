// Stand-in for the Odin Inspector (Sirenix) attributes that the formation turns (ParentTurnA,
// ParentSpawnByPosition) use; nothing is drawn.
namespace Sirenix.OdinInspector
{
    public partial class BoxGroupAttribute : System.Attribute
    {
        public BoxGroupAttribute(string group, bool showLabel = true, bool centerLabel = false)
        {
        }
    }

    public partial class TableMatrixAttribute : System.Attribute
    {
    }

    public partial class OnInspectorGUIAttribute : System.Attribute
    {
        public OnInspectorGUIAttribute(string action, bool append = true)
        {
        }
    }

    public partial class ShowIfAttribute : System.Attribute
    {
        public ShowIfAttribute(string condition, bool animate = true)
        {
        }
    }
}

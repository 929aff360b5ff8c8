// Stand-in for Odin Inspector (Sirenix) members that the campaign reward screens name: the
// TableList attribute and the Sirenix.Serialization.Utilities namespace. Nothing is drawn.
namespace Sirenix.Serialization.Utilities
{
}

namespace Sirenix.OdinInspector
{
    public partial class TableListAttribute : System.Attribute
    {
    }
}

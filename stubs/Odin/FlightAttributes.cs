// Stand-in for the Odin Inspector (Sirenix) attributes that the player's flight scripts use; nothing is drawn.
namespace Sirenix.OdinInspector
{
    public partial class ShowInInspectorAttribute : System.Attribute
    {
    }
}

// Stand-in for the Odin Inspector (Sirenix) editor package: its attributes only; nothing is drawn.
namespace Sirenix.OdinInspector
{
}

namespace Sirenix.Serialization
{
}

// Namespaces that the gameplay scripts name in usings and use nothing from.
namespace TwoPlayersGame
{
}

namespace TinyScriptHandle
{
}

namespace DNA.CameraShake
{
}

namespace MoreMountains.InventoryEngine
{
}

namespace SkyGameKit.QuickAccess
{
}

namespace JetBrains.Annotations
{
}

// Namespaces that the scripts name in usings and use nothing from.
namespace ZenveZa
{
}

namespace jalronix
{
}

namespace Uniblocks
{
}

namespace MoreMountains.Feedbacks
{
}

namespace MoreMountains.FeedbacksForThirdParty
{
}

namespace MoreMountains.CorgiEngine
{
}

namespace MoreMountains.SimpleAircraftConquest
{
}

namespace EmeraldAI.Utility
{
}

namespace MoreMountains.InfiniteRoad
{
}

namespace com.ootii.Messages
{
}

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

namespace JetBrains.Annotations
{
}

namespace Doozy.Engine.Extensions
{
}

namespace engineering.norrarex.quatara
{
}

namespace simplelauncher.norrarex.quatara
{
}

namespace UI
{
}

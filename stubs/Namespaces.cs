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

// Namespaces that the account and start-up scripts name in usings and use nothing from
// (ExtAccountManager, EasyMobileInit).
namespace EmeraldAI.Utility
{
}

namespace MoreMountains.InfiniteRoad
{
}

// Stand-in for the engine's UnityEngine.SocialPlatforms.Impl namespace, which scripts name in usings and use nothing from.
namespace UnityEngine.SocialPlatforms.Impl
{
}

// Engine namespaces that scripts name in usings and use nothing from.
namespace UnityEngine.Assertions
{
}

namespace UnityEngine.Serialization
{
}

namespace UnityEngine.SocialPlatforms.Impl
{
}

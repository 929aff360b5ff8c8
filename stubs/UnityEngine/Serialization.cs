// Stand-in for the engine's UnityEngine.Serialization namespace, which scripts name in usings and use nothing from.
namespace UnityEngine.Serialization
{
}

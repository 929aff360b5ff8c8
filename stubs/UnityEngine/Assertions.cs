// Stand-in for the engine's UnityEngine.Assertions namespace, which scripts name in usings and use nothing from.
namespace UnityEngine.Assertions
{
}

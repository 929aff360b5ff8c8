// Stand-in for the UniRx reactive extensions package: the scripts in the build only name its
// namespace so far.
namespace UniRx
{
}

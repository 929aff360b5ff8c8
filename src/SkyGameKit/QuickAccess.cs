// The kit's QuickAccess namespace, which the player scripts name in a using; nothing in it is
// used.
namespace SkyGameKit.QuickAccess
{
}

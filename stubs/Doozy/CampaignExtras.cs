// Stands in for Doozy UI's Doozy.Engine.Extensions namespace, which UISelectModeGameManager names
// in a using and takes nothing from.
namespace Doozy.Engine.Extensions
{
}

// Stand-in for Easy Mobile's SavedGame (a cloud saved game of the game services). There are no game
// services here: only its name is used.
namespace EasyMobile
{
    public class SavedGame
    {
    }
}

/*
 * Lets a type control its own save-game serialization by writing itself and reading itself back.
 */
using BayatGames.SaveGamePro.Serialization;

namespace BayatGames.SaveGamePro
{
    public interface ISavable
    {
        void OnWrite(ISaveGameWriter writer);
        void OnRead(ISaveGameReader reader);
    }
}

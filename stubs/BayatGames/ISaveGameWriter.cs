// Stand-in for Save Game Pro's ISaveGameWriter (the writer that ISavable.OnWrite stores its members
// with). Nothing writes through it here: only its name is used.
namespace BayatGames.SaveGamePro.Serialization
{
    public interface ISaveGameWriter
    {
    }
}

// Stand-in for Save Game Pro's SaveGameSettings (the settings a formatter is handed). Nothing is
// saved through it here: only its name is used.
namespace BayatGames.SaveGamePro
{
    public class SaveGameSettings
    {
    }
}

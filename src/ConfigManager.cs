/// <summary>
/// The client configuration the game server sends (SCClientConfig); the defaults stand until then.
/// </summary>
public class ConfigManager
{
    private static ConfigManager _instance = null;

    public static ConfigManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ConfigManager();
            }

            return _instance;
        }
    }

    public ConfigData Data = new ConfigData();
    public ExtConfigData ExtData = new ExtConfigData();

    /// <summary>
    /// The base part of the configuration; the game reads nothing from it yet.
    /// </summary>
    public class ConfigData
    {
    }
}

/// <summary>
/// Extra config values that SCClientConfig copies into ConfigManager.ExtData; the defaults are 5
/// and 20.
/// </summary>
public class ExtConfigData
{
	public int minLevelShowInter = 5;
	public int percentShowInter = 20;
	
}

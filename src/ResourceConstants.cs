/// <summary>
/// String constants for describing resource movements: a flow type, an item type within it, an item
/// id, and a currency name.
/// </summary>
public class ResourceConstants
{
	/// <summary>
	/// Flow types pair with item types: source goes with play_level, inapp and watch_video, and
	/// sink goes with upgrade, buy_aircraft and buy_skill.
	/// </summary>
	public const string FLOWTYPE_SOURCE = "source";
	public const string FLOWTYPE_SINK = "sink";

	// source
	public const string ITEMTYPE_SOURCE_PLAYLEVEL = "play_level";
	public const string ITEMTYPE_SOURCE_INAPP = "inapp";
	public const string ITEMTYPE_SOURCE_WATCHVIDEO = "watch_video";
	
	// sink
	public const string ITEMTYPE_SINK_UPGRADE = "upgrade";
	public const string ITEMTYPE_SINK_BUYAIRCRAFT = "buy_aircraft";
	public const string ITEMTYPE_SINK_BUYSKILL = "buy_skill";
	
	// source
	public const string ITEMID_LEVEL_PREFIX = "level_"; // kèm item_id là level
	public const string ITEMID_INAPP_SHOPPREFIX = "shop_"; // kèm item_id là id inapp của shop
	public const string ITEMID_WATCHVIDEO_VIDEOHOME = "video_home"; 
	public const string ITEMID_WATCHVIDEO_VIDEOSHOP = "video_shop";
	
	// sink
	public const string ITEMID_UPGRADE_AIRCRAFT = "upgrade_aircraft";
	public const string ITEMID_UPGRADE_WINGMAN = "upgrade_wingman";
	
	/// <summary>
	/// Both the aircraft prefix and the two skill ids start with buy_, so that start alone does not
	/// tell an aircraft purchase from a skill purchase.
	/// </summary>
	public const string ITEMID_BUYAIRCRAFT_PREFIX = "buy_";  // ket item_id là id aircraft
	public const string ITEMID_BUYSKILL_SHIELD = "buy_shield";
	public const string ITEMID_BUYSKILL_POWERUP = "buy_powerup";
	
	public const string CURRENCY_GEM = "gem";
	public const string CURRENCY_GOLD = "gold";
}

/// <summary>
/// Holds scene and UI names as compile-time string constants, so callers look them up by constant
/// rather than by repeating literals. The names use two prefixes, SCENE_ and UI_. Because these are
/// const fields, their values are copied into referencing code when it compiles, and any code
/// compiled separately must be rebuilt after a value changes. The values are kept exactly as
/// written, including their spelling and case.
/// </summary>
public static class UIConstantName
{
    public const string SCENE_PLAY_GAME = "Level";
    public const string SCENE_MENU = "Menu";
    public const string SCENE_PREVIEW_SPREAD_ATTACK = "PreivewSpreadAttack";
    public const string UI_SLOT_UPGRADE = "UISlotUpgrade";
    public const string UI_SELECT_CHAPTER = "UISelectChapterManager";
    public const string UI_GAME_MODE = "UI-GameMode";
    public const string UI_PROFILER = "UI-Profiler";
    public const string UI_RANKING_LOCAL = "UI-Ranking";
    public const string UI_RANKING_pvp = "UI-RankingPVP";
    public const string UI_Community_Follow = "UI-CommunityFollow";
    public const string UI_LEADERBOARD = "UI-Leaderboard";
    public const string UI_ADS_SPIN_REWARD_GEM = "UI-AdSpinRewardGem";
    public const string UI_PROMOTE = "UI-Promote";
    public const string UI_POPUP_INFO_MINI = "UI-PopupInfoMini";
    public const string UI_PANEL_SHOP = "UI-PanelShop";
    public const string UI_PANEL_SHOP_ENERGY = "UI-ShopEnergy";
    public const string UI_OPEN_SHOP_CONTAINER = "Popup_UIPanelOpenShopContainer";
    public const string UI_SETTING = "UI_Setting_LanbeNex";
    public const string UI_PLAY_GAME_CAMPAIN = "UIRoot_SelectModeGameManager";
    public const string UI_DAILY_GIFT = "UI-DailyGift";
    public const string UI_EVENT_CHRISTMAS = "UI-EventChristmas";
    public const string UI_EVENT_LUNAR_NEW_YEAR = "UI-LunarNewYear";
    public const string UI_EVENT_CARNIVAL = "UI-EventCarnival";
    public const string UI_EVENT_HOLI_FESTIVAL = "UI-EventHoliFestival";
}

/// <summary>
/// Shared string constants for object names and tags, enemy IDs, and sound effect names, so other
/// code can refer to them by name instead of repeating literals. Being const, the values are copied
/// into calling code at compile time. A literal written elsewhere with the same text is not linked
/// to these constants, so renaming a tag means updating both.
/// </summary>
public class GameConst
{
    /// <summary>
    /// ProtectHitDame compares against the literals "EnemyOneHit", "BulletFire", "EnemyBullet" and
    /// "Enemy", which equal the values of NAME_ENEMY_ONE_HIT, ENEMY_BULLET_FIRE, ENENMY_BULLET and
    /// NAME_ENEMY.
    /// </summary>
    public const string NAME_ENEMY_ONE_HIT = "EnemyOneHit";
    public const string PLAYER_BULLET = "PlayerBullet";
    public const string ENEMY_BULLET_FIRE = "BulletFire";
    public const string ENENMY_BULLET = "EnemyBullet";
    /// <summary>
    /// FindEnemy's default search tag is the same text as this value.
    /// </summary>
    public const string NAME_ENEMY = "Enemy";
    public const string NAME_ENEMY_SUB = "EnemySub";
    public const string NAME_PLAYER = "Player";
    public const string TAG_DEFAULT = "Default";
	public const string TAG_ITEM = "Item";
	public const string TAG_ITEMCHECK = "ItemCheck";
	public const string TAG_DEADZONE = "DeadZone";

    /// <summary>
    /// Enemy identifiers, kept apart from the tag and object name strings above.
    /// </summary>
    public const string ID_ENEMY_ROCKET = "Rocket";
    public const string ID_ENEMY_TRAP_BOMB = "Trap_Bomb";

    //SFX
    public const string Sfx_Behit = "Sfx_Behit";
    public const string Sfx_Boss_battleship = "Sfx_Boss_battleship";
    public const string Sfx_Chap1_boss = "Sfx_Chap1_boss";
    public const string Sfx_Chap2_boss = "Sfx_Chap2_boss";
    public const string Sfx_Chap3_boss = "Sfx_Chap3_boss";
    public const string Sfx_Explode_Boss = "Sfx_Explode_Boss";
    public const string Sfx_Explode_Small = "Sfx_Explode_Small";
    public const string Sfx_explosion_large = "Sfx_explosion_large";
    public const string Sfx_explosion_middle_boss = "Sfx_explosion_middle_boss";
    public const string Sfx_explosion_normal = "Sfx_explosion_normal";
    public const string Sfx_explosion_small = "Sfx_explosion_small";
    public const string Sfx_GotStar = "Sfx_GotStar";
    public const string Sfx_LaserEnemy = "Sfx_LaserEnemy";
    public const string Sfx_PhaoCaoXa = "Sfx_PhaoCaoXa";
    public const string Sfx_Pickup_items = "Sfx_Pickup_items";
    public const string Sfx_PickUp_PowerUp = "Sfx_PickUp_PowerUp";
    public const string Sfx_Tank_Explode = "Sfx_Tank_Explode";
    /// <summary>
    /// Every sound constant's value equals its identifier except this one, whose value has a space
    /// before Beep, so look the sound up through this constant rather than by typing its name.
    /// </summary>
    public const string Sfx_Warning_Rocket_Beep = "Sfx_Warning_Rocket Beep";
    public const string UiFx_menu_popup = "UiFx_menu_popup";
    public const string UiFx_menu_popup_close = "UiFx_menu_popup_close";
    public const string UiSfx_cancel = "UiSfx_cancel";
    public const string UiSfx_chuyen_control = "UiSfx_chuyen_control";
    public const string UiSfx_Click = "UiSfx_Click";
    public const string UiSfx_click_chon_mode = "UiSfx_click_chon_mode";
    public const string UiSfx_EndBoss = "UiSfx_EndBoss";
    public const string UiSfx_event_buy = "UiSfx_event_buy";
    public const string UiSfx_event_buy2 = "UiSfx_event_buy2";
    public const string UiSfx_Failed = "UiSfx_Failed";
    public const string UiSfx_Failed_idle = "UiSfx_Failed_idle";
    public const string UiSfx_game_victory = "UiSfx_game_victory";
    public const string UiSfx_Gotiteam = "UiSfx_Gotiteam";
    public const string UiSfx_guild_checkin = "UiSfx_guild_checkin";
    public const string UiSfx_Medal_Summary = "UiSfx_Medal_Summary";
    public const string UiSfx_Victory = "UiSfx_Victory";
    public const string Sfx_Lighting = "Sfx_Lighting";
}

/*
 * Publishes localization term keys as string constants so code can name a term without typing its
 * key by hand. Every constant's value is identical to its identifier, one constant per term, in no
 * strict order. Being const, the strings are compiled into each referencing assembly, so a changed
 * key only reaches callers after they are rebuilt.
 */
namespace I2.Loc
{
	// Auto-generated script with all the global terms that Localization Editor can localize.
	public static class	ScriptTerms
	{
		/// <summary>
		/// FontTextMesh is the only key in PascalCase; the others use lower_snake_case, and each
		/// value copies its name exactly, casing included.
		/// </summary>
		public const string FontTextMesh = "FontTextMesh";
		/// <summary>
		/// Generic UI keys use the key_ prefix and are spread through the list, mixed in with
		/// feature-specific keys.
		/// </summary>
		public const string key_days_left = "key_days_left";
		public const string key_end_time = "key_end_time";
		/// <summary>
		/// More event_ keys appear further down as event_title_carnival, event_title_christmas and
		/// event_title_lunarnewyear.
		/// </summary>
		public const string event_up_to_item = "event_up_to_item";
		public const string event_description = "event_description";
		public const string unlock_slot_des_3 = "unlock_slot_des_3";
		/// <summary>
		/// Paired keys such as key_on and key_off, or key_spread_attack and key_focus_attack with
		/// their _des forms, are separate constants, so each side is referenced on its own.
		/// </summary>
		public const string key_on = "key_on";
		public const string key_off = "key_off";
		public const string key_price_upgrade_gold = "key_price_upgrade_gold";
		public const string key_price_upgrade_promote = "key_price_upgrade_promote";
		public const string key_spread_attack = "key_spread_attack";
		public const string key_focus_attack = "key_focus_attack";
		public const string key_not_enough_item = "key_not_enough_item";
		public const string key_focus_attack_des = "key_focus_attack_des";
		public const string key_spread_attack_des = "key_spread_attack_des";
		public const string key_max_upgrade = "key_max_upgrade";
		public const string key_item_gold = "key_item_gold";
		public const string key_item_gem = "key_item_gem";
		public const string key_craft = "key_craft";
		/// <summary>
		/// The modegame_ keys come as title and des_mission pairs for the bombarding and protect
		/// modes, listed in differing order within each pair.
		/// </summary>
		public const string modegame_bombarding_title = "modegame_bombarding_title";
		public const string modegame_bombarding_des_mission = "modegame_bombarding_des_mission";
		public const string modegame_protect_des_mission = "modegame_protect_des_mission";
		public const string modegame_protect_title = "modegame_protect_title";
		public const string key_play = "key_play";
		public const string ui_playgame_title = "ui_playgame_title";
		public const string key_reset_time = "key_reset_time";
		public const string key_ready = "key_ready";
		public const string key_sold = "key_sold";
		public const string key_waiting = "key_waiting";
		public const string key_done = "key_done";
		/// <summary>
		/// The shop_container_supply_name_ keys are numbered 1 to 3 with no padding, unlike the
		/// quest and skill keys, which pad to two digits.
		/// </summary>
		public const string shop_container_supply_name_1 = "shop_container_supply_name_1";
		public const string shop_container_supply_name_2 = "shop_container_supply_name_2";
		public const string shop_container_supply_name_3 = "shop_container_supply_name_3";
		/// <summary>
		/// Quest keys run quest_task_01 to quest_task_12, each with a _des and a _name key; the
		/// number is zero-padded to two digits, so task 7 is quest_task_07_name, not
		/// quest_task_7_name.
		/// </summary>
		public const string quest_task_01_des = "quest_task_01_des";
		public const string quest_task_01_name = "quest_task_01_name";
		public const string quest_task_02_des = "quest_task_02_des";
		public const string quest_task_02_name = "quest_task_02_name";
		public const string quest_task_03_des = "quest_task_03_des";
		public const string quest_task_03_name = "quest_task_03_name";
		public const string quest_task_04_des = "quest_task_04_des";
		public const string quest_task_04_name = "quest_task_04_name";
		public const string quest_task_05_des = "quest_task_05_des";
		public const string quest_task_05_name = "quest_task_05_name";
		public const string quest_task_06_des = "quest_task_06_des";
		public const string quest_task_06_name = "quest_task_06_name";
		public const string quest_task_07_des = "quest_task_07_des";
		public const string quest_task_07_name = "quest_task_07_name";
		public const string quest_task_08_des = "quest_task_08_des";
		public const string quest_task_08_name = "quest_task_08_name";
		public const string quest_task_09_des = "quest_task_09_des";
		public const string quest_task_09_name = "quest_task_09_name";
		public const string quest_task_10_des = "quest_task_10_des";
		public const string quest_task_10_name = "quest_task_10_name";
		public const string quest_task_11_des = "quest_task_11_des";
		public const string quest_task_11_name = "quest_task_11_name";
		public const string quest_task_12_des = "quest_task_12_des";
		public const string quest_task_12_name = "quest_task_12_name";
		public const string key_complete = "key_complete";
		public const string key_go = "key_go";
		public const string key_claim = "key_claim";
		/// <summary>
		/// The adTech_ keys use camelCase in the prefix and snake_case after it, so copy the exact
		/// spelling, for example adTech_des_hp.
		/// </summary>
		public const string adTech_des_damage = "adTech_des_damage";
		public const string adTech_des_hp = "adTech_des_hp";
		public const string adTech_des_rating = "adTech_des_rating";
		public const string adTech_des_skill = "adTech_des_skill";
		public const string adTech_buy_pack = "adTech_buy_pack";
		public const string key_retry = "key_retry";
		public const string shop_container_open_tip = "shop_container_open_tip";
		public const string key_congratulation = "key_congratulation";
		/// <summary>
		/// Skill upgrade descriptions cover 01 to 12 but are not listed in numeric order (04
		/// precedes 03, and 09, 08, 07 run backwards), so look a number up by name, not position.
		/// </summary>
		public const string info_skill_new_upgrade_01 = "info_skill_new_upgrade_01";
		public const string info_skill_new_upgrade_02 = "info_skill_new_upgrade_02";
		public const string info_skill_new_upgrade_04 = "info_skill_new_upgrade_04";
		public const string info_skill_new_upgrade_03 = "info_skill_new_upgrade_03";
		public const string info_skill_new_upgrade_05 = "info_skill_new_upgrade_05";
		public const string info_skill_new_upgrade_06 = "info_skill_new_upgrade_06";
		public const string info_skill_new_upgrade_09 = "info_skill_new_upgrade_09";
		public const string info_skill_new_upgrade_08 = "info_skill_new_upgrade_08";
		public const string info_skill_new_upgrade_07 = "info_skill_new_upgrade_07";
		public const string info_skill_new_upgrade_10 = "info_skill_new_upgrade_10";
		public const string info_skill_new_upgrade_11 = "info_skill_new_upgrade_11";
		public const string info_skill_new_upgrade_12 = "info_skill_new_upgrade_12";
		/// <summary>
		/// Skill upgrade titles use the separate info_skill_title_new_upgrade_ prefix and are
		/// listed from 12 down to 01.
		/// </summary>
		public const string info_skill_title_new_upgrade_12 = "info_skill_title_new_upgrade_12";
		public const string info_skill_title_new_upgrade_11 = "info_skill_title_new_upgrade_11";
		public const string info_skill_title_new_upgrade_10 = "info_skill_title_new_upgrade_10";
		public const string info_skill_title_new_upgrade_09 = "info_skill_title_new_upgrade_09";
		public const string info_skill_title_new_upgrade_08 = "info_skill_title_new_upgrade_08";
		public const string info_skill_title_new_upgrade_07 = "info_skill_title_new_upgrade_07";
		public const string info_skill_title_new_upgrade_06 = "info_skill_title_new_upgrade_06";
		public const string info_skill_title_new_upgrade_05 = "info_skill_title_new_upgrade_05";
		public const string info_skill_title_new_upgrade_04 = "info_skill_title_new_upgrade_04";
		public const string info_skill_title_new_upgrade_03 = "info_skill_title_new_upgrade_03";
		public const string info_skill_title_new_upgrade_02 = "info_skill_title_new_upgrade_02";
		public const string info_skill_title_new_upgrade_01 = "info_skill_title_new_upgrade_01";
		/// <summary>
		/// key_not_enough_gold and key_not_enough_gem sit apart from key_not_enough_item, which is
		/// declared near the top.
		/// </summary>
		public const string key_not_enough_gold = "key_not_enough_gold";
		public const string key_not_enough_gem = "key_not_enough_gem";
		public const string event_title_carnival = "event_title_carnival";
		public const string event_title_christmas = "event_title_christmas";
		public const string event_title_lunarnewyear = "event_title_lunarnewyear";
		/// <summary>
		/// The info_mini_ group has plain keys for gold, gem, wingman, aircraft and container;
		/// _golden_title and _golden_des forms exist for wingman, aircraft and device, and device
		/// has no plain key.
		/// </summary>
		public const string info_mini_gold = "info_mini_gold";
		public const string info_mini_gem = "info_mini_gem";
		public const string info_mini_wingman = "info_mini_wingman";
		public const string info_mini_wingman_golden_des = "info_mini_wingman_golden_des";
		public const string info_mini_wingman_golden_title = "info_mini_wingman_golden_title";
		public const string info_mini_aircraft_golden_title = "info_mini_aircraft_golden_title";
		public const string info_mini_aircraft_golden_des = "info_mini_aircraft_golden_des";
		public const string info_mini_aircraft = "info_mini_aircraft";
		public const string info_mini_container = "info_mini_container";
		public const string info_mini_device_golden_des = "info_mini_device_golden_des";
		public const string info_mini_device_golden_title = "info_mini_device_golden_title";
	}
}

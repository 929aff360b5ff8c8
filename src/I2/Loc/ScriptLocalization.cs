// This is auto-generated script to contain all the localized terms as properties.
// Can reference localized terms in scripts as ScriptLocalization.Touch_to_Start 
namespace I2.Loc
{
    /// <summary>
    /// Static read-only properties, one per localization term. Each getter passes a string literal
    /// equal to its own name to LocalizationManager.GetTranslation and returns that call's result
    /// with no field or cache in between, so every read repeats the lookup. The compiler does not
    /// tie a property to its key: renaming a property leaves the key untouched, and changing a key
    /// means editing the literal by hand.
    /// </summary>
    public static class ScriptLocalization 
    {
	     /// <summary>
	     /// FontTextMesh goes through the same GetTranslation call as the text terms, with the key
	     /// "FontTextMesh". This class does nothing font-specific with the returned string.
	     /// </summary>
	     public static string FontTextMesh
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("FontTextMesh");
	        }
	    }
	
	     /// <summary>
	     /// key_days_left and key_end_time, the getter after it, take no arguments. Any count or
	     /// time shown beside them has to be joined to the returned text by the caller.
	     /// </summary>
	     public static string key_days_left
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_days_left");
	        }
	    }
	
	     public static string key_end_time
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_end_time");
	        }
	    }
	
	     /// <summary>
	     /// event_up_to_item and event_description return the term text as GetTranslation gives it.
	     /// Since the getters have no parameters, merging values into that text is left to the
	     /// caller.
	     /// </summary>
	     public static string event_up_to_item
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("event_up_to_item");
	        }
	    }
	
	     public static string event_description
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("event_description");
	        }
	    }
	
	     /// <summary>
	     /// unlock_slot_des_3 is a fixed getter for one numbered key. Code that starts from a slot
	     /// number must map the number to this property itself, or build the key string and call
	     /// GetTranslation directly.
	     /// </summary>
	     public static string unlock_slot_des_3
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("unlock_slot_des_3");
	        }
	    }
	
	     /// <summary>
	     /// key_on and key_off are separate getters. The class does not choose between them, so the
	     /// caller reads whichever one matches the current state.
	     /// </summary>
	     public static string key_on
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_on");
	        }
	    }
	
	     public static string key_off
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_off");
	        }
	    }
	
	     /// <summary>
	     /// key_price_upgrade_gold and key_price_upgrade_promote differ only in their literal.
	     /// Swapping the two strings would swap the displayed texts with no compile error, because
	     /// the compiler sees only strings.
	     /// </summary>
	     public static string key_price_upgrade_gold
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_price_upgrade_gold");
	        }
	    }
	
	     public static string key_price_upgrade_promote
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_price_upgrade_promote");
	        }
	    }
	
	     /// <summary>
	     /// key_spread_attack and key_focus_attack pair with key_spread_attack_des and
	     /// key_focus_attack_des further down. Each of the four getters fetches its own key
	     /// independently, so the name and description of one attack are two separate lookups.
	     /// </summary>
	     public static string key_spread_attack
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_spread_attack");
	        }
	    }
	
	     public static string key_focus_attack
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_focus_attack");
	        }
	    }
	
	     /// <summary>
	     /// key_not_enough_item, key_not_enough_gold and key_not_enough_gem are three keys rather
	     /// than one term with a resource argument. A new resource therefore needs its own getter
	     /// and key.
	     /// </summary>
	     public static string key_not_enough_item
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_not_enough_item");
	        }
	    }
	
	     public static string key_focus_attack_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_focus_attack_des");
	        }
	    }
	
	     public static string key_spread_attack_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_spread_attack_des");
	        }
	    }
	
	     /// <summary>
	     /// key_max_upgrade, like every getter here, is a static property with no backing field.
	     /// Reading it inside a loop performs one GetTranslation call per iteration.
	     /// </summary>
	     public static string key_max_upgrade
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_max_upgrade");
	        }
	    }
	
	     /// <summary>
	     /// key_item_gold and key_item_gem are plain name lookups. Amounts shown with them come
	     /// from elsewhere and are not part of the key.
	     /// </summary>
	     public static string key_item_gold
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_item_gold");
	        }
	    }
	
	     public static string key_item_gem
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_item_gem");
	        }
	    }
	
	     /// <summary>
	     /// key_craft follows the same single-call pattern: the literal "key_craft" is handed to
	     /// GetTranslation unchanged.
	     /// </summary>
	     public static string key_craft
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_craft");
	        }
	    }
	
	     /// <summary>
	     /// The modegame_bombarding and modegame_protect terms each have a _title key and a
	     /// _des_mission key. The getters for the protect mode list the description before the
	     /// title; the order of declarations here has no effect on any lookup.
	     /// </summary>
	     public static string modegame_bombarding_title
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("modegame_bombarding_title");
	        }
	    }
	
	     public static string modegame_bombarding_des_mission
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("modegame_bombarding_des_mission");
	        }
	    }
	
	     public static string modegame_protect_des_mission
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("modegame_protect_des_mission");
	        }
	    }
	
	     public static string modegame_protect_title
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("modegame_protect_title");
	        }
	    }
	
	     /// <summary>
	     /// key_play and ui_playgame_title are distinct keys, so a button label and a screen title
	     /// can hold different text even when they read alike.
	     /// </summary>
	     public static string key_play
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_play");
	        }
	    }
	
	     public static string ui_playgame_title
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("ui_playgame_title");
	        }
	    }
	
	     /// <summary>
	     /// key_reset_time, key_ready, key_sold, key_waiting and key_done are standalone status
	     /// words, each fetched with its own literal.
	     /// </summary>
	     public static string key_reset_time
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_reset_time");
	        }
	    }
	
	     public static string key_ready
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_ready");
	        }
	    }
	
	     public static string key_sold
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_sold");
	        }
	    }
	
	     public static string key_waiting
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_waiting");
	        }
	    }
	
	     public static string key_done
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_done");
	        }
	    }
	
	     /// <summary>
	     /// shop_container_supply_name_1 to _3 are three fixed getters. To get the name for index 2
	     /// from a number, the caller must pick shop_container_supply_name_2 itself or build
	     /// "shop_container_supply_name_" + 2 and call GetTranslation directly.
	     /// </summary>
	     public static string shop_container_supply_name_1
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("shop_container_supply_name_1");
	        }
	    }
	
	     public static string shop_container_supply_name_2
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("shop_container_supply_name_2");
	        }
	    }
	
	     public static string shop_container_supply_name_3
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("shop_container_supply_name_3");
	        }
	    }
	
	     /// <summary>
	     /// quest_task_01 to quest_task_12 each have a _des and a _name getter, 24 in all, with the
	     /// number zero-padded to two digits. A key built for quest 7 must therefore read
	     /// "quest_task_07_name", not "quest_task_7_name".
	     /// </summary>
	     public static string quest_task_01_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_01_des");
	        }
	    }
	
	     public static string quest_task_01_name
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_01_name");
	        }
	    }
	
	     public static string quest_task_02_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_02_des");
	        }
	    }
	
	     public static string quest_task_02_name
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_02_name");
	        }
	    }
	
	     public static string quest_task_03_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_03_des");
	        }
	    }
	
	     public static string quest_task_03_name
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_03_name");
	        }
	    }
	
	     public static string quest_task_04_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_04_des");
	        }
	    }
	
	     public static string quest_task_04_name
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_04_name");
	        }
	    }
	
	     public static string quest_task_05_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_05_des");
	        }
	    }
	
	     public static string quest_task_05_name
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_05_name");
	        }
	    }
	
	     public static string quest_task_06_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_06_des");
	        }
	    }
	
	     public static string quest_task_06_name
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_06_name");
	        }
	    }
	
	     public static string quest_task_07_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_07_des");
	        }
	    }
	
	     public static string quest_task_07_name
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_07_name");
	        }
	    }
	
	     public static string quest_task_08_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_08_des");
	        }
	    }
	
	     public static string quest_task_08_name
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_08_name");
	        }
	    }
	
	     public static string quest_task_09_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_09_des");
	        }
	    }
	
	     public static string quest_task_09_name
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_09_name");
	        }
	    }
	
	     /// <summary>
	     /// From quest_task_10 on, the numbers already have two digits, so no padding is added; 10,
	     /// 11 and 12 appear in the keys as written.
	     /// </summary>
	     public static string quest_task_10_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_10_des");
	        }
	    }
	
	     public static string quest_task_10_name
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_10_name");
	        }
	    }
	
	     public static string quest_task_11_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_11_des");
	        }
	    }
	
	     public static string quest_task_11_name
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_11_name");
	        }
	    }
	
	     public static string quest_task_12_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_12_des");
	        }
	    }
	
	     public static string quest_task_12_name
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("quest_task_12_name");
	        }
	    }
	
	     /// <summary>
	     /// key_complete, key_go and key_claim are separate labels. Showing one state or another is
	     /// decided by the caller, not by this class.
	     /// </summary>
	     public static string key_complete
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_complete");
	        }
	    }
	
	     public static string key_go
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_go");
	        }
	    }
	
	     public static string key_claim
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_claim");
	        }
	    }
	
	     /// <summary>
	     /// The adTech_ keys keep their mixed casing, because the literal is passed to
	     /// GetTranslation exactly as written in each getter.
	     /// </summary>
	     public static string adTech_des_damage
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("adTech_des_damage");
	        }
	    }
	
	     public static string adTech_des_hp
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("adTech_des_hp");
	        }
	    }
	
	     public static string adTech_des_rating
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("adTech_des_rating");
	        }
	    }
	
	     public static string adTech_des_skill
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("adTech_des_skill");
	        }
	    }
	
	     public static string adTech_buy_pack
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("adTech_buy_pack");
	        }
	    }
	
	     /// <summary>
	     /// key_retry, shop_container_open_tip and key_congratulation are single lookups with no
	     /// dependence on one another.
	     /// </summary>
	     public static string key_retry
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_retry");
	        }
	    }
	
	     public static string shop_container_open_tip
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("shop_container_open_tip");
	        }
	    }
	
	     public static string key_congratulation
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_congratulation");
	        }
	    }
	
	     /// <summary>
	     /// info_skill_new_upgrade_01 to _12 hold the descriptions, and
	     /// info_skill_title_new_upgrade_01 to _12 hold the matching titles. The getters are
	     /// declared out of numeric order, with 04 before 03, 09 before 08 and the titles running
	     /// from 12 down to 01, but each names its own key, so the order changes nothing.
	     /// </summary>
	     public static string info_skill_new_upgrade_01
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_new_upgrade_01");
	        }
	    }
	
	     public static string info_skill_new_upgrade_02
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_new_upgrade_02");
	        }
	    }
	
	     public static string info_skill_new_upgrade_04
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_new_upgrade_04");
	        }
	    }
	
	     public static string info_skill_new_upgrade_03
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_new_upgrade_03");
	        }
	    }
	
	     public static string info_skill_new_upgrade_05
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_new_upgrade_05");
	        }
	    }
	
	     public static string info_skill_new_upgrade_06
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_new_upgrade_06");
	        }
	    }
	
	     public static string info_skill_new_upgrade_09
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_new_upgrade_09");
	        }
	    }
	
	     public static string info_skill_new_upgrade_08
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_new_upgrade_08");
	        }
	    }
	
	     public static string info_skill_new_upgrade_07
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_new_upgrade_07");
	        }
	    }
	
	     public static string info_skill_new_upgrade_10
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_new_upgrade_10");
	        }
	    }
	
	     public static string info_skill_new_upgrade_11
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_new_upgrade_11");
	        }
	    }
	
	     public static string info_skill_new_upgrade_12
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_new_upgrade_12");
	        }
	    }
	
	     /// <summary>
	     /// Each title getter shares its numeric suffix with a description getter above; for
	     /// example, info_skill_title_new_upgrade_12 goes with info_skill_new_upgrade_12. Keeping
	     /// the suffixes aligned is what lets callers pair them.
	     /// </summary>
	     public static string info_skill_title_new_upgrade_12
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_title_new_upgrade_12");
	        }
	    }
	
	     public static string info_skill_title_new_upgrade_11
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_title_new_upgrade_11");
	        }
	    }
	
	     public static string info_skill_title_new_upgrade_10
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_title_new_upgrade_10");
	        }
	    }
	
	     public static string info_skill_title_new_upgrade_09
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_title_new_upgrade_09");
	        }
	    }
	
	     public static string info_skill_title_new_upgrade_08
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_title_new_upgrade_08");
	        }
	    }
	
	     public static string info_skill_title_new_upgrade_07
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_title_new_upgrade_07");
	        }
	    }
	
	     public static string info_skill_title_new_upgrade_06
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_title_new_upgrade_06");
	        }
	    }
	
	     public static string info_skill_title_new_upgrade_05
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_title_new_upgrade_05");
	        }
	    }
	
	     public static string info_skill_title_new_upgrade_04
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_title_new_upgrade_04");
	        }
	    }
	
	     public static string info_skill_title_new_upgrade_03
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_title_new_upgrade_03");
	        }
	    }
	
	     public static string info_skill_title_new_upgrade_02
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_title_new_upgrade_02");
	        }
	    }
	
	     public static string info_skill_title_new_upgrade_01
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_skill_title_new_upgrade_01");
	        }
	    }
	
	     public static string key_not_enough_gold
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_not_enough_gold");
	        }
	    }
	
	     public static string key_not_enough_gem
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("key_not_enough_gem");
	        }
	    }
	
	     /// <summary>
	     /// event_title_carnival, event_title_christmas and event_title_lunarnewyear are three
	     /// fixed getters. Supporting another event title means adding a property and its key; it
	     /// does not go through a shared parameter.
	     /// </summary>
	     public static string event_title_carnival
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("event_title_carnival");
	        }
	    }
	
	     public static string event_title_christmas
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("event_title_christmas");
	        }
	    }
	
	     public static string event_title_lunarnewyear
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("event_title_lunarnewyear");
	        }
	    }
	
	     /// <summary>
	     /// The info_mini_ terms cover gold, gem, wingman, aircraft, container and device. The
	     /// golden variants come as _title and _des pairs, and each member of a pair is looked up
	     /// with its own literal.
	     /// </summary>
	     public static string info_mini_gold
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_mini_gold");
	        }
	    }
	
	     public static string info_mini_gem
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_mini_gem");
	        }
	    }
	
	     public static string info_mini_wingman
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_mini_wingman");
	        }
	    }
	
	     public static string info_mini_wingman_golden_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_mini_wingman_golden_des");
	        }
	    }
	
	     public static string info_mini_wingman_golden_title
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_mini_wingman_golden_title");
	        }
	    }
	
	     public static string info_mini_aircraft_golden_title
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_mini_aircraft_golden_title");
	        }
	    }
	
	     public static string info_mini_aircraft_golden_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_mini_aircraft_golden_des");
	        }
	    }
	
	     public static string info_mini_aircraft
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_mini_aircraft");
	        }
	    }
	
	     public static string info_mini_container
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_mini_container");
	        }
	    }
	
	     public static string info_mini_device_golden_des
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_mini_device_golden_des");
	        }
	    }
	
	     public static string info_mini_device_golden_title
	    {
	        get
	        {
	             return LocalizationManager.GetTranslation ("info_mini_device_golden_title");
	        }
	    }
	
    }
}

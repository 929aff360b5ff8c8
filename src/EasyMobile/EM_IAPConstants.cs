/*
 * Holds in-app purchase product identifiers as string constants, one per product, so callers name
 * a product through a compile-checked identifier instead of a literal. Each value is its
 * constant's name without the Product_ prefix, so Product_package_gem_1 is "package_gem_1". Being
 * const, the values are copied into referencing code at compile time, so changing one only reaches
 * callers once they are rebuilt.
 */
namespace EasyMobile
{
    // NOTE: all string constants that correspond to JSON property keys should be placed here,
    // EXCEPT those which are also used as prefabs names (e.g. notifications settings)

    /// <summary>
    /// IAP constants.
    /// </summary>
    public static class EM_IAPConstants
    {
        /// <summary>
        /// Constants are in no particular order; related packages such as the gem tiers and their
        /// sale_off variants are spread through the list, so find one by name rather than position.
        /// </summary>
        public const string Product_package_combat_energy_1 = "package_combat_energy_1";
        public const string Product_package_gem_4_sale_off = "package_gem_4_sale_off";
        public const string Product_package_supply_pack_3_not_sale = "package_supply_pack_3_not_sale";
        public const string Product_package_gem_6_sale_off = "package_gem_6_sale_off";
        /// <summary>
        /// The xmas bell packages run 1 to 3, and the xmas wingman, aircraft and device IDs mirror
        /// the combat wingman, aircraft and device IDs declared elsewhere in the list.
        /// </summary>
        public const string Product_package_xmas_bell_1 = "package_xmas_bell_1";
        public const string Product_package_xmas_bell_2 = "package_xmas_bell_2";
        public const string Product_package_starter_pack = "package_starter_pack";
        public const string Product_package_gem_2 = "package_gem_2";
        public const string Product_package_gem_5_sale_off = "package_gem_5_sale_off";
        public const string Product_package_xmas_wingman = "package_xmas_wingman";
        /// <summary>
        /// The gem tiers run 1 to 6; tiers 2 to 6 also have a sale_off variant, while tier 1 has
        /// only its plain ID.
        /// </summary>
        public const string Product_package_gem_1 = "package_gem_1";
        public const string Product_package_gem_2_sale_off = "package_gem_2_sale_off";
        public const string Product_package_gem_3 = "package_gem_3";
        public const string Product_package_real_premium_status_sale_off = "package_real_premium_status_sale_off";
        public const string Product_package_gem_5 = "package_gem_5";
        public const string Product_package_gem_4 = "package_gem_4";
        public const string Product_package_gem_6 = "package_gem_6";
        public const string Product_package_xmas_bell_3 = "package_xmas_bell_3";
        public const string Product_package_combat_wingman = "package_combat_wingman";
        public const string Product_package_supply_pack_3_sale_off = "package_supply_pack_3_sale_off";
        public const string Product_package_five_star_offer_original_1 = "package_five_star_offer_original_1";
        public const string Product_package_five_star_offer_sale_1 = "package_five_star_offer_sale_1";
        /// <summary>
        /// Supply pack IDs come in plain, sale_off and not_sale forms, and not every pack number
        /// has all three.
        /// </summary>
        public const string Product_package_supply_pack_1 = "package_supply_pack_1";
        public const string Product_package_combat_aircraft = "package_combat_aircraft";
        public const string Product_package_supply_pack_2 = "package_supply_pack_2";
        public const string Product_package_gem_3_sale_off = "package_gem_3_sale_off";
        public const string Product_package_supply_pack_1_not_sale = "package_supply_pack_1_not_sale";
        public const string Product_package_combat_device = "package_combat_device";
        public const string Product_package_xmas_aircraft = "package_xmas_aircraft";
        /// <summary>
        /// package_real_premium_status and package_premium_status are distinct strings, so code
        /// must name the one it means.
        /// </summary>
        public const string Product_package_real_premium_status = "package_real_premium_status";
        public const string Product_package_xmas_device = "package_xmas_device";
        public const string Product_package_premium_status = "package_premium_status";
        public const string Product_package_starter_pack_not_sale = "package_starter_pack_not_sale";
        public const string Product_package_supply_pack_2_sale_off = "package_supply_pack_2_sale_off";
        public const string Product_package_combat_energy_2 = "package_combat_energy_2";
        public const string Product_package_combat_energy_3 = "package_combat_energy_3";
    }
}

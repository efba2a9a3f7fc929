/*
 * Names the game's commands and replies are read under by the wrappers (GameControl.RatesAndCommanders.cs,
 * BattleData, Battlefield, UseArmorItem, BattleAction): each name is its own key. MyString answers its messages the way the
 * placeholder table does (the id as text).
 */
namespace DraneTro.rControls
{
    /// <summary>Field names of an armour record (GameControl.UseArmorItem.cs).</summary>
    internal static class InfoKeys
    {
        public const string id = "id", uid = "uid", sid = "sid", hid = "hid", armorid = "armorid", name = "name",
            level = "level", type = "type", part = "part", strong_level = "strong_level", hp = "hp", hp_max = "hp_max",
            ori_hp_max = "ori_hp_max", strong_value = "strong_value", value = "value", box_drop = "box_drop",
            attribute = "attribute", best_quality = "best_quality", strong_times = "strong_times",
            active_special = "active_special", deified = "deified", embed_holes = "embed_holes",
            embed_pearls = "embed_pearls", hero_level = "hero_level", inuse = "inuse", battle_drop = "battle_drop",
            combine_level = "combine_level", special = "special", bid = "bid", tieid = "tieid";
    }

    /// <summary>Command names of the city and hero requests (GameControl.RatesAndCommanders.cs).</summary>
    internal static class C
    {
        public const string set_city_product_rate = "set_city_product_rate", upgradeHero = "upgradeHero",
            set_hero_name = "set_hero_name", jiejiao = "jiejiao";
    }

    /// <summary>Command name of the battlefield requests (GameControl.Battlefield.cs).</summary>
    internal static class global_commandEnum
    {
        public const string pvpBattle = "pvpBattle";
    }

    /// <summary>Command names of the battle query (GameControl.BattleData.cs).</summary>
    internal static class CF3Configs
    {
        public const string CFG_spell_getBattle = "CFG_spell_getBattle", GF3_spell_getBattle = "GF3_spell_getBattle";
    }

    /// <summary>Field names of the beacon-battle replies (GameControl_BattleAction.cs).</summary>
    internal static class ZZ
    {
        public const string FenghuoCityPID = "FenghuoCityPID", FenghuoCityGID = "FenghuoCityGID",
            FenghuoArmHero_posX = "FenghuoArmHero_posX", FenghuoArmHero_posY = "FenghuoArmHero_posY",
            FenghuoArmHero_name = "FenghuoArmHero_name", FenghuoArmHero_pType = "FenghuoArmHero_pType";
    }

    /// <summary>The wrappers' fixed messages, looked up by number.</summary>
    internal static class MyString
    {
        public static string getStr(int id)
        {
            return id.ToString();
        }
    }
}

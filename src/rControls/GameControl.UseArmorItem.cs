/*
 * Sends a request to use a stocked equipment item and, on success, turns the server's reply into
 * an Armor describing the resulting piece of gear. Both overloads pass a code chosen from
 * hollIndex, the item, city and mysid to sendGlobalCommand1 under the "puse" command. They then
 * accept the reply only if it is a non-empty object array whose first element is an ASObject. The
 * second overload also sends cr and a delay value and passes gid as text. On any failure rarmo
 * stays null and false is returned with err set.
 */
namespace DraneTro.rControls;

using FluorineFx;
using DraneTro.rObjects;
using System.Web;
using System.Windows.Forms;

internal partial class GameControl : UserControl
{
    public int sid;

    /// <summary>
    /// Uses item gid from city cityid toward slot hollIndex; the command code depends only on
    /// hollIndex.
    /// </summary>
    public bool useTypeGoods(int cityid, int hollIndex, int mysid, int gid, out Armor? rarmo, out string err)
    {
        var rs = false;
        rarmo = null;
        err = "";
        object? rst = null;
        // For example, hollIndex 0 or 1, or any negative value, sends 24, while hollIndex 2 sends
        // 25.
        var tid = 24;
        if (!(hollIndex <= 1)) tid = 25;
        // When the call fails, its err is passed on unchanged and rarmo remains null.
        if (!sendGlobalCommand1("868c6f08c817f", "puse", out rst, out err, tid, gid, cityid, mysid, hollIndex)) return false;

        // A null, empty or differently shaped reply is rejected here even though the call itself
        // succeeded.
        if (!(rst is object[] rstarray && rstarray.Length > 0 && rstarray[0] is ASObject data))
        {
            // E0 marks a reply with no readable gear record, as opposed to a failed call.
            err = "E0";
            return false;
        }

        rs = true;
        // Every field is read from the same first ASObject and converted with AP.INT or AP.STR.
        rarmo = new Armor
        {
            hid = AP.INT(data[InfoKeys.hid]),
            id = AP.INT(data[InfoKeys.id]),
            armorid = AP.INT(data[InfoKeys.armorid]),
            uid = AP.INT(data[InfoKeys.uid]),
            sid = AP.INT(data[InfoKeys.sid]),
            bid = AP.INT(data[InfoKeys.bid]),
            part = AP.INT(data[InfoKeys.part]),
            level = AP.INT(data[InfoKeys.level]),
            hero_level = AP.INT(data[InfoKeys.hero_level]),
            name = AP.STR(data[InfoKeys.name]),
            attribute = AP.STR(data[InfoKeys.attribute]),
            special = AP.STR(data[InfoKeys.special]),
            active_special = AP.INT(data[InfoKeys.active_special]),
            embed_holes = AP.STR(data[InfoKeys.embed_holes]),
            embed_pearls = AP.STR(data[InfoKeys.embed_pearls]),
            strong_value = AP.INT(data[InfoKeys.strong_value]),
            strong_level = AP.INT(data[InfoKeys.strong_level]),
            strong_times = AP.INT(data[InfoKeys.strong_times]),
            combine_level = AP.INT(data[InfoKeys.combine_level]),
            best_quality = AP.STR(data[InfoKeys.best_quality]),
            hp = AP.INT(data[InfoKeys.hp]),
            value = AP.INT(data[InfoKeys.value]),
            hp_max = AP.INT(data[InfoKeys.hp_max]),
            ori_hp_max = AP.INT(data[InfoKeys.ori_hp_max]),
            type = AP.INT(data[InfoKeys.type]),
            deified = AP.STR(data[InfoKeys.deified]),
            inuse = AP.INT(data[InfoKeys.inuse]),
            tieid = AP.INT(data[InfoKeys.tieid]),
            battle_drop = AP.INT(data[InfoKeys.battle_drop]),
            box_drop = AP.INT(data[InfoKeys.box_drop]),
        };

        return rs;
    }

    /// <summary>
    /// Differs from the other overload by sending code 26, gid as a string, cr and a delay value.
    /// </summary>
    public bool useTypeGoods(int cityid, int hollIndex, int mysid, int gid, int cr, out Armor? rarmo, out string err)
    {
        var rs = false;
        rarmo = null;
        err = "";
        object? rst = null;
        var tid = 26;
        // This treats slots up to 3 as hero slots when picking the delay below.
        var inHero = hollIndex <= 3;
        object[]? rstarray = null;
        // For example, cr 0 gives 1 for any slot, cr 2 with hollIndex 3 gives 8, and cr 2 with
        // hollIndex 5 keeps 500.
        var delay1 = 500;
        if (cr == 0) delay1 = 1;
        else if (inHero) delay1 = 8;
        var gid2 = gid.ToString();
        // Here rs holds the call result, so a later true return comes from this send.
        rs = sendGlobalCommand1("868c6f08c817f", "puse", out rst, out err, tid, gid2, cityid, mysid, hollIndex, cr, delay1);
        if (!rs) return false;

        rstarray = rst as object[];
        // Applies the same shape check as the first overload.
        if (rstarray == null || rstarray.Length < 1 || !(rstarray[0] is ASObject data))
        {
            err = "E0";
            return false;
        }

        rarmo = new Armor
        {
            hid = AP.INT(data[InfoKeys.hid]),
            id = AP.INT(data[InfoKeys.id]),
            armorid = AP.INT(data[InfoKeys.armorid]),
            uid = AP.INT(data[InfoKeys.uid]),
            sid = AP.INT(data[InfoKeys.sid]),
            bid = AP.INT(data[InfoKeys.bid]),
            part = AP.INT(data[InfoKeys.part]),
            level = AP.INT(data[InfoKeys.level]),
            hero_level = AP.INT(data[InfoKeys.hero_level]),
            name = AP.STR(data[InfoKeys.name]),
            attribute = AP.STR(data[InfoKeys.attribute]),
            special = AP.STR(data[InfoKeys.special]),
            active_special = AP.INT(data[InfoKeys.active_special]),
            embed_holes = AP.STR(data[InfoKeys.embed_holes]),
            embed_pearls = AP.STR(data[InfoKeys.embed_pearls]),
            strong_value = AP.INT(data[InfoKeys.strong_value]),
            strong_level = AP.INT(data[InfoKeys.strong_level]),
            strong_times = AP.INT(data[InfoKeys.strong_times]),
            combine_level = AP.INT(data[InfoKeys.combine_level]),
            best_quality = AP.STR(data[InfoKeys.best_quality]),
            hp = AP.INT(data[InfoKeys.hp]),
            value = AP.INT(data[InfoKeys.value]),
            hp_max = AP.INT(data[InfoKeys.hp_max]),
            ori_hp_max = AP.INT(data[InfoKeys.ori_hp_max]),
            type = AP.INT(data[InfoKeys.type]),
            deified = AP.STR(data[InfoKeys.deified]),
            inuse = AP.INT(data[InfoKeys.inuse]),
            tieid = AP.INT(data[InfoKeys.tieid]),
            battle_drop = AP.INT(data[InfoKeys.battle_drop]),
            box_drop = AP.INT(data[InfoKeys.box_drop]),
        };

        return rs;
    }
}

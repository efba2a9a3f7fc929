/*
 * Wraps calls to remote game services for a hero's armor, repairs, item composition and sale, and
 * treating wounded soldiers or turning them into prisoners. Each method sends one request through
 * sendGlobalCommand1 or sendDialogCommand and reports success as a bool with any error text in
 * err. getHeroArmor is the only one that reads the response in depth: it collects sid/value/name
 * entries from one slot of the reply and merges them, by sid, into Armor objects built from
 * another slot. The two soldier methods first look up the city's 校场 building and pass its id and a
 * grid position to the dialog command.
 */
using System;
using System.Collections.Generic;
using DraneTro;
using DraneTro.rObjects;
using FluorineFx;
using System.Collections;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        #region 部队_武器相关

        /// <summary>
        /// Returns the armor of hero hid; Armors is set to an empty list before any early return,
        /// so a caller gets a non-null list even on failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool getHeroArmor(int hid, out List<DraneTro.rObjects.Armor> Armors, out string err)
        {
            object result;
            object[] args;
            object[] list;
            List<ArmorTmp> Tmps;
            int i;
            Armors = new List<DraneTro.rObjects.Armor>();
            // On transport failure err keeps whatever sendGlobalCommand1 wrote, and the method
            // returns false with Armors still empty.
            if (!sendGlobalCommand1("ArmorService", "getHeroArmor", out result, out err, new object[] { hid })) return false;
            // The reply must be an object array with at least 9 slots, because slots 0, 1 and 8
            // are read below; otherwise false is returned and err is left as set by the call.
            if ((args = result as object[]) == null || args.Length < 9)
                return false;
            Tmps = new List<ArmorTmp>();
            // Slot 8 holds entries whose first element carries sid, value and name; entries that
            // are empty or not in that shape are skipped, and a missing slot just leaves the
            // lookup list empty.
            if (args[8] is object[])    //装备
            {
                list = args[8] as object[];
                for (i = 0; i < list.Length; i++)
                {
                    object[] item = list[i] as object[];
                    if (item == null || item.Length <= 0 || !(item[0] is ASObject))
                        continue;
                    ASObject Tmp = item[0] as ASObject;
                    ArmorTmp tmp = new ArmorTmp();
                    tmp.sid = AP.INT(Tmp["sid"]);
                    tmp.value = AP.INT(Tmp["value"]);
                    tmp.name = AP.STR(Tmp["name"]);
                    Tmps.Add(tmp);
                }
            }
            // A reply for a different hero is rejected with an empty err, after the lookup list
            // has already been built.
            if (AP.INT(args[0]) != hid)
            {
                err = "";
                return false;
            }
            list = args[1] as object[];
            // Each ASObject in slot 1 becomes one Armor; elements that are not ASObject are
            // skipped, so the result can hold fewer items than slot 1.
            for (i = 0; i < list.Length; i++)
            {
                ASObject Tmp = list[i] as ASObject;
                if (Tmp == null)
                    continue;
                DraneTro.rObjects.Armor rarmo = new DraneTro.rObjects.Armor();
                rarmo.spart = AP.INT(Tmp["sPart"]);
                rarmo.sid = AP.INT(Tmp["sid"]);
                // Find returns the first lookup entry with the same sid, so if slot 8 repeats a
                // sid only the first one is used. For example, a lookup entry with sid 5, value 30
                // and name "X" gives an armor with sid 5 evalue 30 and ename "X", while an armor
                // with sid 7 and no match keeps the default evalue and ename.
                ArmorTmp At = Tmps.Find(new Predicate<ArmorTmp>(
                    delegate(ArmorTmp Ttmp)
                    {
                        return Ttmp.sid == rarmo.sid;
                    }
                  ));
                if (At != null)
                {
                    rarmo.evalue = At.value;
                    rarmo.ename = At.name;
                }
                rarmo.uid = AP.INT(Tmp["uid"]);
                rarmo.armorid = AP.INT(Tmp["armorid"]);
                rarmo.hp = AP.INT(Tmp["hp"]);
                rarmo.hp_max = AP.INT(Tmp["hp_max"]);
                rarmo.hid = AP.INT(Tmp["hid"]);
                rarmo.strong_level = AP.INT(Tmp["strong_level"]);
                rarmo.strong_value = AP.INT(Tmp["strong_value"]);
                rarmo.embed_pearls = AP.STR(Tmp["embed_pearls"]);
                rarmo.embed_holes = AP.STR(Tmp["embed_holes"]);
                rarmo.deified = AP.STR(Tmp["deified"]);
                rarmo.active_special = AP.INT(Tmp["active_special"]);
                rarmo.strong_times = AP.INT(Tmp["strong_times"]);
                rarmo.combine_level = AP.INT(Tmp["combine_level"]);
                rarmo.best_quality = AP.STR(Tmp["best_quality"]);
                rarmo.id = AP.INT(Tmp["id"]);
                rarmo.name = AP.STR(Tmp["name"]);
                rarmo.part = AP.INT(Tmp["part"]);
                rarmo.type = AP.INT(Tmp["type"]);
                rarmo.attribute = AP.STR(Tmp["attribute"]);
                rarmo.hero_level = AP.INT(Tmp["hero_level"]);
                rarmo.ori_hp_max = AP.INT(Tmp["ori_hp_max"]);
                rarmo.value = AP.INT(Tmp["value"]);
                rarmo.inuse = AP.INT(Tmp["inuse"]);
                rarmo.box_drop = AP.INT(Tmp["box_drop"]);
                rarmo.battle_drop = AP.INT(Tmp["battle_drop"]);
                rarmo.special = AP.STR(Tmp["special"]);
                rarmo.level = AP.INT(Tmp["level"]);
                rarmo.bid = AP.INT(Tmp["bid"]);
                rarmo.tieid = AP.INT(Tmp["tieid"]);
                Armors.Add(rarmo);
            }
            return true;
        }
        /// <summary>
        /// 维修装备
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="sid"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool repairArmor(int cid, int sid, out string err)
        {
            object result;
            // Only the success of the call matters; result is not read.
            if (!sendGlobalCommand1("ArmorService", "repairArmor", out result, out err, new object[] { cid, sid }))
            {
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// 维修战将上背包所有装备
        /// </summary>
        /// <param name="cid"></param>
        /// <param name="hid"></param>
        /// <param name="sids"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool repairAllArmor(int cid, int hid, List<int> sids, out string err)
        {
            object result = null;
            // The sids list is turned into one string by AP.getCidsStr before sending, along with
            // the city id and the hero id.
            if (!sendGlobalCommand1("ArmorService", "repairArmorByHeroID", out result, out err, new object[] { cid, hid, AP.getCidsStr(sids) })) return false;
            return true;
        }

        /// <summary>
        /// 合成装备
        /// </summary>
        /// <param name="gid"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool goodsCompose(int gid, out string err)
        {
            object result;
            // The server receives gid as a string, not an int.
            if (!sendGlobalCommand1("CopyService", "goodsCompose", out result, out err, new object[] { gid.ToString() }))
            {
                return false;
            }
            else
                return true;
        }
        /// <summary>
        /// 出售物品
        /// </summary>
        /// <param name="sellcid"></param>
        /// <param name="gid"></param>
        /// <param name="count"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool sellGoods(int sellcid, int gid, int count, out string err)
        {
            object result;
            // sellcid and count are sent as ints, but gid is sent as a string, matching
            // goodsCompose.
            if (!sendGlobalCommand1("CopyService", "sellGoods", out result, out err, new object[] { sellcid, gid.ToString(), count }))
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// 医馆治疗伤员
        /// </summary>
        /// <param name="rxc"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool cureWoundedSoldier(rxCity rxc, out string err)
        {
            rxBuild yi;
            object info;
            int state, type, index, time;
            err = "";
            // The command is tied to the 校场 building, so a city without one fails at once with a
            // fixed message and no request is sent.
            if ((yi = rxc.GetBuild(aBuild.校场)) == null)
            {
                err = "请身先校准！";
                return false;
            }
            // The position argument packs the building's coordinates as Y * 10 + X, so Y = 3 and X
            // = 4 give 34. Success needs both a dialog reply recognised by AP.IsCommandDialog and
            // an info value that is an object array; the other out values are discarded.
            if (AP.IsCommandDialog(sendDialogCommand("cureWoundedSoldier", yi.bid, yi.Y * 10 + yi.X, new ArrayList(), 6, true, rxc.cid), out state, out type, out index, out time, out info, out err)
                && (info as object[]) != null)
                return true;
            return false;
        }
        /// <summary>
        /// Uses the same steps as cureWoundedSoldier, including the 校场 check and the Y * 10 + X
        /// position, but sends the "transWoundedToPrisoner" command with a different numeric
        /// argument. Success again requires a recognised dialog reply whose info is an object
        /// array.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool acceptCaptiveSoldier(rxCity rxc, out string err)
        {
            rxBuild yi;
            object info;
            int state, type, index, time;
            err = "";
            if ((yi = rxc.GetBuild(aBuild.校场)) == null)
            {
                err = "请身先校准！";
                return false;
            }
            if (AP.IsCommandDialog(sendDialogCommand("transWoundedToPrisoner", yi.bid, yi.Y * 10 + yi.X, new ArrayList(), 10, true, rxc.cid), out state, out type, out index, out time, out info, out err)
                && (info as object[]) != null)
                return true;
            return false;
        }

        #endregion


    }
}

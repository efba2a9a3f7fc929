/*
 * Sends equipment requests to the game server through sendGlobalCommand1 and turns each result
 * into a bool, with the server's message passed back through err. loadUserActivedArmor reads the
 * reply as an array whose first element is the message and whose second is a list of FluorineFx
 * ASObject records, and copies each record into an Armor. The combine, refine, equip and take-off
 * calls judge success differently: some by the reply's shape or a flag in it, others only by
 * whether the send succeeded.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using DraneTro.rObjects;
using FluorineFx;

namespace DraneTro.rControls
{
    partial class GameControl
    {
        /// <summary>
        ///     获取当前激活的装备
        /// </summary>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool loadUserActivedArmor(out List<Armor> armorList, out string err)
        {
            object resp;
            // The trailing 0 is the only argument sent with the request; if the send fails,
            // armorList is null and err keeps whatever the send set.
            if (sendGlobalCommand1(AP.ARMOR_KRY, "getactivearmorlist", out resp, out err, 0) == false)
            {
                armorList = null;
                return false;
            }

            object[] resp0 = resp as object[];
            if (resp0 != null && resp0.Length > 0)
            {
                // The first element is taken as the message even when the reply is too short to
                // use, so a failed load can still pass it on.
                err = AP.STR(resp0[0]);
            }
            // The reply needs both the message and the item list; with only one element the method
            // returns false while err already holds that message.
            if (resp0 == null || resp0.Length < 2)
            {
                armorList = null;
                return false;
            }

            object[] list = resp0[1] as object[];
            if (list == null)
            {
                armorList = null;
                return false;
            }

            // The list starts empty, so a reply with an empty item list returns true with zero
            // items.
            armorList = new List<Armor>();

            for (int i = 0; i < list.Length; i++)
            {
                // Entries that are not ASObject records are skipped, so armorList can hold fewer
                // items than the reply.
                FluorineFx.ASObject rawData = list[i] as FluorineFx.ASObject;
                if (rawData == null)
                {
                    continue;
                }
                Armor armor = new Armor();

                // Each field is read by its AP property key and converted by AP.INT or AP.STR.
                armor.id = AP.INT(rawData[AP.PRO_ID]);
                armor.uid = AP.INT(rawData[AP.PRO_UID]);
                armor.sid = AP.INT(rawData[AP.PRO_SID]);
                armor.hid = AP.INT(rawData[AP.PRO_HID]);
                armor.armorid = AP.INT(rawData[AP.PRO_ARMORID]);
                armor.name = AP.STR(rawData[AP.PRO_NAME]);
                armor.level = AP.INT(rawData[AP.PRO_LEVEL]);
                armor.type = AP.INT(rawData[AP.PRTO_TYPE]);
                armor.part = AP.INT(rawData[AP.PRO_PART]);
                armor.strong_level = AP.INT(rawData[AP.PRO_STRONG_LEVEL]);
                armor.hp = AP.INT(rawData[AP.PRO_HP]);
                armor.hp_max = AP.INT(rawData[AP.PRO_HPMAX]);
                armor.ori_hp_max = AP.INT(rawData[AP.PRO_ORI_HP_MAX]);
                armor.strong_value = AP.INT(rawData[AP.PRO_STRONG_VALUE]);
                armor.value = AP.INT(rawData[AP.PRO_VALUE]);
                armor.box_drop = AP.INT(rawData[AP.PRO_BOXDROP]);
                armor.attribute = AP.STR(rawData[AP.PRO_ATTRIBUTE]);
                armor.best_quality = AP.STR(rawData[AP.PRO_BEST_QUALITY]);
                armor.strong_times = AP.INT(rawData[AP.PRO_STRONG_TIMES]);
                armor.active_special = AP.INT(rawData[AP.PRO_ACTIVE_SPECIAL]);
                armor.deified = AP.STR(rawData[AP.PRO_DEIFIED]);
                armor.embed_holes = AP.STR(rawData[AP.PRO_EMBED_HOLES]);
                armor.embed_pearls = AP.STR(rawData[AP.PRO_EMBED_PEARLS]);
                armor.hero_level = AP.INT(rawData[AP.PRO_HERO_LEVEL]);
                armor.inuse = AP.INT(rawData[AP.PRO_INUSE]);
                armor.battle_drop = AP.INT(rawData[AP.PRO_BATTLE_DROP]);
                armor.combine_level = AP.INT(rawData[AP.PRO_COMBINE_LEVEL]);
                armor.special = AP.STR(rawData[AP.PRO_SPECIAL]);
                armor.bid = AP.INT(rawData[AP.PRO_BID]);
                armor.tieid = AP.INT(rawData[AP.PRO_TIEID]);
                armorList.Add(armor);
            }
            return true;
        }

        /// <summary>
        ///     装备操作的行为
        /// </summary>
        /// <param name="headname"></param>
        /// <param name="opration"></param>
        /// <param name="err"></param>
        /// <param name="ss"></param>
        /// <returns></returns>
        public bool armorOpration(string headname, string opration, out string err, params object[] ss)
        {
            object resp;

            bool b = false;
            // The caller's operation name and the ss arguments are sent unchanged with the
            // ARMOR_KRY command; headname is never sent.
            if (sendGlobalCommand1(AP.ARMOR_KRY, opration, out resp, out err, ss))
            {
                object[] resp0 = resp as object[];
                // Any non-empty reply counts as success whatever it holds, and its first element
                // replaces err. An empty or non-array reply returns false, with err as the send
                // left it.
                if (resp0 != null && resp0.Length >= 1)
                {
                    err = AP.STR(resp0[0]);
                    b = true;
                }
                else
                {
                    b = false;
                }
            }
            return b;
        }

        /// <summary>
        ///     装备融合
        /// </summary>
        /// <param name="armorid1"></param>
        /// <param name="armorid2"></param>
        /// <param name="armorid3"></param>
        /// <returns></returns>
        public bool combineArmor(int armorid1, int armorid2, int armorid3, bool isUserDaoju, out string err)
        {
            object resp;

            bool b = false;
            // The arguments go in this order: armorid1, a literal 1, armorid2, armorid3, then
            // isUserDaoju as 1 or 0.
            if (sendGlobalCommand1("combine", "combine", out resp, out err, armorid1, 1, armorid2, armorid3, isUserDaoju ? 1 : 0))
            {
                object[] resp0 = resp as object[];
                if (resp0 != null && resp0.Length >= 1)
                {
                    // Success here needs the first reply element to equal 1. err is never replaced
                    // with reply content, so it keeps what the send set.
                    b = AP.INT(resp0[0]) == 1;
                }
                else
                {
                    b = false;
                }
            }

            return b;
        }

        /// <summary>
        ///     装备洗炼
        /// </summary>
        /// <param name="Xiliindex">0水晶，1灵晶，2龙晶</param>
        /// <param name="svid"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool doXilian(int Xiliindex, int svid, out string err)
        {
            object resp;

            bool b = false;
            // xiliid stays 0 when Xiliindex is outside 0 to 2, and the request is still sent with
            // that 0.
            int xiliid = 0;
            if (Xiliindex == 0)
            {
                xiliid = 12079;
            }
            else if (Xiliindex == 1)
            {
                xiliid = 12080;
            }
            else if (Xiliindex == 2)
            {
                xiliid = 12081;
            }

            // The index and its matching id are both sent, followed by svid.
            if (sendGlobalCommand1("combine", "xiliOne", out resp, out err, Xiliindex, xiliid, svid))
            {
                object[] resp0 = resp as object[];
                if (resp0 != null && resp0.Length >= 1)
                {
                    // As in armorOpration, any non-empty reply is success and its first element
                    // becomes the message.
                    err = AP.STR(resp0[0]);
                    b = true;
                }
                else
                {
                    b = false;
                }
            }
            else
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        ///     穿装备
        /// </summary>
        /// <param name="spartID"></param>
        /// <returns></returns>
        public bool equipArmor(int hid, int sid, int spartID, out string err)
        {
            object resp;

            bool b = false;
            // Success rests only on the send's result, and the reply is never read, so err holds
            // only what the send set.
            if (sendGlobalCommand1("equip", "equipArmor", out resp, out err, hid, sid, spartID))
            {
                b = true;
            }
            else
            {
                b = false;
            }

            return b;
        }

        /// <summary>
        ///     卸载装备
        /// </summary>
        /// <param name="hid"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        bool offloadArmor(int hid, int spart, out string err)
        {
            object resp;

            bool b = false;
            // Takes off the armor in slot spart for hid and, like equipArmor, ignores the reply.
            if (sendGlobalCommand1("equip", "offloadArmor", out resp, out err, hid, spart))
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        ///     卸载所有装备
        /// </summary>
        /// <returns></returns>
        public bool offloadAllArmor(int hid, out string err)
        {
            object resp;

            bool b = false;
            // Only hid is sent, with no slot argument; success again comes only from the send's
            // result.
            if (sendGlobalCommand1("equip", "offloadAllArmor", out resp, out err, hid))
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }
    }
}

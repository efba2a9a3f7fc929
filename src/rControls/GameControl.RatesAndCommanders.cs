/*
 * Sends the game-server requests this control makes for one city: setting production rates and
 * tax, upgrading commanders, granting them rewards, and reading the commander lists offered at the
 * inn. The setters and upgraders each pass their arguments to sendGlobalCommand1 with a command
 * constant and a path string, and reduce its result to a bool. getLargess only maps a commander's
 * loyalty and level to a reward type; largessHero sends that type's integer value. Both inn
 * readers find the inn building in the city and send it a dialog command addressed by its bid and
 * grid position. They check the reply with AP.IsCommandDialog and turn each ASObject entry into an
 * rxHero1.
 */
using FluorineFx;
using DraneTro.Command;
using DraneTro.rObjects;
using System.Collections;
using System.Collections.Generic;
using System.Media;
using System.Windows.Forms;
namespace DraneTro.rControls
{ 
    partial class GameControl : UserControl
    {
    /// <summary>
        /// 设置城市产出比率
        /// </summary>
        /// <param name="vcid">vc玩家城市ID</param>
        /// <returns>返回操作成功或不成功</returns>
        private bool setCityProductRate(int vcid, int a, int b, int c, int d)
        {
            // Starts false, so a failed send returns false; the four rates follow the city id in
            // the order a, b, c, d.
            bool rect = false;
            bool flag;
            object obj;
            // The reply in obj is dropped; only the success flag is used.
            flag = sendGlobalCommand1(C.set_city_product_rate, "set_city/city/set_city_product_rate", out obj, vcid, a, b, c, d);
            if (flag) rect = true;
            return rect;
        }

        /// <summary>
        /// 设置关税
        /// </summary>
        private bool setCityTax(int vcid, int tax)
        {
            bool rt = false;
            object obj;
            // Only the tax value follows the city id in the request.
            bool ret = sendGlobalCommand1(C.set_city_product_rate, "set_city/city/set_city_tax", out obj, vcid, tax);
            if (ret) rt = true;
            return rt;
        }

    /// <summary>
        /// 升级武将
        /// </summary>
        /// <param name="vcid">vc玩家城市ID</param>
        /// <param name="hid">武将ID</param>
        /// <returns>升级成功或者失败</returns>
        public bool upgradeHero(int vcid, int hid)
        {
            bool rect = false;
            // This overload uses neither the reply nor any error text, only whether the send
            // succeeded.
            bool flag = sendGlobalCommand1(C.upgradeHero, "hero/hero/upgradeHero", vcid, hid);
            if (flag) rect = true;
            return rect;
        }


        /// <summary>
        /// 给武将升级
        /// </summary>
        public bool upgradeHero(int vcid, int hid,out string err)
        {
            bool rect = false;

            object obj;
            err = "";
            // Any error text from the send reaches the caller through err, so a false result can
            // be explained.
            bool flag = sendGlobalCommand1(C.upgradeHero, "hero/hero/upgradeHero", out obj,out err, vcid, hid);
            if (flag) rect = true;
            return rect;
        }

        /// <summary>
        /// 求赏
        /// </summary>
        private bool largessHero(int vcid, int hid, aLargess agress)
        {
            bool rect=false;
            object obj;
            // The commander id goes out as a string, and the reward is sent as the aLargess enum's
            // integer value.
            bool flag = sendGlobalCommand1(C.set_hero_name, "hero/hero/largessHero", out obj, vcid, hid.ToString(),(int)agress);
            if (flag) rect = true;
            return rect;
        }

        /// <summary>
        /// 获取求赏类型
        /// </summary>
        private aLargess getLargess(int level, int loyalty)
        {
            // Loyalty is checked from highest to lowest threshold, so the first match wins. For
            // example, loyalty 92 at level 120 gives 珍珠, loyalty 92 at level 50 gives 黄金, loyalty
            // 72 gives 琥珀 and loyalty 39 gives 夜明珠.
            aLargess rect;
            bool enought;
            enought = loyalty >= 90;
            if (enought)
            {
                // Level matters only when loyalty is 90 or more; every lower band ignores it.
                enought = level >= 100;
                if (enought)
                {
                    rect = aLargess.珍珠;
                }
                else
                {
                    rect = aLargess.黄金;
                }
            }
            else if (loyalty >= 85)
            {
                // This band is reached only for loyalty 85 to 89, and it gives the same type as
                // the level 100 and up case.
                rect = aLargess.珍珠;
            }
            else if (loyalty >= 80)
            {
                rect = aLargess.珊瑚;
            }
            else if (loyalty >= 75)
            {
                rect = aLargess.琉璃;
            }
            else if (loyalty >= 70)
            {
                rect = aLargess.琥珀;
            }
            else if (loyalty >= 60)
            {
                rect = aLargess.玛瑙;
            }
            else if (loyalty >= 50)
            {
                rect = aLargess.水晶;
            }
            else if (loyalty >= 40)
            {
                rect = aLargess.玉石;
            }
            else
            {
                rect = aLargess.夜明珠;
            }
            return rect;
        }

        /// <summary>
        /// 获取可仕官的武将
        /// </summary>
        private List<rxHero1> getKeZaiHeros(rxCity city)
        {
            List<rxHero1> heros = new List<rxHero1>();
            // A city without an inn yields an empty list, and no request is sent.
            rxBuild keZai = city.GetBuild(aBuild.客栈);
            if (keZai == null) return heros;

            string cmd = C.jiejiao;
            // The position is Y*10+X, so an inn at X=3, Y=4 is addressed as 34. The argument list
            // carries 1, X, Y and the bid, followed by 0 and false.
            object obj = sendDialogCommand(cmd, keZai.bid, keZai.Y * 10 + keZai.X, new ArrayList() { 1, keZai.X, keZai.Y, keZai.bid }, 0, false, city.cid);
            string err = "";
            int type = 0, n1 = 0, n2 = 0, old = 0;
            object v;

            // A rejected reply is shown as an error, and an empty list is returned rather than
            // null.
            if (!AP.IsCommandDialog(obj, out type, out n1, out n2, out old, out v, out err))
            {
                threadShow(MessageType.Error, err);
                return heros;
            }

            object[] values = v as object[];
            // The recruitable commanders are expected in the third element of the reply values.
            if (values == null || values.Length < 3) return heros;

            object[] hs = values[2] as object[];
            if (hs == null) return heros;


            // Entries that are not ASObject are skipped without stopping the loop.
            foreach (object o in hs)
            {
                FluorineFx.ASObject oo = o as FluorineFx.ASObject;
                if (oo == null) continue;
                var h = new rxHero1();
                h.id = AP.INT(oo["id"]);
                h.hname = AP.STR(oo["name"]);
                h.sex = AP.INT(oo["sex"]);
                h.face = AP.INT(oo["face"]);
                h.cid = AP.INT(oo["cid"]);
                h.level = AP.INT(oo["level"]);
                h.affairs_base = AP.INT(oo["affairs_base"]);
                h.bravery_base = AP.INT(oo["bravery_base"]);
                h.wisdom_base = AP.INT(oo["wisdom_base"]);
                h.affairs_add = AP.INT(oo["affairs_add"]);
                h.bravery_add = AP.INT(oo["bravery_add"]);
                h.wisdom_add = AP.INT(oo["wisdom_add"]);
                h.loyalty = AP.INT(oo["loyalty"]);
                // This list also reads gold_need and is_active, which the befriendable-commander
                // reader does not.
                h.gold_need = AP.INT(oo["gold_need"]);
                h.isActHero = AP.BIT(oo["is_active"]);
                h.command_base = AP.INT(oo["command_base"]);
                h.command_add = AP.INT(oo["command_add"]);
                heros.Add(h);
            }
            return heros;
        }

        /// <summary>
        /// 获取可结交的武将
        /// </summary>
        private bool getJiejiaoHero(rxCity city, out List<rxHero1> heros)
        {
            rxBuild biao = city.GetBuild(aBuild.客栈);
            object obj;
            object[] vs = null;
            heros = new List<rxHero1>();
            object os;
            // heros is set before this return, so the caller always gets a non-null list even when
            // there is no inn.
            if (biao == null) return false;

            // Unlike the recruit request, this one sends an empty argument list with 6 and true.
            obj = sendDialogCommand(C.jiejiao, biao.bid, biao.Y * 10 + biao.X, new System.Collections.ArrayList(), 6, true, city.cid);

            int type = 0;
            int n1 = 0;
            int n2 = 0;
            int lastid = 0;
            string err = "";
            bool f = AP.IsCommandDialog(obj, out type, out n1, out n2, out lastid, out os, out err);
            if (f)
            {
                vs = os as object[];
                // Success also requires at least one element, because the commanders are read from
                // element zero.
                f = vs != null && vs.Length >= 1;
            }
            else
            {
                f = false;
            }
            if (f)
            {
                object[] s;
                f = true;
                s = vs[0] as object[];
                for (int i = 0; s != null && i < s.Length; i++)
                {
                    rxHero1 h = null;
                    object o = s[i];
                    FluorineFx.ASObject oo = o as FluorineFx.ASObject;
                    if (oo == null) continue;
                    h = new rxHero1();
                    h.id = AP.INT(oo["id"]);
                    h.hname = AP.STR(oo["name"]);
                    h.sex = AP.INT(oo["sex"]);
                    h.face = AP.INT(oo["face"]);
                    h.cid = AP.INT(oo["cid"]);
                    h.level = AP.INT(oo["level"]);
                    h.affairs_base = AP.INT(oo["affairs_base"]);
                    h.bravery_base = AP.INT(oo["bravery_base"]);
                    h.wisdom_base = AP.INT(oo["wisdom_base"]);
                    h.affairs_add = AP.INT(oo["affairs_add"]);
                    h.bravery_add = AP.INT(oo["bravery_add"]);
                    h.wisdom_add = AP.INT(oo["wisdom_add"]);
                    h.loyalty = AP.INT(oo["loyalty"]);
                    h.command_base = AP.INT(oo["command_base"]);
                    h.command_add = AP.INT(oo["command_add"]);
                    // ext_str and bonus are read only here, and bonus is stored in the king field.
                    h.extName = AP.STR(oo["ext_str"]);
                    h.king = AP.INT(oo["bonus"]);
                    heros.Add(h);
                }
            }
            // A valid reply returns true even when it lists no commanders.
            return f;
        }
    }
}

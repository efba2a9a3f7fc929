/*
 * Applies chosen items to the player's heroes in bulk and opens the equipment smelting dialog,
 * with the long work kept off the UI thread. A click handler queues a worker on the thread pool
 * and passes it the button's name and text. The worker disables that button, gathers heroes from
 * every city, and asks a dialog on the UI thread which items to use and how often. It then sends
 * one server command per use through the shared sendGlobalCommand1 channel. A finally block
 * re-enables the button on every exit path.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006, SA1633, SA1627, SA1623, SA1629, SA1609, SA1602, SA1600, SA1401, SA1649, SA1601, SA1309, SA1516, SA1514, SA1413, SA0001, SA1413, SA1512, SA1515, SA1210, SA1507
namespace DraneTro.rControls
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Script.Serialization;
    using System.Windows.Forms;
    using DraneTro.Command;
    using DraneTro.Frm;
    using DraneTro.rObjects;
    using SharpPcap;

    /// <summary>
    /// 游戏
    /// </summary>
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// 一键智玉连
        /// </summary>
        /// <param name="state">object</param>
        private void OneKeyWeiyao(object state)
        {
            // The state is a two-element array: the button name used to toggle its state, then the
            // button text, which is wrapped in brackets as a prefix for every progress message.
            string[] args = state as string[];
            var btTxt = args[0];
            string title = "[" + args[1] + "]", err;
            try
            {
                // This runs on a pool thread, so the button is changed through Invoke; a disposed
                // control ends the run before any server call.
                if (IsDisposed == false)
                    Invoke(new Action<string, bool>(SetButtonState), btTxt, false);
                else
                    return;
                var userCities = getUserCities();
                var heros = new List<ItemHero>();
                foreach (var item in userCities)
                {
                    var cityHeros = GetCityHeros(item.cid);
                    // Heroes from all cities go into one flat list that is rebuilt on each pass;
                    // no duplicate check is made.
                    heros = heros.Concat(cityHeros).ToList();
                }

                // The dialog must run on the UI thread, hence Invoke; a null result ends the run,
                // and finally still re-enables the button.
                var config = (bOneKeyWeiyao.WeiYaoConfig)this.Invoke(new Func<List<ItemHero>, object>(getWeiyaoConfig), heros);
                if (config == null)
                    return;
                // The item names are comma separated and deduplicated, so "a,b,a" yields [a, b].
                var yaonames = config.yaoName.Split(',').Distinct().ToList();

                List<goods> goodslist = null;
                if (!loadUserGoods(out goodslist, out err))
                {
                    threadShow(MessageType.Error, title + err);
                    return;
                }
                // Names the player does not own are simply absent here, so the check below only
                // sees owned entries; one with a count of zero or less aborts every remaining
                // item.
                var consideredGoods = goodslist.Where(z => yaonames.Contains(z.name)).ToList();
                foreach (var fg in consideredGoods)
                {
                    if (fg == null || fg.count <= 0)
                    {
                        threadShow(MessageType.Error, title + "请检查是否有该物品");
                        return;
                    }
                    // Goods with these names always take the fixed-type giveType path, whatever
                    // config.type says.
                    var jhG = new List<string>() { "_fs_2", "金色肥料", "金肥" };
                    if (jhG.Exists(z => z == fg.name))
                    {
                        foreach (var p in config.herosStr)
                        {
                            // The counter drops only after a use succeeds, so the success message
                            // is shown only when every use went through.
                            var count = config.count;
                            while (count > 0)
                            {
                                // Going offline returns from the whole run, skipping the remaining
                                // heroes and goods.
                                if (IsOnLine == false)
                                    return;
                                var success = useTypeGoods(fg.gid, p.cid, p.hid, out err);
                                if (success == false)
                                {
                                    // A failure is shown and moves on to the next hero.
                                    threadShowErr(title + p.hname + err);
                                    break;
                                }
                                count--;
                            }
                            if (count == 0)
                                threadShow(MessageType.Info, title + p.hname + "成功激活武将智玉:" + fg.name + config.count);
                        }
                    }
                    else if (config.type == 0)
                    {
                        // 药
                        foreach (var p in config.herosStr)
                        {
                            var count = config.count;
                            while (count > 0)
                            {
                                if (IsOnLine == false)
                                    return;
                                var success = largessHeroWithGid(fg.gid, p.cid, p.hid, out err);
                                if (success == false)
                                {
                                    threadShowErr(title + p.hname + err);
                                    break;
                                }
                                count--;
                            }
                            if (count == 0)
                                threadShow(MessageType.Info, title + p.hname + "成功激活武将智玉:" + fg.name + config.count);
                        }
                    }
                    else if (config.type == 1)
                    {
                        // 5级试炼
                        foreach (var p in config.herosStr)
                        {
                            var count = config.count;
                            while (count > 0)
                            {
                                if (IsOnLine == false)
                                    return;
                                // The trial type chosen in the dialog is forwarded, and the helper
                                // below offsets it.
                                var success = useTypeGoods_TsYao(config.ts_type, fg.gid, p.cid, p.hid, out err);
                                if (success == false)
                                {
                                    threadShowErr(title + p.hname + err);
                                    break;
                                }
                                count--;
                            }
                            if (count == 0)
                                threadShow(MessageType.Info, title + p.hname + "成功激活武将智玉:" + fg.name + config.count);
                        }
                    }
                }
            }
            catch (Exception err2)
            {
                threadShow(MessageType.Error, title + err2.Message);
            }
            finally
            {
                if (IsDisposed == false)
                    Invoke(new Action<string, bool>(SetButtonState), btTxt, true);
            }
        }

        private bool useTypeGoods_TsYao(int ts_type, int gid, int herocid, int herohid, out string err)
        {
            bool returl = false;
            // The first command argument is ts_type plus 43, so a ts_type of 2 sends 45; the reply
            // object is discarded and only the success flag counts.
            var success2 = sendGlobalCommand1(A.F(33842), "Gem.giveType", out object state2, out err, ts_type + 43, gid.ToString(), herocid, herohid);
            state2 = null;
            if (success2)
            {
                returl = true;
            }

            return returl;
        }


        /// <summary>
        /// 使用gid
        /// </summary>
        /// <param name="gid">gid</param>
        /// <param name="herocid">herocid</param>
        /// <param name="herohid">herohid</param>
        /// <param name="err">err</param>
        /// <returns>bool</returns>
        private bool useTypeGoods(int gid, int herocid, int herohid, out string err)
        {
            bool returl = false;
            // Same command as the trial helper, but with a fixed type argument of 11 in place of
            // the offset trial type.
            var success2 = sendGlobalCommand1(A.F(33842), "Gem.giveType", out object state2, out err, 11, gid.ToString(), herocid, herohid);
            state2 = null;
            if (success2)
            {
                returl = true;
            }

            return returl;
        }

        /// <summary>
        /// 给英雄激活gid物品
        /// </summary>
        /// <param name="gid">gid</param>
        /// <param name="herocid">herocid</param>
        /// <param name="herohid">herohid</param>
        /// <param name="err">err</param>
        /// <returns>bool</returns>
        private bool largessHeroWithGid(int gid, int herocid, int herohid, out string err)
        {
            bool returl = false;
            // The method name is also sent as the first argument, herohid appears twice, and gid
            // is sent as a string.
            var success2 = sendGlobalCommand1(A.F(33842), "city.runTianshu", out object state2, out err, "city.runTianshu", herocid, herohid, gid.ToString(), herohid);
            state2 = null;
            if (success2)
            {
                returl = true;
            }
            else
            {
                returl = false;
            }

            return returl;
        }

        /// <summary>
        /// btOKzbyl_Click
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void btOKzbyl_Click(object sender, EventArgs e)
        {
            // An offline or non-VIP session makes the click do nothing.
            if (IsOnLine == false)
            {
                return;
            }
            if (checkVIP() == false)
                return;
            // The name-then-text array matches the layout the worker methods read from their state
            // argument.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(this.OneKeyzbyl), new string[] { this.btOKzbyl.Name, this.btOKzbyl.Text });
        }

        /// <summary>
        /// getRongLianConfig
        /// </summary>
        /// <param name="ars">ars</param>
        /// <returns>bOneKeyOpAmrors.ConfigRongLian</returns>
        private bOneKeyOpAmrors.ConfigRongLian getRongLianConfig(List<Armor> ars)
        {
            // Offline returns null at once, so callers treat null as no configuration.
            if (IsOnLine == false)
                return null;
            // The using block disposes the dialog after it closes, and its result is read before
            // that happens.
            using (var f = new bOneKeyOpAmrors())
            {
                f.savePath = this.gamePath;
                f.armors = ars;
                f.rxp_AmrorCheck1.SetArmor(ars);
                // The dialog receives this control along with the save path and armor list.
                f.gc = this;
                if (f.ShowDialog(this) == DialogResult.OK)
                {
                    // Settings are returned only when the dialog closes with OK; any other close
                    // falls through to null.
                    return f.cts;
                }
            }

            return null;
        }
    }
}

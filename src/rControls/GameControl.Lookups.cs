/*
 * Runs game-server lookups from button handlers: each handler checks login and online state, then
 * queues work on the thread pool. The worker threads call the server and build a markup string
 * with FONT tags. They pass that string to ShowContent through Invoke, so only the UI thread
 * touches controls. Each worker's finally block re-enables btnSearchMysolider, and the click
 * handler that disables it relies on the worker always reaching that block. Hero rank pages are
 * fetched one at a time by getPageRank, which appends to a list the caller owns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Threading;

using FluorineFx;
using DraneTro.Command;
using DraneTro.Frm;
using DraneTro.rObjects;
using System.Net.NetworkInformation;

namespace DraneTro.rControls
{
    partial class GameControl:UserControl
    {
        #region 全局热血成员
        /// <summary>
        /// Folder handed to the batch item dialog as its savePath.
        /// </summary>
        private string gamePath;
        private TextBox textBox2;
        private Button btnSearchMysolider;
        private Button btOneKeyWeiyao;

        #endregion

        #region 争霸
        /// <summary>
        /// Runs on a pool thread. state is an object array: its first item is a comma-separated
        /// option string with at least seven fields, and its second is a comma-separated name list
        /// that may be empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void threadSearchHero(object state)
        {
            try
            {
                object[] args = state as object[];
                string cmds = AP.STR(args[0]);
                string names = AP.STR(args[1]);
                string[] args1 = cmds.Split(',');
                // Field 1 of the option string is the command filter, field 5 the sort key and
                // field 6 the page limit.
                int page = AP.INT(args1[0]);//查询的页数
                int ckCommand = AP.INT(args1[1]);
                int ckLei = AP.INT(args1[2]);
                int ckYong = AP.INT(args1[3]);
                int ckZili = AP.INT(args1[4]);

                string orderstr = "";
                // Sort keys 0 to 4 all sort by coat level and level first, then break ties by id
                // or by one stat total. Any other key returns at once, and the finally block still
                // re-enables the button.
                switch (AP.INT(args1[5]))
                {
                    case 0: orderstr = "order by t_user_hero.coat_level desc,t_user_hero.level desc,t_hero_public.id desc"; break;
                    case 1: orderstr = "order by t_user_hero.coat_level desc,t_user_hero.level desc,t_user_hero.total_tong desc"; break;
                    case 2: orderstr = "order by t_user_hero.coat_level desc,t_user_hero.level desc,t_user_hero.total_yong desc"; break;
                    case 3: orderstr = "order by t_user_hero.coat_level desc,t_user_hero.level desc,t_user_hero.total_zhi desc"; break;
                    case 4: orderstr = "order by t_user_hero.coat_level desc,t_user_hero.level desc,t_user_hero.total_battle desc"; break;
                    default: return;
                }
                int MaxPage = AP.INT(args1[6]);
                var heros = new List<RankHero>();
                // Starts high so the first request always runs; each getPageRank call replaces it
                // with the server's page count. For example, with a limit of 5 and a reported
                // count of 3, pages 0, 1 and 2 are fetched and the loop stops at i = 3.
                int pageCount = 1000;//最大页数
                string err=string.Empty;
                for (int i = 0; i < MaxPage && i < pageCount; i++)
                {
                    // On failure the error is shown, the loop ends, and the pages already fetched
                    // are still used for the output.
                    if (!getPageRank(i, orderstr, out pageCount, ref heros, out err))
                    {
                        threadShow(MessageType.Error, Program.tiptitle + err);
                        break;//只要出错直接退出
                    }
                }
                // Empty entries, such as one left by a trailing comma, are dropped, and a hero is
                // kept only when its name exactly equals one of the entries.
                if (names != "")
                {
                    //过滤名字
                    var names1 = names.Split(',').Where(t => { return t != ""; }).ToList();

                    heros = heros.Where(t =>
                    {
                        return names1.Contains(t.name);
                    }).ToList();
                }

                //输出结果
                var sb = new StringBuilder();
                sb.Append("<FONT FACE='" + ChatForm.ChatFonts + "' COLOR='#FFFFFF'>");
                // Command values 1 to 3 keep only heroes with that command; any other value keeps
                // all. Heroes are then grouped by name, and each group's key is printed once with
                // its members after it.
                foreach (var group in heros.Where(t =>
                {
                    switch (ckCommand)
                    {
                        case 1:
                            return t.command == 1;
                        case 2:
                            return t.command == 2;
                        case 3:
                            return t.command == 3;
                        default:
                            return true;
                    }
                }).GroupBy(f => f.name))
                {
                    sb.Append(group.Key + "</FONT>]的武将");
                    foreach (var item in group)
                    {
                        sb.Append("[<FONT COLOR='#007AFF'>" + item.ToString() + "<FONT FACE='" + ChatForm.ChatFonts + "' COLOR='#FFFFFF'>");
                    }
                }
                // Invoke would fail once the control is disposed, so the result is posted only
                // while the control still exists.
                if (!IsDisposed)
                {
                    Invoke(new Action<string>(ShowContent), new object[] { sb.ToString() });
                }
            }
            catch (Exception ex)
            {
                threadShow(MessageType.Error, Program.tiptitle + ex.Message);
            }
            finally
            {
                // Runs on success, error and early return alike, so the button is always enabled
                // again.
                if (!IsDisposed)
                {
                    Invoke(new Action<string,bool>(SetButtonState), new object[] { "btnSearchMysolider", true });
                }
            }
        }

        /// <summary>
        /// Requests one page of the hero ranking in the given order and appends its rows to heros,
        /// which must not be null. pageCount stays 0 until a valid reply arrives. False means the
        /// call failed or the reply lacked the expected shape, and err then holds whatever the
        /// command call set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getPageRank(int pageindex,string orderStr,out int pageCount,ref List<RankHero> heros,out string err)
        {
            object res = null;
            pageCount = 0;
            if (heros == null) throw new Exception("排行列表不能为空");

            var sendArgs = new ArrayList();
            sendArgs.Add(pageindex);
            sendArgs.Add(orderStr);
            if (!sendGlobalCommand2("rank", "getHeroRankList", out res, out err, sendArgs)) return false;

            object[] items = res as object[];
            // The reply must be an array of at least five items: item 1 is the total page count
            // and item 4 is the array of rows.
            if (items == null || items.Length < 5) return false;

            pageCount = AP.INT(items[1]);
            object[] howmany = items[4] as object[];
            if (howmany == null) return false;

            for (int i = 0; i < howmany.Length; i++)
            {
                object it = howmany[i];
                var item = it as ASObject;
                // Rows that are not ASObject are skipped without error.
                if (item != null)
                {
                    var hero = new RankHero();
                    hero.uid = AP.INT(item["uid"]);
                    hero.user = AP.STR(item["user"]);
                    hero.rank = AP.INT(item["rank"]);
                    hero.hid = AP.INT(item["hid"]);
                    hero.name = AP.STR(item["name"]);
                    hero.command = AP.INT(item["commandId"]);
                    hero.wisdom = AP.INT(item["wisdom"]);
                    hero.bravery = AP.INT(item["bravery"]);
                    hero.level = AP.INT(item["level"]);
                    hero.affairs = AP.INT(item["affairs"]);
                    heros.Add(hero);
                }
            }
            return true;
        }
        #endregion

        #region 一键普查
        /// <summary>
        /// Checks VIP login, then online state, and disables the button before queueing the worker,
        /// so only one scan runs at a time; the worker enables the button again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btnSearchMysolider_Click(object sender, EventArgs e)
        {
            //1.检查是否登录
            if (!checkVIP()) return;

            //2.检查VIP是否存活
            if (!IsOnLine) return;

            //3.开始一键普查
            btnSearchMysolider.Enabled = false;
            ThreadPool.QueueUserWorkItem(new WaitCallback(threadGetSoilderQueue));
        }

        /// <summary>
        /// For each of the user's cities, loads fresh city data and lists every barracks with its
        /// position and level. When the queue request for a barracks succeeds, it also lists each
        /// training entry with troop name, count and time left. Cities whose data cannot be loaded
        /// are skipped, and a failed queue request leaves that barracks without entries.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void threadGetSoilderQueue(object state)
        {
            try
            {
                var sb = new StringBuilder();
                sb.Append("<FONT FACE='" + ChatForm.ChatFonts + "' COLOR='#FFFFFF'>");
                List<ArmyDraftState> draftSolider = null;
                List<ArmySoldierState> soldierStates = null;
                string err = "";
                var userCity = getUserCities();
                foreach (var item in userCity)
                {
                    rxCity city = getCityInfo(item.cid, true, out err);
                    if (city == null) continue;

                    sb.Append(string.Format("<FONT COLOR='#C0BEF4'><FONT COLOR='#D578D6'>城池:</FONT>{0} <FONT COLOR='#D578D6'>坐标:</FONT>{1}</FONT>", city.name, AP.GetCityPos(city.cid)));
                    var builds = city.GetBuilds(aBuild.军营);
                    foreach (var build in builds)
                    {
                        sb.Append(string.Format(" <FONT COLOR='#C0BEF4'><FONT COLOR='#D578D6'>[</FONT><FONT COLOR='#C7E1F8'>{0}-{1}</FONT><FONT COLOR='#D578D6'>]</FONT></FONT> <FONT COLOR='#C0BEF4'>等级</FONT> <FONT COLOR='#23C406'>{2}</FONT>", build.X, build.Y, build.level));
                        if (startSolderInQueue(city.cid, build, out draftSolider, out soldierStates, out err))
                        {
                            foreach (var s in draftSolider)
                            {
                                sb.Append(string.Format(" <FONT COLOR='#C0BEF4'>状态:</FONT> <FONT COLOR='#73F894'>{0}</FONT> <FONT COLOR='#C0BEF4'>带兵数量:</FONT> <FONT COLOR='#73F894'>{1}</FONT> <FONT COLOR='#C0BEF4'>剩余时间</FONT> <FONT COLOR='#2169C8'>{2}</FONT>", s.sname, s.count, AP.GetTimeStr(false, s.time_left)));
                            }
                        }
                    }
                }

                if (!IsDisposed)
                {
                    Invoke(new Action<string>(ShowContent), new object[] { sb.ToString() });
                }
            }
            catch (Exception ex)
            {
                threadShow(MessageType.Error, Program.tiptitle + ex.Message);
            }
            finally
            {
                if (!IsDisposed)
                {
                    Invoke(new Action<string, bool>(SetButtonState), new object[] { "btnSearchMysolider", true });
                }
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button44_Click(object sender, EventArgs e)
        {
            PublicClass.CheckContent(textBox2);
        }

        #region 一键伪药
        /// <summary>
        /// Unlike the rank scan, this handler checks online state before login and does not disable
        /// its button.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void btOneKeyWeiyao_Click(object sender, EventArgs e)
        {
            //1.检查是否在线
            if (!IsOnLine) return;

            //2.检查是否登录
            if (!checkVIP()) return ;

            // The worker receives the button's name and text as a two-item string array.
            ThreadPool.QueueUserWorkItem(new WaitCallback(OneKeyWeiyao), new string[]{ this.btOneKeyWeiyao.Name,this.btOneKeyWeiyao.Text});
        }

        /// <summary>
        /// Shows the batch item dialog modally, owned by this control, with the game path and the
        /// hero list. Returns the dialog's cts only when it closes with OK, otherwise null. The
        /// using block disposes the form after the value is read.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bOneKeyWeiyao.WeiYaoConfig getWeiyaoConfig(List<ItemHero> myhero)
        {
            using(bOneKeyWeiyao frm=new bOneKeyWeiyao())
            {
                frm.savePath = gamePath;
                frm.myallheros = myhero;
                if(frm.ShowDialog(this)==DialogResult.OK)
                {
                    return frm.cts;
                }
            }
            return null;
        }
        #endregion
    }
}

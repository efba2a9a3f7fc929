/*
 * Provides the game control's handlers for market buying, battlefield invites, paid-feature checks
 * and config renaming. Each button handler first checks on the UI thread that the session is
 * online, and some also check the paid level. Long jobs are then handed to the thread pool. The
 * buying job collects cities, amounts and a round count from a dialog, then calls buyFromMerchant
 * once per city per round and reports each result through the thread show helpers. The invite
 * handler splits a comma-separated list of names and sends a mail to each player whose invite
 * succeeded.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Threading;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using DraneTro.rObjects;
using DraneTro.Command;

namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        #region 购买资源

        /// <summary>
        /// Asks a city's market to buy the given food, wood, rock and iron amounts. Returns true
        /// when the dialog reply is accepted, and false with err set when there is no market or the
        /// reply is refused.
        /// </summary>
        private bool buyFromMerchant(rxCity city, int f, int w, int r, int i, int type, out string err)
        {
            rxBuild build;

            err = "";

            object p = null;
            int bx = 0, by = 0, bk = 0, bt;
            ArrayList alist;

            // A null city is handled the same way as a city without a market.
            if (city != null && city.GetBuild(aBuild.市场) != null)
            {
                build = city.GetBuild(aBuild.市场);
                bool isSendSucc = false;
                alist = new ArrayList();
                // Arguments go to the server in this order: food, wood, rock, iron, a constant 1,
                // then type.
                alist.Add(f); alist.Add(w); alist.Add(r); alist.Add(i); alist.Add(1); alist.Add(type);
                // The position is packed as Y*10+X, so a market at X=4, Y=3 is sent as 34.
                p = sendDialogCommand("DIALOG_MERCHANT_BUY_RES|DIALOG_XML", build.bid, build.Y * 10 + build.X, alist, 0, false, build.cid);
                if (isSendSucc = AP.IsCommandDialog(p, out bx, out by, out bk, out bt, out p, out err)) return true;
                else
                {
                    // A refused reply whose text contains "Command Error" still returns true, so
                    // the caller reports it as a success with err appended.
                    if (err.IndexOf("Command Error") >= 0) //非资源差额不足时
                    {
                        return true;
                    }
                }
            }
            else
            {
                err = "未找到市场";
            }
            return false;
        }

        private void btResBuy_Click(object sender, EventArgs e)
        {
            if (!IsOnLine) return;

            if (!checkVIP()) return;

            // The button is passed as state so the worker can disable it and prefix its messages
            // with the button text.
            ThreadPool.QueueUserWorkItem(btResBuy_Proc, sender);
        }
        private void btResBuy_Proc(object state)
        {
            Button but = state as Button;
            if (but == null) return;

            string msg = string.Format("{0} : ", but.Text);
            threadShowSys(msg + "购买任务开始");
            try
            {
                // The button stays disabled for the whole job so a second click cannot start an
                // overlapping run. The finally block enables it again after a cancel, an error or
                // going offline.
                Invoke(new Action(() => but.Enabled = false));
                string err = "";
                List<rxcityi> cidlist = getUserCities();
                using (Frm.bDoKeyBuyResouce f = new Frm.bDoKeyBuyResouce(gamePath))
                {
                    f.LoadCity(cidlist);
                    // Cancelling the dialog returns early, and the finally block still reports
                    // that the job ended.
                    if ((DialogResult)Invoke(new Func<DialogResult>(() => f.ShowDialog(this))) != DialogResult.OK) return;

                    int foodCount = f.foodCount,
                            woodCount = f.woodCount,
                            rockCount = f.rockCount,
                            ironCount = f.ironCount,
                            type = f.getType,
                            loopCount = (int)f.nu1.Value;

                    foreach (rxcityi r in f.getList())
                    {
                        rxCity city = getCityInfo(r.cid);
                        // Cities whose details cannot be loaded are skipped without a message.
                        if (city == null) continue;
                        for (int i = 0; i < loopCount; i++)
                        {
                            // This is checked before every purchase, so going offline ends all
                            // remaining cities and rounds.
                            if (!IsOnLine) return; //判断是否在线
                            if (buyFromMerchant(city, foodCount, woodCount, rockCount, ironCount, type, out err)) threadShowSuc(msg + city.name + err);
                            else threadShowErr(msg + city.name + err);

                            // Waits 800 ms between purchases. For example, 3 cities with 5 rounds
                            // make 15 purchases and take at least 12 seconds.
                            Thread.Sleep(800);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                threadShow(MessageType.Error, msg + ex.Message);
            }
            finally
            {
                if (!IsDisposed)
                    Invoke(new Action(() => but.Enabled = true));
                threadShowSys(msg + "购买任务结束");
            }
        }

        #endregion

        #region 发送消息

        private void button34_Click(object sender, EventArgs e)
        {
            if (!IsOnLine) return;

            if (!BasePub.isTest)
            {
                MessageBox.Show("未启动游戏");
                return;
            }

            string url = string.Format("http://{0}:{1}?userid={2}&sid={3}&name={4}", endpointDomain, endpointChatPort,
                uid, sid, username);

            using (Frm.aFormText f = new Frm.aFormText())
            {
                f.Content = url;
                f.ShowDialog();
            }
        }

        private void button48_Click(object sender, EventArgs e)
        {
            PublicClass.CheckContent(textBox4);
        }

        private void button49_Click(object sender, EventArgs e)
        {
            if (!IsOnLine) return;

            if (battlefieldid <= 0)
            { MessageBox.Show("请选择战场"); return; }

            if (textBox4.Text.Trim() == "")
            { MessageBox.Show("玩家列表不允许为空"); textBox4.Focus(); return; }

            // Blank entries from doubled or trailing commas are skipped, and each name is trimmed
            // before the invite is sent.
            string[] words = textBox4.Text.Split(',');
            string msg = "", err = "", w;
            for (int i = 0; i < words.Length; i++)
            {
                w = words[i];
                if (w.Trim() == "") continue;
                if (inviteBattleUser(battlefieldid, w.Trim(), username, out err))
                {
                    // Only players whose invite succeeded receive this mail.
                    sendPersonMail(username, w.Trim(), "见字如面，吾欲执所谓夹带私货者", "踏犁佬我请你来战场煮茶叙叙嘛");
                    threadShow(MessageType.Success, msg + w.Trim() + " 邮件猜到战场了");
                }
                else
                {
                    threadShow(MessageType.Warning, msg + "邀请 " + w.Trim() + " 踏犁佬有事来不了");
                }
            }
        }
        #endregion

        #region 启动游戏
        /// <summary>
        /// 是否VIP
        /// </summary>
        private bool checkVIP()
        {
            if (isVipLevel)
            {
                return true;
            }
            else
            {
                MessageBox.Show("抱歉！该功能只限VIP使用");
                return false;
            }
        }
        /// <summary>
        /// 线程中检查VIP权限
        /// </summary>
        /// <param name="myat">自动类型</param>
        /// <returns></returns>
        private bool threadCheckVIP(AutoType myat)
        {
            if (isVipLevel)
            {
                return true;
            }
            else if (!PublicClass.IsVipFunction(myat))
            {
                // Functions not marked as paid-only are allowed for every user.
                return true;
            }
            else
            {
                threadShow(MessageType.Warning, string.Format("[{0}] {1}", myat, "抱歉！该功能只限VIP使用"));
                gameThreadStop(myat);
                return false;
            }
        }

        private void button50_Click(object sender, EventArgs e)
        {
            if (!IsOnLine) return;

            // The confirmation is shown before the paid check, so a non-paying user sees both
            // dialogs.
            if (MessageBox.Show("是否确定启动瞭望任务？", "任务提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes) return;

            if (!checkVIP()) return;

            WaitCallback wc;
            wc = null;
            wc = new WaitCallback(aoz);
            ThreadPool.QueueUserWorkItem(wc);
        }

        private void button51_Click(object sender, EventArgs e)
        {
            if (!IsOnLine) return;

            if (MessageBox.Show("是否确定启动巡逻任务？\n友情提示：没有VIP建议请不要启动该功能使用任务叉，以免账户被冻结甚至错误封号哦。\n一上线被封号的，都说自己是被冤枉的。", "任务提示", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) != DialogResult.Yes) return;

            if (!checkVIP()) return;

            WaitCallback wc;
            wc = null;
            wc = new WaitCallback(apb);
            ThreadPool.QueueUserWorkItem(wc);
        }

        #endregion

        private void RenameOldConfig()
        {
            // Only the top level of the game folder is listed, and any path containing ".xml"
            // anywhere is included.
            string[] xmlList = Directory.GetFiles(gamePath);

            IEnumerable<string> _xmlList = from r in xmlList.ToList() where r.IndexOf(".xml") >= 0 select r;

            foreach (var r in _xmlList)
            {
                string path = r;
                string newpath = r;
                // GetValues returns members in ascending value order, and only the first member
                // name found in the path is replaced. For example, a member with value 7 becomes
                // "AT_7".
                foreach (AutoType _r in Enum.GetValues(typeof(AutoType)))
                {
                    if (r.IndexOf(_r.ToString()) < 0) continue;

                    newpath = r.Replace(_r.ToString(), string.Format("AT_{0}", (int)_r));
                    try
                    {
                        // If the move fails, for instance because a file with the new name already
                        // exists, the old file is deleted instead. Either way, the old name is
                        // gone afterward.
                        File.Move(path, newpath);
                    }
                    catch
                    {
                        File.Delete(path);
                    }
                    break;
                }
            }
        }
    }
}

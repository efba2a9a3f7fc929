/*
 * Runs bag-item chores and report cleanup on worker threads for the game control. OneKeyOpen reads
 * the bag with loadUserGoods1, asks getGid on the UI thread for a config giving the mode, the
 * target count and the items, then uses, composes or sells each item in a retry loop and reports
 * progress through threadShow. Afterwards it copies the reduced counts back into the loaded bag
 * list, drops empty entries and saves the list with DBOpration.gUserGoodsSet. The button handlers
 * check IsOnLine and checkVIP, disable their button and queue the work on the thread pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.Frm;
using DraneTro.rObjects;
using System.Web.Script.Serialization;

namespace DraneTro.rControls
{
    partial class GameControl
    {
        //一键打开
        void OneKeyOpen(object state)
        {
            // state must be a string array of at least two entries: the operation name for
            // SetButtonState and the text put into every log prefix. These reads come before the
            // try, so its catch and finally do not cover them.
            string[] args = state as string[];
            string operName = args[0];
            string logInfo = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7994) + args[1] + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8000);
            try
            {
                //关闭按钮
                if (!this.IsDisposed) this.Invoke(new Action<string, bool>(SetButtonState), operName, false);
                else return;

                // gs is the whole bag as loaded; its entries are updated and saved at the end,
                // while cgd.sgoods holds only the items being processed.
                List<goods> gs;
                string info;

                //检测当前背包内物品
                if (!loadUserGoods1(out gs, out info))
                {
                    // Returning here still passes through finally, so the button is re-enabled.
                    threadShow(MessageType.Error, logInfo + info);
                    return;
                }

                //获取特殊物品分类和数量标准
                var cgd = (bOneKeyOpGoods.ConfigOpGoods)this.Invoke(new Func<List<goods>, int, bool, string, object>(getGid), gs, -1, false, "");
                // getGid runs on the UI thread through Invoke with the bag, -1, false and an empty
                // string. A null result ends the run with no work and no save.
                if (cgd == null) return;
                // opType 0 uses items, 1 composes and 2 sells. Any other value goes straight to
                // the save step with the counts unchanged.
                switch (cgd.opType)
                {
                    case 0:
                        foreach (var gd in cgd.sgoods)//当前需要使用的物品
                        {
                            // c is the retry budget. It resets to 2 after each success. A failure
                            // whose info equals one particular fixed reply costs one, so after two
                            // such failures in a row (2 to 1, then 1 to 0) the loop stops. Any
                            // other failure stops it at once.
                            int c = 2;
                            int getn = 0;
                            // The target is cgd.count, shared by all items, not the item's own
                            // gd.count.
                            while (getn < cgd.count)
                            {
                                // IsOnLine is checked before every request. Going offline returns
                                // from the whole method, so the bag is not saved, but finally
                                // still runs. A use also counts as done when useGoods fails, info
                                // is not the retryable reply, and info contains either of two
                                // fixed texts.
                                if (!IsOnLine) return;
                                //使用物品
                                if (useGoods(gd.gid, out info)
                                    || (info != X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628)
                                        && (info.IndexOf(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(48652)) >= 0
                                            || info.IndexOf(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(48660)) >= 0)))
                                {
                                    //使用完成标记
                                    gd.count--;
                                    // Clamping keeps the recorded count at zero or above when more
                                    // uses succeed than the bag listed.
                                    if (gd.count < 0) gd.count = 0;
                                    c = 2;
                                    getn++;
                                    // Progress shows every 30 successes. With a target of 100 it
                                    // appears after 30, 60 and 90, and the remaining figure is
                                    // cgd.count minus getn.
                                    if (getn % 30 == 0)
                                    {
                                        threadShow(MessageType.Success, logInfo + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(48668), gd.name, getn, cgd.count - getn));
                                    }
                                    continue;
                                }
                                if (info == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628))
                                {
                                    c--;
                                    if (c > 0) continue;
                                }
                                break;
                            }
                            // Both messages carry info from the last request made for this item.
                            if (!(getn == cgd.count))
                            {
                                threadShow(MessageType.Success, logInfo + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(48772), gd.name, getn, cgd.count, info));
                            }
                            else
                            {
                                threadShow(MessageType.Success, logInfo + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(48732), gd.name, getn, info));
                            }
                        }
                        break;
                    case 1:
                        foreach (var gd in cgd.sgoods)
                        {
                            int c = 2;
                            int getn = 0;
                            // In compose and sell modes, items with a gid of zero or less are
                            // skipped; use mode does not skip them.
                            if (gd.gid <= 0) continue;
                            while (getn < cgd.count)
                            {
                                if (!IsOnLine) return;

                                //合成物品
                                if (goodsCompose(gd.gid, out info))
                                {
                                    //合成完成标记
                                    c = 2;
                                    // Each successful compose takes two from the item's count.
                                    // Starting from 5, three composes give 3, 1 and then -1, which
                                    // the clamp turns into 0.
                                    gd.count -= 2;
                                    if (gd.count < 0) gd.count = 0;
                                    getn++;
                                    if (getn % 30 == 0)
                                    {
                                        threadShow(MessageType.Success, logInfo + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(48828), gd.name, getn, cgd.count - getn));
                                    }
                                    continue;
                                }
                                if (info == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628))
                                {
                                    c--;
                                    if (c > 0) continue;
                                }
                                break;
                            }
                            if (!(getn == cgd.count))
                            {
                                threadShow(MessageType.Success, logInfo + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(48934), gd.name, getn, cgd.count, info));
                            }
                            else
                            {
                                threadShow(MessageType.Success, logInfo + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(48892), gd.name, getn, info));
                            }
                        }
                        break;
                    case 2:
                        foreach (var gd in cgd.sgoods)
                        {
                            int c = 2;
                            int getn = 0;
                            if (gd.gid <= 0) continue;
                            while (getn < cgd.count)
                            {
                                // Each sell request carries a batch of at most 999 items, no more
                                // than the bag still holds or the target still lacks, and getn
                                // grows by the batch that was sent.
                                int samll = Math.Min(999, Math.Min(gd.count, cgd.count - getn));
                                if (samll <= 0) break;
                                if (!IsOnLine) return;
                                //出售物品
                                if (sellGoods(cgd.sellcid, gd.gid, samll, out info))
                                {
                                    c = 2;
                                    gd.count -= samll;
                                    if (gd.count < 0) gd.count = 0;
                                    getn += samll;
                                    continue;
                                }
                                if (info == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628))
                                {
                                    c--;
                                    if (c > 0) continue;
                                }
                                break;
                            }
                            // getn advances by whole batches, so completion is tested with
                            // less-than instead of equality.
                            if (getn < cgd.count)
                            {
                                threadShow(MessageType.Success, logInfo + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49032), gd.name, getn, cgd.count, info));
                            }
                            else
                            {
                                threadShow(MessageType.Success, logInfo + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(48990), gd.name, getn, info));
                            }
                        }
                        break;
                }
                //更新缓存中物品
                foreach (var gs1 in cgd.sgoods)
                {
                    // Items are matched to the bag by gid, skipping null entries, and the first
                    // match takes the item's final count. Items not found in the bag are ignored.
                    // These writes change the same objects held in gs, so the save below sees
                    // them.
                    goods mgs = null;
                    foreach (var g in gs)
                    {
                        if (g == null)
                        {
                            continue;
                        }
                        if (gs1.gid == g.gid)
                        {
                            mgs = g;
                            break;
                        }
                    }
                    if (mgs == null) continue;
                    mgs.count = gs1.count;
                }
                //删除数量为0的物品
                List<goods> newg = gs.Where(c => c.count > 0).ToList();
                // Only entries with a positive count are written back for this passport and host.
                // A failed save is reported but not retried.
                if (!DBOpration.gUserGoodsSet(passport, host, newg))
                {
                    threadShowErr(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(41178));
                }
            }
            catch (Exception err)
            {
                // An exception from any request helper ends the run with its message and skips the
                // save.
                threadShow(MessageType.Error, logInfo + err.Message);
            }
            finally
            {
                //开启按钮
                if (!this.IsDisposed) this.Invoke(new Action<string, bool>(SetButtonState), operName, true);
            }
        }

        /// <summary>
        /// The combo index maps to a mode of index minus one, so 0 gives -1 and 4 gives 3. An index
        /// outside 0 to 4, such as -1 when nothing is selected, leaves mode at 0.
        /// </summary>
        private void button42_Click(object sender, EventArgs e)
        {
            //检查当前状态信息
            if (!IsOnLine) return;
            if (!checkVIP()) return;
            int mode = 0;
            //读取当前操作类型
            int index = cbReportIndex.SelectedIndex;
            switch (index)
            {
                case 0:
                    mode = -1;
                    break;
                case 1:
                    mode = 0;
                    break;
                case 2:
                    mode = 1;
                    break;
                case 3:
                    mode = 2;
                    break;
                case 4:
                    mode = 3;
                    break;
            }
            string operName = cbReportIndex.Text;
            string logInfo = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49088) + operName;
            button42.Enabled = false;
            // The state is an object array holding the mode and the log prefix, which
            // threadDelReport reads back in that order.
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(threadDelReport), new object[] { mode, logInfo });
        }

        //删除所有战报
        void threadDelReport(object state)
        {
            object[] args = state as object[];
            int mode = AP.INT(args[0]);
            string logInfo = AP.STR(args[1]);
            try
            {
                int m = 0;
                //删除数量
                int n = 0;
                List<Report> jj = null;
                string b = "";
                if (getReport(mode, m, out jj, out n, out b))
                {
                    // getReport fills jj, n and b once. Each delReport call then refreshes jj and
                    // n in place, so the loop ends when n reaches 0, when the list comes back
                    // empty, or when a delete fails.
                    bool delOk = true;
                    while (n > 0 && jj.Count > 0)
                    {
                        if (!delReport(mode, 0, ref jj, out n, out b))
                        {
                            delOk = false;
                            break;
                        }
                    }
                    // A failed delete ends the run with its reason, as a failed first read does.
                    if (delOk)
                        threadShow(MessageType.Success, string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49104), logInfo));
                    else
                        threadShow(MessageType.Error, string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49122), logInfo, b));
                }
                else
                {
                    threadShow(MessageType.Error, string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49122), logInfo, b));
                }
            }
            catch (Exception err)
            {
                threadShow(MessageType.Error, logInfo + err.Message);
            }
            finally
            {
                // Re-enabling goes through Invoke because this runs on a pool thread, and it is
                // skipped once the control is disposed. The button is named by a fixed text here,
                // not by the combo text.
                if (!this.IsDisposed) this.Invoke(new Action<string, bool>(SetButtonState), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49148), true);
            }
        }

        //----------------------------------//
        //一键进场挂机
        private void button17_Click(object sender, EventArgs e)
        {
            if (!IsOnLine) return;
            if (!checkVIP()) return;
            // This uses the same online and VIP checks as the report button. OneKeyInMark then
            // runs on a pool thread with a null state.
            button17.Enabled = false;
            System.Threading.ThreadPool.QueueUserWorkItem(new System.Threading.WaitCallback(OneKeyInMark));
        }
    }
}

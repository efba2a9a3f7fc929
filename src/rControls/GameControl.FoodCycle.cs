/*
 * Runs a one-key food cycle for one city on a thread-pool thread. A modal dialog on the UI thread
 * supplies the settings. FoodHuiLiang then cancels queued food sales until enough food is back,
 * StartTroop sends troops with each chosen general to use that food, and FoodGuaLiang lists the
 * surplus food for sale again. Dialog and button state are touched only through Invoke, because
 * the worker runs off the UI thread. Server calls that fail with the 用户不存在 text are retried once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using DraneTro.rObjects;
using System.Web.Script.Serialization;
using System.Runtime.CompilerServices;
using DraneTro.Frm;
namespace DraneTro.rControls
{
    partial class GameControl
    {
        /// <summary>
        /// Worker entry point; state is the name of the button that started it. The finally block
        /// re-enables that button through Invoke unless the control is disposed, so every exit path, including a
        /// cancelled dialog, restores the UI.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void OneKeyFoodStartTroop(object state)
        {
            string ERR = "";
            try
            {
                if (this.IsDisposed) return;
                List<rxcityi> rxcitys = getUserCities();
                // The dialog must run on the UI thread, so Invoke runs
                // getOneKeyFoodStartTroopConfig there and blocks until it returns; null means the
                // user is offline or did not press OK.
                DraneTro.Frm.bOneKeyHuiLiangTroop.HuiLiangTroopConfig cts = this.Invoke(new Func<List<rxcityi>, bOneKeyHuiLiangTroop.HuiLiangTroopConfig>(getOneKeyFoodStartTroopConfig), rxcitys) as DraneTro.Frm.bOneKeyHuiLiangTroop.HuiLiangTroopConfig;
                if (cts == null) return;
                bool funcIsSucess = true;
                string errt = "";
                int shoulHandle = 0;
                DraneTro.rObjects.rxCity curCity = null;
                if (!FoodHuiLiang(cts.scid, cts.foodTack, true, out curCity, out shoulHandle, out errt))
                {
                    threadShow(DraneTro.Command.MessageType.Error, ERR + errt);
                    funcIsSucess = false;
                }
                if (funcIsSucess)
                {
                    // shoulHandle is the food taken back, or the city's stock when it already
                    // held more than foodTack.
                    if (shoulHandle >= cts.foodTack || cts.foodTack == 0)
                    {
                        List<int> hids = AP.getCids(cts.hids);
                        // An empty general list becomes a single 0 entry, which sends troops
                        // without a general.
                        if (hids.Count == 0) hids.Add(0);
                        int badTroops = 1;
                        foreach (int hid in hids)
                        {
                            if (!IsOnLine) return;
                            // A named general gets one send, while general 0 is sent repeatedly up
                            // to fanfu times, capped at 25. For example, with fanfu 3, badTroops
                            // starts at 3 and the pre-decrement allows sends at 2, 1 and 0. The
                            // fourth check reaches -1 and sets stopAll.
                            if (hid != 0) badTroops = 1;
                            else badTroops = Math.Min(cts.fanfu, 25);
                            bool stopAll = false;
                            while (true)
                            {
                                if (hid == 0 && --badTroops < 0)
                                {
                                    stopAll = true;
                                    break;
                                }
                                if (!StartTroop(curCity, curCity.cid, cts.tagcid, (aGetOut)cts.sttartType, hid, 0, cts.troopStr, cts.resouceStr, out errt))
                                {
                                    threadShow(DraneTro.Command.MessageType.Error, ERR + curCity.name + "扣粮武将" + errt);
                                    // Errors containing 十分钟 or 行军队伍已满 stop all remaining generals;
                                    // any other failure only moves on to the next general.
                                    stopAll = errt.IndexOf("十分钟") >= 0 || errt.IndexOf("行军队伍已满") >= 0;
                                    break;
                                }
                                threadShow(DraneTro.Command.MessageType.Success, ERR + curCity.name + "扣粮销兵成功");
                                // Only general 0 loops; a named general leaves after one
                                // successful send.
                                if (hid != 0) break;
                            }
                            if (stopAll) break;
                        }
                    }
                }
                // Surplus food is relisted whenever a target was set, even if cancelling or
                // sending failed earlier.
                if (cts.foodTack > 0)
                {
                    int cutroop = 0;
                    if (!FoodGuaLiang(cts.scid, true, out errt, out curCity, out cutroop))
                    {
                        threadShow(DraneTro.Command.MessageType.Error, ERR + errt);
                    }
                }
            }
            catch (Exception ex)
            { threadShow(DraneTro.Command.MessageType.Error, ERR + ex.Message); }
            finally
            {
                if (!this.IsDisposed) this.Invoke(new Action<string, bool>(this.SetButtonState), AP.STR(state), true);
            }
        }
        /// <summary>
        /// Cancels queued food sales, lowest z first, until the returned count reaches foodTack,
        /// and reports the returned total in ttlcountfang. It returns true early, without
        /// cancelling anything, when the city already holds more than foodTack, with that stock in
        /// ttlcountfang. A cancel that still
        /// fails after one retry on 用户不存在 is skipped and its count is not added, so the total can
        /// stay below foodTack while the method returns true.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private bool FoodHuiLiang(int vcid, int foodTack, bool isFont, out DraneTro.rObjects.rxCity curCity, out int ttlcountfang, out string err)
        {
            rxBuild buildRsg = null;
            List<IterResouce> flist = null;
            int ftcount = 0;
            ttlcountfang = 0;
            curCity = getCityInfo(vcid, isFont, out err);
            if (curCity == null)
            {
                if (err != "用户不存在") return false;
                curCity = getCityInfo(vcid, isFont, out err);
                if (curCity == null)
                {
                    err = "城池信息获取失败";
                    return false;
                }
            }
            if (foodTack < curCity.food)
            {
                ttlcountfang = curCity.food;
                return true;
            }

            if (!getResultQueue(curCity, out buildRsg, out flist, out ftcount, out err))
            {
                if (err != "用户不存在")
                {
                    err = curCity.name + "消耗资源队列获取失败:" + err;
                    return false;
                }
                if (!getResultQueue(curCity, out buildRsg, out flist, out ftcount, out err))
                {
                    err = curCity.name + "消耗资源队列获取失败:" + err;
                    return false;
                }
            }
            // Only entries of resource type 6 or 28 are treated as food sales, and ordering by z
            // decides which are cancelled first.
            IOrderedEnumerable<IterResouce> foodList = flist.Where(p => p.restype == 6 || p.restype == 28).OrderBy(p => p.z);
            // Fails before cancelling anything when the queued food cannot cover foodTack at all.
            if (foodList.Count() == 0)
            {
                err = curCity.name + "未开通聚贤馆！";
                return false;
            }
            if (foodList.Sum(p => p.count) < foodTack)
            {
                err = curCity.name + "挂单粮食不足" + foodTack;
                return false;
            }
            foreach (IterResouce flistt in foodList)
            {
                // The check comes before each cancel, so the last cancelled entry can overshoot.
                // For example, a target of 150000 with entries of 100000 each cancels two entries
                // and returns 200000.
                if (ttlcountfang >= foodTack) break;
                if (!cancelSell(buildRsg, flistt.id, out err))
                {
                    if (err != "用户不存在") continue;
                    if (!cancelSell(buildRsg, flistt.id, out err)) continue;
                }
                ttlcountfang += flistt.count;
            }

            return true;

        }
        /// <summary>
        /// Lists the city's food above a kept reserve for sale in chunks, one chunk per free queue
        /// slot.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private bool FoodGuaLiang(int vcid, bool isFont, out string err, out DraneTro.rObjects.rxCity curCity, out int ttlcountfang)
        {
            rxBuild buildRsg = null;
            List<IterResouce> flist = null;
            int ftcount = 0;
            int sellcount;
            bool isCanSelltoUser = true;
            ttlcountfang = 0;
            curCity = getCityInfo(vcid, isFont, out err);
            if (curCity == null)
            {
                curCity = getCityInfo(vcid, isFont, out err);
                if (curCity == null)
                {
                    err = "城池信息获取失败";
                    return false;
                }
            }
            if (!getResultQueue(curCity, out buildRsg, out flist, out ftcount, out err))
            {
                if (err != "用户不存在" || !getResultQueue(curCity, out buildRsg, out flist, out ftcount, out err))
                {
                    err = "资源队列获取失败";
                    return false;
                }
            }
            // The kept reserve is food_army_use_real divided by 240, but at least 5000. For
            // example, food 600000 and usage 2400000 give a reserve of 10000, leaving 590000 to
            // sell.
            ttlcountfang = curCity.food - Math.Max((int)(curCity.food_army_use_real / 240.0), 5000);
            // Each chunk is ftcount times 100000, and freeCount is ftcount minus the queue entries
            // already present. With ftcount 3 and one existing sale, at most two chunks of 300000
            // are listed.
            int sellPerTime = ftcount * 100000;
            int freeCount = ftcount - flist.Count;
            while (ttlcountfang > 0 && freeCount > 0)
            {
                sellcount = Math.Min(ttlcountfang, sellPerTime);
                // The price argument is 12% of the amount, truncated to int. If selling to users
                // fails with the 此城没有一机三 text, the same chunk is retried once with isCanSelltoUser
                // false, and that flag stays false for later chunks. Any other failure ends the
                // method.
                if (!sellToUser(buildRsg, 0, sellcount, (int)(sellcount * 0.12), 1, isCanSelltoUser, out err))
                {
                    if (err.IndexOf("此城没有一机三") < 0 || !isCanSelltoUser)
                    {
                        err = curCity.name + "出售" + err;
                        return false;
                    }
                    isCanSelltoUser = false;
                    if (!sellToUser(buildRsg, 0, sellcount, (int)(sellcount * 0.12), 1, isCanSelltoUser, out err))
                    {
                        err = curCity.name + "出售" + err;
                        return false;
                    }
                }
                // The full chunk size is subtracted, so a short final chunk drives the remainder
                // to zero or below and ends the loop.
                ttlcountfang -= sellPerTime;
                freeCount--;
            }
            return true;
        }
        /// <summary>
        /// Runs on the UI thread. The form is disposed on return, so only its cts object is handed
        /// back, and only when the user closes the dialog with OK.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private DraneTro.Frm.bOneKeyHuiLiangTroop.HuiLiangTroopConfig getOneKeyFoodStartTroopConfig(List<rxcityi> rxcitys)
        {
            if (!IsOnLine) return null;
            using (DraneTro.Frm.bOneKeyHuiLiangTroop frm = new DraneTro.Frm.bOneKeyHuiLiangTroop())
            {
                frm.savePath = gamePath;
                frm.LoadCity(rxcitys);
                frm.pgc = this;
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    return frm.cts;
                }
            }
            return null;
        }
        /// <summary>
        /// Button handler: checks online and VIP state, disables the button, then queues
        /// OneKeyDropWild on the thread pool.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void button52_Click(object sender, EventArgs e)
        {
            if (!IsOnLine) return;
            if (!checkVIP()) return;
            button52.Enabled = false;
            ThreadPool.QueueUserWorkItem(new WaitCallback(OneKeyDropWild));
        }
    }
}

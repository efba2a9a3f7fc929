/*
 * Two background tasks driven from UI buttons. The hero task collects every hero across the
 * player's cities and asks the UI thread for a config of which heroes to process and which
 * attribute gets points. It then levels each chosen hero until the server stops granting levels
 * and spends the unassigned points on that attribute. The report task takes its choices from a
 * dialog, deletes the matching battle reports in batches of ten, then opens chosen reports and
 * answers unread type-46 reports that match the user's key strings. Both tasks stop early when
 * IsOnLine turns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.Frm;
using DraneTro.rObjects;


namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// Runs on a worker thread and takes a string array: element 0 is the button text for
        /// SetButtonState and element 1 is the tag put in front of log lines. The button is
        /// disabled first and re-enabled in finally, so every return path restores it.
        /// </summary>
        private void btUpHero_Proc(object state)
        {
            var strs = state as string[];
            string mess = strs[0];
            string mName = "[" + strs[1] + "]";
            try
            {
                if (!IsDisposed)
                    Invoke((Action<string, bool>) SetButtonState, mess, false);
                else
                    return;
                var uCitys = getUserCities(); //城市列表
                var uheros = new List<ItemHero>();
                foreach (rxcityi ci in uCitys)
                {
                    // Heroes from all cities are merged into one list so the config dialog can
                    // offer them all at once.
                    List<ItemHero> list = GetCityHeros(ci.cid);
                    uheros = uheros.Concat(list).ToList();
                }
                bOneKeyUpHero.UpHeroConfig config =
                    (bOneKeyUpHero.UpHeroConfig) Invoke((Func<List<ItemHero>, object>) get_btUpHero_Config, uheros);
                if (config == null)
                    return;

                string msg = "";
                bool ok = false;
                int count = 0;
                foreach (ItemHero hero in config.herosStr)
                {
                    // count holds how many upgrades succeeded for this hero and feeds the point
                    // calculation below.
                    count = 0;
                    ok = true;
                    while (ok)
                    {
                        if (!IsOnLine)
                            return;
                        // A call that fails with DoneMsg is retried once. The branch is entered
                        // when either attempt succeeds or the failure message differs from
                        // DoneMsg. Only an empty message counts as a level gained. Any other
                        // message ends this hero's loop quietly.
                        if (upgradeHero(hero.cid, hero.hid, out msg) || msg != NormalStrings.DoneMsg ||
                            upgradeHero(hero.cid, hero.hid, out msg))
                        {
                            if (msg != "")
                                break;
                            count++;
                        }
                        else
                        {
                            // Only reached when both attempts failed with DoneMsg; that is logged
                            // as an error.
                            threadShow(MessageType.Error, mName + msg);
                            ok = false;
                        }
                    }

                    // Each new attribute value is the current value plus the value already
                    // assigned (t*), so the request below sends full totals rather than
                    // increments.
                    int cAffairs = hero.cAffairs + hero.tAffairs;
                    int cBravery = hero.cBravery + hero.tBravery;
                    int cWisdom = hero.cWisdom + hero.tWisdom;
                    // Unspent points are the levels just gained plus the current level minus the
                    // points already assigned. Example: level 10, assigned 3/3/2, two upgrades
                    // gives 2 + 10 - 8 = 4.
                    int remainP = count + hero.level - hero.tAffairs - hero.tBravery - hero.tWisdom;
                    string strOp = "";
                    // With an AddPointType other than 0-2, no attribute changes and strOp stays
                    // empty. The request is still sent when remainP is positive.
                    switch (config.AddPointType)
                    {
                        case 0:
                            cAffairs += remainP;
                            strOp = "政+";
                            break;
                        case 1:
                            cBravery += remainP;
                            strOp = "武+";
                            break;
                        case 2:
                            cWisdom += remainP;
                            strOp = "智+";
                            break;
                    }
                    if (remainP <= 0)
                        continue;

                    // Uses the same retry-once-on-DoneMsg pattern as the upgrade. A true result
                    // that comes with a message is reported as a warning.
                    if (addHeroPoint(hero.cid, hero.hid, cAffairs, cBravery, cWisdom, out msg) ||
                        msg != NormalStrings.DoneMsg ||
                        addHeroPoint(hero.cid, hero.hid, cAffairs, cBravery, cWisdom, out msg))
                    {
                        if (msg == "")
                        {
                            threadShow(MessageType.Success,
                                string.Concat(mName, hero.hname, " 用[", strOp, "]完成政武智加点"));
                        }
                        else
                        {
                            threadShow(MessageType.Warning,
                                string.Concat(mName, hero.hname, " 用[", strOp, "]未完成政武智加点，", msg));
                        }
                    }
                    else
                    {
                        threadShow(MessageType.Warning,
                            string.Concat(mName, hero.hname, " 用[", strOp, "]未完成政武智加点，", msg));
                    }
                }
            }
            catch (Exception ex)
            {
                threadShow(MessageType.Error, mName + ex.Message);
            }
            finally
            {
                if (!IsDisposed)
                {
                    Invoke((Action<string, bool>) SetButtonState, mess, true);
                }
            }
        }


        private void btXiLian_Click(object sender, EventArgs e)
        {
            if (!IsOnLine)
            {
                return;
            }
            if (checkVIP())
            {
                // The VIP check runs on the UI thread; the work itself is queued with the clicked
                // button as state.
                ThreadPool.QueueUserWorkItem(btXiLian_Proc, sender);
            }
        }

        private void btXiLian_Proc(object state)
        {
            Button button = state as Button;
            if (button == null)
                return;
            string mess = string.Format("[{0}]", button.Text);
            threadShowSys(mess + "开始处理战报");
            try
            {
                Invoke(new Action(() => button.Enabled = false));
                // The dialog gathers title ids for deleting and opening, each with an "other" list
                // that is only used when its flag is set, plus key=value lines.
                using (var doKeyFrm = new bDoKeyReport(gamePath))
                {
                    // The dialog is shown on the UI thread.
                    if ((DialogResult)Invoke(new Func<DialogResult>(() => doKeyFrm.ShowDialog(this))) != DialogResult.OK)
                        return;
                    bool deleteOther = doKeyFrm.DeleteOther;
                    List<int> delist = doKeyFrm.Get_Select_Delete();
                    List<int> dealllist = doKeyFrm.Get_All_Delete();
                    bool openOther = doKeyFrm.OpenOther;
                    List<int> selist = doKeyFrm.Get_Select_Open();
                    List<int> sealllist = doKeyFrm.Get_All_Open();
                    List<string> mydefstrs = doKeyFrm.GetMyDefStrs();
                    // Lines are split on '=' with empty pieces dropped, and only lines with at
                    // least two parts are kept. Only the first part is used later, as a text to
                    // search for.
                    var mydefstrl = mydefstrs
                        .Select(x => x.Split(new[] {'='}, StringSplitOptions.RemoveEmptyEntries).ToList())
                        .Where(x => x.Count >= 2).ToList();
                    List<Report> reportlist = null;
                    string err = "";
                    // A single fetch supplies the report list for both deleting and opening, so
                    // read flags reflect the state before any report is opened.
                    if (!getAllReport(-1, out reportlist, out err))
                    {
                        threadShowErr(mess + err);
                        return;
                    }

                    List<Report> tlist = reportlist.Where(x => delist.Contains(x.title)).ToList();
                    if (deleteOther)
                    {
                        List<Report> list2 = reportlist.Where(x => dealllist.Contains(x.title)).ToList();
                        // A report whose title is in both lists appears twice in tlist.
                        tlist = tlist.Concat(list2).ToList();
                    }
                    bool flag = true;
                    int n = 0;
                    while (flag)
                    {
                        if (!IsOnLine)
                        {
                            break;
                        }
                        // Processes at most ten reports per request. The RemoveAt(0) loop drops
                        // those same leading items from tlist, so the loop ends once tlist is
                        // empty.
                        List<Report> rlist = tlist.Take(10).ToList();
                        if (rlist.Count <= 0)
                        {
                            flag = false;
                            break;
                        }
                        foreach (Report b in rlist)
                        {
                            tlist.RemoveAt(0);
                        }
                        err = NormalStrings.DoneMsg;
                        // delReport is tried up to twice, but only while the error stays DoneMsg.
                        // Any other error stops both the retries and the batch loop, and the open
                        // phase still runs.
                        int num = 2;
                        while (num > 0 && err == NormalStrings.DoneMsg &&
                               !delReport(-1, 0, ref rlist, out n, out err))
                        {
                            num--;
                        }
                        if (err != "" && err != NormalStrings.DoneMsg)
                        {
                            threadShowErr(mess + err);
                            break;
                        }
                    }
                    var rlist1 = reportlist.Where(x => selist.Contains(x.title)).ToList();
                    if (openOther)
                    {
                        List<Report> list3 = reportlist.Where(x => sealllist.Contains(x.title)).ToList();
                        rlist1 = rlist1.Concat(list3).ToList();
                    }
                    string content = "";
                    foreach (Report b in rlist1)
                    {
                        if (!IsOnLine)
                        {
                            break;
                        }
                        if (!openReport(b.id, out content, out err))
                        {
                            threadShowErr(mess + err);
                            continue;
                        }
                        // Every selected report is opened, but only unread ones with title 46 can
                        // get a reply, and only when at least one key string appears in the
                        // content.
                        if (b.title != 46)
                        {
                            continue;
                        }
                        if (b.read != 0)
                        {
                            continue;
                        }
                        if (mydefstrl.Count <= 0)
                        {
                            continue;
                        }
                        bool exists = mydefstrl.Exists(x => content.Contains(x[0]));
                        if (!exists)
                        {
                            continue;
                        }
                        if (content.IndexOf("联盟求援") < 0)
                        {
                            continue;
                        }
                        // The reply text starts 7 characters past the marker and ends before the
                        // closing notice. Example: marker at 100, notice at 150 gives
                        // Substring(107, 43).
                        int num = content.IndexOf("联盟求援：");
                        if (num < 0)
                        {
                            continue;
                        }
                        int num2 =
                            content.IndexOf("<br><br><font color='#00FF00'>请盟主回复对方帮助！</font>",
                                num);
                        if (num2 < 0)
                        {
                            continue;
                        }
                        string word = content.Substring(num + 7, num2 - num - 7);
                        // Text holding this fragment has the fragment removed and goes to
                        // finishMeetWife; all other text goes to finishCommonExpr.
                        if (word.IndexOf("你(莲") >= 0)
                        {
                            word = word.Replace("你(莲", "");
                            finishMeetWife(b.id, word, out err);
                        }
                        else
                        {
                            finishCommonExpr(b.id, word, out err);
                        }
                        // A failed reply is logged, and processing moves on to the next report.
                        if (err != "")
                        {
                            threadShowErr(mess + err);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                threadShow(MessageType.Error, mess + ex.Message);
            }
            finally
            {
                // Runs even after a cancelled dialog or an exception, so the button is always
                // re-enabled and the end message is always logged.
                if (!IsDisposed)
                    Invoke(new Action(() => button.Enabled = true));
                threadShowSys(mess + "完成处理战报");
            }
        }
    }
}

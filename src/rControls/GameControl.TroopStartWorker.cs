/*
 * Runs a background worker loop that drives troop dispatch for one automation thread. Each pass
 * reads the thread's private command and parses it into a ConfigTroopStart. It then groups the
 * enabled troop entries by city and, for each hero, handles upgrades, stat points, wild-target
 * refreshes, sending troops, tricks and recalling field troops, or sends surplus resources when no
 * hero is involved. Entries are changed in place during the pass, for example timestamps, target
 * lists, Enabled flags and city ids. At the end the config is serialized again and saved only if
 * the JSON differs, so the next pass sees the changed state. The taskWilds field is shared with
 * other code: it is read to pick targets and has entries removed once a world field is given up.
 */
using FluorineFx;
using ICSharpCode.SharpZipLib.BZip2;
using DraneTro.Command;
using DraneTro.Frm;
using DraneTro.rConfigs;
using DraneTro.rControls;
using DraneTro.rObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Xml.Linq;
using static DraneTro.rObjects.RXControls;
using System.Runtime.CompilerServices;

namespace DraneTro.rControls
{
    partial class GameControl : UserControl
    {
        /// <summary>
        /// Thread entry point; state is expected to be a MyAutoThread. The loop runs until
        /// DelayWaitSecend reports that the thread should stop, and it exits only through that
        /// check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void troopStartWorker(Object state)
        {
            MyAutoThread me = state as MyAutoThread;
            // A thread that fails the VIP check is marked stopped and returns before any game work
            // or loop starts.
            if (!threadCheckVIP(me.AT))
            {
                gameThreadStop(me.AT);
                return;
            }
            // The thread is registered as running before the first status message, so the UI shows
            // it as active for the whole loop.
            gameThreadStart(me.AT);
            threadShow(MessageType.Common, me.ToString() + Res.GetStr(2517));

            String sname = me.ToString();
            if (!isVipLevel)
            {
                threadShow(MessageType.Warning, sname + "");
            }
            while (true)
            {
                // DelayWaitSecend both paces the loop and decides shutdown. Every continue below
                // comes back here, so each skipped pass still waits before the next try.
                if (DelayWaitSecend(me)) break;
                try
                {
                    // The command is re-read on every pass, so edits saved by other code take
                    // effect on the next iteration without restarting the thread.
                    String command = this.getThreadPrivateCommand(me);
                    if (command == "") continue;

                    ConfigTroopStart cts = null;
                    // A command that does not parse skips the pass quietly, and the thread keeps
                    // polling.
                    if (!ConfigTroopStart.TryParse(command, out cts)) continue;

                    // allFilter is the fallback wild-type list, used when a troop's own filter
                    // names no types. The 0 entry is dropped so it cannot be sent as a real type.
                    List<int> allFilter = AP.getCids(cts.selectWildStr);
                    if (allFilter.Contains(0)) allFilter.Remove(0);

                    String result = "";
                    int wid = 0;

                    // Stayed troops are fetched only if some entry has canish set. Otherwise the
                    // list stays empty, and the state-4 recall branch below finds no match and
                    // does nothing.
                    List<StayTroop> stayTroops = new List<StayTroop>();
                    if (cts.TroopList.Where(q => q.canish).Take(1).Count() > 0)
                    {
                        stayTroops = getStayTroops();
                    }
                    // When any entry asks for exEndhuanclose, trick 10 is applied to every army
                    // troop with tostatus 0. A failure is reported only when a configured entry
                    // has the same hero id.
                    if (cts.TroopList.Exists(q => q.exEndhuanclose))
                    {
                        var armyTroops = getArmyTroops();
                        foreach (var st in armyTroops.Where(q => q.tostatus == 0))
                        {
                            if (!useTrick(st.hid, 10, 2, st.id, out result))
                            {
                                var tmps2 = cts.TroopList.Find(q => q.hid == st.hid);
                                if (tmps2 != null)
                                {
                                    threadShowErr(me.ToString() + tmps2.canme + tmps2.hanme + Res.GetStr(2551) + result);
                                }
                            }
                        }
                    }

                    // The user's city list is loaded lazily, at most once per pass, and then
                    // reused by every city group whose city lookup fails.
                    List<rxcityi> myTmpCitys = new List<rxcityi>();
                    // Only entries with a type above 0 are processed, grouped by their source city
                    // id. Both cid and the entries' cid may be rewritten by the relocation below.
                    foreach (var q in cts.TroopList.Where(q => q.type > 0).GroupBy(q => q.cid))
                    {
                        int cid = q.Key;
                        rxCity city = getCityInfo(cid);
                        // When the configured city cannot be loaded, the group's entries that are
                        // not zlAutoRpt are moved to another city whose position is not
                        // aPosation.普通.
                        if (city == null)
                        {
                            if (myTmpCitys == null || myTmpCitys.Count == 0)
                            {
                                myTmpCitys = this.getUserCities();
                            }
                            if (myTmpCitys.Count > 0)
                            {
                                var troopDetails = cts.TroopList.Where(q2 => q2.cid == q.Key && !q2.zlAutoRpt);
                                bool isFind = false;
                                var otherCitys = myTmpCitys.Where(q2 => q2.cityPosation != (int)aPosation.普通).ToList();
                                foreach (var nexit in troopDetails)
                                {
                                    // For each entry, the first such city is chosen whose cid
                                    // differs from the entry's own target city id, so a troop is
                                    // not based in the city it targets.
                                    rxcityi otherCity = otherCitys.Find(q2 => q2.cid != nexit.tagcid);
                                    if (otherCity == null) continue;
                                    if (nexit.cid == q.Key)
                                    {
                                        isFind = true;
                                        cid = otherCity.cid;
                                        if (nexit.autoWild == 1)
                                        {
                                            // Setting lastReflash a day back makes the autoWild 1
                                            // scan interval count as expired, so the relocated
                                            // troop scans for new wilds from its new base on this
                                            // pass.
                                            nexit.lastReflash = AP.getTimeSpan(DateTime.Now.AddDays(-1));
                                        }
                                    }
                                    // The entry's cid is changed permanently and saved with the
                                    // config. cid ends up as the city of the last matched entry,
                                    // and that city is then loaded.
                                    nexit.cid = otherCity.cid;
                                }
                                if (isFind && cid > 0)
                                {
                                    city = getCityInfo(cid);
                                }
                            }
                        }
                        // If no usable city is found even after relocation, the whole group is
                        // skipped for this pass.
                        if (city == null) continue;
                        List<ItemHero> heros = new List<ItemHero>();
                        // The city's heroes are fetched only if some entry in the group has
                        // autoHero. Otherwise heros stays empty, and every entry takes the no-hero
                        // path further down.
                        if (q.Count(q2 => q2.autoHero) > 0)
                        {
                            heros = GetCityHeros1(cid);
                        }
                        // fuluFiler must parse to exactly four numbers: command, affairs, bravery
                        // and wisdom thresholds, in that order.
                        if (cts.autoFulu)
                        {
                            List<int> filulFil = AP.getCids(cts.fuluFiler);
                            if (filulFil.Count == 4)
                            {
                                foreach (var fhero in heros.Where(q2 => q2.state == 0))
                                {
                                    // Only idle heroes (state 0) are checked. A hero below every
                                    // threshold is released, and any other is confirmed. For
                                    // example, with thresholds 80,80,80,80, a hero with
                                    // 70/60/75/50 is released, while one with 85/60/75/50 is kept.
                                    if (fhero.cCommand < filulFil[0] &&
                                        fhero.cAffairs < filulFil[1] &&
                                        fhero.cBravery < filulFil[2] &&
                                        fhero.cWisdom < filulFil[3])
                                    {
                                        if (!releaseHero(fhero.cid, fhero.hid, out result))
                                        {
                                            threadShow(MessageType.Common, string.Format(Res.GetStr(2552), me.ToString(), city.name, fhero.hname, result));
                                        }
                                    }
                                    else if (!sureSummonHero(fhero.cid, fhero.hid, out result))
                                    {
                                        threadShow(MessageType.Common, string.Format("", me.ToString(), city.name, fhero.hname, result));
                                    }
                                }
                            }

                        }
                        foreach (var q2 in q)
                        {
                            ItemHero curhero = new ItemHero();
                            // The entry is matched to a loaded hero by hid. When nothing matches,
                            // curhero stays the freshly constructed ItemHero.
                            List<ItemHero> thishero=heros.Where(q3 => q3.hid == q2.hid).ToList() ;
                            if (thishero.Count > 0)
                            {
                                curhero = thishero[0];
                            }
                            if (curhero.hid > 0)
                            {
                                //在城中
                                if (curhero.state == 0)
                                {
                                    // The entry's space is the minimum gap between sends. lastwar
                                    // holds the time of the last successful send.
                                    double spaceTimes = AP.Timediff(AP.getDateTime(q2.lastwar), DateTime.Now);
                                    if (spaceTimes < q2.space) continue;

                                    // The level < 120 guard keeps the lookup of heroTotalExpMap at
                                    // level + 1 within the levels the map is indexed by.
                                    if (cts.autoUpheros && curhero.level < 120 && curhero.exp >= heroTotalExpMap[curhero.level + 1])
                                    {
                                        upgradeHero(cid, q2.hid);
                                    }
                                    LargessHero(me.ToString(), curhero); //城内武将加经验 
                                    // A hero whose force is below the config-wide tiliMin is not
                                    // sent. The experience grant above still happens.
                                    if (curhero.force < cts.tiliMin) continue;  //体力够不够用
                                    if (q2.AddPoingType > 0)//自动加点
                                    {
                                        // Unspent points are the level minus the points already
                                        // placed in affairs, bravery and wisdom. For example,
                                        // level 50 with 10/20/5 placed leaves 15. With
                                        // AddPoingType 2, all 15 go to bravery.
                                        if (curhero.level > curhero.tAffairs + curhero.tBravery + curhero.tWisdom)
                                        {
                                            int ok1 = curhero.cAffairs + curhero.tAffairs;
                                            int ok2 = curhero.cBravery + curhero.tBravery;
                                            int ok3 = curhero.cWisdom + curhero.tWisdom;
                                            int ok3_1 = curhero.level - curhero.tAffairs - curhero.tBravery - curhero.tWisdom;
                                            String add = "";
                                            switch (q2.AddPoingType)
                                            {
                                                case 1:
                                                    ok1 += ok3_1;
                                                    add = Res.GetStr(2553);
                                                    break;
                                                case 2:
                                                    ok2 += ok3_1;
                                                    add = Res.GetStr(2554);
                                                    break;
                                                case 3:
                                                    ok3 += ok3_1;
                                                    add = Res.GetStr(2555);
                                                    break;
                                            }
                                            // addHeroPoint receives full totals, base plus placed
                                            // plus the new points, for all three stats, and not
                                            // just the change.
                                            if (addHeroPoint(q2.cid, curhero.hid, ok1, ok2, ok3, out result))
                                            {
                                                threadShow(MessageType.Calculation, string.Format(Res.GetStr(2556), q2.canme, q2.hanme, add, result));
                                            }
                                            else
                                            {
                                                threadShow(MessageType.Common, string.Format(Res.GetStr(2557), q2.canme, q2.hanme, add, result));
                                            }
                                        }
                                    }
                                    // All in-city sending is gated on AD.IsNotWeihu with the
                                    // entry's stopBeforEnd setting.
                                    if (AD.IsNotWeihu(q2.stopBeforEnd))
                                    {
                                        ConfigTroopStart.TroopDetail mytmpq2 = q2;
                                        EditeFrmTagCity.AutowildFilter autowildFilter = new EditeFrmTagCity.AutowildFilter(mytmpq2.wildTypeStr);
                                        // A filter value of -1 means "inherit from the config":
                                        // scanSec falls back to reflashWild here, and later
                                        // scanCount and scanR fall back to wildMaxCount and
                                        // areaWildR.
                                        autowildFilter.scanSec = autowildFilter.scanSec == -1 ? cts.reflashWild : autowildFilter.scanSec;
                                        bool isTag = false;
                                        List<int> wildtypes = AP.getCids(autowildFilter.wildTypeStr);
                                        List<int> wildtypes2 = new List<int>(); wildtypes2.Add((int)WildType.好友玩家); wildtypes2.Add((int)WildType.好友盟军);
                                        wildtypes2.Add((int)WildType.精制); wildtypes2.Add((int)WildType.宝石); wildtypes2.Add((int)WildType.装备); wildtypes2.Add((int)WildType.战绩); wildtypes2.Add((int)WildType.战绩不为零);
                                        // When the filter's type list is exactly [0] and userType
                                        // is one of the listed player-style types, the scan
                                        // interval is raised to at least 30 (10 becomes 30). isTag
                                        // then forces a per-target check before sending.
                                        if ((wildtypes.Count == 1 && wildtypes[0] == 0) && wildtypes2.Contains(autowildFilter.userType))
                                        {
                                            if (autowildFilter.scanSec < 30)
                                            {
                                                autowildFilter.scanSec = 30;
                                                isTag = true;
                                            }
                                        }
                                        // A rescan happens in two cases. One is autoWild 2 while
                                        // task wilds are queued. The other is autoWild 1 when the
                                        // scan interval has passed since lastReflash or the data
                                        // mark has changed since the last scan.
                                        if ((mytmpq2.autoWild == 2 && taskWilds.Count > 0) || (mytmpq2.autoWild == 1
                                            && (AP.Timediff(AP.getDateTime(mytmpq2.lastReflash), DateTime.Now) >= autowildFilter.scanSec || AD.getDataMark() != mytmpq2.datemark)))
                                        {
                                            // The current data mark is stored, so a change
                                            // triggers only one rescan.
                                            if (AD.getDataMark() != mytmpq2.datemark) mytmpq2.datemark = AD.getDataMark();
                                            wildtypes = wildtypes.Count == 0 ? allFilter : wildtypes;
                                            autowildFilter.scanCount = autowildFilter.scanCount == -1 ? cts.wildMaxCount : autowildFilter.scanCount;
                                            autowildFilter.scanR = autowildFilter.scanR == -1 ? cts.areaWildR : autowildFilter.scanR;

                                            // Task mode ignores the filter: it searches only the
                                            // first queued task's wild type at exactly that task's
                                            // level, limited to 3 results.
                                            if (mytmpq2.autoWild == 2)
                                            {
                                                wildtypes = new List<int>();
                                                wildtypes.Add(taskWilds[0].wildType);
                                                autowildFilter.levelStart = taskWilds[0].wildlevel;
                                                autowildFilter.levelEnd = taskWilds[0].wildlevel;
                                                autowildFilter.scanCount = 3;
                                            }
                                            var cids = "";
                                            if (!refreshWild(city.cid, autowildFilter.scanR, cts.exceptShaoshu, autowildFilter.levelStart, autowildFilter.levelEnd, autowildFilter.scanCount, wildtypes,
                                                autowildFilter.userType, autowildFilter.userNames, autowildFilter.cityTypeStr, out cids, out result))
                                            {
                                                // A failed refresh is only reported. The code still
                                                // goes on to rebuild the target list from whatever
                                                // cids returned.
                                                threadShow(MessageType.Warning, me.ToString() + result);
                                            }
                                            if (mytmpq2.autoWild == 1)
                                            {
                                                mytmpq2.lastReflash = AP.getTimeSpan(DateTime.Now);
                                            }
                                            // The new targets replace the old list. The index is
                                            // reset to its first entry, and lastwar is pushed back
                                            // a day so the spacing check does not hold back the
                                            // next attempt.
                                            mytmpq2.tagCityStr = AP.getCidsPosation(AP.getCids(cids));
                                            mytmpq2.lindex = 0;
                                            mytmpq2.lastwar = AP.getTimeSpan(DateTime.Now.AddDays(-1));

                                        }
                                        // Auto resource return needs a matching ResouceCityList
                                        // entry for the troop's city. Without one, the troop is
                                        // skipped entirely for this pass.
                                        if (mytmpq2.AutoHuiliang)
                                        {
                                            var ress = cts.ResouceCityList.Find(q3 => q3.cid == mytmpq2.cid);
                                            if (ress == null)
                                            {
                                                threadShow(MessageType.Warning, me.ToString() + mytmpq2.canme + mytmpq2.hanme + Res.GetStr(2558));
                                                continue;
                                            }
                                            bool isStartSuccess = false;
                                            // A resource entry in state 2 skips the start step. A
                                            // successful start sets state 0, which HuiLiang_End
                                            // later receives as a flag.
                                            if (ress.state != 2)
                                            {
                                                HuiLiang_Start(me.ToString(), ress.foodcount, ress.wildres, ress.cid, out isStartSuccess);
                                            }
                                            if (isStartSuccess) ress.state = 0;
                                        }
                                        wid = mytmpq2.getWid();
                                        bool isRightTarget = true;
                                        // For player-style targets, the chosen wid is checked
                                        // against the city types, user names, user type and level
                                        // range before sending. Full-width commas in the names are
                                        // treated as commas.
                                        if (isTag)
                                        {
                                            var filterTypes = AP.getCids(autowildFilter.cityTypeStr);
                                            var filterUserNames = autowildFilter.userNames.Replace("，", ",").Split(',').Where(q3 => q3.Length > 0).Select(q3 => q3.Trim()).ToList();
                                            if (!isRightCity(wid, filterTypes, filterUserNames, autowildFilter.userType, autowildFilter.levelStart, autowildFilter.levelEnd, out result))
                                            {
                                                // A rejected target clears lastReflash, so for
                                                // autoWild 1 the next pass rescans at once.
                                                mytmpq2.lastReflash = 0;
                                                isRightTarget = false;
                                            }
                                        }
                                        if (isRightTarget)
                                        {
                                            ArrayList arr = null;
                                            // The send arguments are positional. xrxsg takes two
                                            // more trailing values than the other game types: the
                                            // fast-fight flag and a constant false.
                                            if (gt == gameType.xrxsg)
                                            {
                                                arr = new ArrayList();
                                                arr.Add(mytmpq2.hid);
                                                arr.Add(wid);
                                                arr.Add(mytmpq2.type);
                                                arr.Add(0);
                                                arr.Add(mytmpq2.troopStr);
                                                arr.Add(mytmpq2.resouceStr);
                                                arr.Add(mytmpq2.junqi);
                                                arr.Add(mytmpq2.fastfitght);
                                                arr.Add(false); //增加暴击，跳过
                                            }
                                            else
                                            {
                                                arr = new ArrayList();
                                                arr.Add(mytmpq2.hid);
                                                arr.Add(wid);
                                                arr.Add(mytmpq2.type);
                                                arr.Add(0);
                                                arr.Add(mytmpq2.troopStr);
                                                arr.Add(mytmpq2.resouceStr);
                                                arr.Add(mytmpq2.junqi);
                                            }
                                            // A wid of 0 or less short-circuits, so StartTroop is
                                            // not called for a missing target.
                                            if (wid <= 0 || !StartTroop(city, arr, out result))
                                            {
                                                #region 目标城池无效
                                                if (wid <= 0)
                                                {
                                                    result = Res.GetStr(2559);
                                                    // Missing target: an entry set to send once and then
                                                    // cancel is disabled. The 30-second-after-march mode
                                                    // resets its target index and makes its last refresh
                                                    // a day old.
                                                    if (mytmpq2.autoWild == (int)rObjects.autoWildType.出战后取消)
                                                    {
                                                        mytmpq2.Enabled = false;
                                                    }
                                                    else if (mytmpq2.autoWild == (int)rObjects.autoWildType.行军后30秒)
                                                    {
                                                        mytmpq2.lindex = 0;
                                                        mytmpq2.lastReflash = AP.getTimeSpan(DateTime.Now.AddDays(-1));
                                                    }
                                                }
                                                // When the failure text contains resource string 672
                                                // and IsStopThenNoSolider is set, the entry is
                                                // disabled and a note is added to the result.
                                                if (result.IndexOf(Res.GetStr(672)) > -1 && mytmpq2.IsStopThenNoSolider)
                                                {
                                                    result = result + Res.GetStr(2560); mytmpq2.Enabled = false;
                                                }
                                                // Failures for world-city occupation entries are not
                                                // logged. Other entries log either the full send
                                                // description or, when the text contains resource
                                                // string 672, an error.
                                                if (mytmpq2.autoWild != (int)rObjects.autoWildType.占领世界城池)
                                                {
                                                    if (mytmpq2.IsStopThenNoSolider)
                                                    {
                                                        threadShow(MessageType.Common, string.Format(Res.GetStr(2561), (rObjects.aGetOut)mytmpq2.type,
                                                                              mytmpq2.canme, mytmpq2.hanme, AP.GetSoliderStr(mytmpq2.troopStr), result));
                                                    }
                                                    else if (result.IndexOf(Res.GetStr(672)) > -1)
                                                    {
                                                        threadShowErr(me.ToString() + mytmpq2.canme + mytmpq2.hanme + Res.GetStr(2562) + result);
                                                    }
                                                }
                                                // Every failed send skips the rest of the entry.
                                                // lastwar is not updated, so the entry is retried on
                                                // the next pass once its other checks pass again.
                                                continue;
                                                #endregion
                                            }
                                            if ((mytmpq2.xigu || mytmpq2.bengxi || mytmpq2.jmyydailao))
                                            {
                                                var armyTroops = getArmyTroops();
                                                // The tricks target the first army troop with
                                                // tostatus 0. Each enabled flag applies its own
                                                // trick id, and a failure of one does not stop the
                                                // others.
                                                var armyTroop = armyTroops.Find(q3 => q3.tostatus == 0);
                                                if (armyTroop == null)
                                                {
                                                    threadShowErr(me.ToString() + Res.GetStr(2563));
                                                }
                                                else
                                                {
                                                    if (mytmpq2.xigu) // 吸菇
                                                    {
                                                        if (!useTrick(mytmpq2.hid, 22, 2, armyTroop.id, out result))
                                                        {
                                                            threadShowErr(me.ToString() + Res.GetStr(2319) + result);
                                                        }
                                                    }
                                                    if (mytmpq2.bengxi)// 崩溪
                                                    {
                                                        if (!useTrick(mytmpq2.hid, 13, 2, armyTroop.id, out result))
                                                        {
                                                            threadShowErr(me.ToString() + Res.GetStr(2320) + result);
                                                        }
                                                    }
                                                    if (mytmpq2.jmyydailao)// 偷袭 劳淡扇
                                                    {
                                                        if (!useTrick(mytmpq2.hid, 26, 2, armyTroop.id, out result))
                                                        {
                                                            threadShowErr(me.ToString() + Res.GetStr(2564) + result);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // After the send attempt, the resource return is ended. A
                                        // successful end marks the entry state 1.
                                        if (mytmpq2.AutoHuiliang)
                                        {
                                            var ress = cts.ResouceCityList.Find(q3 => q3.cid == mytmpq2.cid);
                                            if (ress == null)
                                            {
                                                threadShow(MessageType.Error, me.ToString() + mytmpq2.canme + mytmpq2.hanme + Res.GetStr(2565));
                                                continue;
                                            }
                                            bool isS = false;
                                            HuiLiang_End(me.ToString(), ress.zzCount, ress.wildres, ress.cid, ress.state == 0, out isS);
                                            if (isS)
                                            {
                                                ress.state = 1;
                                            }
                                        }

                                        // World-city occupation entries do not record lastwar, so
                                        // the space interval does not limit them.
                                        if (mytmpq2.autoWild != (int)rObjects.autoWildType.占领世界城池)
                                            mytmpq2.lastwar = AP.getTimeSpan(DateTime.Now);
                                    }
                                }//在城中
                                #region 征战结束
                                else if (curhero.state == 4 && q2.type == (int)rObjects.aGetOut.征战)
                                {
                                    // A hero in state 4 on a 征战 entry has its field handled when
                                    // autoWild is 1, or when in world-city occupation mode with
                                    // tasks queued.
                                    if (q2.autoWild == 1 || (q2.autoWild == (int)rObjects.autoWildType.占领世界城池 && taskWilds.Count > 0 ))
                                    {
                                        String tagInfo = "";
                                        var stayhero = stayTroops.Where(q3 => q3.hid == curhero.hid).ToList();
                                        if (stayhero.Count > 0)
                                        {
                                            if (stayhero[0].state == (int)AorD.Attack)
                                            {
                                                // An attacking stay first ends its gathering. If
                                                // that fails, the rest of this entry is skipped, so
                                                // the field is not recalled or dropped.
                                                if (!gatherFieldEnd(AP.cid2wid(stayhero[0].targetcid), out tagInfo))
                                                {
                                                    threadShow(MessageType.Error, string.Format(Res.GetStr(2566), AP.GetCityPos(stayhero[0].targetcid)));
                                                    continue;
                                                }

                                            }
                                            if (stayhero[0].state == (int)AorD.Attack || stayhero[0].state == (int)AorD.Defense)
                                            {
                                                List<rxTroopInfo> allfts = null;
                                                ItemFiledDetil fieldd = null;
                                                if (getFieldDetail(AP.cid2wid(stayhero[0].targetcid), out allfts, out fieldd, out result))
                                                {
                                                    // Every troop on the field is recalled. Each failure
                                                    // is reported, but the loop keeps going and the
                                                    // field can still be discarded.
                                                    foreach (var ft in allfts)
                                                    {
                                                        if (!callBackFieldTroop(ft.id, AP.cid2wid(stayhero[0].targetcid)))
                                                        {
                                                            threadShow(MessageType.Error, me.ToString() + city.name + curhero.hname + Res.GetStr(2567));
                                                        }
                                                    }
                                                    if (q2.zlAutoRpt || q2.autoWild == (int)rObjects.autoWildType.占领世界城池)
                                                    {
                                                        // The field is discarded when zlAutoRpt is set or in
                                                        // occupation mode. In occupation mode, a successful
                                                        // discard also removes the queued task whose x and y
                                                        // match the field's coordinates.
                                                        if (discardField(q2.cid, AP.cid2wid(stayhero[0].targetcid)))
                                                        {
                                                            if (q2.autoWild == (int)rObjects.autoWildType.占领世界城池)
                                                            {
                                                                #region 删除任务
                                                                ItemWorldField fif = null;
                                                                if (getWorldFieldInfo(AP.cid2wid(stayhero[0].targetcid), out fif, out result))
                                                                {
                                                                    var tag = taskWilds.Find(q4 => q4.x == fif.x && q4.y == fif.y);
                                                                    if (tag != null)
                                                                    {
                                                                        taskWilds.Remove(tag);
                                                                    }
                                                                }
                                                                #endregion
                                                            }
                                                        }
                                                        else
                                                        {
                                                            threadShow(MessageType.Error, me.ToString() + city.name + curhero.hname + Res.GetStr(2568));
                                                        }
                                                    }
                                                }
                                            }
                                        }


                                    }

                                }
                                #endregion
                            }
                            else
                            {
                                // With no matching hero, 进军 and 征战 entries cannot be sent and are
                                // only reported. Other types fall through to hero-less sending.
                                if ((q2.type == (int)rObjects.aGetOut.进军 || q2.type == (int)rObjects.aGetOut.征战))
                                {
                                    threadShow(MessageType.Error, string.Format(Res.GetStr(2569), q2.canme, q2.troopStr));
                                }
                                else if (AD.IsNotWeihu(q2.stopBeforEnd))
                                {
                                    // Type 2 entries with zlAutoRpt send surplus city resources
                                    // instead of a fixed troop.
                                    if (q2.type == 2 && q2.zlAutoRpt)
                                    {
                                        DateTime serverTime = AP.getDateTime(getServerTime());
                                        int curHour = serverTime.Hour;
                                        // minutes is space with a floor of 2. The send runs only
                                        // when the server time is within that many minutes of the
                                        // next hour. With space 5, 10:57 moves on (10:57 plus 5
                                        // lands in hour 11), but 10:40 stays in hour 10 and is
                                        // skipped.
                                        if (curHour == serverTime.AddMinutes(Math.Max(2, q2.space)).Hour) continue;
                                        int minutes = Math.Max(2, q2.space);
                                        // Each surplus is the amount over capacity once the next
                                        // minutes of production are added, never below 0. For
                                        // example, gold 9,500 with a 10,000 cap and 1,200 per hour
                                        // over 30 minutes gives 9,500 − 10,000 + 600 = 100.
                                        int overGold = Math.Max(0, city.gold - city.gold_max + Math.Max(0, city.gold_add * minutes / 60));
                                        int overFood = Math.Max(0, city.food - city.food_max + (int)Math.Max(0d, city.food_add_real * minutes / 60d));
                                        int overWood = Math.Max(0, city.wood - city.wood_max + (int)Math.Max(0d, city.wood_add_real * minutes / 60d));
                                        int overRock = Math.Max(0, city.rock - city.rock_max + (int)Math.Max(0d, city.rock_add_real * minutes / 60d));
                                        int overIron = Math.Max(0, city.iron - city.iron_max + (int)Math.Max(0d, city.iron_add_real * minutes / 60d));
                                        int carryLevel = city.getTechnicLevel(aTechnology.负重技术);
                                        // Each soldier carries 5,000 plus 10% per carry-tech
                                        // level, so level 3 gives 6,500. The count is the total
                                        // divided by (carry − 10), plus 1, so a total of 13,000
                                        // gives 13,000 / 6,490 → 2, plus 1, which is 3.
                                        double carryPerSoldier = 5000d * (1d + carryLevel * 0.1);
                                        int soldierCount = (int)((overGold + overFood + overWood + overRock + overIron) / (carryPerSoldier - 10d)) + 1;
                                        // A count of 1 or less means the total surplus is below
                                        // one soldier's capacity, so nothing is sent.
                                        if (soldierCount <= 1) continue;
                                        String soldierStr = string.Format("", soldierCount);
                                        String resStr = string.Format("", overGold, overFood, overWood, overRock, overIron);
                                        wid = q2.getWid();
                                        if (wid <= 0 || !StartTroop(city, q2.cid, wid, (rObjects.aGetOut)q2.type, 0, 300, soldierStr, resStr, out result))
                                        {
                                            if (wid <= 0)
                                            {
                                                result = Res.GetStr(2559);
                                                // A surplus entry with no target is disabled, as it
                                                // has nothing to send to.
                                                q2.Enabled = false;
                                            }
                                            threadShowErr(string.Format("", (rObjects.aGetOut)q2.type, q2.canme, q2.hanme, AP.GetSoliderStr(soldierStr), result));
                                        }
                                    }
                                    else
                                    {
                                        // Hero-less sends also respect the entry's space gap since
                                        // the last successful send.
                                        if (AP.Timediff(AP.getDateTime(q2.lastwar), DateTime.Now) < q2.space) continue;
                                        wid = q2.getWid();
                                        String troopStr = q2.troopStr;
                                        if (q2.troopStr.IndexOf("") > -1 && q2.type == 1)
                                        {
                                            // For type 1, each soldier type is capped at 10,000
                                            // per level of the 校场 building and at the city's
                                            // current stock. At level 3 the cap is 30,000, so a
                                            // city holding 12,000 sends 12,000, and a type the
                                            // city lacks sends 0.
                                            rxBuild build = city.GetBuild(aBuild.校场);
                                            if (build == null || build.level <= 0) continue;
                                            int maxCount = build.level * 10000;
                                            List<ItemSoldier> citySoldiers = GetCitySoldiers(cid);
                                            List<ItemSoldier> sendSoldiers = AP.getListSoldiers(troopStr);
                                            sendSoldiers = sendSoldiers.Select(q3 =>
                                            {
                                                ItemSoldier have = citySoldiers.Find(q4 => q4.sid == q3.sid);
                                                q3.count = have == null ? 0 : Math.Min(have.count, maxCount);
                                                return q3;
                                            }).ToList();
                                            troopStr = AP.getStringSoldiers(sendSoldiers);
                                            // If the cap leaves no soldiers at all, the send is
                                            // skipped without changing lastwar.
                                            if (AP.GetSoliderCount(troopStr) == 0) continue;
                                        }
                                        if (wid <= 0 || !StartTroop(city, q2.cid, wid, (rObjects.aGetOut)q2.type, q2.hid, 0, troopStr, q2.resouceStr, out result))
                                        {
                                            if (wid <= 0)
                                            {
                                                result = Res.GetStr(2559);
                                                q2.Enabled = false;
                                            }
                                        }
                                        else
                                        {
                                            // Only a successful hero-less send records lastwar.
                                            // Other failures leave it unchanged, so the entry is
                                            // retried on the next pass.
                                            q2.lastwar = AP.getTimeSpan(DateTime.Now);
                                        }
                                    }
                                }
                            }


                        }
                    }
                    // All in-place changes made this pass (timestamps, targets, Enabled flags,
                    // relocated city ids, resource states) are saved by serializing again. The
                    // command is written back only when the JSON has changed.
                    String curCommand = cts.ToJsonString();
                    if (command != curCommand)
                    {
                        this.saveThreadPrivateCommand(me, curCommand);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends only the current pass and the loop continues. The message
                    // is shown only when BasePub.isTest is set.
                    if (BasePub.isTest) threadShow(MessageType.Error, Thread.CurrentThread.Name + ex.Message);
                }
            }
        }
    }
}

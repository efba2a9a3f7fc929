/*
 * The timed tasks whose workers were missing: 自动养兵 (troopSpringWorker), 自动建设 (buildWorker),
 * 占领采集 (wildGetWorker), 自动强化 (strengthenWorker), 报警设置 (warningWorker) and 烽火征途
 * (fenghuoWorker). Each runs in runTimedTask, the frame of interiorWorker, technologyWorker and
 * trainingWorker: the VIP check, the start text and mark, then one pass per
 * wait (DelayWaitSecend) with the task's saved settings parsed into its settings class, settings that
 * changed saved back. 剧情战场, 战斗指挥, 自动赤壁 and 快速过关 have no worker: nothing in the code shows
 * what their passes send (剧情战场 keeps only the filters of its battles, 战斗指挥's settings match no
 * call, ConfigChibi and ConfigFastFight hold no setting).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.rConfigs;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// The frame of a timed task. A task the VIP check refuses stops there; otherwise pass gets
        /// the saved settings text once per wait until the wait says stop (offline or stopped), and
        /// what it gives back, when not null and changed, is saved as the task's settings. A pass that
        /// throws is shown and the next wait follows.
        /// </summary>
        private void runTimedTask(MyAutoThread at, Func<string, string> pass)
        {
            if (!threadCheckVIP(at.AT))
            {
                gameThreadStop(at.AT);
                return;
            }
            threadShow(MessageType.Common, at.ToString() + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(54102));
            gameThreadStart(at.AT);
            while (!DelayWaitSecend(at))
            {
                try
                {
                    string cmdStr = getThreadPrivateCommand(at);
                    if (cmdStr == "")
                        continue;
                    string str_new = pass(cmdStr);
                    if (str_new != null && str_new != cmdStr) saveThreadPrivateCommand(at, str_new);
                }
                catch (Exception ee)
                {
                    threadShow(MessageType.Error, at.ToString() + ee.Message);
                }
            }
        }

        /// <summary>
        /// 自动养兵 (troopSpringWorker), the worker of ConfigTroopSpring (捐小号兵). One pass goes through the
        /// settings' records: for each target city (tagcid) every city of the account, except those the
        /// record (exceptCityStr) or the settings (excptCity) name, dispatches (派遣) troopCountPerCity
        /// soldiers with foodcount food, starting beforeScoend seconds later, as long as at least
        /// troopsCount soldiers stay behind. The 战乱 settings (isZhanluan, ZhanluanCitys, ttlPerZCity,
        /// countPerMyCity, sid, scount, excptHeros) and offsetmax are kept but nothing here reads them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void troopSpringWorker(object state)
        {
            MyAutoThread at = state as MyAutoThread;
            string caption = at.ToString();
            runTimedTask(at, delegate (string cmdStr)
            {
                ConfigTroopSpring cts = null;
                if (!ConfigTroopSpring.TryParse(cmdStr, out cts) || cts.tslist.Count == 0)
                    return null;

                List<int> excptCitys = AP.getPosationCids(cts.excptCity);
                List<rxcityi> citys = getUserCities();
                foreach (ConfigTroopSpring.TroopSpring ts in cts.tslist)
                {
                    if (ts.tagcid <= 0 || ts.troopCountPerCity <= 0)
                        continue;
                    List<int> exceptCids = AP.getPosationCids(ts.exceptCityStr);
                    foreach (rxcityi c in citys)
                    {
                        if (c.cid == ts.tagcid || excptCitys.Contains(c.cid) || exceptCids.Contains(c.cid))
                            continue;
                        // 剩余兵数: the city keeps at least troopsCount soldiers, or it gives none.
                        int soldiers = GetCitySoldiers(c.cid).Sum(s => s.count);
                        if (soldiers - ts.troopCountPerCity < ts.troopsCount)
                            continue;
                        rxCity city = getCityInfo(c.cid);
                        if (city == null || city.food < ts.foodcount)
                            continue;
                        string err;
                        if (StartTroop(city, city.cid, ts.tagcid, ts.beforeScoend, ts.troopCountPerCity, ts.foodcount, out err))
                        {
                            threadShowSuc(string.Format("{0} {1} → {2} {3}兵", caption, city.name, AP.GetCityPos(ts.tagcid), ts.troopCountPerCity));
                        }
                        else
                        {
                            threadShowErr(string.Format("{0} {1} → {2} {3}", caption, city.name, AP.GetCityPos(ts.tagcid), err));
                        }
                    }
                }
                return null;
            });
        }

        /// <summary>
        /// 自动建设 (buildWorker), the worker of ConfigBuild. One pass visits every city that still has an
        /// open order. First the 自动升级建筑 orders (Batlist, 优先级1): the buildings of the order's kind are
        /// raised one after another, lowest level first, until count of them stand at taglevel; then
        /// the 建议指令 orders (Onelist, 优先级2): the building at the order's place is built, or raised until
        /// it reaches taglevel. Buildings already under way are left alone, a refused order ends the
        /// city's turn (its queue is full), a reached order is marked complete and the settings are
        /// saved back. With autofast every started building gets fastbuild's speed-up goods.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void buildWorker(object state)
        {
            MyAutoThread at = state as MyAutoThread;
            string caption = at.ToString();
            runTimedTask(at, delegate (string cmdStr)
            {
                ConfigBuild cts = null;
                if (!ConfigBuild.TryParse(cmdStr, out cts))
                    return null;

                List<int> cids = cts.Batlist.Where(n => !n.IsComplete).Select(n => n.cid)
                    .Concat(cts.Onelist.Where(n => !n.IsComplete).Select(n => n.cid)).Distinct().ToList();
                foreach (int cid in cids)
                {
                    rxCity city = getCityInfo(cid);
                    if (city == null)
                        continue;
                    // Buildings under way now, and those this pass starts.
                    List<rxBuild> cUplist = city.Builds.Where(b => b.state != 0).ToList();
                    string err;
                    bool full = false;

                    foreach (ConfigBuild.ItemBuild1 qb1 in cts.Batlist.Where(n => n.cid == cid && !n.IsComplete).OrderBy(n => n.priority).ToList())
                    {
                        BuildKindFilter kind = new BuildKindFilter();
                        kind.qb1 = qb1;
                        List<rxBuild> ofKind = city.Builds.Where(kind.IsOfKind).ToList();
                        if (ofKind.Count(kind.HasReachedLevel) >= qb1.count)
                        {
                            qb1.IsComplete = true;
                            threadShowSuc(string.Format("{0} {1} {2} {3}", caption, city.name, qb1, "完成"));
                            continue;
                        }
                        foreach (rxBuild b in ofKind.Where(b => !kind.HasReachedLevel(b) && !cUplist.Exists(m => m.bid == b.bid && m.X == b.X && m.Y == b.Y)).OrderBy(b => b.level).ToList())
                        {
                            if (!startUpgradeBuilding(b.X, b.Y, cid, b.bid, out err))
                            {
                                threadShowErr(string.Format("{0} {1} {2}[{3},{4}] {5}", caption, city.name, (aBuild)b.bid, b.X, b.Y, err));
                                full = true;
                                break;
                            }
                            cUplist.Add(b);
                            threadShowSuc(string.Format("{0} {1} {2}[{3},{4}] → {5}", caption, city.name, (aBuild)b.bid, b.X, b.Y, b.level + 1));
                            if (cts.autofast)
                                fastbuild(caption, city, b.X, b.Y, b.bid, cts.isBatCut);
                        }
                        if (full)
                            break;
                    }
                    if (full)
                        continue;

                    foreach (ConfigBuild.ItemBuild n in cts.Onelist.Where(n => n.cid == cid && !n.IsComplete).OrderBy(n => n.priority).ToList())
                    {
                        BuildPlaceScope.BuildPlaceMatch place = new BuildPlaceScope.BuildPlaceMatch();
                        place.n = n;
                        rxBuild b = city.Builds.Find(place.IsSamePlace);
                        bool ok;
                        if (b == null)
                        {
                            ok = startCreateBuilding(n.x, n.y, cid, n.bid, out err);
                        }
                        else if (b.bid != n.bid || cUplist.Contains(b))
                        {
                            continue;
                        }
                        else if (b.level >= n.taglevel)
                        {
                            n.IsComplete = true;
                            threadShowSuc(string.Format("{0} {1} {2} {3}", caption, city.name, n, "完成"));
                            continue;
                        }
                        else
                        {
                            ok = startUpgradeBuilding(b.X, b.Y, cid, b.bid, out err);
                        }
                        if (!ok)
                        {
                            threadShowErr(string.Format("{0} {1} {2}[{3},{4}] {5}", caption, city.name, (aBuild)n.bid, n.x, n.y, err));
                            break;
                        }
                        threadShowSuc(string.Format("{0} {1} {2}[{3},{4}] → {5}", caption, city.name, (aBuild)n.bid, n.x, n.y, b == null ? 1 : b.level + 1));
                        if (cts.autofast)
                            fastbuild(caption, city, n.x, n.y, n.bid, cts.isOneCut);
                    }
                }

                return cts.ToJsonString();
            });
        }

        /// <summary>
        /// 占领采集 (wildGetWorker), the worker of ConfigWildGet (打野). One pass has two parts. 采集: on every
        /// field of the account's cities (except excptCityStr) where a troop of ours stands, gathering
        /// is started, and ended once it has run getLong hours. 占领: every enabled troop (items) whose
        /// nexttime has come and whose hero is idle in its city sends its troops (troopStr) to occupy
        /// (占领) a field: the first of its preset places (PresePosStr) that is not ours yet, otherwise
        /// the nearest free wild within wildR of the kinds in its wildStr (or the settings' wildStr),
        /// levels stlevel..etlevel, outside the minority provinces when exceptShaoshu is set, while the
        /// city holds fewer than wildcount fields. A troop that set out waits getLong hours (nexttime)
        /// and the settings are saved back. ruplevel/autoRup, troopCount, exceptHidStr and
        /// PreseValueDay are kept but not read here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void wildGetWorker(object state)
        {
            MyAutoThread at = state as MyAutoThread;
            string caption = at.ToString();
            runTimedTask(at, delegate (string cmdStr)
            {
                ConfigWildGet cts = null;
                if (!ConfigWildGet.TryParse(cmdStr, out cts))
                    return null;
                string err;
                long now = getServerTime();
                List<int> exceptCids = AP.getPosationCids(cts.excptCityStr);

                #region 采集
                foreach (rxcityi c in getUserCities().Where(c => !exceptCids.Contains(c.cid)))
                {
                    foreach (ItemCityFiled f in getCityField(c.cid))
                    {
                        List<rxTroopInfo> troops;
                        ItemFiledDetil fd;
                        if (!getFieldDetail(f.wid, out troops, out fd, out err) || fd.troopid <= 0)
                            continue;
                        if (fd.starttime <= 0)
                        {
                            if (gatherFieldStart(f.wid, out err))
                                threadShowSuc(string.Format("{0} {1} {2} {3}", caption, c.name, AP.GetCityPos(AP.wid2cid(f.wid)), "开始采集"));
                            else
                                threadShowErr(string.Format("{0} {1} {2} {3}", caption, c.name, AP.GetCityPos(AP.wid2cid(f.wid)), err));
                        }
                        else if (cts.getLong > 0 && now - fd.starttime >= cts.getLong * 3600L)
                        {
                            string got;
                            if (gatherFieldEnd(f.wid, out got))
                                threadShowSuc(string.Format("{0} {1} {2} {3}", caption, c.name, AP.GetCityPos(AP.wid2cid(f.wid)), got));
                        }
                    }
                }
                #endregion

                #region 占领
                foreach (ConfigWildGet.WGTroop item in cts.items.Where(n => n.enabled && isWildTroopDue(n)).ToList())
                {
                    if (exceptCids.Contains(item.cid))
                        continue;
                    if (!GetCityHeros1(item.cid).Exists(h => h.hid == item.hid && h.state == 0))
                        continue;
                    List<ItemCityFiled> fields = getCityField(item.cid);
                    if (cts.wildcount > 0 && fields.Count >= cts.wildcount)
                        continue;
                    int tagcid = AP.getPosationCids(item.PresePosStr).FirstOrDefault(p => !fields.Exists(f => AP.wid2cid(f.wid) == p));
                    if (tagcid <= 0)
                    {
                        List<int> types = AP.getCids(item.wildStr != "" ? item.wildStr : cts.wildStr);
                        List<rxsWild> wilds;
                        if (types.Count == 0 || !getBlockData(item.cid, cts.wildR, out wilds, out err))
                            continue;
                        rxsWild w = wilds.Where(n => types.Contains(n.type) && n.ownnercid <= 0 && n.level >= cts.stlevel && n.level <= cts.etlevel
                                && (!cts.exceptShaoshu || n.provinceid < 14))
                            .OrderBy(n => AP.getCityDistance(item.cid, AP.wid2cid(n.wid))).FirstOrDefault();
                        if (w == null)
                            continue;
                        tagcid = AP.wid2cid(w.wid);
                    }
                    rxCity city = getCityInfo(item.cid);
                    if (city == null)
                        continue;
                    if (StartTroop(city, item.cid, tagcid, aGetOut.占领, item.hid, 0, item.troopStr, "", out err))
                    {
                        item.nexttime = now + cts.getLong * 3600L;
                        threadShowSuc(string.Format("{0} {1}[{2}] → {3}", caption, item.cname, item.hname, AP.GetCityPos(tagcid)));
                    }
                    else
                    {
                        threadShowErr(string.Format("{0} {1}[{2}] → {3} {4}", caption, item.cname, item.hname, AP.GetCityPos(tagcid), err));
                    }
                }
                #endregion

                return cts.ToJsonString();
            });
        }

        /// <summary>
        /// 自动强化 (strengthenWorker), the worker of ConfigQiangHua. Of its two jobs only 修理 (enabledXiu) has a
        /// server call in the program: one pass loads the worn armour of every chosen hero (hidStr,
        /// found in the cities of cidStr) and repairs, in the 铁匠铺 city (cityTiejiang), the pieces worn
        /// down (hp below ten times hp_max). No call that strengthens a piece survives, so enabledQiang
        /// and the strengthening list (Items, Items1, sucessContinue, cityMajiu) are not acted on here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void strengthenWorker(object state)
        {
            MyAutoThread at = state as MyAutoThread;
            string caption = at.ToString();
            runTimedTask(at, delegate (string cmdStr)
            {
                ConfigQiangHua cts = null;
                if (!ConfigQiangHua.TryParse(cmdStr, out cts) || !cts.enabledXiu || cts.cityTiejiang <= 0)
                    return null;
                List<int> hids = AP.getCids(cts.hidStr);
                foreach (int cid in AP.getCids(cts.cidStr))
                {
                    foreach (ItemHero h in GetCityHeros1(cid).Where(h => hids.Contains(h.hid)))
                    {
                        List<Armor> armors;
                        string err;
                        if (!getHeroArmor(h.hid, out armors, out err))
                        {
                            threadShowErr(string.Format("{0} {1} {2}", caption, h.hname, err));
                            continue;
                        }
                        List<int> sids = armors.Where(needsRepair).Select(armorSid).ToList();
                        if (sids.Count == 0)
                            continue;
                        if (repairAllArmor(cts.cityTiejiang, h.hid, sids, out err))
                            threadShowSuc(string.Format("{0} {1} 修理 {2}", caption, h.hname, sids.Count));
                        else
                            threadShowErr(string.Format("{0} {1} 修理 {2}", caption, h.hname, err));
                    }
                }
                return null;
            });
        }

        /// <summary>
        /// 报警设置 (warningWorker), the worker of ConfigWarning. One pass watches three things and warns once
        /// for each new one (in the log, and in the bubble window with warningPaopao):
        ///   - with zhencaInLog, unread 侦查 reports (title 23) of the last hour on the first report
        ///     page;
        ///   - with unionAttackCheck, new alliance war reports of the last 12 hours;
        ///   - enemy troops on their way (state 0) that arrive within attackHoursMax hours and whose
        ///     owner is not in exceptUserNames. They are listed in the enemy box; while any is on its
        ///     way the alarm (waring_tool) holds it and, with warningAudio, plays warningAudioPath.
        ///     When a new one comes, autoMianZ asks for 免战 (StartMianZhan, autoMianZ1 asks again after
        ///     it), and the posts named in mianChuStr (凌鸿部 军师, 风领部 主将, 龙狼部 城守) are relieved in the
        ///     cities it heads for, except those of mianChuExceptCitys.
        /// Weioutline, wildWarnback, wildWarnMax, attackSoilderMax, autoMianzStr and zhongjiLogText are
        /// kept but not read here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void warningWorker(object state)
        {
            MyAutoThread at = state as MyAutoThread;
            string caption = at.ToString();
            // What was warned of already, kept for the life of the worker.
            ReportFilter seen = new ReportFilter();
            seen.EnmeyIDs = new List<int>();
            seen.WarnUnionIDs = new List<int>();
            seen.hasLogs = new List<int>();
            runTimedTask(at, delegate (string cmdStr)
            {
                ConfigWarning cts = null;
                if (!ConfigWarning.TryParse(cmdStr, out cts))
                    return null;
                WarningFilter wf = new WarningFilter();
                wf.reportFilter = seen;
                wf.cts = cts;
                wf.exceptList = cts.exceptUserNames.Split(',').Select(n => n.Trim()).Where(isNotEmpty).ToList();
                string err;

                #region 侦查
                if (cts.zhencaInLog)
                {
                    List<Report> reports;
                    int pageCount;
                    if (getReport(-1, 0, out reports, out pageCount, out err))
                    {
                        foreach (Report r in reports.Where(seen.IsRecentUnreadReport))
                        {
                            seen.hasLogs.Add(r.id);
                            warnOf(cts, caption + r.ToString());
                        }
                    }
                }
                #endregion

                #region 联盟战报
                if (cts.unionAttackCheck)
                {
                    List<unionEnemyReport> unionReports;
                    if (getUnionReport(0, out unionReports, out err))
                    {
                        UnionReportFilter uf = new UnionReportFilter();
                        uf.warningFilter = wf;
                        uf.reportFilter = seen;
                        uf.sertim = getServerTime();
                        foreach (unionEnemyReport u in unionReports.Select(withEnemyUser).Where(wf.NotExceptedUnion).Where(uf.IsNewUnionReport).OrderBy(unionReportTime).ToList())
                        {
                            seen.WarnUnionIDs.Add(u.id);
                            lock (waring_tool)
                            {
                                waring_tool.NionList.Add(u.id);
                            }
                            warnOf(cts, string.Format("{0}{1} {2}", caption, unionReportEnemyUser(u), u.description));
                        }
                    }
                }
                #endregion

                #region 敌军
                List<EnemyTroop> enemys = getEnemyTroops().Where(n => enemyTroopState(n) == 0).Where(wf.NotExceptedEnemy).Where(wf.WithinAttackHours).OrderBy(enemyTroopEndtime).ToList();
                List<EnemyTroop> news = enemys.Where(seen.IsNewEnemy).ToList();
                lock (waring_tool)
                {
                    // Troops that arrived or turned back leave the alarm.
                    waring_tool.EnemyList.RemoveAll(id => !enemys.Exists(n => n.id == id));
                    waring_tool.EnemyList.AddRange(news.Select(n => n.id));
                    waring_tool.wavePath = cts.warningAudio ? cts.warningAudioPath : "";
                }
                foreach (EnemyTroop et in news)
                {
                    seen.EnmeyIDs.Add(et.id);
                    warnOf(cts, caption + textOf(et));
                }
                if (!IsDisposed)
                    Invoke(new Action<List<string>>(PrintEnmeyInfo), enemys.Select(textOf).ToList());
                lock (waring_tool)
                {
                    waring_tool.WarnStart();
                }
                if (news.Count > 0)
                {
                    if (cts.autoMianZ)
                    {
                        StartMianZhan(caption, cts.autoMianZ1, out err);
                    }
                    if (cts.mianChuStr != "")
                    {
                        List<int> exceptCids = AP.getPosationCids(cts.mianChuExceptCitys);
                        foreach (int tagcid in news.Select(n => n.targetcid).Distinct().Where(n => !exceptCids.Contains(n)))
                        {
                            // The heroes holding a post (城守, 主将, 军师) that mianChuStr names.
                            List<ItemHero> heros = GetCityHeros1(tagcid).Where(holdsPost).Where(wf.IsExemptHero).ToList();
                            if (heros.Count == 0)
                                continue;
                            rxCity city = getCityInfo(tagcid);
                            if (city == null)
                                continue;
                            if (setCityChief(city, new ArrayList(heros.Select(chiefEntry).ToArray())))
                                threadShowSuc(string.Format("{0} {1} {2}", caption, city.name, string.Join(",", heros.Select(h => h.hname).ToArray())));
                        }
                    }
                }
                #endregion
                return null;
            });
        }

        /// <summary>
        /// One warning of 报警设置: in the log, and in the bubble window when warningPaopao is set.
        /// </summary>
        private void warnOf(ConfigWarning cts, string msg)
        {
            threadShow(MessageType.Warning, msg);
            if (cts.warningPaopao)
                popMessage(msg);
        }

        /// <summary>
        /// 烽火征途 (fenghuoWorker), the worker of ConfigFenghuo. One pass makes at most one attack: on the
        /// open first 烽火 battle it takes the camp the settings stand at (curIndex) among the camps
        /// startIndex..endindex already reached, puts the hero (hid) with troopString into the
        /// formation, and attacks the camp while it has attacks left. A won attack moves curIndex on to
        /// the next camp (back to startIndex after the last); a camp without attacks left is passed
        /// over. count attacks are made a day (curDay, curTime); the progress is saved back into the
        /// settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fenghuoWorker(object state)
        {
            MyAutoThread at = state as MyAutoThread;
            string caption = at.ToString();
            runTimedTask(at, delegate (string cmdStr)
            {
                ConfigFenghuo cts = null;
                if (!ConfigFenghuo.TryParse(cmdStr, out cts) || cts.hid <= 0)
                    return null;
                string err;
                // The server's day (UTC+8) as a day count.
                int today = (int)((getServerTime() + 8 * 3600L) / 86400L);
                if (cts.curDay != today)
                {
                    cts.curDay = today;
                    cts.curTime = 0;
                }
                if (cts.curTime < cts.count)
                {
                    List<FenghuoBattleinfo> battles;
                    FenghuoBattleinfo battle = null;
                    if (fh_getAllFengHuoBattleConfig(out battles, out err))
                        battle = battles.Find(isFirstOpenBattle);
                    int pid;
                    List<FenghuoArmHero> camps;
                    if (battle == null)
                    {
                        threadShowErr(caption + err);
                    }
                    else if (!fh_loadFengHuoBattleInfo(battle.id, out pid, out camps, out err))
                    {
                        threadShowErr(caption + err);
                    }
                    else
                    {
                        FenghuoFilter ff = new FenghuoFilter();
                        ff.cts = cts;
                        FenghuoUpToFilter reached = new FenghuoUpToFilter();
                        reached.parent = ff;
                        reached.pid = pid;
                        List<FenghuoArmHero> open = camps.Where(reached.InRangeUpTo).OrderBy(campPid).ToList();
                        FenghuoArmHero camp = open.Find(ff.IsCurrent) ?? open.FirstOrDefault();
                        FenghuoCity fc;
                        if (camp == null)
                        {
                            threadShow(MessageType.Warning, string.Format("{0} {1}-{2} / {3}", caption, cts.startIndex, cts.endindex, pid));
                        }
                        else if (!fh_onViewFengHuoCity(battle.id, camp.pid, out fc, out err))
                        {
                            threadShowErr(caption + camp.phalanxName + err);
                        }
                        else if (fc.leftAttackCnt <= 0)
                        {
                            cts.curIndex = nextFenghuoCamp(open, camp, cts);
                        }
                        else if (!fh_saveUserFengHuoTroopInfo(cts.hid, cts.troopString, out err))
                        {
                            threadShowErr(caption + cts.hname + err);
                        }
                        else
                        {
                            cts.curTime++;
                            if (fh_startPvePhalanxAttack(camp.phalanxType, battle.id, camp.pid, out err))
                            {
                                threadShowSuc(string.Format("{0} {1} {2} {3}", caption, cts.hname, camp.phalanxName, err));
                                cts.curIndex = nextFenghuoCamp(open, camp, cts);
                            }
                            else
                            {
                                threadShowErr(string.Format("{0} {1} {2} {3}", caption, cts.hname, camp.phalanxName, err));
                            }
                        }
                    }
                }
                return cts.ToJsonString();
            });
        }

        /// <summary>
        /// The camp after camp among the reachable ones, or startIndex after the last.
        /// </summary>
        private static int nextFenghuoCamp(List<FenghuoArmHero> open, FenghuoArmHero camp, ConfigFenghuo cts)
        {
            FenghuoArmHero next = open.FirstOrDefault(n => n.pid > camp.pid);
            return next == null ? cts.startIndex : next.pid;
        }
    }
}

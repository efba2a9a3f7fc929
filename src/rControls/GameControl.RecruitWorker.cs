/*
 * Runs one automation worker for a user control. After a VIP check it loops until DelayWaitSecend
 * says to stop. Each pass reads and parses the worker's private config, then visits every city the
 * user owns. In each city it recruits and dismisses heroes and conscripts troops. It then queues
 * barracks training: before training it swaps the chief, equipment and collection rates, and
 * afterwards it puts them back in reverse order. The training is wrapped in its own try so that
 * the restore steps run even when queuing throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.rObjects;
using DraneTro.rConfigs;
using DraneTro.Frm;

namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// NoInlining keeps this worker as its own method frame; it takes a MyAutoThread as its
        /// state object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void recruitWorker(object state)
        {
            MyAutoThread tt = state as MyAutoThread;
            string name = tt.ToString();
            // Set to false after the first full pass over the cities when autoCityMinSoilder is
            // on, so conscription runs only on that first pass.
            bool isRuning_AutoGetResouce = true;
            string err = "";
            // A non-VIP worker is stopped through gameThreadStop and returns before
            // gameThreadStart is ever called.
            bool bisvip = threadCheckVIP(tt.AT);
            if (!bisvip) { gameThreadStop(tt.AT); return; }//不是VIP

            threadShow(MessageType.Common, name + "");
            gameThreadStart(tt.AT);
            // Every continue below returns here, so an empty or unparsable config, or one with
            // both enable flags off, just waits for the next period.
            while (!DelayWaitSecend(tt))
            {
                try
                {
                    string threadPrivate = getThreadPrivateCommand(tt);
                    if (threadPrivate == "") continue;
                    ConfigHeroSoilder cfg = null;
                    if (!ConfigHeroSoilder.TryParse(threadPrivate, out cfg)) continue;

                    if (!(cfg.enabled1 || cfg.enabled2)) continue;

                    List<rxcityi> list = getUserCities();
                    foreach (rxcityi rc in list)
                    {
                        // Cities whose info cannot be fetched are skipped without ending the pass.
                        rxCity city = getCityInfo(rc.cid);
                        if (city == null) continue;
                        //募兵
                        if (cfg.enabled1)
                        {
                            // Only heroes with isDispatch == 0 are offered for recruiting. The
                            // first failed recruitHero call stops recruiting in this city, and the
                            // remaining candidates wait for a later pass.
                            List<rxHero1> listK = getKeZaiHeros(city).Where(p => p.isDispatch == 0).ToList();
                            foreach (var k in listK)
                            {
                                if (!recruitHero(city, k.id)) { break; }
                            }
                            if (cfg.autoGiveUpHongdong)
                            {
                                // Heroes are matched by exact name against four fixed names, and
                                // each successful dismissal is reported.
                                List<ItemHero> heroList = GetCityHeros1(city.cid);
                                //找红洞
                                var listH = heroList.Where(p => p.hname == "洪洞洞主" || p.hname == "太湖洞主" || p.hname == "青螺洞主" || p.hname == "白云洞主");
                                foreach (var h in listH)
                                {
                                    if (dismissHero(city.cid, h.hid))
                                        threadShow(MessageType.Success, string.Format("己方武将{0}在城池{1}开始放弃！", h.hname, city.name));
                                }
                            }
                        }
                        #region 自动升级
                        // Conscription needs the first-pass flag, the config switch and a city
                        // conscript value other than "0".
                        if (isRuning_AutoGetResouce && cfg.autoCityMinSoilder && city.conscript != "0")
                        {
                            conscript(city, out err);
                            // Only conscription messages containing the queue text are shown; all
                            // other outcomes are silent.
                            if (err.IndexOf("升级队列") >= 0) threadShow(MessageType.Success, name + city.name + err);
                        };
                        #endregion

                        if (cfg.enabled2)
                        {
                            // Keeps config items whose type contains the troop character and is
                            // not the training type, and whose current count meets needMinCount.
                            // For example, needMinCount "500" with 800 on hand is kept. A
                            // non-numeric needMinCount throws into the outer catch.
                            List<ConfigHeroSoilder.ItemSoilder> listSoilders = cfg.items.Where(p => p.type.IndexOf("兵") >= 0 && p.type != "练兵" && getSoilderCountById(p.typeid) >= int.Parse(p.needMinCount)).ToList();
                            if (listSoilders.Count > 0)
                            {
                                List<rxBuild> builds = city.GetBuilds(aBuild.军营);
                                if (builds.Count > 0)
                                {
                                    // These three start as fresh objects; later checks on hid > 0
                                    // tell whether a hero was actually chosen. oldChief is the
                                    // hero to put back, newChief the replacement, and luChief
                                    // whichever one ends up holding the chief post, which then
                                    // gets the equipment.
                                    ItemHero oldChief = new ItemHero();
                                    ItemHero newChief = new ItemHero();
                                    ItemHero luChief = new ItemHero();

                                    string s_array = "";
                                    #region 处理主将
                                    List<ItemHero> heroList = new List<ItemHero>();
                                    if (cfg.autoChangeHero || cfg.autoArmor)
                                    {
                                        heroList = GetCityHeros1(city.cid);
                                        //找可用武将
                                        var listHero = heroList.Where(p => p.state == 0 || p.state == 3).ToList();//空闲
                                        if (listHero.Count > 0)
                                        {
                                            luChief = oldChief = listHero[0];
                                        }
                                    }
                                    if (cfg.autoChangeHero)
                                    {
                                        // Picks the highest-level hero whose l meets the
                                        // configured threshold, from all city heroes and not only
                                        // idle ones.
                                        var listLL = heroList.Where(p => p.l >= int.Parse(cfg.autoChangeHeroLastWLevel)).OrderByDescending(p => p.level).Take(1).ToList();
                                        if (listLL.Count > 0) newChief = listLL[0];
                                        // A candidate already in state 7 is left alone. State 7 is
                                        // the value setCityChief assigns to the new chief here.
                                        if (newChief.hid > 0 && newChief.state != 7)
                                        {
                                            // When the swap fails, luChief stays the old chief, so
                                            // equipment is applied to that hero instead.
                                            if (!setCityChief(city, oldChief.hid, 0, newChief.hid, 7))
                                            {
                                                threadShow(MessageType.Warning, string.Format("替换主将！{0}！在{1}！", newChief.hname, city.name));
                                            }
                                            else luChief = newChief;
                                        }
                                    }
                                    #endregion
                                    #region 自动换装备

                                    // The same flag guards the restore block after training,
                                    // so equipment is only restored when it was swapped.
                                    bool swapArmor = cfg.autoArmor && luChief.hid > 0 && cfg.autoArmorLevel <= luChief.level && cfg.autoArmorString != "";
                                    if (swapArmor)
                                    {
                                        List<Armor> equipedArmors = null;
                                        s_array = "";
                                        err = "参数通讯异常！";
                                        int readTimes = 2;
                                        bool armorRead = false;
                                        // Reads equipped armor up to two times, retrying only
                                        // while the error equals the communication-error text. Any
                                        // other error ends the loop at once.
                                        while (readTimes > 0 && err == "参数通讯异常！" && !(armorRead = getHeroArmor(luChief.hid, out equipedArmors, out err)))
                                        {
                                            readTimes--;
                                            if (readTimes <= 0)
                                            {
                                                threadShow(MessageType.Warning, $"共鸣工具：{name}{err}");
                                            }
                                        }
                                        // Without the worn set the swap could not be undone, so
                                        // a failed read leaves the armour as it is.
                                        swapArmor = armorRead;
                                        foreach (var a in equipedArmors)
                                        {
                                            // Records each equipped piece in the same part string
                                            // format that getPartArmors parses later, so the
                                            // original set can be re-equipped.
                                            s_array += $"(rid1:{a.spart},rid2:{a.sid}),";
                                        }
                                    }
                                    if (swapArmor)
                                    {

                                        // Armor is unloaded only if something was equipped.
                                        if (s_array != "" && !offloadAllArmor(luChief.hid, out err)) { threadShow(MessageType.Error, name + city.name + err); }
                                        #region 换装备
                                        int part_count = 0, part_id = 0;
                                        foreach (var p in DraneTro.Frm.EditeFrmArmors.getPartArmors(cfg.autoArmorString))
                                        {
                                            if (!DraneTro.Frm.EditeFrmArmors.getPartArmor(p, out part_count, out part_id)) continue;
                                            // A failed equip is retried once, and only when the
                                            // error is the communication-error text.
                                            if (!equipArmor(luChief.hid, part_id, part_count, out err) && err == "参数通讯异常！")
                                            {
                                                equipArmor(luChief.hid, part_id, part_count, out err);
                                            }
                                        }
                                        #endregion
                                    }
                                    #endregion
                                    #region 替换征收费率

                                    // Without rate protection these defaults are never sent.
                                    int t1 = 100, t2 = 100, t3 = 100, t4 = 100;
                                    bool rateFree = false;
                                    if (cfg.autoRateProtect)
                                    {
                                        // A failed read leaves the rates alone. When the read
                                        // succeeds, all four rates are set to -100 while training
                                        // is queued, and rateFree says they need restoring.
                                        if (!getCityProductRate(city.cid, out t1, out t2, out t3, out t4)) { t1 = -1; }
                                        else if (!(rateFree = setCityProductRate(city.cid, -100, -100, -100, -100))) { threadShow(MessageType.Warning, $"{city.name}城征收不能设置为免费！"); }
                                    }
                                    #endregion
                                    // An exception while queuing is swallowed here, so rates,
                                    // equipment and chief are still restored below.
                                    try
                                    {
                                        #region 征兵研究
                                        List<Draft> draftList = null;
                                        List<Soldier> soliderslist = null;
                                        foreach (var n in listSoilders)
                                        {
                                            // Barracks of at least the needed level are tried from
                                            // lowest level to highest, with ties broken by token.
                                            foreach (var b in builds.Select(p => new { builds = p, level = int.Parse(p.bLevel), bytoken = p.bToken }).Where(p => p.level >= int.Parse(n.NeedLevel)).OrderBy(p => p.level).ThenBy(p => p.bytoken))
                                            {
                                                // On success it moves on to the next barracks;
                                                // barracks with tsflag 1 are sent sid 12 instead of
                                                // the item's sid.
                                                if (startDraftQueue(city.cid, b.bytoken, b.builds.tsflag != 1 ? n.sid : 12, n.CountPerQueue, n.isDoubledResouce, out err)) continue;
                                                threadShow(MessageType.Error, $"{city.name}开始{n.sname}!{err}");
                                                if (err.IndexOf("") >= 0 || err.IndexOf("") >= 0) break;
                                            }
                                        }
                                    }
                                    catch { }
                                    #endregion
                                    //还原自动征收
                                    if (rateFree && !setCityProductRate(city.cid, t1, t2, t3, t4))
                                    {
                                        // Restores the four rates read before training.
                                        threadShow(MessageType.Warning, $"{city.name}城征收不能设置为原来值！");
                                    }
                                    //还原装备
                                    if (swapArmor)
                                    {
                                        // Unloading is tried twice before the error is shown.
                                        if (!offloadAllArmor(luChief.hid, out err) && !offloadAllArmor(luChief.hid, out err))
                                        {
                                            threadShow(MessageType.Error, name + city.name + err);
                                        }
                                        // The recorded original set is re-equipped from s_array;
                                        // results of these calls are not checked.
                                        if (s_array != "")
                                        {
                                            int part_count = 0, part_id = 0;

                                            foreach (var p in DraneTro.Frm.EditeFrmArmors.getPartArmors(s_array))
                                            {
                                                if (!DraneTro.Frm.EditeFrmArmors.getPartArmor(p, out part_count, out part_id)) continue;
                                                equipArmor(luChief.hid, part_id, part_count, out err);
                                            }
                                        }
                                    }
                                    #region 恢复主将

                                    if (cfg.autoChangeHero)
                                    {
                                        if (newChief.hid > 0 && newChief.state != 7)
                                        {
                                            // Puts the old and new chiefs back with the states
                                            // saved before the swap.
                                            if (!setCityChief(city, oldChief.hid, oldChief.state, newChief.hid, newChief.state))
                                            {
                                                threadShow(MessageType.Warning, string.Format("恢复主将！{0}！在{1}！", newChief.hname, city.name));
                                            }
                                        }
                                    }
                                    #endregion
                                }
                            }
                        }

                    }

                    // Clears the first-pass flag once every city has been visited.
                    if (cfg.autoCityMinSoilder) if (isRuning_AutoGetResouce) { isRuning_AutoGetResouce = false; }
                }
                catch (Exception exx)
                {
                    // Errors are shown only in test mode, and the loop then goes on to the next
                    // wait period.
                    if (BasePub.isTest)
                        threadShow(MessageType.Error, name + exx.Message);

                }
            }
        }
    }
}

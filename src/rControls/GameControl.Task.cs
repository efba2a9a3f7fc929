/*
 * Reads task groups and task lists from the game server and claims task rewards.
 * getTaskTypeGroupList and getTaskList find a group's tasks, and getTaskDetail reads a task's goal
 * object, goal type and count. AutoTask walks every group of one task type. For type 3 it spends
 * each city's resources above configured thresholds on five named tasks, matches equipment and
 * mercenary tasks to armors and heroes, and filters the remaining tasks by a name list.
 * getBattleTask and getKingTask each locate one specific group and return its tasks, and the king
 * variant also fills the goal text of three named tasks.
 */
#pragma warning disable CS0168 // The variable 'ex' is declared but never used
#pragma warning disable CS0162 // Unreachable code detected
#pragma warning disable CS0219 // The variable 'tresc' is assigned but its value is never used

using FluorineFx;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DraneTro.rConfigs;
using DraneTro.rObjects;


namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// 获取任务列表
        /// </summary>
        bool getBattleTask(int bid, out List<taskDetail> tds, out string err) {
            // tds is assigned before any server call, so callers get an empty list rather than
            // null when the group lookup fails.
            tds = new List<taskDetail>();
            List<taskGroup> tgs = null;
            var result = false;
            do {
                if (!getTaskTypeGroupList(6, out tgs, out err)) {
                    result = false;
                    break;
                }

                // Only the first type-1 group with this exact name is used; if none exists, the
                // method returns false and err holds whatever the group lookup left in it.
                var tgs2 = tgs.Where(x => (x.type == 1) && (x.name == "战场副本")).ToList();
                if(tgs2.Count <= 0) { 
                    result = false;
                    break;
                }

                result = getTaskList(tgs2[0].id, out tds, out err);
            } while(false);
            return result;
        }

        bool getKingTask(out List<taskDetail> tds, out int retimes, out string err) {
            tds = new List<taskDetail>();
            List<taskGroup> tgs = null;
            retimes = 0;

            var result = false;
            do {
                // retimes comes straight from the type-7 group lookup and is handed back even when
                // a later step fails.
                if (!getTaskTypeGroupList(7, out tgs, out retimes, out err)) {
                    result = false;
                    break;
                }

                // Only the first group of type 8 is read; its absence makes the method return
                // false.
                var tgs2 = tgs.Where(x => x.type == 8).ToList();
                if (tgs2.Count <= 0) {
                    result = false;
                    break;
                }

                if (!getTaskList(tgs2[0].id, out tds, out err)) {
                    result = false;
                    break;
                }

                var taskdl = tds.Where(x => (x.name == "大地遍压") || (x.name == "形势典范") || (x.name == "战功卓著")).ToList();
                foreach (var td in taskdl) {
                    getTaskDetail(td.id, out td.todo, out err);
                };

                result = true;
            } while (false);
            return result;
        }

        /// <summary>
        /// Keeps only the goal object text and discards the goal type and count.
        /// </summary>
        bool getTaskDetail(int taskid, out string todo, out string err) {
            return getTaskDetail(taskid, out todo, out int vtype, out int vcount, out err);
        }

        /// <summary>
        /// Keeps only the goal type and count, used by AutoTask as the part/level and amount for
        /// armor and hero lookups.
        /// </summary>
        bool getTaskDetail(int taskid, out int restype, out int rescout, out string err) {
            return getTaskDetail(taskid, out string todo, out restype, out rescout, out err);
        }

        bool getTaskDetail(int taskid, out string todo, out int vtype, out int vcount, out string err) {
            object tresq;
            object[] arr;
            ASObject bxj;
            var result = false;
            do {
                err = "";
                todo = "";
                vtype = 0; vcount = 0;

                if (!sendGlobalCommand1("getStoryTaskDetail", "", out tresq, out err, taskid)) {
                    result = false;
                    break;
                }

                arr = tresq as object[];
                if (arr == null) {
                    result = false;
                    break;
                }

                // A reply with fewer than two elements counts as failure.
                result = (arr.Length >= 2);
                if (!result) {
                    break;
                }

                // The second element must be a non-empty array; only its first entry is read.
                arr = arr[1] as object[];
                if (arr == null || arr.Length < 1) {
                    result = false;
                    break;
                }

                bxj = arr[0] as ASObject;
                result = (bxj != null);
                if (!result) {
                    vcount = 0;
                    break;
                }

                todo = AP.STR(bxj["goalObject"]);
                vtype = AP.INT(bxj["goalType"]);
                vcount = AP.INT(bxj["count"]);
            } while (false);
            return result;
        }

        /// <summary>
        /// taskIndex selects the task type passed to getTaskTypeGroupList. fType decides how list
        /// is applied: 1 claims only tasks named in list, -1 claims only tasks not named in it, and
        /// any other value claims every matching task. vcf supplies the type-3 thresholds and
        /// excluded cities. Only the resource loop reports claim errors; other getReward failures
        /// are ignored.
        /// </summary>
        void AutoTask(int taskIndex, List<string> list, int fType, ConfigTasking vcf) {
            List<taskGroup> tgs = null;
            List<taskDetail> tds = null;
            string tstr = "";
            List<string> resq = null;

            // Cities listed in SsTaskExceptCityStr are left out of the resource spending only.
            var excptCitys = new List<int>();
            if (taskIndex == 3) {
                resq = "11,21,51,31,41".Split(',').ToList();
                excptCitys = AP.getCids(vcf.SsTaskExceptCityStr);
            }

            // cilis and heros persist across groups within one call. The resource group clears
            // cilis when it finishes, so a later equipment or mercenary group fetches the full
            // city list without exclusions, and heros is gathered once and then reused.
            List<rxcityi> cilis = new List<rxcityi>();
            var heros = new List<ItemHero>();
            if (getTaskTypeGroupList(taskIndex, out tgs, out tstr)) {
                // One group is excluded by name and never processed.
                var ncgs = tgs.Where(tg => tg.name != "寻找宝藏");

                foreach (var tg in ncgs) {
                    if (getTaskList(tg.id, out tds, out tstr)) {
                        if (taskIndex == 3) {
                            if (tg.name == "建筑升级") {
                                // Drops every city whose cid appears in excptCitys.
                                cilis = getUserCities().ToList().Where(x => excptCitys.IndexOf(x.cid) <= -1).ToList();
                                foreach (var cili in cilis) {
                                    // The city's resources are read once here, and every surplus
                                    // below is computed from this snapshot.
                                    var ci = getCityInfo(cili.cid);
                                    // A city whose details cannot be read is passed over.
                                    if (ci == null) continue;
                                    var tds2 = tds.ToList().Where(x => x.name == "家园资源采集" || x.name == "城池扩建" || x.name == "略有家底" || x.name == "家财巨万" || x.name == "大富大贵").ToList();
                                    var sumres = 0;
                                    foreach (var td in tds2) {
                                        var taskDetail = td;

                                        switch (taskDetail.name) {
                                            case "家园资源采集":
                                                // Each claim unit is 100000 of the resource above
                                                // its threshold, rounded down. For example,
                                                // 1,250,000 food with a threshold of 1,000,000 gives
                                                // 2 units. Food below the threshold gives 0, so
                                                // continue moves on to the next task.
                                                sumres = Math.Max(0, (ci.food - vcf.SsTaskResouceA) / 100000);
                                                if (sumres == 0) continue;
                                                break;
                                            case "城池扩建":
                                                sumres = Math.Max(0, (ci.wood - vcf.SsTaskResouceB) / 100000);
                                                if (sumres == 0) continue;
                                                break;
                                            case "略有家底":
                                                sumres = Math.Max(0, (ci.rock - vcf.SsTaskResouceC) / 100000);
                                                if (sumres == 0) continue;
                                                break;
                                            case "家财巨万":
                                                sumres = Math.Max(0, (ci.iron - vcf.SsTaskResouceD) / 100000);
                                                if (sumres == 0) continue;
                                                break;
                                            case "大富大贵":
                                                sumres = Math.Max(0, (ci.gold - vcf.SsTaskResouceE) / 100000);
                                                if (sumres == 0) continue;
                                                break;
                                            default:
                                                continue;
                                        }

                                        // Units are claimed in batches of at most 999 per
                                        // getMultiReward call, capped at 300 calls. For example,
                                        // 2500 units take three calls of 999, 999 and 502. A
                                        // failed call reports the error and stops this task for
                                        // this city.
                                        var max = 300;
                                        var rescout = 0;
                                        while (sumres > 0 && max > 0) {
                                            max--;
                                            if (max % 50 == 0)
                                                getCityInfo(cili.cid);
                                            rescout = Math.Min(999, sumres);
                                            if (!getMultiReward(taskDetail.id, Math.Min(999, sumres), out tstr)) {
                                                threadShowErr($"领取任务 {taskDetail.name} 奖励时发生错误！\r\n" + tstr);
                                                break;
                                            }

                                            sumres = sumres - rescout;
                                            threadShowSuc($"领取任务 {taskDetail.name} 奖励成功！\r\n" + tstr);
                                        }
                                    }
                                }

                                // Cleared so that the equipment and mercenary branch refetches all
                                // cities.
                                cilis.Clear();
                            } else if (tg.name == "装备制作" || tg.name == "佣兵训练") {
                                // Keeps incomplete tasks with either of the two names, with the
                                // highest costcount first.
                                var tds2 = tds.Where(x => x.isComplete == 0 && (x.name == "制作装备" || x.name == "佣兵训练")).ToList().OrderByDescending(x => x.costcount).ToList();

                                // Reuses an already fetched city list and skips the group when the
                                // player has no cities.
                                if (cilis.Count == 0) {
                                    cilis = getUserCities();
                                    if (cilis.Count == 0)
                                        continue;
                                }
                                // Heroes from every city are collected once, and only for the
                                // mercenary group.
                                if (tg.name == "佣兵训练" && heros.Count == 0) {
                                    foreach (var cili in cilis) {
                                        var hs = GetCityHeros(cili.cid);
                                        heros = heros.Concat(hs).ToList();
                                    }
                                }
                                var pdl = 0; var mpd = 0;
                                foreach (var td in tds2) {
                                    var taskDetail = td;
                                    // pdl and mpd receive the goal type and count; a task whose
                                    // detail cannot be read is skipped.
                                    if (!getTaskDetail(taskDetail.id, out pdl, out mpd, out tstr))
                                        continue;

                                    if (tg.name == "装备制作") {
                                        List<int> ais = null;
                                        // Armors are looked up in the first city only, and each
                                        // returned armor id is submitted as the reward argument.
                                        if (!getArmorsByPartOrType(cilis[0].cid, pdl, mpd, out ais, out tstr))
                                            continue;

                                        foreach (int ai in ais) {
                                            getReward(taskDetail.id, ai, out tstr);
                                        }
                                    } else if (tg.name == "佣兵训练") {
                                        List<int> his = null;
                                        // Heroes matching the goal level and count are looked up
                                        // in the first city only.
                                        if (!getHerosByLevel(cilis[0].cid, pdl, mpd, out his, out tstr))
                                            continue;

                                        foreach (var hi in his) {
                                            var vsid = hi;
                                            // Only ids found among the heroes gathered from all
                                            // cities are submitted.
                                            if (!heros.Exists(h => h.HeroId == vsid))
                                                continue;

                                            getReward(taskDetail.id, vsid, out tstr);
                                        }
                                    }
                                }
                            } else {
                                // Other type-3 groups claim only incomplete tasks in group 10,
                                // passing the group as the reward argument.
                                var tds2 = tds.ToList().Where(x => x.isComplete == 0 && x.group == 10).ToList();
                                foreach (var td in tds2) {
                                    var taskDetail = td;
                                    switch (fType) {
                                        case 1:
                                            if (list.Contains(taskDetail.name))
                                                getReward(taskDetail.id, taskDetail.group, out tstr);
                                            break;
                                        case -1:
                                            if (!list.Contains(taskDetail.name))
                                                getReward(taskDetail.id, taskDetail.group, out tstr);
                                            break;
                                        default:
                                            getReward(taskDetail.id, taskDetail.group, out tstr);
                                            break;
                                    }
                                }
                            }
                        } else {
                            // For every other task type, all incomplete tasks are candidates,
                            // filtered by fType and list.
                            var tds2 = tds.ToList().Where(x => x.isComplete == 0).ToList();
                            foreach (var td in tds2) {
                                var taskDetail = td;
                                switch (fType) {
                                    case 1:
                                        if (list.Contains(taskDetail.name))
                                            getReward(taskDetail.id, taskDetail.group, out tstr);
                                        break;
                                    case -1:
                                        if (!list.Contains(taskDetail.name))
                                            getReward(taskDetail.id, taskDetail.group, out tstr);
                                        break;
                                    default:
                                        getReward(taskDetail.id, taskDetail.group, out tstr);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

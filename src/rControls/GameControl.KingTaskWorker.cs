/*
 * Part of a per-account control that drives game actions from a background worker. A text box
 * prints a list of enemy information lines. A guild-battle routine switches the user state, reads
 * the battle end time from the server, reports the application result and can switch the state
 * again afterwards. A looping worker reads the account's private command string and parses it into
 * task settings. It then runs each enabled task group in turn, claims finished king tasks, records
 * hunt targets in the shared taskWilds list, and requests a fresh set of tasks when nothing is
 * left.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Collections.Generic;
using System.Linq;

using DraneTro.rObjects;
using DraneTro.rConfigs;
using DraneTro.Command;

namespace DraneTro.rControls
{
    /// <summary>
    /// 游戏账号对应的游戏管理核心
    /// 账号固有数据、线程维护、签到领取、祈福、切磋
    /// </summary>
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// 打印区域
        /// </summary>
        /// <param name="infos"></param>
        private void PrintEnmeyInfo(List<string> infos)
        {
            // Clearing first means each call shows only the latest list; an empty list leaves the
            // box blank.
            textBox1.Clear();
            foreach (string info in infos)
            {
                // Each entry gets a CRLF, the line break a Windows text box needs, so entries
                // appear one per line.
                textBox1.AppendText(info + "\r\n");
            }
        }

        /// <summary>
        /// 对门派战
        /// </summary>
        /// <param name="caption"></param>
        /// <param name="QianziMianZan"></param>
        /// <param name="err"></param>
        private void StartMianZhan(string caption, bool QianziMianZan, out string err)
        {
            // err must be assigned before any return; each later helper call overwrites it with
            // its own message.
            err = ""; 
            try
            {
                // retryC caps each state change at two attempts; guildEndTime receives the end
                // time read from the server.
                int retryC=2, guildEndTime = 0;

                // Tries to switch the user to state 3 at most twice; if both attempts fail, the
                // method returns without touching the battle.
                do
                {
                    if (!changeUserState(3, out err))
                    {
                        threadShow(MessageType.Warning, string.Format("申请状态变更失败 类型：{0}", caption));
                        retryC--;
                        if (retryC <= 0) return;
                        continue;
                    }
                    break;
                } while (retryC > 0);
            
                // Clears err so the checks below see only the message from loadMianZhanEndTime,
                // not a leftover from the state change.
                err = "";

                // If the end time cannot be read, the state is switched back to 1, again with at
                // most two attempts, and the method stops.
                if (!loadMianZhanEndTime(out guildEndTime, out err))
                {
                    retryC=2;
                    do
                    {
                        if (!changeUserState(1, out err))
                        {
                            threadShow(MessageType.Warning, string.Format("申请状态变更失败 类型：{0}", caption));
                            retryC--;
                            if (retryC <= 0) return;
                            continue;
                        }
                        break;
                    } while (retryC > 0);

                    return ;
                }

                // The battle counts as running only while its end time lies after the server
                // clock; otherwise only a warning is shown.
                if (guildEndTime > getServerTime())
                {
                    // do...while(false) is a block that break can leave. A message containing
                    // "申请成功" or an empty message falls through to the success report, and any
                    // other message returns early.
                    do
                    {
                        if (err.IndexOf("申请成功") >= 0)
                            break;

                        if(err== "")
                            break;

                        // For this message the state is put back to 1 before returning. A failed
                        // retry here uses break rather than return, but the return follows either
                        // way.
                        if (err == "门派战不存在")
                        {
                            retryC=2;
                            do
                            {
                                if (!changeUserState(1, out err))
                                {
                                    threadShow(MessageType.Warning, string.Format("申请状态变更失败 类型：{0}", caption));
                                    retryC--;
                                    if (retryC <= 0) break;
                                    continue;
                                }
                                break;
                            } while (retryC > 0);

                            return;
                        }

                        threadShowErr(caption + " 失败 " + err);
                        return;
                    } while (false);
                    
                    threadShowSuc(caption + " 结果：" + err);
                }
                else
                {
                    threadShow(MessageType.Warning, string.Format("{0}活动时间还没开始", caption));
                }

                // When QianziMianZan is set, the state is switched to 3 again with up to two
                // attempts, and a failure is not reported.
                if (QianziMianZan)
                {
                    retryC=2;
                    do
                    {
                        if (changeUserState(3, out err))
                            break;
                        retryC--;
                        if (retryC <= 0) return;
                    } while (retryC > 0);
                    
                }

            }
            catch (Exception ex)
            {
                // Exceptions are caught and shown with the caption, so the calling thread keeps
                // running.
                threadShow(MessageType.Error, string.Format("{0},{1}", caption, ex.Message));
            }
        }
        /// <summary>
        /// 领取奖励
        /// </summary>
        /// <param name="state"></param>
        private void taskingWorker(object state)
        {
            // state is expected to be a MyAutoThread; th.AT is what the VIP check and the thread
            // start and stop calls use.
            MyAutoThread th = state as MyAutoThread;
            string account = th.ToString();
            // If threadCheckVIP fails, the thread is stopped and the loop never starts.
            if (!threadCheckVIP(th.AT))
            {
                gameThreadStop(th.AT);
                return;
            }
            threadShow(MessageType.Common, th + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(54102));
            gameThreadStart(th.AT);

            // Loops until DelayWaitSecend returns true.
            while (!DelayWaitSecend(th))
            {
                try
                {
                    //账号的指令参数
                    string param = getThreadPrivateCommand(th);
                    // An empty command string, or one that ConfigTasking.TryParse rejects, skips
                    // this iteration.
                    if (param != "")
                    {
                        //参数解析
                        ConfigTasking cfg = null;
                        if (ConfigTasking.TryParse(param, out cfg))
                        {
                            string retmsg = "";
                            // A group runs only when it is enabled and its comma-separated list is
                            // not blank. For example, "a,b" becomes ["a","b"], which is passed to
                            // AutoTask with group number 1, 3 or 5.
                            if (cfg.DaliyTaskEnabled && cfg.DaliyTaskStr.Trim()!="")
                            {
                                List<string> tasks1 = cfg.DaliyTaskStr.Trim().Split(',').ToList();
                                AutoTask(1, tasks1, 1);

                            }
                            if (cfg.SsTaskEnabled && cfg.SsTaskStr.Trim() != "")
                            {
                                List<string> tasks2 = cfg.SsTaskStr.Trim().Split(',').ToList();
                                AutoTask(3, tasks2, 1, cfg);
                            }
                            if (cfg.HuodongTaskEnabled && cfg.HuodongTaskStr.Trim() != "")
                            {
                                List<string> tasks3 = cfg.HuodongTaskStr.Trim().Split(',').ToList();
                                AutoTask(5, tasks3, 1);
                            }
                            // This group has no blank check, so a blank string passes a list
                            // holding one empty entry; -1 is passed as the third argument.
                            if (cfg.ChengzhangTaskEnabled)
                            {
                                List<string> taskStrs = cfg.ChengzhangTaskStr.Trim().Split(',').ToList();
                                AutoTask(0, taskStrs, -1);
                            }
                            if (cfg.KingTaskEnabled)
                            {
                                int unReceiveNum;
                                List<taskDetail> tasks= null;
                                if (getKingTask(out tasks, out unReceiveNum,out retmsg))
                                {

                                    // Tasks with status 1 get their rewards claimed one by one; a
                                    // failed claim is logged and the remaining claims still run.
                                    foreach (taskDetail task in tasks.Where(qq => qq.status == 1))
                                    {
                                        if (!getReward(task.id, task.group, out retmsg))
                                        {
                                            threadShow(MessageType.Error, account + retmsg);
                                            continue;
                                        }

                                    }

                                    foreach (taskDetail task in tasks.Where(it => it.status == 0).ToList())
                                    {
                                        // getKingTask fills todo only for the kinds below.
                                        if (task.todo == null || task.todo.Length < 4) continue;
                                        switch (task.todo.Substring(0, 2))
                                        {
                                            case "杀怪":
                                                // The two-character target name is replaced by a
                                                // digit before AP.getCids is called, so "山贼" becomes
                                                // "6"; only the first returned id is used.
                                                List<int> wilds = AP.getCids(task.todo.Substring(2, 2)
                                                    .Replace("营寨", "0")
                                                    .Replace("古墓", "1")
                                                    .Replace("剧情", "2")
                                                    .Replace("边城", "3")
                                                    .Replace("飞塔", "4")
                                                    .Replace("山贼", "6")
                                                    .Replace("胡兵", "7"));
                                                if (wilds.Count > 0)
                                                {
                                                    // wildlevel comes from the text after position 4
                                                    // with "级" removed, so "杀怪山贼30级" gives 30; text that
                                                    // does not parse skips the task.
                                                    int wildlevel = 0;
                                                    int wildType = wilds[0];

                                                    //计算杀怪等级
                                                    if (!int.TryParse(task.todo.Substring(4, task.todo.Length - 4).Replace("级", ""),
                                                        out wildlevel))
                                                    {
                                                        continue;
                                                    }
                                                    //跳过同类型数据
                                                    if (taskWilds.Exists(q => { return q.wildType == wildType; })) 
                                                        continue;

                                                    // taskWilds holds at most one entry per wild type,
                                                    // because a type already present is skipped above;
                                                    // the list is not cleared here, so entries carry
                                                    // across iterations.
                                                    taskWilds.Add(new TaskwildTag() { wildlevel = wildlevel, wildType = wildType });
                                                }
                                                break;
                                            // These two kinds are matched but take no action.
                                            case "火力":
                                                break;

                                            case "科技":
                                                break;
                                        }

                                    }

                                    // A new task set is requested through refreshSysTask(7) only
                                    // when no hunt targets are recorded, no status-0 tasks remain
                                    // and unReceiveNum is zero.
                                    if (taskWilds.Count == 0 && tasks.Where(it => it.status == 0).ToList().Count == 0 && unReceiveNum == 0)
                                    {
                                        //小课任务
                                        if (!refreshSysTask(7,out retmsg))
                                        {
                                            threadShow(MessageType.Error, account + ("|小课任务获取失败" + retmsg));
                                        }
                                    }
                                }
                            }
                            // Group 6 runs with no list and 0 as the third argument.
                            if (cfg.BatteTaskEnabled)
                                AutoTask(6, null, 0);
                        }
                    }
                }catch(Exception ex)
                {
                    // Exceptions are swallowed so the loop continues; they are shown only when
                    // BasePub.isTest is set.
                    if(BasePub.isTest)
                        threadShow(MessageType.Error, account + ex.Message);

                }
            }
        }


    }
}

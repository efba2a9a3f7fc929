/*
 * Wraps remote game-service calls for the control. Each method sends one command through
 * sendGlobalCommand1, giving a service name, a method name and arguments, then reads the part of
 * the reply it needs. Replies come back as nested object arrays that hold ASObject entries, which
 * are read by key. A method returns false when the call fails or the reply is shorter than it
 * expects, and passes messages back through err. The methods share only the uid field and
 * sendGlobalCommand1, and they need no particular call order.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using System.Web;
using System.Web.Script.Serialization;
using FluorineFx;
using DraneTro.Properties;
using SharpPcap;
using System.Collections;

namespace DraneTro.rControls
{
    partial class GameControl : UserControl
    {
        /// <summary>
        /// 按部位或类型获取装备列表
        /// 返回可用装备的ID
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getArmorsByPartOrType(int taskCid, int taskType, int taskCount, out List<int> armids, out string err)
        {
            object result = null;
            object[] data = null, armdata = null;
            int aid = 0, price = 0, cant = 0;
            object armor = null;
            ASObject item = null;
            bool flag;
            object[] mdata0 = null;
            int cdx = 0;

            // armids is set before the call, so callers get an empty list on every failure path.
            armids = new List<int>();
            // Sends the task cid, the task type, a fixed 0, the count and a fixed 1.
            if (!(flag = sendGlobalCommand1("Storm.ArmorService", "getArmorByPart", out result, out err, taskCid, taskType, 0, taskCount, 1)))
            {
                return false;
            }
            data = result as object[];
            // A reply with fewer than two elements counts as a failure, even though only element 0
            // is read.
            if (!(data != null && data.Length >= 2))
                return false;
            armdata = data[0] as object[];
            // A missing armor array is not an error: the method succeeds with an empty list.
            if (armdata == null)
                return true;
            aid = 0;
            price = 0;
            cant = 0;
            mdata0 = armdata;
            cdx = 0;
            while (cdx < mdata0.Length)
            {
                armor = mdata0[cdx];
                // Entries that are not ASObject are skipped.
                item = armor as ASObject;
                if (item != null)
                {
                    aid = AP.INT(item["aid"]);
                    price = AP.INT(item["price"]);
                    cant = AP.INT(item["cant"]);
                    // An item is kept only when price is below 4 and cant is 0. For example, price
                    // 3 with cant 0 is added, while price 4, or cant 1, is skipped.
                    if (!(price >= 4 || cant != 0))
                        armids.Add(aid);
                }
                cdx++;
            }
            return true;
        }

        /// <summary>
        /// 刷新系统当前任务
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool refreshSysTask(int taskIndex, out string err)
        {
            object result = null;
            bool stat = true, flag;

            // The reply content is ignored, so success depends only on the call.
            if (!(flag = sendGlobalCommand1("Storm.ArmorService", "refreshDefaultUserTask", out result, out err, taskIndex)))
            {
                return false;
            }
            return stat;
        }

        /// <summary>
        /// 保存常用武将配置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool holdBattleHeroInfo(int hid0, int hid1, int hid2, out string err)
        {
            object result = null;
            bool stat =false;
            
            // The hero ids are sent as strings, followed by a fixed 1.
            if (sendGlobalCommand1("CrackerService", "holdBattleHeroInfo", out result, out err, hid0.ToString(), hid1.ToString(), hid2.ToString(), 1))
            {
                return true;
            }
            return stat;
        }

        /// <summary>
        /// 保存跨服常用武将配置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool holdCrossBattleHeroInfo(int hid0, int hid1, int hid2, out string err)
        {
            object result = null;
            bool stat = false,flag;

            // The cross-server form sends a fixed "4", then the three ids as strings inside one
            // ArrayList instead of as separate arguments.
            if (!(flag = sendGlobalCommand1("Taiyi.taiyiService", "holdCrossBattleHeroInfo", out result, out err, "4", 
                new ArrayList(new string[] {hid0.ToString(), hid1.ToString(), hid2.ToString()}))))
            {
                return stat;
            }
            return true;
        }

        /// <summary>
        /// 竞技场奖励
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getArenaRankReward(out string err)
        {
            object result = null;
            object[] data = null, data1 = null;
            ASObject error = null;
            bool stat = false, flag;

            if (!(flag = sendGlobalCommand1("CrackerService", "getArenaRankReward", out result, out err)))
            {
                return stat;
            }
            data = result as object[];
            // Reward details are read from the second element of the reply.
            if (data != null && data.Length >= 2)
                data1 = data[1] as object[];
            else
                return false;
            if (data1 != null && data1.Length >= 1)
            {
                // Only the first reward entry is reported: err is overwritten with its id and num,
                // and true means an entry was found.
                error = data1[0] as ASObject;
                err = String.Format("竞技场奖励：数据编码（{0}）{1}", AP.STR(error["id"]), AP.INT(error["num"]));
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取竞技场奖励
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getArenaReward(out string err)
        {
            object result = null;
            object[] data, data1;
            ASObject error;
            bool stat = false, flag;

            // Passes the control's uid field as the only argument.
            if (!(flag = sendGlobalCommand1("CrackerService", "arenaBeginChallenge", out result, out err, uid)))
            {
                return stat;
            }
            data = result as object[];
            if (data != null && data.Length >= 1)
                data1 = data[0] as object[];
            else
            {
                return false;
            }
            // Any reply whose first element holds at least two entries returns true, with err
            // built from entry 1. An ASObject gives its id and num, a string is used as it is, and
            // anything else gives a fixed message.
            if (data1 != null && data1.Length >= 2)
            {
                if (data1[1] is ASObject)
                {
                    error = ((ASObject)data1[1]);
                    err = System.String.Format("竞技场奖励：数据编码（{0}）{1}", AP.STR(error["id"]), AP.INT(error["num"]));
                }
                else if (data1[1] is string)
                {
                    err = AP.STR(data1[1]);
                }
                else
                {
                    err = "无法刷新竞技场挑战！";
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 发起竞技场挑战，返回胜者
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool startArenaChallenge(int enmeyuid, out int winer, out string err)
        {
            object result = null;
            object[] data;
            ASObject error;
            bool stat = false, flag;
            // winer is zeroed first, so every false return leaves it at 0.
            winer = 0;

            // The opponent uid is followed by a fixed false.
            if (!(flag = sendGlobalCommand1("CrackerService", "arenaStartChallenge", out result, out err, enmeyuid, false)))
            {
                return stat;
            }
            data = result as object[];
            if (data != null && data.Length >= 2)
            {
                // The winner value is read from the ASObject in the reply's second element.
                error = data[1] as ASObject;
                winer = AP.INT(error["winner"]);
                return true;
            }
            return stat;
        }

        /// <summary>
        /// 发起跨服竞技场挑战，返回胜者
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool startCrossArenaChallenge(int corssUid, int rewardid, out int winer, out string err)
        {
            object result = null;
            object[] data, data1;
            ASObject error;
            bool stat = false, flag;
            winer = 0;

            // Sends a fixed "4", the opponent's cross uid, and the reward id as a string.
            if (!(flag = sendGlobalCommand1("Taiyi.taiyiService", "holdCrossBattleHeroInfo", out result, out err, "4", corssUid, rewardid.ToString())))
            {
                return stat;
            }
            data = result as object[];
            if (!(data != null && data.Length >= 2))
                return stat;
            // The winner sits one level deeper than in the ordinary challenge, at data[1][1].
            data1 = data[1] as object[];
            if (!(data1 != null && data1.Length >= 2))
                return stat;
            error = data1[1] as ASObject;
            winer = AP.INT(error["winner"]);
            return true;
        }
    }
}

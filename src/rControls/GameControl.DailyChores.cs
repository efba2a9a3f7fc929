/*
 * Automates daily game chores through calls to sendGlobalCommand1 and reports outcomes to the UI
 * through threadShow and threadShowSuc. Each routine sends a service and method pair, casts the
 * reply to an object array and reads FluorineFx ASObject dictionaries out of it. A false return
 * means the call failed or the reply had an unexpected shape. Sign-in compares the server's
 * last-sign date with the shared loginTime field, the lottery reads the shared nobility field, and
 * the troop reader maps server records to ArmyTroop objects, so no call order between the routines
 * is required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Xml.XPath;

namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// Sends regularlySignIn up to twice. Element 1 of the first reply holds sign records, and
        /// the first record's "lastsign" is compared with loginTime formatted as month-day without
        /// padding, so March 7 gives "3-7". On a match it returns false with no second call.
        /// Otherwise element 0 of the second reply is shown after the receipt label and the method
        /// returns true.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool daliySign() {
            string line = "回执:";
            object retobj = null;
            if (!sendGlobalCommand1("daliySign", "regularlySignIn", out retobj))
                return false;
            object[] info = retobj as object[];
            if (info == null || info.Length <= 1)
                return false;
            object[] signs = info[1] as object[];
            // ASObject is cast to Dictionary<string, object> for the lookup, so a record without a
            // "lastsign" key throws KeyNotFoundException rather than returning false.
            bool signedToday = signs != null && signs.Length != 0
                && AP.STR(((Dictionary<string, object>)(signs[0] as FluorineFx.ASObject))["lastsign"]) == $"{loginTime.Month}-{loginTime.Day}";
            if (signedToday)
                return false;
            if (!sendGlobalCommand1("daliySign", "regularlySignIn", out retobj))
                return false;
            object[] ret = retobj as object[];
            if (ret == null || ret[0] == null)
                return false;
            threadShow(Command.MessageType.Success, line + ret[0].ToString());
            return true;
        }
        
        /// <summary>
        /// This overload reports through err and makes a single call. An err containing the
        /// already-signed text counts as done and returns true. Otherwise element 0 of the reply is
        /// stored in err with the receipt label, shown as a success, and the method returns true.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool daliySign(out string err) {
            string line = "回执:";
            object retobj = null;
            err = "";
            if (!sendGlobalCommand1("daliySign", "regularlySignIn", out retobj, out err, null))
                return false;
            if (err.IndexOf("已经签到过了") >= 0)
                return true;
            object[] ret = retobj as object[];
            if (ret == null || ret[0] == null)
                return false;
            err = $"{line}{ret[0].ToString()}";
            threadShowSuc(err);
            return true;
        }

        /// <summary>
        /// Requests rank rewards with the single argument "rankObject". Element 1 of the reply
        /// lists ASObjects whose "key" and "val" are joined as key, points label, val. A reply with
        /// fewer than two elements still returns true.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool getRankReward() {
            string title = "";
            object retobj = null;
            if (!sendGlobalCommand1("sys", "getRankReward", out retobj, new object[1]
            {
            "rankObject"
            }))
                return false;
            string line = "";
            object[] ret = retobj as object[];
            if (ret == null || ret.Length <= 1)
                return true;
            object[] ranks = ret[1] as object[];
            if (ranks != null) {
                for (int i = 0; i < ranks.Length; i++) {
                    FluorineFx.ASObject item = ranks[i] as FluorineFx.ASObject;
                    // The first entry goes to the else branch because line starts empty. Each
                    // later entry is appended directly after the text built so far.
                    if (line != "") {
                        string[] buffer = new string[5];
                        buffer[0] = line;
                        buffer[1] = "";
                        buffer[2] = AP.STR(((Dictionary<string, object>)item)["key"]);
                        buffer[3] = "积分,";
                        buffer[4] = AP.STR(((Dictionary<string, object>)item)["val"]);
                        line = string.Concat(buffer);
                    } else {
                        line = line + AP.STR(((Dictionary<string, object>)item)["key"]) + "积分," + AP.STR(((Dictionary<string, object>)item)["val"]);
                    }
                }
            }
            // Nothing is shown when no rank entries came back, but the result is still true.
            if (line != "")
                threadShow(Command.MessageType.Success, title + line);
            return true;
        }

        /// <summary>
        /// Calls getRankKingReward and shows a non-null element 0 after the event label. It returns
        /// true whenever the call succeeds, whether or not anything was shown.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool daliyRewardKing() {
            string line = "新区狂欢活动";
            object daliyData = null;
            if (!sendGlobalCommand1("bonus", "getRankKingReward", out daliyData))
                return false;
            object[] ret = daliyData as object[];
            if (ret != null && ret[0] != null)
                threadShow(Command.MessageType.Success, line + "，已自动兑换第" + ret[0].ToString());
            return true;
        }

        /// <summary>
        /// Spends free lottery spins up to a cap set by nobility: 10 or more gives 3, 5 to 9 gives
        /// 2, 1 to 4 gives 1, and anything below 1 gives 0, so no spin happens.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool daliyRewardBox() {
            string title = "";
            string line = "";
            int curlottery = 0;
            int mul = 0;
            int lim2 = 0;
            if (nobility >= 10)
                mul = 3;
            else if (nobility >= 5)
                mul = 2;
            else if (nobility >= 1)
                mul = 1;
            // lim2 holds the cap fixed while mul counts down. The loop therefore stops when the
            // server's used count reaches the cap, or after at most cap spins if that count never
            // changes.
            lim2 = mul;
            if (!getInitLotteryInfo(out line, out curlottery))
                return false;
            // Example: nobility 6 with 1 spin already used gives lim2 = 2. One spin runs, then the
            // refreshed count of 2 ends the loop.
            while (curlottery < lim2 && mul > 0) {
                mul--;
                if (!startLotteryMul(1, out line)) {
                    threadShow(Command.MessageType.Error, title + line);
                    return false;
                }
                curlottery++;
                threadShow(Command.MessageType.Success, title + "，已自动抽取" + line);
                // The count fetched again from the server replaces the local increment, so the
                // server's value decides the next loop test.
                if (!getInitLotteryInfo(out line, out curlottery))
                    return false;
            }
            return true;
        }
        
        /// <summary>
        /// Reads marching troops with getTroopByArmyId and converts every ASObject in the reply to
        /// an ArmyTroop. Entries that are not ASObjects are skipped, and a failed call returns an
        /// empty list, not null.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<DraneTro.rObjects.ArmyTroop> getArmyTroops() {
            List<DraneTro.rObjects.ArmyTroop> list_at = new List<DraneTro.rObjects.ArmyTroop>();
            object bobj = null;
            if (!sendGlobalCommand1("armyOrder", "getTroopByArmyId", out bobj))
                return list_at;
            else {
                object[] objAry = bobj as object[];
                object item;
                FluorineFx.ASObject troop;
                DraneTro.rObjects.ArmyTroop ar;
                object[] troops = objAry ?? new object[0];
                int index = 0;
                while (index < troops.Length) {
                    item = troops[index];
                    troop = item as FluorineFx.ASObject;
                    if (troop != null) {
                        ar = new DraneTro.rObjects.ArmyTroop();
                        ar.id = AP.INT(troop["id"]);
                        ar.uid = AP.INT(troop["uid"]);
                        ar.cid = AP.INT(troop["cid"]);
                        ar.hid = AP.INT(troop["hid"]);
                        ar.targetcid = AP.INT(troop["targetcid"]);
                        ar.task = AP.INT(troop["task"]);
                        ar.state = AP.INT(troop["state"]);
                        ar.starttime = AP.INT(troop["starttime"]);
                        ar.pathtime = AP.INT(troop["pathtime"]);
                        ar.endtime = AP.INT(troop["endtime"]);
                        ar.noback = AP.INT(troop["noback"]);
                        ar.soldiers = AP.STR(troop["soldiers"]);
                        ar.resource = AP.STR(troop["resource"]);
                        ar.battleid = AP.INT(troop["battleid"]);
                        ar.people = AP.INT(troop["people"]);
                        ar.fooduse = AP.INT(troop["fooduse"]);
                        ar.lastrun = AP.INT(troop["lastrun"]);
                        ar.lastlock = AP.INT(troop["lastlock"]);
                        ar.lastTempt = AP.INT(troop["lastTempt"]);
                        ar.lastacc = AP.INT(troop["lastacc"]);
                        ar.battlefieldid = AP.INT(troop["battlefieldid"]);
                        ar.startcid = AP.INT(troop["startcid"]);
                        ar.battleunionid = AP.INT(troop["battleunionid"]);
                        ar.targettroopid = AP.INT(troop["targettroopid"]);
                        ar.drop = AP.STR(troop["drop"]);
                        ar.rate = AP.INT(troop["rate"]);
                        ar.bid = AP.INT(troop["bid"]);
                        ar.arrive_time = AP.INT(troop["arrive_time"]);
                        // The server key here is "ULimit", spelled with capitals unlike the other
                        // keys.
                        ar.ulimit = AP.INT(troop["ULimit"]);
                        ar.fromcity = AP.STR(troop["fromcity"]);
                        ar.soldier = AP.STR(troop["soldier"]);
                        // targetcity is read only when bid is positive. Otherwise wtype is read
                        // only if that key exists, and wtype keeps its default when it is absent.
                        // Every other key is read without a presence check.
                        if (ar.bid > 0) {
                            ar.targetcity = AP.STR(troop["targetcity"]);
                        } else {
                            if (troop.Keys.Contains("wtype")) {
                                ar.wtype = AP.INT(troop["wtype"]);
                            }
                        }
                        ar.userid = AP.INT(troop["userid"]);
                        // inBattleNet is filled from the server key "inbn".
                        ar.inBattleNet = AP.INT(troop["inbn"]);
                        list_at.Add(ar);
                    }
                    index++;
                }
                return list_at;
            }
        }
    }
}

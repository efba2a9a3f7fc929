/*
 * Drives the draft (soldier recruitment) dialogs of a city building through sendDialogCommand and
 * turns the replies into typed results. Every command addresses the building by bid plus a
 * position key of Y * 10 + X (X = 3, Y = 4 gives 43) and passes the city id vcid.
 * startSolderInQueue reads what can be drafted and what is queued, and startDraftQueue submits a
 * draft of scount soldiers of type vsid. The two useHanXin methods act on one queue entry by id
 * and return its new remaining time. conscript finds the city's 校场 building and hands its
 * coordinates to another conscript overload.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using DraneTro;
using DraneTro.rObjects;
using SharpPcap;
using System.Web.Script.Serialization;
using FluorineFx;
using System.Data.Common;


namespace DraneTro.rControls
{
    // !! GameControl
    partial class GameControl : UserControl
    {
        #region pop_fly
        /// <summary>
        /// Returns false with empty lists when AP.IsCommandDialog rejects the reply or its
        /// parameters are not an object array. Otherwise index 2 of the parameters is read as the
        /// soldier types and index 3 as the current draft queue, and either part may be missing
        /// without failing the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool startSolderInQueue(int vcid, rxBuild b, out List<ArmyDraftState> Draftlist, out List<ArmySoldierState> SoldierStateList, out string err)
        {
            // The out lists and err are set before the first return, so callers get empty lists
            // rather than null on every failure path.
            Draftlist = new List<ArmyDraftState>();
            SoldierStateList = new List<ArmySoldierState>();
            err = "";
            object c = null;
            // The argument list leads with 1 and then repeats the building's X, Y and bid.
            c = sendDialogCommand(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(38768), b.bid, b.Y * 10 + b.X, new ArrayList() { 1, b.X, b.Y, b.bid }, 0, true, vcid);
            bool isok;
            int sucess, err_co, err_i, err_j;
            object command_dialog_params;
            isok = AP.IsCommandDialog(c, out sucess, out err_co, out err_i, out err_j, out command_dialog_params, out err);
            if (!isok)
                return false;

            object[] sr1 = command_dialog_params as object[];
            if (sr1 == null)
                return false;

            object[] sr2;
            ASObject riji;

            //士兵细节
            object[] sks = sr1[2] as object[];
            if (sks != null)
            {
                for (int i = 0; i < sks.Length; i++)
                {
                    // Entries that are not ASObject are skipped, so the list can be shorter than
                    // the reply array.
                    ASObject o = sks[i] as ASObject;
                    if (o == null)
                        continue;

                    ArmySoldierState s1 = new ArmySoldierState();
                    s1.sid = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33898)]);
                    s1.sname = AP.STR(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(39926)]);
                    s1.count = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36622)]);
                    s1.hp = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(39940)]);
                    s1.ap = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33936)]);
                    s1.dp = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(39948)]);
                    s1.range = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33922)]);
                    s1.speed = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33908)]);
                    s1.carry = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(39956)]);
                    // Convert.ToBoolean on a string accepts only "True" or "False" in any case and
                    // throws FormatException for other text, so this field must arrive as boolean
                    // text.
                    s1.can_draft = System.Convert.ToBoolean(AP.STR(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(39970)]));
                    s1.food_use = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(39992)]);
                    s1.woodNeed = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40012)]);
                    s1.rockNeed = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40032)]);
                    s1.ironNeed = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40052)]);
                    s1.foodNeed = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40072)]);
                    s1.goldNeed = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40092)]);
                    s1.peopleNeed = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40112)]);
                    // TryParse leaves draft_time at 0 when the value is not an integer, instead of
                    // throwing like the conversion above.
                    int.TryParse(AP.STR(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40136)]), out s1.draft_time);

                    SoldierStateList.Add(s1);
                }
            }

            #region 募兵情况
            // Each queue entry carries its queue id qid, which is the value useHanXinXiaBu and
            // useHanXinShangBu take as vQueueId.
            sr2 = sr1[3] as object[];
            if (sr2 != null)
            {
                foreach (var itm in sr2)
                {
                    riji = itm as ASObject;
                    ArmyDraftState s1 = new ArmyDraftState();
                    s1.qid = AP.INT(riji[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40160)]);
                    s1.sid = AP.INT(riji[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33898)]);
                    s1.sname = AP.STR(riji[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(39926)]);
                    s1.count = AP.INT(riji[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36622)]);
                    s1.state = AP.INT(riji[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(35996)]);
                    s1.time_left = AP.INT(riji[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40170)]);
                    s1.accmark = AP.INT(riji[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40192)]);
                    Draftlist.Add(s1);
                }
            }
            #endregion

            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]//兵厂发出征召命令
        private bool startDraftQueue(int vcid, rxBuild b, int vsid, int scount, bool isdouble, out string err)
        {
            object cm = null;
           
            // The arguments carry the soldier type, the count and the isdouble flag after the
            // building coordinates, led by true rather than the 1 used when reading the queue.
            cm = sendDialogCommand(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40210), b.bid, b.Y * 10 + b.X, new ArrayList() { true, b.X, b.Y, vsid, scount, isdouble}, 0, true, vcid);
            object[] sr = cm as object[];
            // Unlike the other methods this reply is checked by its raw shape: exactly 7 elements,
            // element 2 equal to the city id sent, and element 6 an object array.
            bool ok = (sr != null && sr.Length == 7 && AP.INT(sr[2]) == vcid && sr[6] is object[]);
            //not ok
            if (!ok)
            {
                err = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40244);
                // A two-element reply carries the server's message at index 1, which replaces the
                // generic error text.
                if (sr != null && sr.Length == 2)
                {
                    err = sr[1].ToString();
                }
                return false;
            }
            err = "";
            return true;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool useHanXinXiaBu(int vcid, rxBuild b, int vQueueId, out int time_left, out string err)
        {
            object cm = null;
            err = "";
            // time_left starts at 1 and keeps that value on every failure path, so callers should
            // check the return value before using it.
            time_left = 1;
            cm = sendDialogCommand(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40258), b.bid, b.Y * 10 + b.X, new ArrayList() { true, b.X, b.Y, vQueueId }, 0, true, vcid);
            bool isok;
            int sucess, err_co, err_i, err_j;
            object command_dialog_params;
            isok = AP.IsCommandDialog(cm, out sucess, out err_co, out err_i, out err_j, out command_dialog_params, out err);
            if (!isok)
                return false;
            object[] os = command_dialog_params as object[];
            // Success needs at least four parameters with a non-empty array at index 3, and its
            // first element read as the updated queue entry.
            if (os != null && os.Length >= 4 && (os[3] is object[]) && (os[3] as object[]).Length >= 1)
            {
                ASObject o = (os[3] as object[])[0] as ASObject;
                if (o != null)
                {
                    time_left = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40170)]);
                    return true;
                }
            }
            // Reached when the reply was a valid dialog but held no readable queue entry, so err
            // is replaced with a fixed message.
            err = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(11142);
            return false;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool useHanXinShangBu(int vcid, rxBuild b, int vQueueId, out int time_left, out string err)
        {
            object cm = null;
            err = "";
            time_left = 1;
            // Same request shape and reply parsing as useHanXinXiaBu, differing only in the
            // command name sent.
            cm = sendDialogCommand(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40290), b.bid, b.Y * 10 + b.X, new ArrayList() { true, b.X, b.Y, vQueueId }, 0, true, vcid);
            bool isok;
            int sucess, err_co, err_i, err_j;
            object command_dialog_params;
            isok = AP.IsCommandDialog(cm, out sucess, out err_co, out err_i, out err_j, out command_dialog_params, out err);
            if (!isok)
                return false;
            object[] os = command_dialog_params as object[];

            if (os != null && os.Length >= 4 && (os[3] is object[]) && (os[3] as object[]).Length >= 1)
            {
                ASObject o = (os[3] as object[])[0] as ASObject;
                if (o != null)
                {
                    time_left = AP.INT(o[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40170)]);
                    return true;
                }
            }
            err = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(11142);
            return false;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]//征召
        private bool conscript(rxCity curcity, out string err)
        {
            // If the city has no building of this kind, no command is sent and err gets a fixed
            // message while false is returned.
            rxBuild b = curcity.GetBuild(aBuild.校场);
            var ret = false;
            if (b != null)
                ret = conscript(b.cid, b.bid, b.X, b.Y, out err);
            else
                err = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(40326);
            return ret;
        }




        #endregion
    }
}

/*
 * Wraps server calls for the battle formation modes on the partial GameControl class. Each method
 * sends one named action to the "battleFieldPhalanxAction" service through sendGlobalCommand1,
 * then unpacks the returned object array by fixed positions into out parameters or new game
 * objects. All methods keep the same contract: false with err from the send step when sending
 * fails, false with a generic error text when parsing the reply throws, and true otherwise. No
 * state is shared between the methods, and nothing is cached, so each call asks the server afresh.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FluorineFx;
using FluorineFx.Messaging.Messages;
using System.Runtime.CompilerServices;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
    partial class GameControl
    {
        /// <summary>
        /// Fills p from the first reply element and secondre from the second. p stays null if the
        /// send fails, but it is created before parsing, so a parse failure can return false with p
        /// partly filled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool zy_getMainInitData(out ZhanyaoCity p, out int secondre, out string err)
        {
            object data;
            FluorineFx.ASObject asobj;
            bool toret = false;
            p = null;
            secondre = 0;
            if (!sendGlobalCommand1("battleFieldPhalanxAction", "zy_getMainInitData", out data, out err))
            {
                return toret;
            }
            try
            {
                // If data is not an object array, arr is null and the indexing below throws, which
                // the catch turns into a false return.
                object[] arr = data as object[];

                    p = new ZhanyaoCity();
                    asobj = arr[0] as FluorineFx.ASObject;
                    p.type = AP.INT(asobj["type"]);
                    p.cid = AP.STR(asobj["cid"]);
                    p.isOpen = AP.INT(asobj["statu"]);
                    p.nextStartTime = AP.INT(asobj["nextstarttime"]);
                    p.cidStr = AP.STR(asobj["cids"]);
                    secondre =AP.INT( arr[1]);
                    toret = true;
            }
            catch (Exception)
            {
                err = "发生错误!";
                toret = false;
            }
            return toret;
        }
        
        /// <summary>
        /// Sends the three hero ids followed by a constant 3. On success err is overwritten with
        /// the first reply element as text, so a true return may come with a non-empty err.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 挑选三个英雄阵形
        /// </summary>
        bool zy_holdBattleHeroInfo(int hero1, int hero2, int hero3, out string err)
        {
            object data;
            bool toret = false;
            if (!sendGlobalCommand1("battleFieldPhalanxAction", "zy_holdBattleHeroInfo", out data, out err, hero1, hero2, hero3, 3))
            {
                return toret;
            }
            try
            {
                object[] arr = data as object[];
                err = AP.STR(arr[0]);
                toret = true;
            }
            catch (Exception)
            {
                err = "发生错误!";
                toret = false;
            }
            return toret;
        }

        /// <summary>
        /// winer keeps 0 when the send fails, which matches the not-fought value in the parameter
        /// note.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 开始争夺
        /// </summary>
        /// <param name="winer">0未交战 1攻击方赢 2防守方赢 3平局</param>
        bool zy_startZhanYaoPK(out int winer, out string err)
        {
            object data;
            FluorineFx.ASObject asobj;
            bool toret = false;
            winer = 0;
            if (!sendGlobalCommand1("battleFieldPhalanxAction", "zy_startZhanYaoPK", out data, out err))
            {
                return toret;
            }
            try
            {
                object[] arr = data as object[];
                    // The result comes from the second reply element's rankid key, not the first
                    // element. A missing object there makes the indexing throw, giving false.
                    asobj = arr[1] as FluorineFx.ASObject;
                    winer = AP.INT(asobj["rankid"]);
                    toret = true;

            }
            catch (Exception)
            {
                err = "发生错误!";
                toret = false;
            }
            return toret;
        }
    }

    partial class GameControl
    {
        /// <summary>
        /// armhs is always a fresh non-null list, even on failure. Units are appended one by one,
        /// so a failure partway returns false with the units read so far.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 载入烽火连天战场信息
        /// </summary>
        bool fh_loadFengHuoBattleInfo(int gid, out int pid, out List<FenghuoArmHero> armhs, out string err)
        {
            object data;
            FluorineFx.ASObject asobj,arrasobj;
            bool toret = false;
            pid = 0;
            armhs = new List<FenghuoArmHero>();
            if (!sendGlobalCommand1("battleFieldPhalanxAction", "fh_loadFengHuoBattleInfo", out data, out err, gid))
            {
                return toret;
            }
            try
            {
                object[] arr = data as object[];
                // The header object is at index 0, or at index 1 when element 0 is not an
                // ASObject. The unit list always sits three slots after the header. For example, a
                // header at 1 puts the units at 4.
                int i = (arr[0] is FluorineFx.ASObject) ? 0 : 1;
                asobj = arr[i] as FluorineFx.ASObject;
                // A missing header leaves pid at 0 but still goes on to read the unit list.
                if (asobj != null)
                {
                    gid = AP.INT(asobj["gid"]);
                    pid = AP.INT(asobj[ZZ.FenghuoCityPID]);
                }

                // If this slot is not an array, arrtmp is null and reading Length throws, so the
                // call fails.
                object[] arrtmp = arr[i + 3] as object[];
                for (int j = 0; j < arrtmp.Length; j++)
                {
                    // A unit entry that is not an ASObject makes arrasobj null, and the indexing
                    // throws and ends the whole call.
                    arrasobj = arrtmp[j] as FluorineFx.ASObject;

                    FenghuoArmHero f = new FenghuoArmHero();
                    f.gid = AP.INT(arrasobj[ZZ.FenghuoCityGID]);
                    f.pid = AP.INT(arrasobj[ZZ.FenghuoCityPID]);
                    f.posX = AP.INT(arrasobj[ZZ.FenghuoArmHero_posX]);
                    f.posY = AP.INT(arrasobj[ZZ.FenghuoArmHero_posY]);
                    f.phalanxName = AP.STR(arrasobj[ZZ.FenghuoArmHero_name]);
                    f.phalanxType = AP.INT(arrasobj[ZZ.FenghuoArmHero_pType]);

                    armhs.Add(f);
                }

                toret = true;
            }
            catch (Exception)
            {
                err = "发生错误!";
                toret = false;
            }
            return toret;
        }
        
        /// <summary>
        /// q is created before sending, so callers always get a non-null object, even when false is
        /// returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 查看烽火营信息
        /// </summary>
        bool fh_onViewFengHuoCity(int gid, int pid, out FenghuoCity q, out string err)
        {
            object data;
            FluorineFx.ASObject asobj;
            bool toret = false;
            q = new FenghuoCity();
            if (!sendGlobalCommand1("battleFieldPhalanxAction", "fh_onViewFengHuoCity", out data, out err, gid, pid))
            {
                return toret;
            }
            try
            {
                object[] arr = data as object[];
                // The camp data comes from the second reply element. When it is absent, the
                // generic error is reported without throwing.
                asobj = arr[1] as FluorineFx.ASObject;

                if (!(asobj == null))
                {
                    q.gid = AP.INT(asobj[ZZ.FenghuoCityGID]);
                    q.pid =AP.INT(asobj[ZZ.FenghuoCityPID]);
                    q.name = AP.STR(asobj["name"]);
                    q.type = AP.INT(asobj["type"]);
                    q.maxAttackCnt = AP.INT(asobj["maxAttackCnt"]);
                    q.preid = AP.STR(asobj["preid"]);
                    q.dropReward = AP.STR(asobj["dropReward"]);
                    q.reward = AP.STR(asobj["reward"]);
                    q.islast = AP.INT(asobj["islast"]);
                    q.dropRewardStr = AP.STR(asobj["dropRewardStr"]);
                    q.firstPassRewardStr = AP.STR(asobj["firstPassReward"]);
                    q.leftAttackCnt = AP.INT(asobj["leftAttackCnt"]);
                    q.coolTimeInt = AP.INT(asobj["coolTimeInt"]);
                    toret = true;
                }
                else
                {
                    err = "发生错误!";
                    toret = false;
                }
            }
            catch (Exception)
            {
                err = "发生错误!";
                toret = false;
            }
            return toret;
        }
        
        /// <summary>
        /// Success means the first reply element equals 1. Any other value returns false and leaves
        /// err as the send step set it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 保存烽火阵型信息
        /// </summary>
        bool fh_saveUserFengHuoTroopInfo(int heroid, string troopStr, out string err)
        {
            object data;
            bool toret = false;
            if (!sendGlobalCommand1("battleFieldPhalanxAction", "fh_saveUserFengHuoTroopInfo", out data, out err, heroid, troopStr))
            {
                return toret;
            }
            try
            {
                object[] arr = data as object[];
                // An empty reply counts as failure rather than throwing.
                if (arr.Length > 0)
                {
                    toret = AP.INT(arr[0]) == 1;
                }
                else
                {
                    toret = false;
                }
            }
            catch
            {
                err = "发生错误!";
                toret = false;
            }
            return toret;
        }

        /// <summary>
        /// Success means the first reply element equals 2, unlike the save call, which expects 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// 执行烽火阵型战
        /// </summary>
        bool fh_startPvePhalanxAttack(int ftype, int gid, int pid, out string err)
        {
            object data;
            bool toret = false;
            if (!sendGlobalCommand1("battleFieldPhalanxAction", "fh_startPvePhalanxAttack", out data, out err, ftype, gid, pid))
            {
                return toret;
            }
            try
            {
                toret = false;

                object[] arr = data as object[];
                // err takes the second reply element whenever it exists, whatever the outcome. So
                // a false return can carry the server's text, and a true return can carry text
                // too.
                if (arr.Length > 1)
                { err = AP.STR(arr[1]); }
                if (arr.Length > 0)
                {
                    toret = AP.INT(arr[0]) == 2;
                }

            }
            catch
            {
                err = "发生错误!";
                toret = false;
            }
            return toret;
        }
    }
}

/*
 * Wraps single game-server requests for the GameControl control. Each method passes a module name,
 * an action name and any arguments to sendGlobalCommand1, then unpacks the returned object array
 * into numbers, strings, Mail items or BattleInvite items. The methods keep no state of their own,
 * so they can be called in any order. A failed call or a reply without the expected elements gives
 * false. Out numbers and lists are still assigned in that case.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection.Emit;
using System.Security.Cryptography;

using DraneTro.rObjects;
using FluorineFx;
using System.Runtime.CompilerServices;


namespace DraneTro.rControls
{
    /// <summary>
    /// 游戏的公有控件类
    /// </summary>
    partial class GameControl : UserControl
    {
        /// <summary>
        /// 读取战场结束时间
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool loadMianZhanEndTime(out int times,out string err)
        {
            object rst;
            object[] robjs;

            // Sends no extra arguments. When the call fails, err keeps whatever sendGlobalCommand1
            // wrote and times is forced to 0.
            if (sendGlobalCommand1("Index", "GetMianZhanEnd", out rst, out err))
            {
                robjs = rst as object[];
                if (robjs != null && robjs.Length >= 1)
                {
                    // Both branches return true, so true only means a non-empty reply arrived. A
                    // first element of "OK" or "ok" gives times 0. Any other first element goes
                    // through AP.INT, and that result becomes times.
                    if ("ok" == AP.STR(robjs[0]).ToLower())
                    {
                        times = 0;
                        return true;
                    }
                    else
                    {
                        times = AP.INT(robjs[0]);
                        return true;
                    }
                }
                else
                {
                    // A reply that is not an object array, or is an empty one, counts as failure
                    // even though the call itself succeeded.
                    times = 0;
                    return false;
                }
            }
            else
            {
                times = 0;
                return false;
            }
        }

        /// <summary>
        /// 阅读邮件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool readInboxMail(int mid, out string err)
        {
            object rst;
            object[] robjs;
            ASObject asobj;

            // The mail id is sent as the only argument, and the reply is expected to carry an
            // ASObject first.
            if (sendGlobalCommand1("Mail", "ReadInboxMail", out rst, out err, mid))
            {
                robjs = rst as object[];
                if (robjs != null && robjs.Length >= 1)
                {
                    asobj = robjs[0] as ASObject;
                    if (asobj != null)
                    {
                        // err is overwritten with the reply's err field, so callers must inspect
                        // err even when the method returns true.
                        err = AP.STR(asobj["err"]);
                        return true;
                    }
                    else
                    {
                        // Returning false here leaves err as sendGlobalCommand1 set it, not the
                        // reply's err field.
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 发送个人邮件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool sendPersonMail(string frendname, string uname, string title, string content)
        {
            object rst;

            // Uses the overload without an error output, so the caller only learns success or
            // failure. The four strings are sent in parameter order.
            if (sendGlobalCommand1("Mall", "Send", out rst, frendname,uname, title, content))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 得到战场邀请列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool getBattleInvite(out List<BattleInvite> BIlist, out string err)
        {
            object rst;
            object[] robjs;
            ASObject asobj;
            BattleInvite bi;

            // The list is created before the request, so callers always get a non-null list, which
            // is empty on failure.
            BIlist = new List<BattleInvite>();
            if (sendGlobalCommand1("Ybb", "Loadinvite", out rst, out err))
            {
                robjs = rst as object[];
                if (robjs != null && robjs.Length >= 1)
                {
                    // The invites sit in a nested array inside the first reply element, not in the
                    // reply itself.
                    robjs = robjs[0] as object[];
                    if (robjs == null)
                    {
                        return false;
                    }
                    for (int i = 0; i < robjs.Length; i++)
                    {
                        asobj = robjs[i] as ASObject;
                        // Entries that are not ASObject are skipped silently, so the list can be
                        // shorter than the array.
                        if (asobj != null)
                        {
                            bi = new BattleInvite();
                            bi.id          = AP.INT(asobj["id"]);
                            bi.state       = AP.INT(asobj["state"]);
                            bi.time        = AP.INT(asobj["time"]);
                            bi.battlefieldid = AP.INT(asobj["battlefieldid"]);
                            bi.level       = AP.INT(asobj["level"]);
                            bi.fromuid     = AP.INT(asobj["fromuid"]);
                            bi.fromname    = AP.STR(asobj["fromname"]);
                            bi.touid       = AP.INT(asobj["touid"]);
                            bi.toname      = AP.STR(asobj["toname"]);
                            bi.battlename  = AP.STR(asobj["battlename"]);
                            BIlist.Add(bi);
                        }
                    }

                    // True is returned even when no invites were found.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 决定加入列表的战场
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool joinToBattle(int battidid,out string err)
        {
            object rst;

            // Success reflects only the call itself; the reply content is ignored.
            if (sendGlobalCommand1("Ybb", "JoinBattlefield", out rst, out err, battidid))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 创建战场
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool createBattle(int battidType,int level,out string err)
        {
            object rst;

            // The type and level are sent in that order, and the reply is ignored.
            if (sendGlobalCommand1("Ybb", "CreateBattlefield", out rst, out err, battidType,level))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 得到邮件列表
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool getMail(out List<Mail> mails, out int pageCount, out string err)
        {
            object rst;
            object[] robjs;
            object[] blist;
            ASObject asobj;
            Mail mail;
            bool ret;

            mails = new List<Mail>();
            pageCount = 0;
            // Sends no arguments, so it always asks for the same default listing.
            if (sendGlobalCommand1("Inbox", "GetInfoMail", out rst, out err))
            {
                robjs = rst as object[];
                // At least three elements are required. Index 0 holds the page count and index 2
                // holds the mail array. Index 1 is never read.
                if (robjs != null && robjs.Length >= 3)
                {
                    // pageCount is set before the list is walked, so it holds a value even if
                    // every entry is skipped. For example, a reply of [5, x, []] gives pageCount 5
                    // and an empty list with true.
                    pageCount = AP.INT(robjs[0]);

                    blist = robjs[2] as object[];
                    if (blist == null)
                    {
                        return false;
                    }
                    for (int i = 0; i < blist.Length; i++)
                    {
                        asobj = blist[i] as ASObject;
                        // Non-ASObject entries are skipped, so the returned count may be lower
                        // than the array length.
                        if (asobj != null)
                        {
                            mail = new Mail();
                            mail.mid           = AP.INT(asobj["mid"]);
                            mail.contentid     = AP.INT(asobj["contentid"]);
                            mail.title         = AP.STR(asobj["title"]);
                            mail.fromname      = AP.STR(asobj["fromname"]);
                            mail.read          = AP.INT(asobj["read"]);
                            mail.posttime      = AP.INT(asobj["posttime"]);

                            mails.Add(mail);
                        }
                    }
                    ret = true;
                }
                else
                {
                    ret = false;
                }

                return ret;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 更换角色状态
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        bool changeUserState(int Type, out string err)
        {
            object rst;
            bool ret;

            // The state type is sent with an empty string as the second argument, and the result
            // mirrors the call's success alone.
            if (sendGlobalCommand1("Index", "ChangeUserState", out rst, out err, Type,""))
            {
                ret = true;
            }
            else
            {
                ret = false;
            }

            return ret;
        }
    }
}

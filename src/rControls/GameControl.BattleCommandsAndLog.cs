/*
 * Sends four battle commands and a beacon-battle config request through sendGlobalCommand1, and
 * shows and logs status messages. Each command returns true only when the reply has the expected
 * array shape, and it puts either the reply text or the failure text in err. Messages from worker
 * threads go through threadShow, which marshals them onto the UI thread with Invoke. ShowMsg then
 * colours the new line in rtb by message type and passes it to LogMsg. File logging happens only
 * between gameLogCreate, which registers a daily log keyed by host and passport and sets logIniOK,
 * and gameLogDispose, which clears the flag and removes that log.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// Sends the troop id as the only argument. Success needs the command itself to succeed and
        /// the reply to be an object array with at least one element, whose first element becomes
        /// err. A non-array or empty reply yields false, and err keeps whatever sendGlobalCommand1
        /// set.
        /// </summary>
        private bool callbackArmy(int battroopid, out string err)
        {
            object o;
            bool flag = sendGlobalCommand1("Battle", "CallbackArmy", out o, out err, new object[] { battroopid });
            if (flag)
            {
                object[] array = o as object[];
                if (array != null && array.Length >= 1)
                {
                    err = AP.STR(array[0]);
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Follows the same pattern as callbackArmy but passes the user name string, and again
        /// reads the reply message from element 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool quitBattle(string musername, out string err)
        {
            object o;
            bool flag = sendGlobalCommand1("Battle", "QuitBattle", out o, out err, new object[] { musername });
            if (flag)
            {
                object[] array = o as object[];
                if (array != null && array.Length >= 1)
                {
                    err = AP.STR(array[0]);
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Unlike callbackArmy, this needs at least two reply elements and reads the message from
        /// index 1, so a one-element reply counts as failure.
        /// </summary>
        private bool fasterArmy(int troopid, out string err)
        {
            object o;
            bool flag = sendGlobalCommand1("Battle", "FasterArmy", out o, out err, new object[] { troopid });
            if (flag)
            {
                object[] array = o as object[];
                if (array != null && array.Length >= 2)
                {
                    err = AP.STR(array[1]);
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Passes vhid then bcid in that order. Like fasterArmy, it needs two reply elements and
        /// reads the message from index 1.
        /// </summary>
        private bool questInCity(int vhid, int bcid, out string err)
        {
            object o;
            bool flag = sendGlobalCommand1("Battle", "QuestInCity", out o, out err, new object[] { vhid, bcid });
            if (flag)
            {
                object[] array = o as object[];
                if (array != null && array.Length >= 2)
                {
                    err = AP.STR(array[1]);
                    flag = true;
                }
                else
                {
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// These three helpers only fix the MessageType passed to threadShow: Error, Common and
        /// Success respectively. Warning has no helper here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void threadShowErr(string msg)
        {
            threadShow(MessageType.Error, msg);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void threadShowSys(string msg)
        {
            threadShow(MessageType.Common, msg);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void threadShowSuc(string msg)
        {
            threadShow(MessageType.Success, msg);
        }

        /// <summary>
        /// Control.Invoke blocks the calling thread until ShowMsg has run on the UI thread. The
        /// IsDisposed check returns early so nothing is invoked on a disposed control.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void threadShow(MessageType a, string msg)
        {
            bool b = this.IsDisposed;
            if (b == true)
            {
                return;
            }
            this.Invoke(new Action<MessageType, string>(ShowMsg), a, msg);
        }

        /// <summary>
        /// Drops the message silently when AP.Log is null, before gameLogCreate has run, after
        /// gameLogDispose, or while logSN is empty. Text already shown in rtb is unaffected.
        /// </summary>
        private void LogMsg(MessageType a, string msg)
        {
            bool flag = AP.Log == null;
            if (flag)
            {
                return;
            }
            bool flag2 = logIniOK;
            if (flag2 && logSN != "")
            {
                AP.Log.Write(logSN, msg, a);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void gameLogCreate()
        {
            // Builds the account's folder from the host with colons removed and the passport, with
            // a trailing separator. For example, host "abc:81" gives "abc81/<passport>/"; the task
            // files, the gameConfig folder and the log ("log" appended) live in it.
            gamePath = AP.configpath + System.IO.Path.Combine(host.Replace(":", ""), passport) + System.IO.Path.DirectorySeparatorChar;
            gameLogPath = gamePath + "log";
            logSN = host.Replace(":", "") + "_" + passport;
            // Removes any log already registered under the same name first, so a repeated call
            // does not leave a duplicate entry.
            AP.Log.Remove(logSN);
            LogObject item = new LogObject(gameLogPath, LogType.Daily, "", MessageType.Success);
            item.Name = logSN;
            AP.Log.Add(item);
            // Set last so that LogMsg writes only after the log object is registered.
            logIniOK = true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void gameLogDispose()
        {
            // Cleared first so that LogMsg stops writing before the log entry is removed.
            logIniOK = false;
            AP.Log.Remove(logSN);
        }

        private void ShowMsg(MessageType a, string msg)
        {
            // Unknown types fall back to grey, and every type, the default included, is logged
            // afterwards.
            switch (a)
            {
                case MessageType.Success:
                    ApendText(msg, System.Drawing.Color.Green);
                    break;
                case MessageType.Common:
                    ApendText(msg, System.Drawing.Color.Yellow);
                    break;
                case MessageType.Error:
                    ApendText(msg, System.Drawing.Color.Red);
                    break;
                case MessageType.Warning:
                    ApendText(msg, System.Drawing.Color.IndianRed);
                    break;
                default:
                    ApendText(msg, System.Drawing.Color.Gray);
                    break;
            }
            LogMsg(a, msg);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ApendText(string text, System.Drawing.Color color)
        {
            // All failures are swallowed, so a display error never reaches the caller, though the
            // line may be left partly styled.
            try
            {
                rtb.AppendText(text + "\n");
                if (rtb.Lines.Length > 500)
                {
                    // drop the oldest 200 lines
                    rtb.SelectionStart = 0;
                    int count = 0;
                    int cut = 0;
                    while (count < 200)
                    {
                        count++;
                        int pos = rtb.Text.IndexOf("\n", cut);
                        if (pos < 0)
                        {
                            break;
                        }
                        cut = pos + 1;
                    }
                    rtb.SelectionLength = cut;
                    // ReadOnly is lifted around the edit because the method always leaves the box
                    // read-only.
                    rtb.ReadOnly = false;
                    rtb.SelectedText = "";
                    rtb.ReadOnly = true;
                }
                // Every append ends in a newline, so lineEnd is the newline just added and
                // lineStart is the one before it, which limits colouring to the new line. With a
                // single line, lineStart is -1 and the whole text is coloured; a text of just a
                // newline gives lineEnd 0 and skips styling.
                int lineEnd = rtb.Text.LastIndexOf("\n");
                if (lineEnd > 0)
                {
                    int lineStart = rtb.Text.LastIndexOf("\n", lineEnd - 1);
                    rtb.ReadOnly = false;
                    if (lineStart < 0)
                    {
                        rtb.Select(0, rtb.TextLength);
                        rtb.SelectionColor = color;
                        lineStart = 0;
                    }
                    else
                    {
                        rtb.Select(lineStart, lineEnd - lineStart);
                        rtb.SelectionColor = color;
                    }
                    // Both markers are searched from lineStart, so earlier lines are ignored. The
                    // bold span starts one character after MARK_OPEN's first character and ends
                    // just before MARK_CLOSE.
                    int markOpen = rtb.Text.IndexOf("MARK_OPEN", lineStart);
                    int markClose = rtb.Text.IndexOf("MARK_CLOSE", lineStart);
                    if (markOpen >= 0 && markClose > 0 && markClose > markOpen + 1)
                    {
                        rtb.Select(markOpen + 1, markClose - markOpen - 1);
                        rtb.SelectionFont = new System.Drawing.Font("宋体", 9f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
                    }
                    rtb.ReadOnly = true;
                }
                // Puts a zero-length caret at the end so later appends do not inherit the
                // selection and the view follows the newest line.
                rtb.Select(rtb.TextLength, 0);
                rtb.ScrollToCaret();
            }
            catch
            {
            }
        }

        /// <summary>
        /// fhbinf is always a new list. It sends no arguments to the ::Global target and expects an
        /// object array of ASObject entries read by the keys id, name, pcnt, guide, reward, pregid
        /// and open. A null reply or a non-ASObject element throws inside the try, which makes the
        /// result false, and any entries added before the fault stay in the list.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool fh_getAllFengHuoBattleConfig(out List<FenghuoBattleinfo> fhbinf, out string err)
        {
            object a = null;
            bool flag = false;
            fhbinf = new List<FenghuoBattleinfo>();
            flag = sendGlobalCommand1("::Global", "getAllFengHuoBattleConfig", out a, out err, new object[0]);
            if (!flag)
            {
                flag = false;
                return flag;
            }
            try
            {
                object[] array = a as object[];
                foreach (object obj in array)
                {
                    FenghuoBattleinfo fhbi = new FenghuoBattleinfo();
                    FluorineFx.ASObject asobject = obj as FluorineFx.ASObject;
                    fhbi.id = AP.INT(asobject["id"]);
                    fhbi.name = AP.STR(asobject["name"]);
                    fhbi.pCnt = AP.INT(asobject["pcnt"]);
                    fhbi.guide = AP.STR(asobject["guide"]);
                    fhbi.passReward = AP.STR(asobject["reward"]);
                    fhbi.preGid = AP.INT(asobject["pregid"]);
                    fhbi.open = AP.INT(asobject["open"]);
                    fhbinf.Add(fhbi);
                }
            }
            catch (Exception)
            {
                // err is replaced by a fixed message, so the exception detail is not passed on.
                err = "发生异常";
                flag = false;
                return flag;
            }
            flag = true;
            return flag;
        }
    }
}

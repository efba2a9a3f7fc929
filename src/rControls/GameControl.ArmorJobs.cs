/*
 * Runs one of four batch equipment jobs on a worker thread, chosen by the OpType of a config
 * object built on the UI thread: fusing pieces of armor in threes, rerolling an attribute until it
 * meets a target, enchanting a set through a hero's slots while swapping pieces in and out, and
 * opening sockets and then filling or upgrading gems. OneKeyzbyl gets a string array: its first
 * entry is the key passed to SetButtonState, and its second is wrapped into the prefix n that
 * starts every status line. It loads the player's armor, passes it to getRongLianConfig through
 * Invoke, and then calls the server helpers in loops. These helpers (combineArmor, doXilian,
 * deifyArmor, equipArmor, useTypeGoods, doEmbed) report failure through their bool result and the
 * serverResult text. Each loop spends a budget taken from the config and checks IsOnLine, and the
 * finally block turns the button state back on however the run ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.rObjects;
using DraneTro.Command;
using DraneTro.Frm;
using static DraneTro.Frm.bOneKeyOpAmrors;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DraneTro.rControls
{
    partial class GameControl : UserControl
    {
        /// <summary>
        /// Meant to run off the UI thread: all UI work goes through Invoke or the threadShow
        /// helpers, and every early return still passes through the finally block, which restores
        /// the button state and posts the closing message.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OneKeyzbyl(object state)
        {
            // state must be a string[] with at least two entries; these lines run before the try,
            // so the catch and finally blocks do not cover them.
            string[] tp = state as string[];
            string baseStr = tp[0];
            // n is the prefix for every message below, and the enchant branch later appends a
            // suffix to it according to lhModel.
            string n = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7994) + tp[1] + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8000);
            threadShowSys(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(50002));
            try
            {
                // The control can be disposed before this thread gets here; the finally block
                // checks IsDisposed again before it calls Invoke.
                if (IsDisposed)
                {
                    return;
                }
                // SetButtonState runs on the UI thread through Invoke; false here is paired with
                // true in the finally block.
                this.Invoke(new Action<string, bool>(SetButtonState), new object[] { baseStr, false });
                string serverResult = "";
                List<Armor> AL = null;
                int AL_max = 0;
                // On failure the message comes from serverResult, and the return still reaches the
                // finally block.
                if (!loadUserArmor(out AL, out AL_max, out serverResult))
                {
                    threadShow(MessageType.Error, n + serverResult);
                    return;
                }
                // getRongLianConfig runs on the UI thread with the loaded armor list; a null
                // result ends the run with no message except the closing one.
                ConfigRongLian jsonobj = this.Invoke(new Func<List<Armor>, ConfigRongLian>(getRongLianConfig), new object[] { AL }) as ConfigRongLian;
                if (jsonobj == null)
                {
                    return;
                }
                // The count returned by loadUserArmor is dropped here; from now on AL_max is the
                // remaining-operations budget that each branch reads from the config, and tmpK
                // counts successes.
                AL_max = 0;
                int tmpK = 0;
                switch (jsonobj.OpType)
                {
                    // Fusion: each combineArmor call uses three pieces of the same level. The
                    // inner grouping regroups one level group by level again, so it yields a
                    // single group equal to item. Example: 7 pieces at one level with RlMaxCnt 5
                    // gives two successful calls, leaves one piece over, and leaves a budget of 3
                    // for the next level.
                    case 0:
                        AL_max = jsonobj.RlMaxCnt;
                        var MYIQunzu = from p in jsonobj.Armro
                                       group p by p.level into g
                                       select g;
                        foreach (IGrouping<int, Armor> item in MYIQunzu)
                        {
                            bool nextLevel = false;
                            var pondWeekAL = from p in item
                                             group p by p.level into g
                                             select g;
                            foreach (var pond in pondWeekAL)
                            {
                                List<Armor> lisi = pond.ToList();
                                while (lisi.Count >= 3 && AL_max > 0)
                                {
                                    // The budget is spent before the call, so failed attempts use
                                    // it up too.
                                    AL_max--;
                                    if (!IsOnLine)
                                    {
                                        return;
                                    }
                                    // On success the first three pieces leave the local list. On
                                    // failure the list stays the same, so the next pass tries the
                                    // same three pieces again unless a break below ends it.
                                    if (combineArmor(lisi[0].sid, lisi[1].sid, lisi[2].sid, jsonobj.IsUseDaoju, out serverResult))
                                    {
                                        tmpK++;
                                        threadShow(MessageType.Success, n + lisi[0].name + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(51756));
                                        lisi.RemoveAt(0);
                                        lisi.RemoveAt(0);
                                        lisi.RemoveAt(0);
                                        continue;
                                    }
                                    // When AD.Mask_Check returns true for the result, the whole
                                    // run stops.
                                    if (AD.Mask_Check(ref serverResult))
                                    {
                                        threadShow(MessageType.Error, n + lisi[0].name + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(51768) + serverResult);
                                        return;
                                    }
                                    threadShow(MessageType.Error, n + lisi[0].name + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(51768) + serverResult);
                                    // A failure whose text contains the D75ygOBQH(51780) string
                                    // skips the rest of this level; the outer loop then goes on
                                    // with the next level, not the next batch of three.
                                    if (serverResult.IndexOf(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(51780)) >= 0)
                                    {
                                        nextLevel = true;
                                        break;
                                    }
                                    // With IsOutThenDef, any other failure also leaves this level.
                                    // Without it, the same three pieces are retried until the
                                    // budget runs out.
                                    if (jsonobj.IsOutThenDef)
                                    {
                                        break;
                                    }
                                }
                                if (nextLevel)
                                {
                                    break;
                                }
                            }
                        }
                        // Reports the configured maximum together with the number of successful
                        // fusions.
                        threadShowSys(n + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(51792), jsonobj.RlMaxCnt, tmpK));
                        break;

                    // Reroll: a piece meets the target when best_quality splits on commas into
                    // exactly five fields, field 4 is in XaltL and equals XlType, and field 2
                    // parses as an int of at least XlValue. Example: "a,b,120,d,X" with XlType "X"
                    // listed in XlTexts and XlValue 100 meets it.
                    case 1:
                        List<string> XaltL = jsonobj.XlTexts.Split(',').Where(s => !string.IsNullOrEmpty(s)).ToList();
                        AL_max = jsonobj.XlMaxCnt;
                        // Model 0 shares one budget across the pieces in order, so a single hard
                        // piece can use the whole budget and leave none for the pieces after it.
                        if (jsonobj.Xlmodel == 0)
                        {
                            foreach (Armor armor in jsonobj.Armro)
                            {
                                while (AL_max > 0)
                                {
                                    AL_max--;
                                    if (!IsOnLine)
                                    {
                                        return;
                                    }
                                    // An empty best_quality means the piece has no attribute yet.
                                    // doXilian with 0 sets one up, and on success serverResult
                                    // holds the new attribute text.
                                    if (armor.best_quality == "")
                                    {
                                        if (!doXilian(0, armor.sid, out serverResult))
                                        {
                                            if (AD.Mask_Check(ref serverResult))
                                            {
                                                threadShowErr(n + armor.name + serverResult);
                                                return;
                                            }
                                            threadShowErr(n + armor.name + serverResult);
                                            // If the error lacks the D75ygOBQH(51842) string, the
                                            // loop keeps retrying this piece and spends budget; if
                                            // it contains that string, the loop moves on to the
                                            // next piece.
                                            if (serverResult.IndexOf(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(51842)) < 0)
                                            {
                                                continue;
                                            }
                                            break;
                                        }
                                        armor.best_quality = serverResult;
                                    }
                                    string[] jltmp = armor.best_quality.Split(',');
                                    int jlhj;
                                    // Once the target is met, the piece is counted and the loop
                                    // moves on without spending more budget on it.
                                    if (jltmp.Length == 5 && XaltL.Exists(p => p == jltmp[4]) && jltmp[4] == jsonobj.XlType && int.TryParse(jltmp[2], out jlhj) && jlhj >= jsonobj.XlValue)
                                    {
                                        tmpK++;
                                        break;
                                    }
                                    // doXilian with 1 rerolls the attribute. On success the loop
                                    // checks the new value on its next pass. A failure that passes
                                    // the mask check is shown, and the loop then retries.
                                    if (doXilian(1, armor.sid, out serverResult))
                                    {
                                        armor.best_quality = serverResult;
                                        continue;
                                    }
                                    if (AD.Mask_Check(ref serverResult))
                                    {
                                        threadShowErr(n + armor.name + serverResult);
                                        return;
                                    }
                                    threadShowErr(n + armor.name + serverResult);
                                }
                            }
                            // XlMaxCnt minus the remaining budget is the number of calls made; for
                            // example, 50 configured with 12 left reports 38.
                            threadShowSuc(n + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(51860), jsonobj.XlMaxCnt - AL_max, tmpK));
                        }
                        else if (jsonobj.Xlmodel == 1)
                        {
                            // Model 1 rerolls with doXilian mode 2. A piece with no attribute is
                            // skipped unless XlAutoIni is set, in which case it gets an attribute
                            // first.
                            foreach (Armor armor in jsonobj.Armro)
                            {
                                if (!IsOnLine)
                                {
                                    return;
                                }
                                int jlxx;
                                if (armor.best_quality == "")
                                {
                                    if (!jsonobj.XlAutoIni)
                                    {
                                        continue;
                                    }
                                    // A failed setup skips only this piece. A successful setup
                                    // costs one from the budget, and if the new attribute already
                                    // meets the target, the piece is done without being added to
                                    // tmpK.
                                    if (!doXilian(0, armor.sid, out serverResult))
                                    {
                                        threadShowErr(n + serverResult);
                                        continue;
                                    }
                                    AL_max--;
                                    armor.best_quality = serverResult;
                                    string[] Ql4_Tmp = armor.best_quality.Split(',');
                                    if (Ql4_Tmp.Length == 5 && XaltL.Exists(p => p == Ql4_Tmp[4]) && Ql4_Tmp[4] == jsonobj.XlType && int.TryParse(Ql4_Tmp[2], out jlxx) && jlxx >= jsonobj.XlValue)
                                    {
                                        continue;
                                    }
                                }
                                while (AL_max > 0)
                                {
                                    AL_max--;
                                    // Going offline ends only this piece's loop; the IsOnLine
                                    // check at the top of the next piece then returns.
                                    if (!IsOnLine)
                                    {
                                        break;
                                    }
                                    // Failed rerolls that pass the mask check still use up budget
                                    // and are retried.
                                    if (!doXilian(2, armor.sid, out serverResult))
                                    {
                                        if (AD.Mask_Check(ref serverResult))
                                        {
                                            threadShowErr(n + armor.name + serverResult);
                                            return;
                                        }
                                        threadShowErr(n + armor.name + serverResult);
                                        continue;
                                    }
                                    armor.best_quality = serverResult;
                                    string[] Ql2_Tmp = armor.best_quality.Split(',');
                                    if (Ql2_Tmp.Length == 5 && XaltL.Exists(p => p == Ql2_Tmp[4]) && Ql2_Tmp[4] == jsonobj.XlType && int.TryParse(Ql2_Tmp[2], out jlxx) && jlxx >= jsonobj.XlValue)
                                    {
                                        tmpK++;
                                        // The success message shows the attribute as formatted by
                                        // Armor.Bestquality.
                                        threadShowSuc(n + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(51910), armor.name, Armor.Bestquality(armor.best_quality)));
                                        break;
                                    }
                                }
                            }
                            // Reports the calls made and the pieces that reached the target.
                            threadShowSuc(n + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(51942), jsonobj.XlMaxCnt - AL_max, tmpK));
                        }
                        else
                        {
                            // Any Xlmodel other than 0 or 1 only reports an error.
                            threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(51994));
                        }
                        break;

                    // Enchant: pieces are put on the hero, deifyArmor is applied repeatedly, and
                    // each round's results decide which pieces move between the kept set Ar_attr
                    // and the worn set Ar_attr2.
                    case 2:
                        {
                            AL_max = jsonobj.LhMacCnt;
                            tmpK = 0;
                            switch (jsonobj.lhModel)
                            {
                                case 0: n = n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(27758); break;
                                case 1: n = n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(27774); break;
                                case 2: n = n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(27790); break;
                            }
                            List<int> LastAid = null;
                            var LhIt = 0;
                            // LhTaoType picks the part list LastAid and the number of pieces the
                            // set must have, LhIt: 0 gives taoPart and 16, 1 gives taoPart1 and 8,
                            // 2 gives taoPart2 and 15, 3 gives taoPart3 and 13. Any other value
                            // stops the run.
                            if (jsonobj.LhTaoType == 0)
                            {
                                LastAid = rxp_AmrorCheck.taoPart;
                                LhIt = 16;
                            }
                            else if (jsonobj.LhTaoType == 1)
                            {
                                LastAid = rxp_AmrorCheck.taoPart1;
                                LhIt = 8;
                            }
                            else if (jsonobj.LhTaoType == 2)
                            {
                                LastAid = rxp_AmrorCheck.taoPart2;
                                LhIt = 15;
                            }
                            else if (jsonobj.LhTaoType == 3)
                            {
                                LastAid = rxp_AmrorCheck.taoPart3;
                                LhIt = 13;
                            }
                            else
                            {
                                threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52012));
                                return;
                            }
                            // Model 0 works toward a single target piece, LhTagArmor. If it is
                            // missing, the run stops. If its evalue is already at least LhValue
                            // and its ename contains LhText, there is nothing to do.
                            if (jsonobj.lhModel == 0)
                            {
                                Armor HeroArmr = jsonobj.Armro.Find(p => p.sid == jsonobj.LhTagArmor.sid);
                                if (HeroArmr == null)
                                {
                                    threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52030));
                                    return;
                                }
                                else if (HeroArmr.evalue >= jsonobj.LhValue && HeroArmr.ename.IndexOf(jsonobj.LhText) >= 0)
                                {
                                    return;
                                }
                            }
                            // Candidates are armor whose part appears in LastAid, sorted by level,
                            // then by evalue from high to low, then by Isvip from high to low, and
                            // grouped by level.
                            var QS22 = jsonobj.Armro.Where(delegate (Armor armor)
                            {
                                return (from p in LastAid select p).Contains(armor.part);
                            }).OrderBy(p => p.level).ThenByDescending(p => p.evalue).ThenByDescending(p => p.Isvip).GroupBy(P => P.level);
                            var Ar_attr2 = new List<Armor>();
                            var Ar_attr2Mask = new List<Armor>();

                            // Model 2 starts from the set the hero already wears: it loads that
                            // set and then takes all of it off.
                            if (jsonobj.lhModel == 2)
                            {
                                // Retry pattern: serverResult is preset to the D75ygOBQH(7628)
                                // text, and the loop repeats only while the call fails and
                                // serverResult still holds that text, for at most two attempts. A
                                // failure that writes any other text stops the retries at once.
                                serverResult = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628);
                                int ID_MAC = 2;//非本地失败后 重试两次加载
                                while (ID_MAC > 0 && serverResult == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628) && !getHeroArmor(jsonobj.Lhhero.hid, out Ar_attr2, out serverResult))
                                {
                                    ID_MAC--;
                                }
                                // A load that still failed is only reported here; the count check
                                // below is what stops the run.
                                if (serverResult != "")
                                {
                                    threadShow(MessageType.Error, string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49404), n, serverResult));
                                }

                                serverResult = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628);
                                ID_MAC = 2;//非本地失败后 重试两次加载
                                while (ID_MAC > 0 && serverResult == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628) && !offloadAllArmor(jsonobj.Lhhero.hid, out serverResult))
                                {
                                    ID_MAC--;
                                }
                                if (serverResult != "")
                                {
                                    threadShowErr(n + serverResult);
                                }
                                // Only worn pieces whose part is in LastAid are kept. There must
                                // be exactly LhIt of them, all at one level, or the run stops.
                                Ar_attr2 = Ar_attr2.Where(p => LastAid.Contains(p.part)).ToList();

                                if (Ar_attr2.Count != LhIt)
                                {
                                    threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52068));
                                    return;
                                }

                                if (Ar_attr2.GroupBy(z => z.level).Count() > 1)
                                {
                                    threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52100));
                                    return;
                                }
                                // Ar_attr2Mask keeps references to the hero's original pieces; the
                                // completion check for model 2 looks at these pieces.
                                foreach (Armor Kk1 in Ar_attr2)
                                {
                                    Ar_attr2Mask.Add(Kk1);
                                }
                            }
                            // GetTaoNum gives how many pieces each level group contributes. Model
                            // 2 fills Ar_attr from the tail of each group, which holds the lowest
                            // evalue. The other models keep the head of each group, which holds
                            // the highest evalue, in Ar_attr and put the tail into Ar_attr2 to be
                            // worn and enchanted. Example: a group of 20 with a count of 8 splits
                            // into the top 8 and the bottom 8.
                            List<Armor> Ar_attr = new List<Armor>();
                            foreach (var Ql4 in QS22)
                            {
                                int taoNum = rxp_AmrorCheck.GetTaoNum(Ql4.Key);
                                if (jsonobj.lhModel == 2)
                                {
                                    Ar_attr = Ar_attr.Concat(Ql4.Reverse().Take(taoNum)).ToList();
                                }
                                else
                                {
                                    Ar_attr = Ar_attr.Concat(Ql4.Take(taoNum)).ToList();
                                    Ar_attr2 = Ar_attr2.Concat(Ql4.Reverse().Take(taoNum)).ToList();
                                }
                            }
                            // Both sets must come to exactly LhIt pieces before anything is
                            // equipped.
                            if (Ar_attr.Count != LhIt)
                            {
                                threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52132));
                                return;
                            }
                            if (Ar_attr2.Count != (LhIt))
                            {
                                threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52154));
                                return;
                            }
                            // A null entry is only reported; the run goes on.
                            if (Ar_attr2.Exists(p => p == null))
                            {
                                threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52176));
                            }
                            // In model 0 the target piece is moved from the kept set to the worn
                            // set. The worn piece of the same level and part takes its place in
                            // the kept set.
                            if (jsonobj.lhModel == 0)
                            {
                                Predicate<Armor> p22 =
delegate (Armor p)
{
    return p.sid == jsonobj.LhTagArmor.sid;
};
                                Armor tag_Ap = Ar_attr.Find(p22);
                                if (tag_Ap != null)
                                {
                                    if (tag_Ap.evalue >= jsonobj.LhValue && tag_Ap.ename.IndexOf(jsonobj.LhText) >= 0)
                                    {
                                        return;
                                    }
                                    Predicate<Armor> p23 = new Predicate<Armor>((Armor p) => p.level == tag_Ap.level && p.part == tag_Ap.part);
                                    Armor Tag_YF = Ar_attr2.Find(p23);
                                    if (Tag_YF == null)
                                    {
                                        threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52216));
                                        return;
                                    }
                                    Ar_attr2.Add(tag_Ap);
                                    Ar_attr.Remove(tag_Ap);
                                    Ar_attr.Add(Tag_YF);
                                    Ar_attr2.Remove(Tag_YF);
                                }
                            }

                            // is3 marks that the kept set already meets the target. _L_ and cul
                            // work out slot numbers below, and TRYI holds the last slot number
                            // computed.
                            bool is3 = false;
                            int _L_ = -1, cul = 0;
                            int TRYI = 0;
                            if (jsonobj.lhModel != 2)
                            {
                                // For models 0 and 1, if every kept piece already meets the
                                // target, the enchanting loop is skipped and only the final equip
                                // runs.
                                if (Ar_attr.Where(p => p.evalue >= jsonobj.LhValue && p.ename.IndexOf(jsonobj.LhText) >= 0).Count() == LhIt)
                                {
                                    is3 = true;
                                }
                            }
                            else
                            {
                                // In model 2, a worn piece that already meets the target is traded
                                // for the best kept piece at the same level. The ordering scores a
                                // piece by evalue only when its ename contains LhText, so Last
                                // takes the highest such score. The trade happens when that piece
                                // has a different ename or a lower evalue.
                                List<Armor> Ar_attr2OK = Ar_attr2.Where(p => p.evalue >= jsonobj.LhValue && p.ename.IndexOf(jsonobj.LhText) >= 0).ToList();
                                for (int i = 0; i < Ar_attr2OK.Count; i++)
                                {
                                    Armor MoveL2 = Ar_attr.Where(p => p.level == Ar_attr2OK[i].level)
                                        .OrderBy(p => p.ename.IndexOf(jsonobj.LhText) >= 0 ? p.evalue : 0)
                                        .ThenByDescending(p => p.Isvip).LastOrDefault();
                                    if (MoveL2 == null)
                                    {
                                        threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52230));
                                        return;
                                    }
                                    if (MoveL2.ename != Ar_attr2OK[i].ename || MoveL2.evalue < Ar_attr2OK[i].evalue)
                                    {
                                        Ar_attr2.Remove(Ar_attr2OK[i]);
                                        Ar_attr.Remove(MoveL2);
                                        Ar_attr2.Add(MoveL2);
                                        Ar_attr.Add(Ar_attr2OK[i]);
                                    }
                                }
                            }
                            // Before enchanting, every worn-set piece goes onto the hero in part
                            // order. Its slot is part times 10 plus its position within a run of
                            // the same part; for example, parts 3, 3, 5 get 30, 31, 50. dici keeps
                            // the slot for each sid so that later swaps can reuse it.
                            if (!is3)
                            {
                                Dictionary<int, int> dici = new Dictionary<int, int>();
                                Ar_attr2 = Ar_attr2.OrderBy(p => p.part).ThenBy(p => p.level).ToList();
                                foreach (Armor armorc in Ar_attr2)
                                {
                                    if (armorc.part == _L_)
                                    {
                                        cul++;
                                    }
                                    else
                                    {
                                        _L_ = armorc.part;
                                        cul = 0;
                                    }
                                    TRYI = _L_ * 10 + cul;
                                    dici.Add(armorc.sid, TRYI);
                                    serverResult = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628);
                                    int ID_MAC = 2;//非本地失败后 重试两次加载
                                    // After the second failed attempt a warning is shown, and the
                                    // loop goes on to the next piece.
                                    while (ID_MAC > 0 && serverResult == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628) && !equipArmor(jsonobj.Lhhero.hid, armorc.sid, TRYI, out serverResult))
                                    {
                                        if (--ID_MAC <= 0)
                                        {
                                            threadShow(MessageType.Warning, string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49404), n, serverResult));
                                        }
                                    }
                                }

                                bool finished = false;
                                // Each round makes one deifyArmor call on the hero, spends one
                                // from the budget and adds one to tmpK. A failed call ends the run
                                // on both sides of the mask check.
                                while (AL_max > 0)
                                {
                                    List<ArmorTmp> a_ArmorTmp = new List<ArmorTmp>();
                                    AL_max--;
                                    if (!IsOnLine) break;
                                    tmpK++;
                                    if (!deifyArmor(jsonobj.Lhhero.hid, out a_ArmorTmp, out serverResult))
                                    {
                                        if (!AD.Mask_Check(ref serverResult))
                                        {
                                            threadShowErr(n + serverResult);
                                            return;
                                        }
                                        threadShowErr(n + serverResult);
                                        return;
                                    }

                                    // Each worn piece looks up the returned entry of its sid and
                                    // takes that entry's attribute and value. If no entry matches,
                                    // the run stops.
                                    for (int i = 0; i < Ar_attr2.Count; i++)
                                    {
                                        ArmorTmp ArmorPub2 = a_ArmorTmp.Find(pk2 => pk2.sid == Ar_attr2[i].sid);
                                        if (ArmorPub2 == null)
                                        {
                                            threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52292));
                                            return;
                                        }
                                        Ar_attr2[i].ename = ArmorPub2.name;
                                        Ar_attr2[i].evalue = ArmorPub2.value;
                                    }

                                    // Worn pieces now at the target are candidates to move into
                                    // the kept set.
                                    List<Armor> Ar_attr2OK = Ar_attr2.Where(p => p.evalue >= jsonobj.LhValue && p.ename.IndexOf(jsonobj.LhText) >= 0).ToList();
                                    for (int i = 0; i < Ar_attr2OK.Count; i++)
                                    {
                                        // In model 0, reaching the target on the tagged piece
                                        // finishes the whole job.
                                        if (jsonobj.lhModel == 0 && Ar_attr2OK[i].sid == jsonobj.LhTagArmor.sid)
                                        {
                                            threadShowSuc(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52314));
                                            finished = true;
                                            break;
                                        }
                                        Armor MoveL2 = null;
                                        IOrderedEnumerable<Armor> q2_winner;
                                        // The replacement is the kept piece at the same level with
                                        // the highest evalue whose ename contains LhText. For
                                        // original hero pieces in model 2, the replacement must
                                        // also share the part, and a missing one stops the run. In
                                        // the other cases, having no candidate just skips the
                                        // piece.
                                        if (jsonobj.lhModel != 2)
                                        {
                                            q2_winner = Ar_attr.Where(p => p.level == Ar_attr2OK[i].level)
                                                .OrderBy(p => p.ename.IndexOf(jsonobj.LhText) >= 0 ? p.evalue : 0)
                                                .ThenByDescending(p => p.level).ThenByDescending(p => p.Isvip);
                                            if (q2_winner.Count() == 0)
                                            {
                                                continue;
                                            }
                                            MoveL2 = q2_winner.Last();
                                        }
                                        else if (Ar_attr2Mask.Exists(p => p.sid == Ar_attr2OK[i].sid))
                                        {
                                            q2_winner = Ar_attr.Where(p => p.level == Ar_attr2OK[i].level && p.part == Ar_attr2OK[i].part)
                                                .OrderBy(p => p.ename.IndexOf(jsonobj.LhText) >= 0 ? p.evalue : 0)
                                                .ThenByDescending(p => p.level).ThenByDescending(p => p.Isvip);
                                            if (q2_winner.Count() == 0)
                                            {
                                                threadShowErr(n + Ar_attr2OK[i].name + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52334));
                                                return;
                                            }
                                            MoveL2 = q2_winner.Last();
                                        }
                                        else
                                        {
                                            q2_winner = Ar_attr.Where(p => p.level == Ar_attr2OK[i].level)
                                                .OrderBy(p => p.ename.IndexOf(jsonobj.LhText) >= 0 ? p.evalue : 0)
                                                .ThenByDescending(p => p.level).ThenByDescending(p => p.Isvip);
                                            if (q2_winner.Count() == 0)
                                            {
                                                continue;
                                            }
                                            MoveL2 = q2_winner.Last();
                                        }
                                        // Model 2 always swaps. The other models swap only when
                                        // the replacement is not already as good, meaning a
                                        // different ename or a lower evalue. The incoming piece
                                        // takes over the outgoing piece's slot through dici and is
                                        // equipped there. If it still fails after two attempts,
                                        // the run stops.
                                        if (jsonobj.lhModel == 2 || MoveL2.ename != Ar_attr2OK[i].ename || MoveL2.evalue < Ar_attr2OK[i].evalue)
                                        {
                                            Ar_attr2.Remove(Ar_attr2OK[i]);
                                            Ar_attr.Remove(MoveL2);
                                            Ar_attr2.Add(MoveL2);
                                            Ar_attr.Add(Ar_attr2OK[i]);
                                            TRYI = dici[Ar_attr2OK[i].sid];
                                            dici.Remove(Ar_attr2OK[i].sid);
                                            dici.Add(MoveL2.sid, TRYI);
                                            serverResult = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628);
                                            int ID_MAC = 2;//非本地失败后 重试两次加载
                                            while (ID_MAC > 0 && serverResult == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628) && !equipArmor(jsonobj.Lhhero.hid, MoveL2.sid, TRYI, out serverResult))
                                            {
                                                if (--ID_MAC <= 0)
                                                {
                                                    threadShow(MessageType.Warning, string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49404), n, serverResult));
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                    if (finished)
                                    {
                                        break;
                                    }
                                    // Models 0 and 1 finish when LhIt kept pieces meet the target.
                                    // Model 2 finishes when all of the hero's original pieces meet
                                    // it; those pieces then become the final set, and the hero is
                                    // unequipped so the final equip can run.
                                    if (jsonobj.lhModel != 2)
                                    {
                                        if (Ar_attr.Where(p => p.evalue >= jsonobj.LhValue && p.ename.IndexOf(jsonobj.LhText) >= 0).Count() == LhIt)
                                        {
                                            is3 = true;
                                            AL_max = 0;
                                            break;
                                        }
                                    }
                                    else if (Ar_attr2Mask.Where(p => p.evalue >= jsonobj.LhValue && p.ename.IndexOf(jsonobj.LhText) >= 0).Count() == LhIt)
                                    {
                                        is3 = true;
                                        AL_max = 0;
                                        Ar_attr = Ar_attr2Mask;
                                        serverResult = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628);
                                        int ID_MAC = 2;//非本地失败后 重试两次加载
                                        while (ID_MAC > 0 && serverResult == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628) && !offloadAllArmor(jsonobj.Lhhero.hid, out serverResult))
                                        {
                                            ID_MAC--;
                                        }
                                        if (serverResult != "")
                                        {
                                            threadShowErr(n + serverResult);
                                        }
                                        break;
                                    }
                                }
                            }
                            // Final equip of the kept set in part order. _L_ starts at -1, so the
                            // first piece gets position 0. Failures only raise a warning after the second
                            // attempt.
                            if (is3)
                            {
                                _L_ = -1;
                                foreach (Armor armorc in Ar_attr.OrderBy(p => p.part).ToList())
                                {
                                    if (armorc.part == _L_)
                                    {
                                        cul++;
                                    }
                                    else
                                    {
                                        _L_ = armorc.part;
                                        cul = 0;
                                    }
                                    TRYI = _L_ * 10 + cul;
                                    serverResult = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628);
                                    int ID_MAC = 2;//非本地失败后 重试两次加载
                                    while (ID_MAC > 0 && serverResult == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628) && !equipArmor(jsonobj.Lhhero.hid, armorc.sid, TRYI, out serverResult))
                                    {
                                        if (--ID_MAC <= 0)
                                        {
                                            threadShow(MessageType.Warning, string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(49404), n, serverResult));
                                        }
                                    }
                                }
                                threadShowSuc(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52394));
                            }
                            // Reports the enchant rounds used against LhMacCnt.
                            threadShowSys(n + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52440), tmpK, jsonobj.LhMacCnt));
                        }
                        break;

                    // Gems: the names of usable gems come from every type in QtBaozhuStr combined
                    // with every distinct level in QtBaozhuLevelStr, through the D75ygOBQH(52502)
                    // format. Example: types "a,b" and levels "3,3,5" give four names. A level
                    // entry that is not a number, empty ones included, makes int.Parse throw, and
                    // the catch below ends the run.
                    case 3:
                        List<goods> MyList = null;
                        if (!loadUserGoods(out MyList, out serverResult))
                        {
                            threadShowErr(n + serverResult);
                            return;
                        }
                        List<string> Bz1 = jsonobj.QtBaozhuStr.Split(',').Where(s => !string.IsNullOrEmpty(s)).ToList();
                        List<string> Bzlv = jsonobj.QtBaozhuLevelStr.Split(',').Select(p => int.Parse(p)).Distinct().Select(p => p.ToString()).ToList();
                        List<string> myBaozhu = new List<string>();
                        foreach (var BZ in Bz1)
                        {
                            foreach (var BZL in Bzlv)
                            {
                                myBaozhu.Add(string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52502), BZ, BZL));
                            }
                        }
                        List<string> q_junhun = jsonobj.QtJuhunStr.Split(',').Where(s => !string.IsNullOrEmpty(s)).ToList();

                        // Both stocks are sorted by count from high to low, so Find takes the
                        // largest stack that still has count above 0. Counts go down locally after
                        // each embed.
                        List<goods> QTtmp = MyList.Where(p => myBaozhu.Contains(p.name)).OrderByDescending(p => p.count).ToList();
                        List<goods> Ztmp = MyList.Where(p => q_junhun.Contains(p.name)).OrderByDescending(p => p.count).ToList();

                        foreach (Armor BBQ in jsonobj.Armro)
                        {
                            if (!IsOnLine)
                            {
                                return;
                            }
                            // Armor with part 12 is never socketed.
                            if (BBQ.part == 12)
                            {
                                continue;
                            }
                            // Model 0 opens and fills sockets. A piece with no holes is handled
                            // only when QtAutoholl is set: armorOpration is called, and the active
                            // armor is reloaded to read the new holes and pearls.
                            if (jsonobj.QtModle == 0)
                            {
                                if (BBQ.embed_holes == "")
                                {
                                    if (!jsonobj.QtAutoholl)
                                    {
                                        continue;
                                    }
                                    if (!armorOpration(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52528), out serverResult, jsonobj.Qtcity, BBQ.sid))
                                    {
                                        // A failure that fails the mask check skips this piece;
                                        // one that passes it ends the gem loop for all remaining
                                        // pieces.
                                        if (!AD.Mask_Check(ref serverResult))
                                        {
                                            threadShowErr(n + serverResult);
                                            continue;
                                        }
                                        threadShowErr(n + serverResult);
                                        break;
                                    }
                                    List<Armor> mc = null;
                                    if (!loadUserActivedArmor(out mc, out serverResult))
                                    {
                                        threadShowErr(n + serverResult);
                                        continue;
                                    }
                                    Armor mn = mc.Find(p => p.sid == BBQ.sid);
                                    if (mn == null)
                                    {
                                        threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52550));
                                        continue;
                                    }
                                    BBQ.embed_holes = mn.embed_holes;
                                    BBQ.embed_pearls = mn.embed_pearls;
                                    if (BBQ.embed_holes == "" || BBQ.embed_pearls == "")
                                    {
                                        threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52576));
                                        continue;
                                    }
                                }
                                string[] _embedPearls = BBQ.embed_pearls.Split(',');
                                string[] _embedHoles = BBQ.embed_holes.Split(',');
                                // Each piece must have exactly five hole entries and five pearl
                                // entries.
                                if (_embedPearls.Length != 5 || _embedHoles.Length != 5)
                                {
                                    threadShowErr(n + BBQ.name + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52598));
                                    continue;
                                }
                                for (int NOA = 0; NOA < _embedHoles.Length; NOA++)
                                {
                                    // A hole whose value differs from the D75ygOBQH(3246) text is
                                    // opened with an item type that depends on the socket: 206 for
                                    // sockets 0 and 1, 207 for sockets 2 and 3, and 10840 for
                                    // socket 4.
                                    if (_embedHoles[NOA] != X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3246))
                                    {
                                        if (!jsonobj.QtAutoholl)
                                        {
                                            continue;
                                        }
                                        int goodsType = 0;
                                        if (NOA < 2)
                                        {
                                            goodsType = 206;
                                        }
                                        else if (NOA == 2 || NOA == 3)
                                        {
                                            goodsType = 207;
                                        }
                                        else
                                        {
                                            goodsType = 10840;
                                        }
                                        Armor _ZhuBao2 = null;
                                        if (!useTypeGoods(jsonobj.Qtcity, NOA, BBQ.sid, goodsType, out _ZhuBao2, out serverResult))
                                        {
                                            if (!AD.Mask_Check(ref serverResult))
                                            {
                                                threadShowErr(n + serverResult);
                                                continue;
                                            }
                                            threadShowErr(n + serverResult);
                                            return;
                                        }
                                        // After opening, both arrays are marked with the value
                                        // that the pearl check below treats as fillable. The
                                        // strings are rebuilt by prefixing each entry with a comma
                                        // and dropping the first character.
                                        _embedHoles[NOA] = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3246);
                                        _embedPearls[NOA] = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3246);
                                        BBQ.embed_pearls = string.Concat(_embedPearls.Select(p => "," + p).ToArray()).Substring(1);
                                        BBQ.embed_holes = string.Concat(_embedHoles.Select(p => "," + p).ToArray()).Substring(1);
                                    }
                                    if (_embedPearls[NOA] != X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3246))
                                    {
                                        continue;
                                    }
                                    goods myQt = null;
                                    // Socket 4 draws from the Ztmp stock and only for armor whose
                                    // type is at least 5; a lower type stops this piece. Sockets 0
                                    // to 3 draw from QTtmp.
                                    if (NOA >= 4)
                                    {
                                        if (BBQ.type < 5)
                                        {
                                            break;
                                        }
                                        myQt = Ztmp.Find(p => p.count > 0);
                                    }
                                    else
                                    {
                                        myQt = QTtmp.Find(p => p.count > 0);
                                    }
                                    // When the stock runs out, a message names the piece and a
                                    // label that depends on the socket, and then this piece stops.
                                    if (myQt == null)
                                    {
                                        string pp = NOA < 4 ? X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(28126) : X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52616);
                                        threadShowErr(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52626) + BBQ.name + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8180) + pp + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(50266));
                                        break;
                                    }
                                    // A failed embed stops this piece. A successful one uses up
                                    // one item from the local count, and the message numbers
                                    // sockets from 1.
                                    if (!doEmbed(NOA, BBQ.sid, myQt.gid, out serverResult))
                                    {
                                        threadShowErr(n + serverResult);
                                        break;
                                    }
                                    myQt.count--;
                                    threadShowSuc(n + string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(52634), NOA + 1, BBQ.name, myQt.name));
                                }
                            }
                            else if (jsonobj.QtModle == 1)
                            {
                                // Model 1 upgrades gems that are already in place: each socket
                                // with a positive pearl number is passed to useTypeGoods with 201
                                // and the autoHoll flag. On success the pearl string is refreshed
                                // from the returned armor, but the loop keeps using the split it
                                // took earlier.
                                if (BBQ.embed_pearls == "")
                                {
                                    continue;
                                }
                                int autoHoll = jsonobj.QtAutoholl ? 1 : 0;
                                string[] _embedPearls = BBQ.embed_pearls.Split(',');
                                if (_embedPearls.Length != 5)
                                {
                                    continue;
                                }
                                Armor _ZhuBao = null;
                                int myNum = 0;
                                for (int NOA = 0; NOA < _embedPearls.Length; NOA++)
                                {
                                    if (!int.TryParse(_embedPearls[NOA], out myNum) || myNum <= 0)
                                    {
                                        continue;
                                    }
                                    if (useTypeGoods(jsonobj.Qtcity, NOA, BBQ.sid, 201, autoHoll, out _ZhuBao, out serverResult))
                                    {
                                        BBQ.embed_pearls = _ZhuBao.embed_pearls;
                                        continue;
                                    }
                                    // Failures that fail the mask check move on to the next
                                    // socket; a failure that passes it stops the run.
                                    if (!AD.Mask_Check(ref serverResult))
                                    {
                                        continue;
                                    }
                                    threadShowErr(n + BBQ.name + serverResult);
                                    return;
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including parse errors from the gem levels, ends the run with its
                // message; the finally block still runs.
                threadShow(MessageType.Error, n + ex.Message);
            }
            finally
            {
                // The button state comes back only while the control still exists, and the closing
                // message is always posted.
                if (!IsDisposed)
                {
                    this.Invoke(new Action<string, bool>(SetButtonState), new object[] { baseStr, true });
                }
                threadShowSys(n + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(50672));
            }
        }
    }
}

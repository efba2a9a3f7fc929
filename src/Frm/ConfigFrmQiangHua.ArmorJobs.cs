/*
 * Runs equipment jobs on worker threads for the form. Each job takes its input as an object
 * argument and sends UI updates back through Invoke. thStartArmor reads a hero's worn equipment
 * and lets the user pick or save a set through CreatedArmors on the UI thread. It then strips the
 * hero and equips each part of the chosen set. thSuitArmor turns a saved set into enhancement
 * items in listObjectBox2, keeping one entry per part slot. The other jobs walk a selected armor
 * list, call armorOpration per item, stop at the first failure and report through ThreadFunction,
 * disabling their button through SetButtonState until finally re-enables it.
 */
using FluorineFx;
using DraneTro.rConfigs;
using DraneTro.rObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using item1Tao = DraneTro.rConfigs.ConfigQiangHua.item1Tao;
using ItemQiangHua = DraneTro.rConfigs.ConfigQiangHua.ItemQiangHua;

namespace DraneTro.Frm
{
    partial class ConfigFrmQiangHua : aConfigDialog
    {

        /// <summary>
        /// Expects an ItemHero; a null argument or a hid of 0 returns before any UI change.
        /// </summary>
        private void thStartArmor(object x)
        {
            item1Tao item1 = null;
            ItemHero myHero = x as ItemHero;
            if (myHero == null || myHero.hid == 0)
                return;
            try
            {
                // Checking IsDisposed first keeps Invoke from running against a closed form, where
                // it would throw.
                if (!IsDisposed)
                {
                    Invoke(new Action(() => groupBox6.Enabled = false));
                    Invoke(new Action<string, bool>(SetButtonState), "démarrage", false);
                }
                else
                    return;

                checkThreadArmor();

                //请求获取武将的装备
                List<Armor> parts = null;
                string err1 = "Erreur";
                // Tries at most twice. A retry happens only while the call fails and err1 still
                // reads "Erreur", so success or any other error text ends the loop at once.
                for (int b = 2; b > 0 && err1 == "Erreur" && !GC.getHeroArmor(myHero.hid, out parts, out err1); b--) ;
                if (IsDisposed) return;
                // The editor must be created on the UI thread, so CreatedArmors runs through
                // Invoke, which blocks this thread until the dialog closes.
                item1 = (item1Tao)Invoke(new Func<ItemHero, List<Armor>, item1Tao>(CreatedArmors), myHero, parts);
                // A non-zero ttlcount is set only when the dialog closed in 换装 mode, so saving a
                // set or cancelling skips the strip and equip steps.
                if (item1.ttlcount != 0 && item1.paramentStr != "")
                {
                    //请求卸下所有装备
                    string err2 = "Erreur";
                    // b is decremented inside the body. A first "Erreur" failure leaves b at 1 and
                    // retries; a second drops it to 0, reports err2 and ends the job. Any other
                    // error text ends the loop, and equipping goes on.
                    for (int b = 2; b > 0 && err2 == "Erreur" && !GC.offloadAllArmor(myHero.hid, out err2); )
                    {
                        if (--b <= 0)
                        {
                            ThreadFunction(err2);
                            return;
                        }
                    }
                    int id = 0, id2 = 0;
                    // Each entry of paramentStr is parsed into id and id2; entries that fail to
                    // parse are skipped rather than stopping the set.
                    foreach (string par_id in EditeFrmArmors.getPartArmors(item1.paramentStr))
                    {
                        if (!EditeFrmArmors.getPartArmor(par_id, out id, out id2))
                            continue;
                        //装备
                        err2 = "Erreur";
                        // Each part follows the same two-try rule. A part that fails twice with
                        // "Erreur" stops the remaining parts, leaving the hero partly equipped.
                        for (int b = 2; b > 0 && err2 == "Erreur" && !GC.equipArmor(myHero.hid, id2, id, out err2); )
                        {
                            if (--b <= 0)
                            {
                                ThreadFunction(err2);
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are shown through ThreadFunction instead of ending the worker thread.
                ThreadFunction(ex.Message);
            }
            finally
            {
                // Runs on every exit after the start, including the early returns after a failed
                // equip, so the button is always restored.
                if (!IsDisposed)
                {
                    Invoke(new Action<string, bool>(SetButtonState), "démarrage", true);
                    Invoke(new Action(() => groupBox6.Enabled = true));
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. Opens the editor in 换装 mode for the hero, preloaded with the
        /// pieces the hero wears, and turns the dialog result into an item1Tao for thStartArmor.
        /// </summary>
        private item1Tao CreatedArmors(ItemHero myHero, List<Armor> amls)
        {
            using (EditeFrmArmors frmedit = new EditeFrmArmors())
            {
                string AmsWrite = "";
                foreach (Armor hpart in amls)
                {
                    // Each worn piece adds one line, e.g. parts 1 and 2 with sids 10 and 20 give
                    // "1,10,\r\n2,20,\r\n".
                    AmsWrite += string.Format("{0},{1},", hpart.spart, hpart.sid) + "\r\n";
                }
                if (AmsWrite.Length != 0) AmsWrite = AmsWrite.Remove(AmsWrite.LastIndexOf(','), 1);
                frmedit.Text = "Équiper le général " + myHero.hname + "'Équipement ou enregistrement de l'équipement";
                // The editor is offered the form's armors list followed by the hero's currently
                // worn pieces.
                frmedit.Armor = armors;
                frmedit.Armor = frmedit.Armor.Concat(amls).ToList();
                // Saved sets from listObjectBox5 are handed to the editor so one can be chosen.
                var ItemTaos = listObjectBox5.BindObjects.ToArray().Select(n => n as item1Tao).ToList();
                frmedit.Tao = ItemTaos;
                //打开装备编辑窗口
                frmedit.SetModel(EditeFrmArmors.EditeFrmArmorsMode.换装, myHero.hid);
                frmedit.LoadArmorString(AmsWrite);
                //返回值
                if (frmedit.ShowDialog() == DialogResult.OK)
                {
                    switch (frmedit.EditeModel)
                    {
                        case EditeFrmArmors.EditeFrmArmorsMode.换装:
                            // ttlcount carries the editor's HeroID here, which thStartArmor reads
                            // as its signal to proceed.
                            return new item1Tao { ttlcount = frmedit.HeroID, paramentStr = frmedit.ArmorString };

                        // In this mode the edited set is stored by name in listObjectBox5, and the
                        // method goes on to return an item1Tao with no fields set, so nothing is
                        // equipped.
                        case EditeFrmArmors.EditeFrmArmorsMode.将装登记:
                            item1Tao item2 = new item1Tao();
                            item2.name = frmedit.ArmorName;
                            item2.paramentStr = frmedit.ArmorString;
                            listObjectBox5.AddObject(item2);
                            break;

                        default:
                            break;

                    }
                }
                // Reached on cancel, after saving a set, or for any other mode.
                return new item1Tao();
            }
        }

        /// <summary>
        /// Expects an item1Tao; any other argument returns without action.
        /// </summary>
        private void thSuitArmor(object t)
        {
            item1Tao tao = t as item1Tao;
            if (tao == null)
                return;
            int heroID = 0, armorid = 0;
            checkThreadArmor();
            var sp2 = EditeFrmArmors.getPartArmors(tao.paramentStr);
            foreach (string part in sp2)
            {
                //不存在该将装
                if (!EditeFrmArmors.getPartArmor(part, out heroID, out armorid))
                    continue;
                //判断武将是否拥有该将装
                Armor aspart = armors.Find(n => n.sid == armorid);
                // Parts whose sid is not in armors are skipped.
                if (aspart == null) continue;
                var qhi = CreatedQuanhuaItem();
                qhi.sid = aspart.sid;
                qhi.sname = aspart.name;
                qhi.partid = aspart.part;
                //查询是否有相应的将装
                var fd = listObjectBox2.BindObjects.ToArray().Select(n => n as ItemQiangHua).Where(n => n.partid == qhi.partid);
                //方案是否有此将装
                foreach (ItemQiangHua item in fd)
                    listObjectBox2.RemoveObject(item);
                // Earlier items for the same partid were removed just above, so each part slot
                // keeps only the latest entry. The query runs over a ToArray snapshot, which
                // allows removal while it is enumerated.
                listObjectBox2.AddObject(qhi);
            }
        }

        /// <summary>
        /// Expects the selected armors as a List&lt;Armor&gt;. Calls armorOpration once per piece
        /// with a format that receives its sid, stops at the first failure with its error, and
        /// otherwise reports the names of all processed pieces.
        /// </summary>
        private void thTvCount(object x)
        {
            List<Armor> amls = x as List<Armor>;
            if (amls == null)
                return;
            string err2 = "";
            try
            {
                if (!IsDisposed)
                    Invoke(new Action<string, bool>(SetButtonState), "加载背包将装", false);
                else
                    return;
                //选中的将装
                string err = "";
                foreach (Armor ai in amls)
                {
                    if (!armorOpration("加载背包装备", "查岗(UI_DESTINEE{0})", out err, ai.sid))
                    {
                        ThreadFunction(err);
                        return;
                    }
                    // Names are joined with ", ", e.g. pieces A and B add "A, B, " to the final
                    // message.
                    err2 += ai.name + ", ";
                }
                ThreadFunction("装备已加载" + err2);
            }
            catch (Exception ex)
            { ThreadFunction(ex.Message); }
            finally
            {
                if (!IsDisposed)
                    Invoke(new Action<string, bool>(SetButtonState), "加载背包将装", true);
            }
        }

        /// <summary>
        /// Walks the list like thTvCount but passes TieJianCid with each sid. One failure ends the
        /// job, and the closing message appears only when every piece passes.
        /// </summary>
        public void th_TvDelete(object x)
        {
            string err = "";
            List<Armor> amls = x as List<Armor>;
            if (amls == null)
                return;
            try
            {
                if (!IsDisposed)
                    Invoke(new Action<string, bool>(SetButtonState), "解除武将将装", false);
                else
                    return;
                //选中的将装
                foreach (Armor ai in amls)
                {
                    if (!armorOpration("downWeb(UI_ARMOR{0})", out err, TieJianCid, ai.sid))
                    {
                        ThreadFunction(err);
                        return;
                    }
                }
                ThreadFunction("拆除装备");
            }
            catch (Exception ex)
            { ThreadFunction(ex.Message); }
            finally
            {
                if (!IsDisposed)
                    Invoke(new Action<string, bool>(SetButtonState), "解除武将将装", true);
            }
        }

        /// <summary>
        /// Works like th_TvDelete, except that a failed call whose error text contains "successBot"
        /// counts as done and the loop continues.
        /// </summary>
        public void th_TvRemove(object x)
        {
            string err = "";
            List<Armor> amls = x as List<Armor>;
            if (amls == null)
                return;
            try
            {
                if (!IsDisposed)
                    Invoke(new Action<string, bool>(SetButtonState), "", false);
                else
                    return;
                foreach (Armor ai in amls)
                {
                    if (!armorOpration("", out err, TieJianCid, ai.sid))
                    {
                        if (err.IndexOf("successBot") < 0)
                        {
                            ThreadFunction(err);
                            return;
                        }
                    }
                }
                ThreadFunction("");
            }
            catch (Exception ex)
            { ThreadFunction(ex.Message); }
            finally
            {
                if (!IsDisposed)
                    Invoke(new Action<string, bool>(SetButtonState), "", true);
            }
        }
    }
}

/*
 * Starters of the one-key jobs that had none (食物回粮销兵, 武将升级, 争霸 rank search), the
 * hero-level dialog on the UI thread, and the two one-key workers whose job nothing in the program
 * shows (一键进场挂机, 一键点兵): these only say so and give their button back.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.Frm;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// 争霸查询 options handed to threadSearchHero: first page, every command, the three
        /// class filters off, ordered by level and id, at most this many pages.
        /// </summary>
        private const string SEARCH_HERO_OPTIONS = "0,0,0,0,0,0,10";

        /// <summary>
        /// 一键回粮销兵: OneKeyFoodStartTroop on the pool, told its button's name so it can give it
        /// back.
        /// </summary>
        private void btFoodStartTroop_Click(object sender, EventArgs e)
        {
            if (!IsOnLine) return;
            if (!checkVIP()) return;
            Button rBut = sender as Button;
            if (rBut == null) return;
            rBut.Enabled = false;
            ThreadPool.QueueUserWorkItem(new WaitCallback(OneKeyFoodStartTroop), rBut.Name);
        }

        /// <summary>
        /// 一键武将升级: btUpHero_Proc on the pool with the button's name and text.
        /// </summary>
        private void btUpHero_Click(object sender, EventArgs e)
        {
            if (!IsOnLine) return;
            if (!checkVIP()) return;
            Button rBut = sender as Button;
            if (rBut == null) return;
            ThreadPool.QueueUserWorkItem(new WaitCallback(btUpHero_Proc), new string[] { rBut.Name, rBut.Text });
        }

        /// <summary>
        /// 争霸查询: the rank pages filtered by the names in textBox2. The search prints into the
        /// same pane as 一键普查 and gives btnSearchMysolider back when it ends, so that button is
        /// held while it runs.
        /// </summary>
        private void btSearchHero_Click(object sender, EventArgs e)
        {
            if (!IsOnLine) return;
            if (!checkVIP()) return;
            btnSearchMysolider.Enabled = false;
            ThreadPool.QueueUserWorkItem(new WaitCallback(threadSearchHero), new object[] { SEARCH_HERO_OPTIONS, textBox2.Text.Trim() });
        }

        /// <summary>
        /// Runs on the UI thread: the generals to level and where their points go, or null unless
        /// the dialog ends with OK.
        /// </summary>
        private bOneKeyUpHero.UpHeroConfig get_btUpHero_Config(List<ItemHero> heros)
        {
            using (bOneKeyUpHero frm = new bOneKeyUpHero())
            {
                frm.savePath = gamePath;
                frm.myallheros = heros;
                if (frm.ShowDialog(this) == DialogResult.OK)
                    return frm.cts;
            }
            return null;
        }

        /// <summary>
        /// 一键进场挂机 (button17): nothing in the program shows what this job does.
        /// </summary>
        private void OneKeyInMark(object state)
        {
            threadShow(MessageType.Warning, "[一键进场挂机] 此功能尚未完成");
            if (!IsDisposed) Invoke(new Action<string, bool>(SetButtonState), "button17", true);
        }

        /// <summary>
        /// 一键点兵 (btnOneKeyPointTroop): nothing in the program shows what this job does.
        /// </summary>
        private void OneKeyPointTroop(object state)
        {
            threadShow(MessageType.Warning, "[一键点兵] 此功能尚未完成");
        }
    }
}

/*
 * The bag item picker of the one-key item dialog: a group choice over a checked list of the goods
 * handed to SetItems. DefOpenIndex is the group shown first (-1 all), IsLock keeps the list on that
 * group, ismuti allows more than one ticked item. Ticks survive switching groups;
 * getResultItems returns the ticked goods in bag order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
    internal class rxp_GoodsCheck : UserControl
    {
        /// <summary>
        /// Group codes of goods.group behind the choices after 全部 (5 and 127 share 特殊).
        /// </summary>
        private static readonly int[][] groups = new int[][]
        {
            new int[] { 0 }, new int[] { 1 }, new int[] { 2 }, new int[] { 3 }, new int[] { 4 }, new int[] { 5, 127 }
        };

        private readonly ComboBox cbGroup = new ComboBox();
        private readonly CheckedListBox goodsList = new CheckedListBox();
        private List<goods> items = new List<goods>();
        private readonly List<int> ticked = new List<int>();
        private bool filling;

        public bool ismuti;
        public bool IsLock;
        public int DefOpenIndex = -1;

        public rxp_GoodsCheck()
        {
            cbGroup.DropDownStyle = ComboBoxStyle.DropDownList;
            cbGroup.Items.AddRange(new object[] { "全部", "战略", "道具", "材料", "礼包", "效能", "特殊" });
            cbGroup.Dock = DockStyle.Top;
            cbGroup.SelectedIndexChanged += (s, e) => Fill();
            goodsList.Dock = DockStyle.Fill;
            goodsList.CheckOnClick = true;
            goodsList.IntegralHeight = false;
            goodsList.ItemCheck += goodsList_ItemCheck;
            Controls.Add(goodsList);
            Controls.Add(cbGroup);
        }

        public void SetItems(List<goods> gs)
        {
            items = (gs ?? new List<goods>()).Where(g => g != null).ToList();
            cbGroup.Enabled = !IsLock;
            filling = true;
            cbGroup.SelectedIndex = DefOpenIndex >= 0 && DefOpenIndex < groups.Length ? DefOpenIndex + 1 : 0;
            filling = false;
            Fill();
        }

        /// <summary>
        /// Ticks the goods with these ids (the last settings), as far as the bag still holds them.
        /// </summary>
        public void SetChecked(IEnumerable<int> gids)
        {
            ticked.Clear();
            foreach (int gid in gids)
            {
                if (items.Exists(g => g.gid == gid) && (ismuti || ticked.Count == 0))
                    ticked.Add(gid);
            }
            Fill();
        }

        public List<goods> getResultItems()
        {
            return items.Where(g => ticked.Contains(g.gid)).ToList();
        }

        private void Fill()
        {
            if (filling)
                return;
            filling = true;
            goodsList.BeginUpdate();
            goodsList.Items.Clear();
            int gi = cbGroup.SelectedIndex - 1;
            foreach (goods g in items)
            {
                if (gi >= 0 && !groups[gi].Contains(g.group))
                    continue;
                goodsList.Items.Add(g, ticked.Contains(g.gid));
            }
            goodsList.EndUpdate();
            filling = false;
        }

        private void goodsList_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (filling)
                return;
            goods g = goodsList.Items[e.Index] as goods;
            if (g == null)
                return;
            if (e.NewValue == CheckState.Checked)
            {
                if (!ismuti)
                {
                    ticked.Clear();
                    filling = true;
                    for (int i = 0; i < goodsList.Items.Count; i++)
                    {
                        if (i != e.Index)
                            goodsList.SetItemChecked(i, false);
                    }
                    filling = false;
                }
                if (!ticked.Contains(g.gid))
                    ticked.Add(g.gid);
            }
            else
            {
                ticked.Remove(g.gid);
            }
        }
    }
}

/*
 * 一键武将升级: the generals to level up (herosStr, picked from myallheros) and the attribute
 * their free points go to (AddPointType 0 政, 1 武, 2 智). OK hands the choice back in cts and
 * keeps it for next time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class bOneKeyUpHero : aDOneKey
    {
        /// <summary>
        /// 武将升级设置
        /// </summary>
        public class UpHeroConfig
        {
            public List<ItemHero> herosStr = new List<ItemHero>();
            /// <summary>0 政, 1 武, 2 智</summary>
            public int AddPointType;
        }

        public List<ItemHero> myallheros;
        public UpHeroConfig cts;
        private ComboBox cbPoint;
        private CheckedListBox lbHeros;

        public bOneKeyUpHero()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "bOneKeyUpHero";
            Text = "一键武将升级";
            TableLayoutPanel t = OneKeyUi.Grid(this, 420, 400);
            cbPoint = OneKeyUi.Row(t, "加点", OneKeyUi.Choice("政", "武", "智"));
            lbHeros = OneKeyUi.FillRow(t, "武将", OneKeyUi.CheckList(null));
            Load += bOneKeyUpHero_Load;
            ResumeLayout(false);
        }

        private void bOneKeyUpHero_Load(object sender, EventArgs e)
        {
            lbHeros.Items.Clear();
            foreach (ItemHero h in myallheros ?? new List<ItemHero>())
                lbHeros.Items.Add(h);
            UpHeroConfig last = OneKeyUi.Load<UpHeroConfig>(this);
            if (last == null)
                return;
            OneKeyUi.SetChoice(cbPoint, last.AddPointType);
            if (last.herosStr != null)
                OneKeyUi.CheckIds<ItemHero>(lbHeros, string.Join(",", last.herosStr.Select(h => h.hid.ToString()).ToArray()), h => h.hid);
        }

        protected override bool BeforeOK()
        {
            if (lbHeros.CheckedItems.Count == 0)
            {
                WarinText = "请选择武将";
                return false;
            }
            cts = new UpHeroConfig();
            cts.herosStr = OneKeyUi.Checked<ItemHero>(lbHeros);
            cts.AddPointType = cbPoint.SelectedIndex;
            return true;
        }

        protected override void RealOK()
        {
            OneKeyUi.Save(this, cts);
        }
    }
}

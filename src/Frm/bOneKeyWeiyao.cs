/*
 * 一键使用武将物品: the item names to use (yaoName, joined by commas), how they are given (type 0
 * 药, 1 试炼 of trial kind ts_type), how many times per general, and the generals (herosStr,
 * picked from myallheros). OK hands the choice back in cts and keeps it for next time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class bOneKeyWeiyao : aDOneKey
    {
        /// <summary>
        /// 武将物品设置
        /// </summary>
        public class WeiYaoConfig
        {
            public string yaoName = "";
            /// <summary>0 药, 1 试炼</summary>
            public int type;
            public int ts_type;
            public int count;
            public List<ItemHero> herosStr = new List<ItemHero>();
        }

        public List<ItemHero> myallheros;
        public WeiYaoConfig cts;
        private TextBox tbName;
        private ComboBox cbType;
        private NumericUpDown nuTsType;
        private NumericUpDown nuCount;
        private CheckedListBox lbHeros;

        public bOneKeyWeiyao()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "bOneKeyWeiyao";
            Text = "一键使用武将物品";
            TableLayoutPanel t = OneKeyUi.Grid(this, 420, 440);
            tbName = OneKeyUi.Row(t, "物品名称", new TextBox());
            cbType = OneKeyUi.Row(t, "方式", OneKeyUi.Choice("药", "试炼"));
            nuTsType = OneKeyUi.Row(t, "试炼类型", OneKeyUi.Num(0, 99, 0));
            nuCount = OneKeyUi.Row(t, "次数", OneKeyUi.Num(1, 9999, 1));
            lbHeros = OneKeyUi.FillRow(t, "武将", OneKeyUi.CheckList(null));
            Load += bOneKeyWeiyao_Load;
            ResumeLayout(false);
        }

        private void bOneKeyWeiyao_Load(object sender, EventArgs e)
        {
            lbHeros.Items.Clear();
            foreach (ItemHero h in myallheros ?? new List<ItemHero>())
                lbHeros.Items.Add(h);
            WeiYaoConfig last = OneKeyUi.Load<WeiYaoConfig>(this);
            if (last == null)
                return;
            tbName.Text = last.yaoName;
            OneKeyUi.SetChoice(cbType, last.type);
            OneKeyUi.SetNum(nuTsType, last.ts_type);
            OneKeyUi.SetNum(nuCount, last.count);
            if (last.herosStr != null)
                OneKeyUi.CheckIds<ItemHero>(lbHeros, string.Join(",", last.herosStr.Select(h => h.hid.ToString()).ToArray()), h => h.hid);
        }

        protected override bool BeforeOK()
        {
            if (tbName.Text.Trim() == "")
            {
                WarinText = "请填写物品名称";
                return false;
            }
            if (lbHeros.CheckedItems.Count == 0)
            {
                WarinText = "请选择武将";
                return false;
            }
            cts = new WeiYaoConfig();
            cts.yaoName = tbName.Text.Trim();
            cts.type = cbType.SelectedIndex;
            cts.ts_type = (int)nuTsType.Value;
            cts.count = (int)nuCount.Value;
            cts.herosStr = OneKeyUi.Checked<ItemHero>(lbHeros);
            return true;
        }

        protected override void RealOK()
        {
            OneKeyUi.Save(this, cts);
        }
    }
}

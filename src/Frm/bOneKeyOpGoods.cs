/*
 * 一键物品: the bag items to work on (rxp_GoodsCheck1, filled by the caller), what to do with them
 * (use, compose or sell), how many times per item and, for selling, the city whose market sells.
 * OK hands the choice back in cts and keeps it for next time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.rControls;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class bOneKeyOpGoods : aDOneKey
    {
        /// <summary>
        /// 物品操作设置
        /// </summary>
        public class ConfigOpGoods
        {
            /// <summary>0 使用, 1 合成, 2 出售</summary>
            public int opType;
            /// <summary>每种物品的次数（出售时为数量）</summary>
            public int count;
            public List<goods> sgoods = new List<goods>();
            /// <summary>出售物品的城池</summary>
            public int sellcid;
        }

        public rxp_GoodsCheck rxp_GoodsCheck1;
        public ConfigOpGoods cts;
        private ComboBox cbOpType;
        private NumericUpDown nuCount;
        private NumericUpDown nuSellCid;

        public bOneKeyOpGoods()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "bOneKeyOpGoods";
            Text = "一键物品";
            TableLayoutPanel t = OneKeyUi.Grid(this, 420, 440);
            cbOpType = OneKeyUi.Row(t, "操作", OneKeyUi.Choice("使用", "合成", "出售"));
            nuCount = OneKeyUi.Row(t, "次数", OneKeyUi.Num(1, 999999, 1));
            nuSellCid = OneKeyUi.Row(t, "出售城池ID", OneKeyUi.Num(0, int.MaxValue, 0));
            rxp_GoodsCheck1 = OneKeyUi.FillRow(t, "物品", new rxp_GoodsCheck());
            Load += bOneKeyOpGoods_Load;
            ResumeLayout(false);
        }

        private void bOneKeyOpGoods_Load(object sender, EventArgs e)
        {
            ConfigOpGoods last = OneKeyUi.Load<ConfigOpGoods>(this);
            if (last == null)
                return;
            OneKeyUi.SetChoice(cbOpType, last.opType);
            OneKeyUi.SetNum(nuCount, last.count);
            OneKeyUi.SetNum(nuSellCid, last.sellcid);
            if (last.sgoods != null)
                rxp_GoodsCheck1.SetChecked(last.sgoods.Select(g => g.gid));
        }

        protected override bool BeforeOK()
        {
            List<goods> gs = rxp_GoodsCheck1.getResultItems();
            if (gs.Count == 0)
            {
                WarinText = "请选择物品";
                return false;
            }
            if (cbOpType.SelectedIndex == 2 && nuSellCid.Value <= 0)
            {
                WarinText = "请填写出售城池";
                return false;
            }
            cts = new ConfigOpGoods();
            cts.opType = cbOpType.SelectedIndex;
            cts.count = (int)nuCount.Value;
            cts.sellcid = (int)nuSellCid.Value;
            cts.sgoods = gs;
            return true;
        }

        protected override void RealOK()
        {
            OneKeyUi.Save(this, cts);
        }
    }
}

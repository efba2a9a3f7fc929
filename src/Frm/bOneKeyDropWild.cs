/*
 * 一键弃野: the cities whose fields are given up (Dropcitys, ids joined by commas) and whether
 * alliance-held fields of those cities go too (GroupDrop). OK hands the choice back in cts and
 * keeps it for next time.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DraneTro.rControls;

namespace DraneTro.Frm
{
    internal class bOneKeyDropWild : aDOneKey
    {
        /// <summary>
        /// 弃野设置
        /// </summary>
        public class DropWildConfig
        {
            public string Dropcitys = "";
            public bool GroupDrop;
        }

        public DropWildConfig cts;
        private CheckedListBox lbCity;
        private CheckBox ckGroup;

        public bOneKeyDropWild()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "bOneKeyDropWild";
            Text = "一键弃野";
            TableLayoutPanel t = OneKeyUi.Grid(this, 320, 360);
            ckGroup = OneKeyUi.Row(t, "", new CheckBox());
            ckGroup.Text = "同时放弃联盟野地";
            lbCity = OneKeyUi.FillRow(t, "城池", OneKeyUi.CheckList("name"));
            Load += bOneKeyDropWild_Load;
            ResumeLayout(false);
        }

        public void LoadCity(List<rxcityi> citys)
        {
            lbCity.Items.Clear();
            foreach (rxcityi c in citys ?? new List<rxcityi>())
                lbCity.Items.Add(c);
        }

        private void bOneKeyDropWild_Load(object sender, EventArgs e)
        {
            DropWildConfig last = OneKeyUi.Load<DropWildConfig>(this);
            if (last == null)
                return;
            ckGroup.Checked = last.GroupDrop;
            OneKeyUi.CheckIds<rxcityi>(lbCity, last.Dropcitys, c => c.cid);
        }

        protected override bool BeforeOK()
        {
            if (lbCity.CheckedItems.Count == 0)
            {
                WarinText = "请选择城池";
                return false;
            }
            cts = new DropWildConfig();
            cts.Dropcitys = OneKeyUi.CheckedIds<rxcityi>(lbCity, c => c.cid);
            cts.GroupDrop = ckGroup.Checked;
            return true;
        }

        protected override void RealOK()
        {
            OneKeyUi.Save(this, cts);
        }
    }
}

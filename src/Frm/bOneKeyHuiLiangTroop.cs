/*
 * 一键回粮销兵: the city whose queued food sales are taken back (scid) and the food it should hold
 * (foodTack), the generals who then march out to eat it (their ids in hids, picked from the
 * city's generals through pgc; none means troops without a general, sent up to fanfu times), and
 * the march: target city, march type, soldiers and resources as the game writes them. OK hands
 * the choice back in cts and keeps it for next time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.rControls;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class bOneKeyHuiLiangTroop : aDOneKey
    {
        /// <summary>
        /// 回粮销兵设置
        /// </summary>
        public class HuiLiangTroopConfig
        {
            public int scid;
            public int foodTack;
            /// <summary>出征武将（逗号分隔）</summary>
            public string hids = "";
            /// <summary>无武将时出兵次数</summary>
            public int fanfu;
            public int tagcid;
            /// <summary>aGetOut</summary>
            public int sttartType;
            public string troopStr = "";
            public string resouceStr = "";
        }

        public GameControl pgc;
        public HuiLiangTroopConfig cts;
        private ComboBox cbCity;
        private NumericUpDown nuFood;
        private CheckedListBox lbHeros;
        private NumericUpDown nuFanfu;
        private NumericUpDown nuTagcid;
        private ComboBox cbType;
        private TextBox tbTroop;
        private TextBox tbRes;
        private HuiLiangTroopConfig last;

        public bOneKeyHuiLiangTroop()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "bOneKeyHuiLiangTroop";
            Text = "一键回粮销兵";
            TableLayoutPanel t = OneKeyUi.Grid(this, 420, 460);
            cbCity = OneKeyUi.Row(t, "城池", OneKeyUi.Choice());
            cbCity.DisplayMember = "name";
            nuFood = OneKeyUi.Row(t, "回粮数量", OneKeyUi.Num(0, int.MaxValue, 0));
            nuTagcid = OneKeyUi.Row(t, "目标城池ID", OneKeyUi.Num(0, int.MaxValue, 0));
            cbType = OneKeyUi.Row(t, "出征方式", OneKeyUi.Choice(Enum.GetNames(typeof(aGetOut))));
            tbTroop = OneKeyUi.Row(t, "士兵", new TextBox());
            tbRes = OneKeyUi.Row(t, "资源", new TextBox());
            nuFanfu = OneKeyUi.Row(t, "无将出兵次数", OneKeyUi.Num(0, 25, 1));
            lbHeros = OneKeyUi.FillRow(t, "武将", OneKeyUi.CheckList(null));
            cbCity.SelectedIndexChanged += cbCity_SelectedIndexChanged;
            Load += bOneKeyHuiLiangTroop_Load;
            ResumeLayout(false);
        }

        public void LoadCity(List<rxcityi> citys)
        {
            cbCity.Items.Clear();
            foreach (rxcityi c in citys ?? new List<rxcityi>())
                cbCity.Items.Add(c);
        }

        private void bOneKeyHuiLiangTroop_Load(object sender, EventArgs e)
        {
            last = OneKeyUi.Load<HuiLiangTroopConfig>(this);
            if (last != null)
            {
                OneKeyUi.SetNum(nuFood, last.foodTack);
                OneKeyUi.SetNum(nuTagcid, last.tagcid);
                OneKeyUi.SetChoice(cbType, last.sttartType);
                tbTroop.Text = last.troopStr;
                tbRes.Text = last.resouceStr;
                OneKeyUi.SetNum(nuFanfu, last.fanfu);
            }
            int i = last == null ? -1 : cbCity.Items.Cast<rxcityi>().ToList().FindIndex(c => c.cid == last.scid);
            if (i < 0 && cbCity.Items.Count > 0)
                i = 0;
            if (i >= 0)
                cbCity.SelectedIndex = i;
        }

        private void cbCity_SelectedIndexChanged(object sender, EventArgs e)
        {
            lbHeros.Items.Clear();
            rxcityi city = cbCity.SelectedItem as rxcityi;
            if (city == null || pgc == null)
                return;
            foreach (ItemHero h in pgc.GetCityHeros(city.cid))
                lbHeros.Items.Add(h);
            if (last != null && last.scid == city.cid)
                OneKeyUi.CheckIds<ItemHero>(lbHeros, last.hids, h => h.hid);
        }

        protected override bool BeforeOK()
        {
            rxcityi city = cbCity.SelectedItem as rxcityi;
            if (city == null)
            {
                WarinText = "请选择城池";
                return false;
            }
            if (nuTagcid.Value <= 0)
            {
                WarinText = "请填写目标城池";
                return false;
            }
            cts = new HuiLiangTroopConfig();
            cts.scid = city.cid;
            cts.foodTack = (int)nuFood.Value;
            cts.hids = OneKeyUi.CheckedIds<ItemHero>(lbHeros, h => h.hid);
            cts.fanfu = (int)nuFanfu.Value;
            cts.tagcid = (int)nuTagcid.Value;
            cts.sttartType = cbType.SelectedIndex;
            cts.troopStr = tbTroop.Text;
            cts.resouceStr = tbRes.Text;
            return true;
        }

        protected override void RealOK()
        {
            OneKeyUi.Save(this, cts);
        }
    }
}

/*
 * 一键装备: the armour to work on (ticked in rxp_AmrorCheck1, filled by the caller from armors)
 * and one of four jobs, one page each: 熔炼 (fuse in threes), 洗炼 (reroll until an attribute
 * reaches a value), 神化 (enchant a set on a general) and 宝珠 (open sockets and fill or upgrade
 * gems). The general and city lists of the pages come from the game through gc. OK hands the
 * choice back in cts and keeps it for next time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.rControls;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class bOneKeyOpAmrors : aDOneKey
    {
        /// <summary>
        /// 装备操作设置
        /// </summary>
        public class ConfigRongLian
        {
            /// <summary>0 熔炼, 1 洗炼, 2 神化, 3 宝珠</summary>
            public int OpType;
            public List<Armor> Armro = new List<Armor>();
            // 熔炼
            public int RlMaxCnt;
            public bool IsUseDaoju;
            public bool IsOutThenDef;
            // 洗炼
            public string XlTexts = "";
            public int XlMaxCnt;
            public int Xlmodel;
            public string XlType = "";
            public int XlValue;
            public bool XlAutoIni;
            // 神化
            public int LhMacCnt;
            public int lhModel;
            public int LhTaoType;
            public Armor LhTagArmor;
            public int LhValue;
            public string LhText = "";
            public ItemHero Lhhero;
            // 宝珠
            public string QtBaozhuStr = "";
            public string QtBaozhuLevelStr = "";
            public string QtJuhunStr = "";
            public int QtModle;
            public bool QtAutoholl;
            public int Qtcity;
        }

        public List<Armor> armors;
        public rxp_AmrorCheck rxp_AmrorCheck1;
        public GameControl gc;
        public ConfigRongLian cts;

        private TabControl tabs;
        private NumericUpDown nuRlMax;
        private CheckBox ckDaoju;
        private CheckBox ckOutThenDef;
        private TextBox tbXlTexts;
        private TextBox tbXlType;
        private NumericUpDown nuXlValue;
        private NumericUpDown nuXlMax;
        private ComboBox cbXlModel;
        private CheckBox ckXlAutoIni;
        private NumericUpDown nuLhMax;
        private ComboBox cbLhModel;
        private ComboBox cbLhTao;
        private ComboBox cbLhTag;
        private NumericUpDown nuLhValue;
        private TextBox tbLhText;
        private ComboBox cbLhHero;
        private TextBox tbQtBaozhu;
        private TextBox tbQtLevel;
        private TextBox tbQtJuhun;
        private ComboBox cbQtModel;
        private CheckBox ckQtAutoholl;
        private ComboBox cbQtCity;

        public bOneKeyOpAmrors()
        {
            InitializeComponent();
        }

        private static TableLayoutPanel Page(TabControl tabs, string text)
        {
            TabPage p = new TabPage(text);
            TableLayoutPanel t = new TableLayoutPanel();
            t.ColumnCount = 2;
            t.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            t.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            t.Dock = DockStyle.Fill;
            t.AutoScroll = true;
            p.Controls.Add(t);
            tabs.TabPages.Add(p);
            return t;
        }

        private static CheckBox Check(TableLayoutPanel t, string text)
        {
            CheckBox c = OneKeyUi.Row(t, "", new CheckBox());
            c.Text = text;
            return c;
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "bOneKeyOpAmrors";
            Text = "一键装备";
            TableLayoutPanel t = OneKeyUi.Grid(this, 460, 560);
            rxp_AmrorCheck1 = OneKeyUi.FillRow(t, "装备", new rxp_AmrorCheck());
            tabs = new TabControl();
            tabs.Height = 250;
            OneKeyUi.Row(t, "操作", tabs);

            TableLayoutPanel p = Page(tabs, "熔炼");
            nuRlMax = OneKeyUi.Row(p, "最多次数", OneKeyUi.Num(0, 99999, 10));
            ckDaoju = Check(p, "使用道具");
            ckOutThenDef = Check(p, "失败后换下一等级");

            p = Page(tabs, "洗炼");
            tbXlTexts = OneKeyUi.Row(p, "属性列表", new TextBox());
            tbXlType = OneKeyUi.Row(p, "目标属性", new TextBox());
            nuXlValue = OneKeyUi.Row(p, "目标数值", OneKeyUi.Num(0, 999999, 0));
            nuXlMax = OneKeyUi.Row(p, "最多次数", OneKeyUi.Num(0, 99999, 10));
            cbXlModel = OneKeyUi.Row(p, "方式", OneKeyUi.Choice("普通洗炼", "高级洗炼"));
            ckXlAutoIni = Check(p, "无属性时先洗出属性");

            p = Page(tabs, "神化");
            cbLhHero = OneKeyUi.Row(p, "武将", OneKeyUi.Choice());
            cbLhModel = OneKeyUi.Row(p, "方式", OneKeyUi.Choice("单件", "套装", "全部"));
            cbLhTao = OneKeyUi.Row(p, "套装类型", OneKeyUi.Choice("0", "1", "2", "3"));
            cbLhTag = OneKeyUi.Row(p, "目标装备", OneKeyUi.Choice());
            tbLhText = OneKeyUi.Row(p, "目标属性", new TextBox());
            nuLhValue = OneKeyUi.Row(p, "目标数值", OneKeyUi.Num(0, 999999, 0));
            nuLhMax = OneKeyUi.Row(p, "最多次数", OneKeyUi.Num(0, 99999, 10));

            p = Page(tabs, "宝珠");
            cbQtCity = OneKeyUi.Row(p, "城池", OneKeyUi.Choice());
            cbQtCity.DisplayMember = "name";
            cbQtModel = OneKeyUi.Row(p, "方式", OneKeyUi.Choice("开孔镶嵌", "升级宝珠"));
            tbQtBaozhu = OneKeyUi.Row(p, "宝珠种类", new TextBox());
            tbQtLevel = OneKeyUi.Row(p, "宝珠等级", new TextBox());
            tbQtJuhun = OneKeyUi.Row(p, "聚魂", new TextBox());
            ckQtAutoholl = Check(p, "自动开孔");

            Load += bOneKeyOpAmrors_Load;
            ResumeLayout(false);
        }

        private void bOneKeyOpAmrors_Load(object sender, EventArgs e)
        {
            foreach (Armor a in armors ?? new List<Armor>())
                cbLhTag.Items.Add(a);
            if (gc != null)
            {
                foreach (rxcityi c in gc.getUserCities())
                {
                    cbQtCity.Items.Add(c);
                    foreach (ItemHero h in gc.GetCityHeros(c.cid))
                        cbLhHero.Items.Add(h);
                }
            }
            ConfigRongLian last = OneKeyUi.Load<ConfigRongLian>(this);
            if (last != null)
            {
                tabs.SelectedIndex = Math.Max(0, Math.Min(3, last.OpType));
                OneKeyUi.SetNum(nuRlMax, last.RlMaxCnt);
                ckDaoju.Checked = last.IsUseDaoju;
                ckOutThenDef.Checked = last.IsOutThenDef;
                tbXlTexts.Text = last.XlTexts;
                tbXlType.Text = last.XlType;
                OneKeyUi.SetNum(nuXlValue, last.XlValue);
                OneKeyUi.SetNum(nuXlMax, last.XlMaxCnt);
                OneKeyUi.SetChoice(cbXlModel, last.Xlmodel);
                ckXlAutoIni.Checked = last.XlAutoIni;
                OneKeyUi.SetNum(nuLhMax, last.LhMacCnt);
                OneKeyUi.SetChoice(cbLhModel, last.lhModel);
                OneKeyUi.SetChoice(cbLhTao, last.LhTaoType);
                tbLhText.Text = last.LhText;
                OneKeyUi.SetNum(nuLhValue, last.LhValue);
                if (last.Lhhero != null)
                    OneKeyUi.SetChoice(cbLhHero, cbLhHero.Items.Cast<ItemHero>().ToList().FindIndex(h => h.hid == last.Lhhero.hid));
                if (last.LhTagArmor != null)
                    OneKeyUi.SetChoice(cbLhTag, cbLhTag.Items.Cast<Armor>().ToList().FindIndex(a => a.sid == last.LhTagArmor.sid));
                OneKeyUi.SetChoice(cbQtCity, cbQtCity.Items.Cast<rxcityi>().ToList().FindIndex(c => c.cid == last.Qtcity));
                OneKeyUi.SetChoice(cbQtModel, last.QtModle);
                tbQtBaozhu.Text = last.QtBaozhuStr;
                tbQtLevel.Text = last.QtBaozhuLevelStr;
                tbQtJuhun.Text = last.QtJuhunStr;
                ckQtAutoholl.Checked = last.QtAutoholl;
            }
            if (cbLhHero.SelectedIndex < 0 && cbLhHero.Items.Count > 0)
                cbLhHero.SelectedIndex = 0;
            if (cbQtCity.SelectedIndex < 0 && cbQtCity.Items.Count > 0)
                cbQtCity.SelectedIndex = 0;
        }

        protected override bool BeforeOK()
        {
            List<Armor> als = rxp_AmrorCheck1.getResultArmors();
            if (als.Count == 0)
            {
                WarinText = "请选择装备";
                return false;
            }
            ConfigRongLian c = new ConfigRongLian();
            c.OpType = tabs.SelectedIndex;
            c.Armro = als;
            c.RlMaxCnt = (int)nuRlMax.Value;
            c.IsUseDaoju = ckDaoju.Checked;
            c.IsOutThenDef = ckOutThenDef.Checked;
            c.XlTexts = tbXlTexts.Text;
            c.XlType = tbXlType.Text;
            c.XlValue = (int)nuXlValue.Value;
            c.XlMaxCnt = (int)nuXlMax.Value;
            c.Xlmodel = cbXlModel.SelectedIndex;
            c.XlAutoIni = ckXlAutoIni.Checked;
            c.LhMacCnt = (int)nuLhMax.Value;
            c.lhModel = cbLhModel.SelectedIndex;
            c.LhTaoType = cbLhTao.SelectedIndex;
            c.LhTagArmor = cbLhTag.SelectedItem as Armor;
            c.LhText = tbLhText.Text;
            c.LhValue = (int)nuLhValue.Value;
            c.Lhhero = cbLhHero.SelectedItem as ItemHero;
            rxcityi city = cbQtCity.SelectedItem as rxcityi;
            c.Qtcity = city == null ? 0 : city.cid;
            c.QtModle = cbQtModel.SelectedIndex;
            c.QtBaozhuStr = tbQtBaozhu.Text;
            c.QtBaozhuLevelStr = tbQtLevel.Text;
            c.QtJuhunStr = tbQtJuhun.Text;
            c.QtAutoholl = ckQtAutoholl.Checked;
            if (c.OpType == 2 && (c.Lhhero == null || (c.lhModel == 0 && c.LhTagArmor == null)))
            {
                WarinText = "请选择武将和目标装备";
                return false;
            }
            if (c.OpType == 3 && city == null)
            {
                WarinText = "请选择城池";
                return false;
            }
            cts = c;
            return true;
        }

        protected override void RealOK()
        {
            OneKeyUi.Save(this, cts);
        }
    }
}

/*
 * Settings of the 自动内政 task (ConfigInterior): the rewards to collect, the morale, food and
 * people limits, the loyalty gifts and garrison heroes, and how the cities of each listed area are
 * looked after.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DraneTro.rConfigs;
using DraneTro.rControls;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class ConfigFrmInterior : aConfigDialog
    {
        private ConfigInterior CTS;
        private ConfigFields fields;
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private CheckBox KingReword, DailyReword, autoGuoGuan, autoUnion, cureWounded, ExceptCityAutoProtel, AutoQifu, JustAddPeople, ZxAllMinJ, PzAllMinJ, PzUserZZ;
        private NumericUpDown aUnionbao, aUnionbuild, AutoProtelMinxMin, AutoProtelMinxMax, FoodMin, PopleRate, maxloy, Zdmaxloy1, PzStayLong, Areaid;
        private TextBox ZxHidString, ZdHidString1, PzHidString, PzCidString;
        private ComboBox type;
        private ListObjectBox Items;

        public ConfigFrmInterior()
        {
            InitializeComponent();
            _at = AutoType.自动内政;
        }

        protected override void LoadParameterString(string CommandStr)
        {
            CTS = ConfigInterior.OkFormat(LastCommandStr) == FormatState.正常 ? new ConfigInterior(LastCommandStr) : new ConfigInterior();
            KingReword.Checked = CTS.KingReword;
            DailyReword.Checked = CTS.DailyReword;
            autoGuoGuan.Checked = CTS.autoGuoGuan;
            autoUnion.Checked = CTS.autoUnion;
            ConfigFields.SetValue(aUnionbao, CTS.aUnionbao);
            ConfigFields.SetValue(aUnionbuild, CTS.aUnionbuild);
            cureWounded.Checked = CTS.cureWounded;
            ExceptCityAutoProtel.Checked = CTS.ExceptCityAutoProtel;
            ConfigFields.SetValue(AutoProtelMinxMin, CTS.AutoProtelMinxMin);
            ConfigFields.SetValue(AutoProtelMinxMax, CTS.AutoProtelMinxMax);
            ConfigFields.SetValue(FoodMin, CTS.FoodMin);
            AutoQifu.Checked = CTS.AutoQifu;
            JustAddPeople.Checked = CTS.JustAddPeople;
            ConfigFields.SetValue(PopleRate, CTS.PopleRate);
            ConfigFields.SetValue(maxloy, CTS.maxloy);
            ZxHidString.Text = CTS.ZxHidString;
            ZxAllMinJ.Checked = CTS.ZxAllMinJ;
            ConfigFields.SetValue(Zdmaxloy1, CTS.Zdmaxloy1);
            ZdHidString1.Text = CTS.ZdHidString1;
            PzHidString.Text = CTS.PzHidString;
            PzCidString.Text = CTS.PzCidString;
            PzAllMinJ.Checked = CTS.PzAllMinJ;
            ConfigFields.SetValue(PzStayLong, CTS.PzStayLong);
            PzUserZZ.Checked = CTS.PzUserZZ;
            Items.RemoveAll();
            Items.BindObjects = ListObjectBox.CreateList(CTS.Items);
        }

        protected override string SaveParameterString()
        {
            CTS.KingReword = KingReword.Checked;
            CTS.DailyReword = DailyReword.Checked;
            CTS.autoGuoGuan = autoGuoGuan.Checked;
            CTS.autoUnion = autoUnion.Checked;
            CTS.aUnionbao = (int)aUnionbao.Value;
            CTS.aUnionbuild = (int)aUnionbuild.Value;
            CTS.cureWounded = cureWounded.Checked;
            CTS.ExceptCityAutoProtel = ExceptCityAutoProtel.Checked;
            CTS.AutoProtelMinxMin = (int)AutoProtelMinxMin.Value;
            CTS.AutoProtelMinxMax = (int)AutoProtelMinxMax.Value;
            CTS.FoodMin = (int)FoodMin.Value;
            CTS.AutoQifu = AutoQifu.Checked;
            CTS.JustAddPeople = JustAddPeople.Checked;
            CTS.PopleRate = (int)PopleRate.Value;
            CTS.maxloy = (int)maxloy.Value;
            CTS.ZxHidString = ZxHidString.Text.Trim();
            CTS.ZxAllMinJ = ZxAllMinJ.Checked;
            CTS.Zdmaxloy1 = (int)Zdmaxloy1.Value;
            CTS.ZdHidString1 = ZdHidString1.Text.Trim();
            CTS.PzHidString = PzHidString.Text.Trim();
            CTS.PzCidString = PzCidString.Text.Trim();
            CTS.PzAllMinJ = PzAllMinJ.Checked;
            CTS.PzStayLong = (int)PzStayLong.Value;
            CTS.PzUserZZ = PzUserZZ.Checked;
            CTS.Items = Items.BindObjects.ToArray().Select(n => n as ConfigInterior.ItemInterior).ToList();
            return CTS.ToJsonString();
        }

        /// <summary>
        /// Adds the area with the chosen care, replacing an entry for the same area.
        /// </summary>
        private void addItem(object sender, EventArgs e)
        {
            ConfigInterior.ItemInterior item = new ConfigInterior.ItemInterior { Areaid = (int)Areaid.Value, type = type.SelectedIndex };
            foreach (ConfigInterior.ItemInterior old in Items.BindObjects.ToArray().Select(n => n as ConfigInterior.ItemInterior).Where(n => n.Areaid == item.Areaid).ToList())
                Items.RemoveObject(old);
            Items.AddObject(item);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.fields = new ConfigFields();
            this.SuspendLayout();
            this.KingReword = fields.Check("KingReword", "领取赛季奖励");
            this.DailyReword = fields.Check("DailyReword", "每日签到");
            this.autoGuoGuan = fields.Check("autoGuoGuan", "每日朝圣");
            this.autoUnion = fields.Check("autoUnion", "联盟兑换");
            this.aUnionbao = fields.Number("aUnionbao", "兑换宝箱", 0, 999999);
            this.aUnionbuild = fields.Number("aUnionbuild", "兑换建设", 0, 999999);
            this.cureWounded = fields.Check("cureWounded", "治疗伤兵");
            this.ExceptCityAutoProtel = fields.Check("ExceptCityAutoProtel", "有怨言的城池只安抚");
            this.AutoProtelMinxMin = fields.Number("AutoProtelMinxMin", "民心低于时祈福", 0, 100);
            this.AutoProtelMinxMax = fields.Number("AutoProtelMinxMax", "民心低于时赈灾", 0, 100);
            this.FoodMin = fields.Number("FoodMin", "保留粮食", 0, 999999999);
            this.AutoQifu = fields.Check("AutoQifu", "余粮不足时挂粮赈灾");
            this.JustAddPeople = fields.Check("JustAddPeople", "按税率增丁");
            this.PopleRate = fields.Number("PopleRate", "人口比例(%)", 0, 100);
            this.maxloy = fields.Number("maxloy", "名将忠诚上限", 0, 100);
            this.ZxHidString = fields.Input("ZxHidString", "赏赐武将");
            this.ZxAllMinJ = fields.Check("ZxAllMinJ", "赏赐全部名将");
            this.Zdmaxloy1 = fields.Number("Zdmaxloy1", "指定武将忠诚上限", 0, 100);
            this.ZdHidString1 = fields.Input("ZdHidString1", "指定武将");
            this.PzHidString = fields.Input("PzHidString", "派遣武将");
            this.PzCidString = fields.Input("PzCidString", "派遣目标城池");
            this.PzAllMinJ = fields.Check("PzAllMinJ", "派遣全部名将");
            this.PzStayLong = fields.Number("PzStayLong", "驻防时长(时)", 0, 9999);
            this.PzUserZZ = fields.Check("PzUserZZ", "驻防");
            this.Areaid = fields.Number("Areaid", "区域", 0, 999999);
            this.type = fields.Choice("type", "处理", ConfigInterior.ItemInterior.TypeNames);
            this.Items = fields.List("Items", components, new EventHandler(this.addItem));
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(466, 600);
            this.Controls.Add(this.fields);
            this.DelayNumerMin = 1;
            this.DelayNumerValue = 930;
            this.Name = "ConfigFrmInterior";
            this.Text = "自动内政";
            this.Controls.SetChildIndex(this.fields, 0);
            this.ResumeLayout(false);
        }
    }
}

/*
 * Settings of the 任务设置 task (ConfigTasking): which task kinds run and their target strings,
 * and the resources and hero values the city-upgrade plan keeps, one row a setting.
 */
using System.Drawing;
using System.Windows.Forms;
using DraneTro.rConfigs;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class ConfigFrmTasking : aConfigDialog
    {
        private ConfigTasking CTS;
        private ConfigFields fields;
        private CheckBox DaliyTaskEnabled, SsTaskEnabled, HuodongTaskEnabled, ChengzhangTaskEnabled, SuijiTaskEnabled, KingTaskEnabled, BatteTaskEnabled, ChibiTaskEnabled1, ChibiTaskEnabled2, ChibiTaskEnabled3;
        private TextBox DaliyTaskStr, SsTaskStr, SsTaskExceptCityStr, HuodongTaskStr, ChengzhangTaskStr, SuijiTaskStr;
        private NumericUpDown SsTaskResouceA, SsTaskResouceB, SsTaskResouceC, SsTaskResouceD, SsTaskResouceE, SsTaskHeroLevel, SsTaskHeroCommand, SsTaskHeroLei, SsTaskHeroYong, SsTaskHeroZi;

        public ConfigFrmTasking()
        {
            InitializeComponent();
            _at = AutoType.任务设置;
        }

        protected override void LoadParameterString(string CommandStr)
        {
            CTS = ConfigTasking.OkFormat(LastCommandStr) == FormatState.正常 ? new ConfigTasking(LastCommandStr) : new ConfigTasking();
            DaliyTaskEnabled.Checked = CTS.DaliyTaskEnabled;
            DaliyTaskStr.Text = CTS.DaliyTaskStr;
            SsTaskEnabled.Checked = CTS.SsTaskEnabled;
            SsTaskStr.Text = CTS.SsTaskStr;
            SsTaskExceptCityStr.Text = CTS.SsTaskExceptCityStr;
            ConfigFields.SetValue(SsTaskResouceA, CTS.SsTaskResouceA);
            ConfigFields.SetValue(SsTaskResouceB, CTS.SsTaskResouceB);
            ConfigFields.SetValue(SsTaskResouceC, CTS.SsTaskResouceC);
            ConfigFields.SetValue(SsTaskResouceD, CTS.SsTaskResouceD);
            ConfigFields.SetValue(SsTaskResouceE, CTS.SsTaskResouceE);
            ConfigFields.SetValue(SsTaskHeroLevel, CTS.SsTaskHeroLevel);
            ConfigFields.SetValue(SsTaskHeroCommand, CTS.SsTaskHeroCommand);
            ConfigFields.SetValue(SsTaskHeroLei, CTS.SsTaskHeroLei);
            ConfigFields.SetValue(SsTaskHeroYong, CTS.SsTaskHeroYong);
            ConfigFields.SetValue(SsTaskHeroZi, CTS.SsTaskHeroZi);
            HuodongTaskEnabled.Checked = CTS.HuodongTaskEnabled;
            HuodongTaskStr.Text = CTS.HuodongTaskStr;
            ChengzhangTaskEnabled.Checked = CTS.ChengzhangTaskEnabled;
            ChengzhangTaskStr.Text = CTS.ChengzhangTaskStr;
            SuijiTaskEnabled.Checked = CTS.SuijiTaskEnabled;
            SuijiTaskStr.Text = CTS.SuijiTaskStr;
            KingTaskEnabled.Checked = CTS.KingTaskEnabled;
            BatteTaskEnabled.Checked = CTS.BatteTaskEnabled;
            ChibiTaskEnabled1.Checked = CTS.ChibiTaskEnabled1;
            ChibiTaskEnabled2.Checked = CTS.ChibiTaskEnabled2;
            ChibiTaskEnabled3.Checked = CTS.ChibiTaskEnabled3;
        }

        protected override string SaveParameterString()
        {
            CTS.DaliyTaskEnabled = DaliyTaskEnabled.Checked;
            CTS.DaliyTaskStr = DaliyTaskStr.Text.Trim();
            CTS.SsTaskEnabled = SsTaskEnabled.Checked;
            CTS.SsTaskStr = SsTaskStr.Text.Trim();
            CTS.SsTaskExceptCityStr = SsTaskExceptCityStr.Text.Trim();
            CTS.SsTaskResouceA = (int)SsTaskResouceA.Value;
            CTS.SsTaskResouceB = (int)SsTaskResouceB.Value;
            CTS.SsTaskResouceC = (int)SsTaskResouceC.Value;
            CTS.SsTaskResouceD = (int)SsTaskResouceD.Value;
            CTS.SsTaskResouceE = (int)SsTaskResouceE.Value;
            CTS.SsTaskHeroLevel = (int)SsTaskHeroLevel.Value;
            CTS.SsTaskHeroCommand = (int)SsTaskHeroCommand.Value;
            CTS.SsTaskHeroLei = (int)SsTaskHeroLei.Value;
            CTS.SsTaskHeroYong = (int)SsTaskHeroYong.Value;
            CTS.SsTaskHeroZi = (int)SsTaskHeroZi.Value;
            CTS.HuodongTaskEnabled = HuodongTaskEnabled.Checked;
            CTS.HuodongTaskStr = HuodongTaskStr.Text.Trim();
            CTS.ChengzhangTaskEnabled = ChengzhangTaskEnabled.Checked;
            CTS.ChengzhangTaskStr = ChengzhangTaskStr.Text.Trim();
            CTS.SuijiTaskEnabled = SuijiTaskEnabled.Checked;
            CTS.SuijiTaskStr = SuijiTaskStr.Text.Trim();
            CTS.KingTaskEnabled = KingTaskEnabled.Checked;
            CTS.BatteTaskEnabled = BatteTaskEnabled.Checked;
            CTS.ChibiTaskEnabled1 = ChibiTaskEnabled1.Checked;
            CTS.ChibiTaskEnabled2 = ChibiTaskEnabled2.Checked;
            CTS.ChibiTaskEnabled3 = ChibiTaskEnabled3.Checked;
            return CTS.ToJsonString();
        }

        private void InitializeComponent()
        {
            this.fields = new ConfigFields();
            this.SuspendLayout();
            this.DaliyTaskEnabled = fields.Check("DaliyTaskEnabled", "日常任务");
            this.DaliyTaskStr = fields.Input("DaliyTaskStr", "日常任务目标");
            this.SsTaskEnabled = fields.Check("SsTaskEnabled", "升城计划");
            this.SsTaskStr = fields.Input("SsTaskStr", "升城计划城池");
            this.SsTaskExceptCityStr = fields.Input("SsTaskExceptCityStr", "升城计划除外");
            this.SsTaskResouceA = fields.Number("SsTaskResouceA", "保留资源A", 0, 999999999);
            this.SsTaskResouceB = fields.Number("SsTaskResouceB", "保留资源B", 0, 999999999);
            this.SsTaskResouceC = fields.Number("SsTaskResouceC", "保留资源C", 0, 999999999);
            this.SsTaskResouceD = fields.Number("SsTaskResouceD", "保留资源D", 0, 999999999);
            this.SsTaskResouceE = fields.Number("SsTaskResouceE", "保留资源E", 0, 999999999);
            this.SsTaskHeroLevel = fields.Number("SsTaskHeroLevel", "武将等级", 0, 999);
            this.SsTaskHeroCommand = fields.Number("SsTaskHeroCommand", "武将统帅", 0, 9999);
            this.SsTaskHeroLei = fields.Number("SsTaskHeroLei", "武将内政", 0, 9999);
            this.SsTaskHeroYong = fields.Number("SsTaskHeroYong", "武将勇武", 0, 9999);
            this.SsTaskHeroZi = fields.Number("SsTaskHeroZi", "武将智力", 0, 9999);
            this.HuodongTaskEnabled = fields.Check("HuodongTaskEnabled", "活动任务");
            this.HuodongTaskStr = fields.Input("HuodongTaskStr", "活动任务目标");
            this.ChengzhangTaskEnabled = fields.Check("ChengzhangTaskEnabled", "成长任务");
            this.ChengzhangTaskStr = fields.Input("ChengzhangTaskStr", "成长任务目标城市");
            this.SuijiTaskEnabled = fields.Check("SuijiTaskEnabled", "随机任务");
            this.SuijiTaskStr = fields.Input("SuijiTaskStr", "随机任务目标城市");
            this.KingTaskEnabled = fields.Check("KingTaskEnabled", "赛季任务");
            this.BatteTaskEnabled = fields.Check("BatteTaskEnabled", "战场任务");
            this.ChibiTaskEnabled1 = fields.Check("ChibiTaskEnabled1", "赤壁任务一");
            this.ChibiTaskEnabled2 = fields.Check("ChibiTaskEnabled2", "赤壁任务二");
            this.ChibiTaskEnabled3 = fields.Check("ChibiTaskEnabled3", "赤壁任务三");
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(466, 509);
            this.Controls.Add(this.fields);
            this.DelayNumerMin = 1;
            this.DelayNumerValue = 120;
            this.Name = "ConfigFrmTasking";
            this.Text = "任务设置";
            this.Controls.SetChildIndex(this.fields, 0);
            this.ResumeLayout(false);
        }
    }
}

/*
 * Settings of the 报警设置 task (ConfigWarning): what is reported, through which channels, and the
 * automatic protection, one row a setting.
 */
using System.Drawing;
using System.Windows.Forms;
using DraneTro.rConfigs;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class ConfigFrmWarning : aConfigDialog
    {
        private ConfigWarning CTS;
        private ConfigFields fields;
        private CheckBox Weioutline, warningAudio, warningPaopao, zhencaInLog, wildWarnback, autoMianZ, autoMianZ1, unionAttackCheck, zhongjiLogText;
        private TextBox warningAudioPath, exceptUserNames, autoMianzStr, mianChuStr, mianChuExceptCitys;
        private NumericUpDown wildWarnMax, attackSoilderMax, attackHoursMax;

        public ConfigFrmWarning()
        {
            InitializeComponent();
            _at = AutoType.报警设置;
        }

        protected override void LoadParameterString(string CommandStr)
        {
            CTS = ConfigWarning.OkFormat(LastCommandStr) == FormatState.正常 ? new ConfigWarning(LastCommandStr) : new ConfigWarning();
            Weioutline.Checked = CTS.Weioutline;
            warningAudio.Checked = CTS.warningAudio;
            warningAudioPath.Text = CTS.warningAudioPath;
            warningPaopao.Checked = CTS.warningPaopao;
            zhencaInLog.Checked = CTS.zhencaInLog;
            wildWarnback.Checked = CTS.wildWarnback;
            ConfigFields.SetValue(wildWarnMax, CTS.wildWarnMax);
            ConfigFields.SetValue(attackSoilderMax, CTS.attackSoilderMax);
            ConfigFields.SetValue(attackHoursMax, CTS.attackHoursMax);
            exceptUserNames.Text = CTS.exceptUserNames;
            autoMianZ.Checked = CTS.autoMianZ;
            autoMianzStr.Text = CTS.autoMianzStr;
            autoMianZ1.Checked = CTS.autoMianZ1;
            mianChuStr.Text = CTS.mianChuStr;
            mianChuExceptCitys.Text = CTS.mianChuExceptCitys;
            unionAttackCheck.Checked = CTS.unionAttackCheck;
            zhongjiLogText.Checked = CTS.zhongjiLogText;
        }

        protected override string SaveParameterString()
        {
            CTS.Weioutline = Weioutline.Checked;
            CTS.warningAudio = warningAudio.Checked;
            CTS.warningAudioPath = warningAudioPath.Text.Trim();
            CTS.warningPaopao = warningPaopao.Checked;
            CTS.zhencaInLog = zhencaInLog.Checked;
            CTS.wildWarnback = wildWarnback.Checked;
            CTS.wildWarnMax = (int)wildWarnMax.Value;
            CTS.attackSoilderMax = (int)attackSoilderMax.Value;
            CTS.attackHoursMax = (int)attackHoursMax.Value;
            CTS.exceptUserNames = exceptUserNames.Text.Trim();
            CTS.autoMianZ = autoMianZ.Checked;
            CTS.autoMianzStr = autoMianzStr.Text.Trim();
            CTS.autoMianZ1 = autoMianZ1.Checked;
            CTS.mianChuStr = mianChuStr.Text.Trim();
            CTS.mianChuExceptCitys = mianChuExceptCitys.Text.Trim();
            CTS.unionAttackCheck = unionAttackCheck.Checked;
            CTS.zhongjiLogText = zhongjiLogText.Checked;
            return CTS.ToJsonString();
        }

        private void InitializeComponent()
        {
            this.fields = new ConfigFields();
            this.SuspendLayout();
            this.Weioutline = fields.Check("Weioutline", "掉线报警");
            this.warningAudio = fields.Check("warningAudio", "声音报警");
            this.warningAudioPath = fields.Input("warningAudioPath", "声音文件");
            this.warningPaopao = fields.Check("warningPaopao", "气泡提示");
            this.zhencaInLog = fields.Check("zhencaInLog", "侦察写入日志");
            this.wildWarnback = fields.Check("wildWarnback", "野地被攻击时召回");
            this.wildWarnMax = fields.Number("wildWarnMax", "野地报警上限", 0, 999999999);
            this.attackSoilderMax = fields.Number("attackSoilderMax", "来袭兵力上限", 0, 999999999);
            this.attackHoursMax = fields.Number("attackHoursMax", "来袭时间上限(时)", 0, 999999);
            this.exceptUserNames = fields.Input("exceptUserNames", "不报警的玩家");
            this.autoMianZ = fields.Check("autoMianZ", "自动免战");
            this.autoMianzStr = fields.Input("autoMianzStr", "免战城池");
            this.autoMianZ1 = fields.Check("autoMianZ1", "自动免战(二)");
            this.mianChuStr = fields.Input("mianChuStr", "免出城池");
            this.mianChuExceptCitys = fields.Input("mianChuExceptCitys", "免出除外城池");
            this.unionAttackCheck = fields.Check("unionAttackCheck", "检查联盟被攻击");
            this.zhongjiLogText = fields.Check("zhongjiLogText", "终极日志");
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(466, 509);
            this.Controls.Add(this.fields);
            this.DelayNumerMin = 1;
            this.DelayNumerValue = 30;
            this.Name = "ConfigFrmWarning";
            this.Text = "报警设置";
            this.Controls.SetChildIndex(this.fields, 0);
            this.ResumeLayout(false);
        }
    }
}

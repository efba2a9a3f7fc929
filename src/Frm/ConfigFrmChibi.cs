/*
 * Settings of the 自动赤壁 task (ConfigChibi). No setting of it is known, so the dialog edits only the
 * task's delay and hands back what ConfigChibi writes.
 */
using System.Drawing;
using System.Windows.Forms;
using DraneTro.rConfigs;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class ConfigFrmChibi : aConfigDialog
    {
        private ConfigChibi CTS;
        private Label label2;

        public ConfigFrmChibi()
        {
            InitializeComponent();
            _at = AutoType.自动赤壁;
        }

        protected override void LoadParameterString(string CommandStr)
        {
            CTS = ConfigChibi.OkFormat(LastCommandStr) == FormatState.正常 ? new ConfigChibi(LastCommandStr) : new ConfigChibi();
        }

        protected override string SaveParameterString()
        {
            return CTS.ToJsonString();
        }

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.SuspendLayout();
            this.label2.Dock = DockStyle.Fill;
            this.label2.Name = "label2";
            this.label2.Text = "自动赤壁: 没有其他设置";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(466, 160);
            this.Controls.Add(this.label2);
            this.DelayNumerMin = 1;
            this.DelayNumerValue = 120;
            this.Name = "ConfigFrmChibi";
            this.Text = "自动赤壁";
            this.Controls.SetChildIndex(this.label2, 0);
            this.ResumeLayout(false);
        }
    }
}

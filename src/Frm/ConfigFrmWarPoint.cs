/*
 * Settings of the 据点战场 task (ConfigWarPoint). No setting of it is known, so the dialog edits only the
 * task's delay and hands back what ConfigWarPoint writes.
 */
using System.Drawing;
using System.Windows.Forms;
using DraneTro.rConfigs;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class ConfigFrmWarPoint : aConfigDialog
    {
        private ConfigWarPoint CTS;
        private Label label2;

        public ConfigFrmWarPoint()
        {
            InitializeComponent();
            _at = AutoType.据点战场;
        }

        protected override void LoadParameterString(string CommandStr)
        {
            CTS = ConfigWarPoint.OkFormat(LastCommandStr) == FormatState.正常 ? new ConfigWarPoint(LastCommandStr) : new ConfigWarPoint();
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
            this.label2.Text = "据点战场: 没有其他设置";
            this.label2.TextAlign = ContentAlignment.MiddleCenter;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(466, 160);
            this.Controls.Add(this.label2);
            this.DelayNumerMin = 1;
            this.DelayNumerValue = 900;
            this.Name = "ConfigFrmWarPoint";
            this.Text = "据点战场";
            this.Controls.SetChildIndex(this.label2, 0);
            this.ResumeLayout(false);
        }
    }
}

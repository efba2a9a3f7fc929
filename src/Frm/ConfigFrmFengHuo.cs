/*
 * Settings of the 烽火征途 task (ConfigFenghuo): the city and hero that march, the stages from
 * startIndex to endindex, how many times and with which troops. The day, time and stage the task
 * has reached are kept as they were.
 */
using System.Drawing;
using System.Windows.Forms;
using DraneTro.rConfigs;
using DraneTro.rControls;
using DraneTro.rObjects;

namespace DraneTro.Frm
{
    internal class ConfigFrmFengHuo : aConfigDialog
    {
        private ConfigFenghuo CTS;
        private ConfigFields fields;
        private ComboBox cid, hid;
        private NumericUpDown startIndex, endindex, count;
        private TextBox troopString;

        public ConfigFrmFengHuo()
        {
            InitializeComponent();
            _at = AutoType.烽火征途;
        }

        protected override void LoadParameterString(string CommandStr)
        {
            CTS = ConfigFenghuo.OkFormat(LastCommandStr) == FormatState.正常 ? new ConfigFenghuo(LastCommandStr) : new ConfigFenghuo();
            cid.Tag = CTS.cid;
            hid.Tag = CTS.hid;
            ConfigFields.SetValue(startIndex, CTS.startIndex);
            ConfigFields.SetValue(endindex, CTS.endindex);
            ConfigFields.SetValue(count, CTS.count);
            troopString.Text = CTS.troopString;
        }

        protected override string SaveParameterString()
        {
            rxcityi c = cid.SelectedItem as rxcityi;
            if (c != null)
            {
                CTS.cid = c.cid;
                CTS.name = c.name;
            }
            ItemHero h = hid.SelectedItem as ItemHero;
            if (h != null)
            {
                CTS.hid = h.hid;
                CTS.hname = h.hname;
            }
            CTS.startIndex = (int)startIndex.Value;
            CTS.endindex = (int)endindex.Value;
            CTS.count = (int)count.Value;
            CTS.troopString = troopString.Text.Trim();
            return CTS.ToJsonString();
        }

        private void InitializeComponent()
        {
            this.fields = new ConfigFields();
            this.SuspendLayout();
            this.cid = fields.Row("cid", "城池", new ComboBox());
            this.hid = fields.Row("hid", "武将", new ComboBox());
            ConfigFields.PickCity(this, this.cid, this.hid);
            this.startIndex = fields.Number("startIndex", "起始关", 0, 9999);
            this.endindex = fields.Number("endindex", "结束关", 0, 9999);
            this.count = fields.Number("count", "次数", 0, 9999);
            this.troopString = fields.Input("troopString", "兵力");
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(466, 260);
            this.Controls.Add(this.fields);
            this.DelayNumerMin = 1;
            this.DelayNumerValue = 120;
            this.Name = "ConfigFrmFengHuo";
            this.Text = "烽火征途";
            this.Controls.SetChildIndex(this.fields, 0);
            this.ResumeLayout(false);
        }
    }
}

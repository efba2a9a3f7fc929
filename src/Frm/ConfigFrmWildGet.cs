/*
 * Settings of the 占领采集 task (ConfigWildGet): which wilds of which levels within what radius,
 * how many and how long they are held, upgrades, exclusions, and one entry a city and hero that
 * goes out with its troops.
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
    internal class ConfigFrmWildGet : aConfigDialog
    {
        private ConfigWildGet CTS;
        private ConfigFields fields;
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private TextBox wildStr, excptCityStr, exceptHidStr, troopStr, itemWildStr, PresePosStr;
        private NumericUpDown stlevel, etlevel, wildR, wildcount, ruplevel, getLong, troopCount;
        private CheckBox autoRup, exceptShaoshu, itemEnabled;
        private ComboBox cid, hid;
        private ListObjectBox items;

        public ConfigFrmWildGet()
        {
            InitializeComponent();
            _at = AutoType.占领采集;
        }

        protected override void LoadParameterString(string CommandStr)
        {
            CTS = ConfigWildGet.OkFormat(LastCommandStr) == FormatState.正常 ? new ConfigWildGet(LastCommandStr) : new ConfigWildGet();
            wildStr.Text = CTS.wildStr;
            excptCityStr.Text = CTS.excptCityStr;
            ConfigFields.SetValue(stlevel, CTS.stlevel);
            ConfigFields.SetValue(etlevel, CTS.etlevel);
            ConfigFields.SetValue(wildR, CTS.wildR);
            ConfigFields.SetValue(wildcount, CTS.wildcount);
            ConfigFields.SetValue(ruplevel, CTS.ruplevel);
            autoRup.Checked = CTS.autoRup;
            ConfigFields.SetValue(getLong, CTS.getLong);
            ConfigFields.SetValue(troopCount, CTS.troopCount);
            exceptHidStr.Text = CTS.exceptHidStr;
            exceptShaoshu.Checked = CTS.exceptShaoshu;
            items.RemoveAll();
            items.BindObjects = ListObjectBox.CreateList(CTS.items);
        }

        protected override string SaveParameterString()
        {
            CTS.wildStr = wildStr.Text.Trim();
            CTS.excptCityStr = excptCityStr.Text.Trim();
            CTS.stlevel = (int)stlevel.Value;
            CTS.etlevel = (int)etlevel.Value;
            CTS.wildR = (int)wildR.Value;
            CTS.wildcount = (int)wildcount.Value;
            CTS.ruplevel = (int)ruplevel.Value;
            CTS.autoRup = autoRup.Checked;
            CTS.getLong = (int)getLong.Value;
            CTS.troopCount = (int)troopCount.Value;
            CTS.exceptHidStr = exceptHidStr.Text.Trim();
            CTS.exceptShaoshu = exceptShaoshu.Checked;
            CTS.items = items.BindObjects.ToArray().Select(n => n as ConfigWildGet.WGTroop).ToList();
            return CTS.ToJsonString();
        }

        /// <summary>
        /// Adds the chosen city and hero, replacing an entry for the same hero.
        /// </summary>
        private void addItem(object sender, EventArgs e)
        {
            rxcityi c = cid.SelectedItem as rxcityi;
            ItemHero h = hid.SelectedItem as ItemHero;
            if (c == null || h == null)
            {
                MessageBox.Show("请选择城池和武将");
                return;
            }
            ConfigWildGet.WGTroop item = new ConfigWildGet.WGTroop
            {
                enabled = itemEnabled.Checked,
                cid = c.cid,
                cname = c.name,
                hid = h.hid,
                hname = h.hname,
                troopStr = troopStr.Text.Trim(),
                wildStr = itemWildStr.Text.Trim(),
                PresePosStr = PresePosStr.Text.Trim()
            };
            foreach (ConfigWildGet.WGTroop old in items.BindObjects.ToArray().Select(n => n as ConfigWildGet.WGTroop).Where(n => n.hid == item.hid).ToList())
                items.RemoveObject(old);
            items.AddObject(item);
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
            this.wildStr = fields.Input("wildStr", "野地类型");
            this.excptCityStr = fields.Input("excptCityStr", "排除城池");
            this.stlevel = fields.Number("stlevel", "起始等级", 0, 100);
            this.etlevel = fields.Number("etlevel", "结束等级", 0, 100);
            this.wildR = fields.Number("wildR", "半径", 0, 1000);
            this.wildcount = fields.Number("wildcount", "数量", 0, 1000);
            this.ruplevel = fields.Number("ruplevel", "升级到", 0, 100);
            this.autoRup = fields.Check("autoRup", "自动升级");
            this.getLong = fields.Number("getLong", "采集时长(时)", 0, 9999);
            this.troopCount = fields.Number("troopCount", "兵数", 0, 999999999);
            this.exceptHidStr = fields.Input("exceptHidStr", "排除武将");
            this.exceptShaoshu = fields.Check("exceptShaoshu", "排除少数民族");
            this.itemEnabled = fields.Check("itemEnabled", "启用此武将");
            this.itemEnabled.Checked = true;
            this.cid = fields.Row("cid", "城池", new ComboBox());
            this.hid = fields.Row("hid", "武将", new ComboBox());
            ConfigFields.PickCity(this, this.cid, this.hid);
            this.troopStr = fields.Input("troopStr", "兵力");
            this.itemWildStr = fields.Input("itemWildStr", "野地");
            this.PresePosStr = fields.Input("PresePosStr", "预设坐标");
            this.items = fields.List("items", components, new EventHandler(this.addItem));
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(466, 640);
            this.Controls.Add(this.fields);
            this.DelayNumerMin = 1;
            this.DelayNumerValue = 60;
            this.Name = "ConfigFrmWildGet";
            this.Text = "占领采集";
            this.Controls.SetChildIndex(this.fields, 0);
            this.ResumeLayout(false);
        }
    }
}

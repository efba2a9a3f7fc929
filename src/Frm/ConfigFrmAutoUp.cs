/*
 * Settings of the 自动历练 task (ConfigAutoUp): the switches, the speaking heroes and cities, and
 * one entry a hero sent to train (city, hero, kind, strength and gold spent, times).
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
    internal class ConfigFrmAutoUp : aConfigDialog
    {
        private ConfigAutoUp CTS;
        private ConfigFields fields;
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private CheckBox enabled, enabledspeek, itemEnabled;
        private TextBox speekHeroStr, cityStr;
        private ComboBox cid, hid, type;
        private NumericUpDown lilong, takeyuanbao, times, timecan;
        private ListObjectBox items;

        public ConfigFrmAutoUp()
        {
            InitializeComponent();
            _at = AutoType.自动历练;
        }

        protected override void LoadParameterString(string CommandStr)
        {
            CTS = ConfigAutoUp.OkFormat(LastCommandStr) == FormatState.正常 ? new ConfigAutoUp(LastCommandStr) : new ConfigAutoUp();
            enabled.Checked = CTS.enabled;
            enabledspeek.Checked = CTS.enabledspeek;
            speekHeroStr.Text = CTS.speekHeroStr;
            cityStr.Text = CTS.cityStr;
            items.RemoveAll();
            items.BindObjects = ListObjectBox.CreateList(CTS.items);
        }

        protected override string SaveParameterString()
        {
            CTS.enabled = enabled.Checked;
            CTS.enabledspeek = enabledspeek.Checked;
            CTS.speekHeroStr = speekHeroStr.Text.Trim();
            CTS.cityStr = cityStr.Text.Trim();
            CTS.items = items.BindObjects.ToArray().Select(n => n as ConfigAutoUp.AutoUpHero).ToList();
            return CTS.ToJsonString();
        }

        /// <summary>
        /// Adds the chosen hero, replacing an entry for the same hero.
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
            ConfigAutoUp.AutoUpHero item = new ConfigAutoUp.AutoUpHero
            {
                enabled = itemEnabled.Checked,
                cid = c.cid,
                cname = c.name,
                hid = h.hid,
                hname = h.hname,
                type = type.SelectedIndex,
                lilong = (int)lilong.Value,
                takeyuanbao = (int)takeyuanbao.Value,
                times = (int)times.Value,
                timecan = (int)timecan.Value
            };
            foreach (ConfigAutoUp.AutoUpHero old in items.BindObjects.ToArray().Select(n => n as ConfigAutoUp.AutoUpHero).Where(n => n.hid == item.hid).ToList())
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
            this.enabled = fields.Check("enabled", "启用");
            this.enabledspeek = fields.Check("enabledspeek", "启用喊话");
            this.speekHeroStr = fields.Input("speekHeroStr", "喊话武将");
            this.cityStr = fields.Input("cityStr", "城池");
            this.itemEnabled = fields.Check("itemEnabled", "启用此武将");
            this.cid = fields.Row("cid", "城池", new ComboBox());
            this.hid = fields.Row("hid", "武将", new ComboBox());
            ConfigFields.PickCity(this, this.cid, this.hid);
            this.itemEnabled.Checked = true;
            this.type = fields.Choice("type", "方式", "普通", "精英");
            this.lilong = fields.Number("lilong", "体力", 0, 999999);
            this.takeyuanbao = fields.Number("takeyuanbao", "元宝", 0, 999999);
            this.times = fields.Number("times", "次数", 0, 999999);
            this.timecan = fields.Number("timecan", "剩余次数", 0, 999999);
            this.items = fields.List("items", components, new EventHandler(this.addItem));
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(466, 560);
            this.Controls.Add(this.fields);
            this.DelayNumerMin = 1;
            this.DelayNumerValue = 1800;
            this.Name = "ConfigFrmAutoUp";
            this.Text = "自动历练";
            this.Controls.SetChildIndex(this.fields, 0);
            this.ResumeLayout(false);
        }
    }
}

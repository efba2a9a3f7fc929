/*
 * Settings of the 招募兵将 task (ConfigHeroSoilder): recruiting heroes, the chief and armour swap
 * and rate protection while training, and one entry a city and soldier kind to train (queue size,
 * hours, doubled resources, and the kind, soldier count and barracks level it needs).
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
    internal class ConfigFrmHeroSoilder : aConfigDialog
    {
        private ConfigHeroSoilder CTS;
        private ConfigFields fields;
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private CheckBox enabled1, autoGetHongdong, autoGiveUpHongdong, enabled2, creadTSCthen10, autoChangeHero, autoRateProtect, autoCityMinSoilder, autoArmor, isDoubledResouce;
        private NumericUpDown iTong, iZheng, iYong, iZili, MaxLevel, autoArmorLevel, autoChangeHeroLastWLevel;
        private TextBox autoArmorString, type;
        private ComboBox cid, sid;
        private NumericUpDown CountPerQueue, TotelHours, needMinCount, NeedLevel;
        private ListObjectBox items;

        public ConfigFrmHeroSoilder()
        {
            InitializeComponent();
            _at = AutoType.招募兵将;
        }

        protected override void LoadParameterString(string CommandStr)
        {
            CTS = ConfigHeroSoilder.OkFormat(LastCommandStr) == FormatState.正常 ? new ConfigHeroSoilder(LastCommandStr) : new ConfigHeroSoilder();
            enabled1.Checked = CTS.enabled1;
            autoGetHongdong.Checked = CTS.autoGetHongdong;
            autoGiveUpHongdong.Checked = CTS.autoGiveUpHongdong;
            ConfigFields.SetValue(iTong, CTS.iTong);
            ConfigFields.SetValue(iZheng, CTS.iZheng);
            ConfigFields.SetValue(iYong, CTS.iYong);
            ConfigFields.SetValue(iZili, CTS.iZili);
            ConfigFields.SetValue(MaxLevel, CTS.MaxLevel);
            enabled2.Checked = CTS.enabled2;
            creadTSCthen10.Checked = CTS.creadTSCthen10;
            autoChangeHero.Checked = CTS.autoChangeHero;
            int lastW;
            int.TryParse(CTS.autoChangeHeroLastWLevel, out lastW);
            ConfigFields.SetValue(autoChangeHeroLastWLevel, lastW);
            autoRateProtect.Checked = CTS.autoRateProtect;
            autoCityMinSoilder.Checked = CTS.autoCityMinSoilder;
            autoArmor.Checked = CTS.autoArmor;
            autoArmorString.Text = CTS.autoArmorString;
            ConfigFields.SetValue(autoArmorLevel, CTS.autoArmorLevel);
            items.RemoveAll();
            items.BindObjects = ListObjectBox.CreateList(CTS.items);
        }

        protected override string SaveParameterString()
        {
            CTS.enabled1 = enabled1.Checked;
            CTS.autoGetHongdong = autoGetHongdong.Checked;
            CTS.autoGiveUpHongdong = autoGiveUpHongdong.Checked;
            CTS.iTong = (int)iTong.Value;
            CTS.iZheng = (int)iZheng.Value;
            CTS.iYong = (int)iYong.Value;
            CTS.iZili = (int)iZili.Value;
            CTS.MaxLevel = (int)MaxLevel.Value;
            CTS.enabled2 = enabled2.Checked;
            CTS.creadTSCthen10 = creadTSCthen10.Checked;
            CTS.autoChangeHero = autoChangeHero.Checked;
            CTS.autoChangeHeroLastWLevel = ((int)autoChangeHeroLastWLevel.Value).ToString();
            CTS.autoRateProtect = autoRateProtect.Checked;
            CTS.autoCityMinSoilder = autoCityMinSoilder.Checked;
            CTS.autoArmor = autoArmor.Checked;
            CTS.autoArmorString = autoArmorString.Text.Trim();
            CTS.autoArmorLevel = (int)autoArmorLevel.Value;
            CTS.items = items.BindObjects.ToArray().Select(n => n as ConfigHeroSoilder.ItemSoilder).ToList();
            return CTS.ToJsonString();
        }

        /// <summary>
        /// Adds the chosen city and soldier, replacing an entry for the same pair. The kind is the
        /// soldier's name unless one is typed.
        /// </summary>
        private void addItem(object sender, EventArgs e)
        {
            rxcityi c = cid.SelectedItem as rxcityi;
            if (c == null || sid.SelectedItem == null)
            {
                MessageBox.Show("请选择城池和兵种");
                return;
            }
            aSoldier s = (aSoldier)sid.SelectedItem;
            ConfigHeroSoilder.ItemSoilder item = new ConfigHeroSoilder.ItemSoilder
            {
                cid = c.cid,
                cname = c.name,
                sid = (int)s,
                sname = s.ToString(),
                CountPerQueue = (int)CountPerQueue.Value,
                TotelHours = (int)TotelHours.Value,
                isDoubledResouce = isDoubledResouce.Checked,
                type = type.Text.Trim() == "" ? s.ToString() : type.Text.Trim(),
                typeid = (int)s,
                needMinCount = ((int)needMinCount.Value).ToString(),
                NeedLevel = ((int)NeedLevel.Value).ToString()
            };
            foreach (ConfigHeroSoilder.ItemSoilder old in items.BindObjects.ToArray().Select(n => n as ConfigHeroSoilder.ItemSoilder).Where(n => n.cid == item.cid && n.sid == item.sid).ToList())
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
            this.enabled1 = fields.Check("enabled1", "招募武将");
            this.autoGetHongdong = fields.Check("autoGetHongdong", "自动招募洞主");
            this.autoGiveUpHongdong = fields.Check("autoGiveUpHongdong", "自动放弃洞主");
            this.iTong = fields.Number("iTong", "统帅", 0, 9999);
            this.iZheng = fields.Number("iZheng", "内政", 0, 9999);
            this.iYong = fields.Number("iYong", "勇武", 0, 9999);
            this.iZili = fields.Number("iZili", "智力", 0, 9999);
            this.MaxLevel = fields.Number("MaxLevel", "最高等级", 0, 999);
            this.enabled2 = fields.Check("enabled2", "征兵");
            this.creadTSCthen10 = fields.Check("creadTSCthen10", "creadTSCthen10");
            this.autoChangeHero = fields.Check("autoChangeHero", "自动替换主将");
            this.autoChangeHeroLastWLevel = fields.Number("autoChangeHeroLastWLevel", "替换主将最低值", 0, 99999);
            this.autoRateProtect = fields.Check("autoRateProtect", "征收保护");
            this.autoCityMinSoilder = fields.Check("autoCityMinSoilder", "自动征丁");
            this.autoArmor = fields.Check("autoArmor", "自动换装");
            this.autoArmorString = fields.Input("autoArmorString", "换装套装");
            this.autoArmorLevel = fields.Number("autoArmorLevel", "换装等级", 0, 999);
            this.cid = fields.Row("cid", "城池", new ComboBox());
            ConfigFields.PickCity(this, this.cid, null);
            this.sid = fields.Row("sid", "兵种", new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            this.sid.Items.AddRange(Enum.GetValues(typeof(aSoldier)).Cast<object>().ToArray());
            this.CountPerQueue = fields.Number("CountPerQueue", "每队数量", 0, 999999999);
            this.TotelHours = fields.Number("TotelHours", "总时长(时)", 0, 99999);
            this.isDoubledResouce = fields.Check("isDoubledResouce", "双倍资源");
            this.type = fields.Input("type", "类别");
            this.needMinCount = fields.Number("needMinCount", "需要兵数", 0, 999999999);
            this.NeedLevel = fields.Number("NeedLevel", "军营等级", 0, 100);
            this.items = fields.List("items", components, new EventHandler(this.addItem));
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(466, 640);
            this.Controls.Add(this.fields);
            this.DelayNumerMin = 1;
            this.DelayNumerValue = 900;
            this.Name = "ConfigFrmHeroSoilder";
            this.Text = "招募兵将";
            this.Controls.SetChildIndex(this.fields, 0);
            this.ResumeLayout(false);
        }
    }
}

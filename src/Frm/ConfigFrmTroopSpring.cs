/*
 * Settings of the 自动养兵 task (ConfigTroopSpring): the shared donation values and one record a
 * target city (position, troops a city, food kept, lead time, tolerance, troops kept, excluded
 * cities).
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
    internal class ConfigFrmTroopSpring : aConfigDialog
    {
        private ConfigTroopSpring CTS;
        private ConfigFields fields;
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private CheckBox isZhanluan;
        private TextBox ZhanluanCitys, excptCity, excptHeros, tagcid, tagname, exceptCityStr;
        private NumericUpDown ttlPerZCity, countPerMyCity, sid, scount, troopCountPerCity, foodcount, beforeScoend, offsetmax, troopsCount;
        private ListObjectBox tslist;

        public ConfigFrmTroopSpring()
        {
            InitializeComponent();
            _at = AutoType.自动养兵;
        }

        protected override void LoadParameterString(string CommandStr)
        {
            CTS = ConfigTroopSpring.OkFormat(LastCommandStr) == FormatState.正常 ? new ConfigTroopSpring(LastCommandStr) : new ConfigTroopSpring();
            isZhanluan.Checked = CTS.isZhanluan;
            ZhanluanCitys.Text = CTS.ZhanluanCitys;
            ConfigFields.SetValue(ttlPerZCity, CTS.ttlPerZCity);
            ConfigFields.SetValue(countPerMyCity, CTS.countPerMyCity);
            ConfigFields.SetValue(sid, CTS.sid);
            ConfigFields.SetValue(scount, CTS.scount);
            excptCity.Text = CTS.excptCity;
            excptHeros.Text = CTS.excptHeros;
            tslist.RemoveAll();
            tslist.BindObjects = ListObjectBox.CreateList(CTS.tslist);
        }

        protected override string SaveParameterString()
        {
            CTS.isZhanluan = isZhanluan.Checked;
            CTS.ZhanluanCitys = ZhanluanCitys.Text.Trim();
            CTS.ttlPerZCity = (int)ttlPerZCity.Value;
            CTS.countPerMyCity = (int)countPerMyCity.Value;
            CTS.sid = (int)sid.Value;
            CTS.scount = (int)scount.Value;
            CTS.excptCity = excptCity.Text.Trim();
            CTS.excptHeros = excptHeros.Text.Trim();
            CTS.tslist = tslist.BindObjects.ToArray().Select(n => n as ConfigTroopSpring.TroopSpring).ToList();
            return CTS.ToJsonString();
        }

        /// <summary>
        /// Adds a record for the target position, replacing one for the same city.
        /// </summary>
        private void addItem(object sender, EventArgs e)
        {
            int cid = AP.getCid(tagcid.Text.Trim());
            if (cid <= 0)
            {
                MessageBox.Show("请输入目标城池坐标");
                return;
            }
            ConfigTroopSpring.TroopSpring item = new ConfigTroopSpring.TroopSpring
            {
                tagcid = cid,
                tagname = tagname.Text.Trim(),
                troopCountPerCity = (int)troopCountPerCity.Value,
                foodcount = (int)foodcount.Value,
                beforeScoend = (int)beforeScoend.Value,
                offsetmax = (int)offsetmax.Value,
                troopsCount = (int)troopsCount.Value,
                exceptCityStr = exceptCityStr.Text.Trim()
            };
            foreach (ConfigTroopSpring.TroopSpring old in tslist.BindObjects.ToArray().Select(n => n as ConfigTroopSpring.TroopSpring).Where(n => n.tagcid == cid).ToList())
                tslist.RemoveObject(old);
            tslist.AddObject(item);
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
            this.isZhanluan = fields.Check("isZhanluan", "战乱城池捐兵");
            this.ZhanluanCitys = fields.Input("ZhanluanCitys", "战乱城池");
            this.ttlPerZCity = fields.Number("ttlPerZCity", "每个战乱城池兵数", 0, 999999999);
            this.countPerMyCity = fields.Number("countPerMyCity", "每个己方城池兵数", 0, 999999999);
            this.sid = fields.Number("sid", "兵种", 0, 100);
            this.scount = fields.Number("scount", "兵数", 0, 999999999);
            this.excptCity = fields.Input("excptCity", "排除城池");
            this.excptHeros = fields.Input("excptHeros", "排除武将");
            this.tagcid = fields.Input("tagcid", "目标城池坐标");
            this.tagname = fields.Input("tagname", "描述");
            this.troopCountPerCity = fields.Number("troopCountPerCity", "每城捐兵", 0, 999999999);
            this.foodcount = fields.Number("foodcount", "预留粮食", 0, 999999999);
            this.beforeScoend = fields.Number("beforeScoend", "提前到达(秒)", 0, 999999);
            this.offsetmax = fields.Number("offsetmax", "误差(秒)", 0, 999999);
            this.troopsCount = fields.Number("troopsCount", "剩余兵数", 0, 999999999);
            this.exceptCityStr = fields.Input("exceptCityStr", "排除的城池");
            this.tslist = fields.List("tslist", components, new EventHandler(this.addItem));
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(466, 640);
            this.Controls.Add(this.fields);
            this.DelayNumerMin = 1;
            this.DelayNumerValue = 1800;
            this.Name = "ConfigFrmTroopSpring";
            this.Text = "自动养兵";
            this.Controls.SetChildIndex(this.fields, 0);
            this.ResumeLayout(false);
        }
    }
}

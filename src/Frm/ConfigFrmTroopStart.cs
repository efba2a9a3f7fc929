/*
 * Settings of the 自动出征 task (ConfigTroopStart): the wild search shared by all troops, one
 * entry a troop (city, hero, targets and their filter, troops, kind, timing and the tricks it
 * uses), and the cities whose food is kept in a wild.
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
    internal class ConfigFrmTroopStart : aConfigDialog
    {
        private ConfigTroopStart CTS;
        private ConfigFields fields;
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private TextBox selectWildStr, fuluFiler;
        private NumericUpDown areaWildR, tiliMin, reflashWild, wildMaxCount;
        private CheckBox firstWildGet, AutoCheckForeler, autoUpheros, autoFulu, exceptShaoshu;
        private CheckBox Enabled_, junqi, bengxi, xigu, zlAutoRpt, AutoHuiliang, IsStopThenNoSolider, jmjincan, jmyydailao, fastfitght, canish, exEndhuanclose;
        private ComboBox cid, hid, autoWild, type, AddPoingType, resCid;
        private TextBox tagCityStr, troopStr, resouceStr, wildTypeStr, wildres;
        private NumericUpDown autoWildlevel, autoWildlevelMax, space, stopBeforEnd, zzCount, foodcount;
        private ListObjectBox TroopList, ResouceCityList;

        public ConfigFrmTroopStart()
        {
            InitializeComponent();
            _at = AutoType.自动出征;
        }

        protected override void LoadParameterString(string CommandStr)
        {
            CTS = ConfigTroopStart.OkFormat(LastCommandStr) == FormatState.正常 ? new ConfigTroopStart(LastCommandStr) : new ConfigTroopStart();
            selectWildStr.Text = CTS.selectWildStr;
            ConfigFields.SetValue(areaWildR, CTS.areaWildR);
            ConfigFields.SetValue(tiliMin, CTS.tiliMin);
            firstWildGet.Checked = CTS.firstWildGet;
            AutoCheckForeler.Checked = CTS.AutoCheckForeler;
            autoUpheros.Checked = CTS.autoUpheros;
            ConfigFields.SetValue(reflashWild, CTS.reflashWild);
            ConfigFields.SetValue(wildMaxCount, CTS.wildMaxCount);
            autoFulu.Checked = CTS.autoFulu;
            fuluFiler.Text = CTS.fuluFiler;
            exceptShaoshu.Checked = CTS.exceptShaoshu;
            TroopList.RemoveAll();
            TroopList.BindObjects = ListObjectBox.CreateList(CTS.TroopList);
            ResouceCityList.RemoveAll();
            ResouceCityList.BindObjects = ListObjectBox.CreateList(CTS.ResouceCityList);
        }

        protected override string SaveParameterString()
        {
            CTS.selectWildStr = selectWildStr.Text.Trim();
            CTS.areaWildR = (int)areaWildR.Value;
            CTS.tiliMin = (int)tiliMin.Value;
            CTS.firstWildGet = firstWildGet.Checked;
            CTS.AutoCheckForeler = AutoCheckForeler.Checked;
            CTS.autoUpheros = autoUpheros.Checked;
            CTS.reflashWild = (int)reflashWild.Value;
            CTS.wildMaxCount = (int)wildMaxCount.Value;
            CTS.autoFulu = autoFulu.Checked;
            CTS.fuluFiler = fuluFiler.Text.Trim();
            CTS.exceptShaoshu = exceptShaoshu.Checked;
            CTS.TroopList = TroopList.BindObjects.ToArray().Select(n => n as ConfigTroopStart.TroopDetail).ToList();
            CTS.ResouceCityList = ResouceCityList.BindObjects.ToArray().Select(n => n as ConfigTroopStart.CityResManager).ToList();
            return CTS.ToJsonString();
        }

        /// <summary>
        /// Adds a troop of the chosen city, led by the chosen hero if any.
        /// </summary>
        private void addTroop(object sender, EventArgs e)
        {
            rxcityi c = cid.SelectedItem as rxcityi;
            if (c == null)
            {
                MessageBox.Show("请选择城池");
                return;
            }
            ItemHero h = hid.SelectedItem as ItemHero;
            ConfigTroopStart.TroopDetail item = new ConfigTroopStart.TroopDetail
            {
                Enabled = Enabled_.Checked,
                cid = c.cid,
                canme = c.name,
                hid = h == null ? 0 : h.hid,
                hanme = h == null ? "" : h.hname,
                tagCityStr = tagCityStr.Text.Trim(),
                autoWild = autoWild.SelectedIndex,
                autoWildlevel = (int)autoWildlevel.Value,
                autoWildlevelMax = (int)autoWildlevelMax.Value,
                troopStr = troopStr.Text.Trim(),
                resouceStr = resouceStr.Text.Trim(),
                junqi = junqi.Checked,
                bengxi = bengxi.Checked,
                xigu = xigu.Checked,
                space = (int)space.Value,
                stopBeforEnd = (int)stopBeforEnd.Value,
                type = type.SelectedIndex,
                zlAutoRpt = zlAutoRpt.Checked,
                AddPoingType = AddPoingType.SelectedIndex,
                AutoHuiliang = AutoHuiliang.Checked,
                IsStopThenNoSolider = IsStopThenNoSolider.Checked,
                wildTypeStr = wildTypeStr.Text.Trim(),
                jmjincan = jmjincan.Checked,
                jmyydailao = jmyydailao.Checked,
                fastfitght = fastfitght.Checked,
                canish = canish.Checked,
                exEndhuanclose = exEndhuanclose.Checked
            };
            TroopList.AddObject(item);
        }

        /// <summary>
        /// Adds the chosen city's food wild, replacing an entry for the same city.
        /// </summary>
        private void addRes(object sender, EventArgs e)
        {
            rxcityi c = resCid.SelectedItem as rxcityi;
            if (c == null)
            {
                MessageBox.Show("请选择城池");
                return;
            }
            ConfigTroopStart.CityResManager item = new ConfigTroopStart.CityResManager
            {
                cid = c.cid,
                canme = c.name,
                zzCount = (int)zzCount.Value,
                wildres = AP.getCid(wildres.Text.Trim()),
                foodcount = (int)foodcount.Value
            };
            foreach (ConfigTroopStart.CityResManager old in ResouceCityList.BindObjects.ToArray().Select(n => n as ConfigTroopStart.CityResManager).Where(n => n.cid == item.cid).ToList())
                ResouceCityList.RemoveObject(old);
            ResouceCityList.AddObject(item);
        }

        private void editFilter(object sender, EventArgs e)
        {
            using (EditeFrmTagCity f = new EditeFrmTagCity())
            {
                f.FilterString = wildTypeStr.Text;
                if (f.ShowDialog(this) == DialogResult.OK)
                    wildTypeStr.Text = f.FilterString;
            }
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
            this.selectWildStr = fields.Input("selectWildStr", "野地类型");
            this.areaWildR = fields.Number("areaWildR", "搜索半径", 0, 1000);
            this.tiliMin = fields.Number("tiliMin", "最低体力", 0, 9999);
            this.firstWildGet = fields.Check("firstWildGet", "先占野地");
            this.AutoCheckForeler = fields.Check("AutoCheckForeler", "自动检查外族");
            this.autoUpheros = fields.Check("autoUpheros", "自动升级武将");
            this.reflashWild = fields.Number("reflashWild", "刷新间隔(秒)", 0, 86400);
            this.wildMaxCount = fields.Number("wildMaxCount", "目标数", 0, 1000);
            this.autoFulu = fields.Check("autoFulu", "自动处理俘虏");
            this.fuluFiler = fields.Input("fuluFiler", "俘虏筛选(统,政,勇,智)");
            this.exceptShaoshu = fields.Check("exceptShaoshu", "排除少数民族");
            this.Enabled_ = fields.Check("Enabled", "启用此部队");
            this.Enabled_.Checked = true;
            this.cid = fields.Row("cid", "城池", new ComboBox());
            this.hid = fields.Row("hid", "武将", new ComboBox());
            ConfigFields.PickCity(this, this.cid, this.hid);
            this.tagCityStr = fields.Input("tagCityStr", "目标城池");
            this.autoWild = fields.Choice("autoWild", "目标方式", Enum.GetNames(typeof(autoWildType)));
            this.autoWildlevel = fields.Number("autoWildlevel", "野地最低等级", 0, 100);
            this.autoWildlevelMax = fields.Number("autoWildlevelMax", "野地最高等级", 0, 100);
            this.wildTypeStr = fields.Input("wildTypeStr", "目标筛选");
            Button btFilter = fields.Row("btFilter", "", new Button { Text = "编辑目标筛选" });
            btFilter.Click += new EventHandler(this.editFilter);
            this.troopStr = fields.Input("troopStr", "兵力");
            this.resouceStr = fields.Input("resouceStr", "资源");
            this.type = fields.Choice("type", "出征方式", Enum.GetNames(typeof(aGetOut)));
            this.space = fields.Number("space", "间隔(秒)", 0, 999999);
            this.stopBeforEnd = fields.Number("stopBeforEnd", "维护前停止(分)", 0, 9999);
            this.AddPoingType = fields.Choice("AddPoingType", "自动加点", "不加点", "内政", "勇武", "智力");
            this.junqi = fields.Check("junqi", "军团");
            this.bengxi = fields.Check("bengxi", "崩");
            this.xigu = fields.Check("xigu", "锡");
            this.jmyydailao = fields.Check("jmyydailao", "以逸待劳");
            this.jmjincan = fields.Check("jmjincan", "jmjincan");
            this.zlAutoRpt = fields.Check("zlAutoRpt", "占领后自动放弃");
            this.AutoHuiliang = fields.Check("AutoHuiliang", "自动回粮");
            this.IsStopThenNoSolider = fields.Check("IsStopThenNoSolider", "兵不足时停止");
            this.fastfitght = fields.Check("fastfitght", "快速战斗");
            this.canish = fields.Check("canish", "征战结束后收回");
            this.exEndhuanclose = fields.Check("exEndhuanclose", "行军中施计");
            this.TroopList = fields.List("TroopList", components, new EventHandler(this.addTroop));
            this.resCid = fields.Row("resCid", "存粮城池", new ComboBox());
            ConfigFields.PickCity(this, this.resCid, null);
            this.zzCount = fields.Number("zzCount", "兵数", 0, 999999999);
            this.wildres = fields.Input("wildres", "存粮野地坐标");
            this.foodcount = fields.Number("foodcount", "锁粮", 0, 999999999);
            this.ResouceCityList = fields.List("ResouceCityList", components, new EventHandler(this.addRes));
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(466, 660);
            this.Controls.Add(this.fields);
            this.DelayNumerMin = 1;
            this.DelayNumerValue = 60;
            this.Name = "ConfigFrmTroopStart";
            this.Text = "自动出征";
            this.Controls.SetChildIndex(this.fields, 0);
            this.ResumeLayout(false);
        }
    }
}

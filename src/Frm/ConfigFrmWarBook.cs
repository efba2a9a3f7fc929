/*
 * Settings of the 剧情战场 task (ConfigWarBook): joining and creating battles, invitations, the
 * hours it runs, food buy-back, and one entry a battle (which one, city, hero, level, troops,
 * tokens and counts).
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
    internal class ConfigFrmWarBook : aConfigDialog
    {
        private static readonly int[] bids = { 1001, 3001, 5001, 8001 };

        private ConfigWarBook CTS;
        private ConfigFields fields;
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private CheckBox autoQinzhan, autoIn, jastCreate, shiChangIn, AutoHuiLiang;
        private TextBox yaoQing, mytroops, yjtroops;
        private NumericUpDown shiHerJin, shiTaiHou, startHour, endHour, stopBeforeEndFTimes, tottl, battleid, state, HuiLiangCount, HuiLiangPos, HuiLiangZZcount;
        private ComboBox bid, cid, hid, justRenWuHero;
        private NumericUpDown blevel, Lings, FastTtl, EventTtl, pathIndex, itemBattleid;
        private ListObjectBox items;

        public ConfigFrmWarBook()
        {
            InitializeComponent();
            _at = AutoType.剧情战场;
        }

        protected override void LoadParameterString(string CommandStr)
        {
            CTS = ConfigWarBook.OkFormat(LastCommandStr) == FormatState.正常 ? new ConfigWarBook(LastCommandStr) : new ConfigWarBook();
            autoQinzhan.Checked = CTS.autoQinzhan;
            autoIn.Checked = CTS.autoIn;
            jastCreate.Checked = CTS.jastCreate;
            yaoQing.Text = CTS.yaoQing;
            shiChangIn.Checked = CTS.shiChangIn;
            ConfigFields.SetValue(shiHerJin, CTS.shiHerJin);
            ConfigFields.SetValue(shiTaiHou, CTS.shiTaiHou);
            ConfigFields.SetValue(startHour, CTS.startHour);
            ConfigFields.SetValue(endHour, CTS.endHour);
            ConfigFields.SetValue(stopBeforeEndFTimes, CTS.stopBeforeEndFTimes);
            AutoHuiLiang.Checked = CTS.AutoHuiLiang;
            ConfigFields.SetValue(tottl, CTS.tottl);
            ConfigFields.SetValue(battleid, CTS.battleid);
            ConfigFields.SetValue(state, CTS.state);
            ConfigFields.SetValue(HuiLiangCount, CTS.HuiLiangCount);
            ConfigFields.SetValue(HuiLiangPos, CTS.HuiLiangPos);
            ConfigFields.SetValue(HuiLiangZZcount, CTS.HuiLiangZZcount);
            items.RemoveAll();
            items.BindObjects = ListObjectBox.CreateList(CTS.items);
        }

        protected override string SaveParameterString()
        {
            CTS.autoQinzhan = autoQinzhan.Checked;
            CTS.autoIn = autoIn.Checked;
            CTS.jastCreate = jastCreate.Checked;
            CTS.yaoQing = yaoQing.Text.Trim();
            CTS.shiChangIn = shiChangIn.Checked;
            CTS.shiHerJin = (int)shiHerJin.Value;
            CTS.shiTaiHou = (int)shiTaiHou.Value;
            CTS.startHour = (int)startHour.Value;
            CTS.endHour = (int)endHour.Value;
            CTS.stopBeforeEndFTimes = (int)stopBeforeEndFTimes.Value;
            CTS.AutoHuiLiang = AutoHuiLiang.Checked;
            CTS.tottl = (int)tottl.Value;
            CTS.battleid = (int)battleid.Value;
            CTS.state = (int)state.Value;
            CTS.HuiLiangCount = (int)HuiLiangCount.Value;
            CTS.HuiLiangPos = (int)HuiLiangPos.Value;
            CTS.HuiLiangZZcount = (int)HuiLiangZZcount.Value;
            CTS.items = items.BindObjects.ToArray().Select(n => n as ConfigWarBook.itemBattle).ToList();
            return CTS.ToJsonString();
        }

        /// <summary>
        /// Adds the chosen battle with city and hero, replacing an entry for the same battle.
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
            ConfigWarBook.itemBattle item = new ConfigWarBook.itemBattle
            {
                bid = bids[bid.SelectedIndex],
                cid = c.cid,
                cname = c.name,
                hid = h.hid,
                hname = h.hname,
                blevel = (int)blevel.Value,
                justRenWuHero = justRenWuHero.SelectedIndex,
                mytroops = mytroops.Text.Trim(),
                yjtroops = yjtroops.Text.Trim(),
                Lings = (int)Lings.Value,
                FastTtl = (int)FastTtl.Value,
                EventTtl = (int)EventTtl.Value,
                pathIndex = (int)pathIndex.Value,
                battleid = (int)itemBattleid.Value
            };
            foreach (ConfigWarBook.itemBattle old in items.BindObjects.ToArray().Select(n => n as ConfigWarBook.itemBattle).Where(n => n.bid == item.bid).ToList())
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
            this.autoQinzhan = fields.Check("autoQinzhan", "自动请战");
            this.autoIn = fields.Check("autoIn", "自动进入");
            this.jastCreate = fields.Check("jastCreate", "只创建");
            this.yaoQing = fields.Input("yaoQing", "邀请");
            this.shiChangIn = fields.Check("shiChangIn", "按时进入");
            this.shiHerJin = fields.Number("shiHerJin", "进入前(分)", 0, 9999);
            this.shiTaiHou = fields.Number("shiTaiHou", "结束后(分)", 0, 9999);
            this.startHour = fields.Number("startHour", "开始时", 0, 23);
            this.endHour = fields.Number("endHour", "结束时", 0, 24);
            this.stopBeforeEndFTimes = fields.Number("stopBeforeEndFTimes", "结束前停止次数", 0, 9999);
            this.AutoHuiLiang = fields.Check("AutoHuiLiang", "自动回粮");
            this.tottl = fields.Number("tottl", "总次数", 0, 999999);
            this.battleid = fields.Number("battleid", "战场", 0, 999999999);
            this.state = fields.Number("state", "状态", 0, 99);
            this.HuiLiangCount = fields.Number("HuiLiangCount", "回粮数量", 0, 999999999);
            this.HuiLiangPos = fields.Number("HuiLiangPos", "回粮城池", 0, 999999999);
            this.HuiLiangZZcount = fields.Number("HuiLiangZZcount", "回粮次数", 0, 999999);
            this.bid = fields.Choice("bid", "战役", bids.Select(n => ConfigWarBook.getBookWarStr(n)).ToArray());
            this.cid = fields.Row("cid", "城池", new ComboBox());
            this.hid = fields.Row("hid", "武将", new ComboBox());
            ConfigFields.PickCity(this, this.cid, this.hid);
            this.blevel = fields.Number("blevel", "等级", 0, 999);
            this.justRenWuHero = fields.Choice("justRenWuHero", "武将", "城内武将", "任务迷惑", "限制请求耗尽");
            this.mytroops = fields.Input("mytroops", "兵力");
            this.yjtroops = fields.Input("yjtroops", "援军兵力");
            this.Lings = fields.Number("Lings", "令", 0, 999999);
            this.FastTtl = fields.Number("FastTtl", "快速次数", 0, 999999);
            this.EventTtl = fields.Number("EventTtl", "事件次数", 0, 999999);
            this.pathIndex = fields.Number("pathIndex", "路线", 0, 999);
            this.itemBattleid = fields.Number("itemBattleid", "战场号", 0, 999999999);
            this.items = fields.List("items", components, new EventHandler(this.addItem));
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(466, 640);
            this.Controls.Add(this.fields);
            this.DelayNumerMin = 1;
            this.DelayNumerValue = 50;
            this.Name = "ConfigFrmWarBook";
            this.Text = "剧情战场";
            this.Controls.SetChildIndex(this.fields, 0);
            this.ResumeLayout(false);
        }
    }
}

/*
 * 账号设置: edits what ConfigSystem keeps. It loads config.ini into cs, shows the accounts (one row
 * a tab: address, passport, password, auto login, game type), the proxy, the boss key (press it in
 * its box), the scan intervals and the test switch; OK writes them back into cs and saves the
 * file, and the caller applies cs (Form1.ConfigReLoad). IsProxyFormat checks an "ip:port" proxy.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using DraneTro.rConfigs;
using DraneTro.rObjects;

namespace DraneTro
{
    internal class ConfigSystemFrm : Form
    {
        /// <summary>
        /// The settings being edited; saved on OK.
        /// </summary>
        public ConfigSystem cs;

        public ConfigSystemFrm()
        {
            InitializeComponent();
            cs = new ConfigSystem();
            cs.ConfigIni();
            ConfigShow();
        }

        /// <summary>
        /// True when proxy is "ip:port" with an IPv4 or IPv6 address and a port from 1 to 65535.
        /// </summary>
        public static bool IsProxyFormat(string proxy, out string ip, out int port)
        {
            ip = "";
            port = 0;
            if (proxy == null) return false;
            int i = proxy.LastIndexOf(':');
            if (i <= 0) return false;
            IPAddress address;
            if (!IPAddress.TryParse(proxy.Substring(0, i).Trim(), out address)) return false;
            if (!int.TryParse(proxy.Substring(i + 1).Trim(), out port) || port < 1 || port > 65535)
            {
                port = 0;
                return false;
            }
            ip = proxy.Substring(0, i).Trim();
            return true;
        }

        void ConfigShow()
        {
            foreach (ConfigSystem.PageParmeter pp in cs.list)
            {
                dgvAccounts.Rows[dgvAccounts.Rows.Add(pp.address, pp.passport, pp.password, pp.autoLogin, pp.gt.ToString())].Tag = pp.isProcess;
            }

            ckDaili.Checked = cs.DailiEnabled;
            txtDaili.Text = cs.Daili;
            txtHotkey.Tag = cs.Hotkey;
            txtHotkey.Text = ((Keys)cs.Hotkey).ToString();
            numBuild.Value = Bounded(numBuild, cs.ScanBuild);
            numWaring.Value = Bounded(numWaring, cs.ScanWaring);
            numWarBook.Value = Bounded(numWarBook, cs.ScanWarBook);
            numAutoTroop.Value = Bounded(numAutoTroop, cs.ScanAutoTroop);
            numKeJi.Value = Bounded(numKeJi, cs.ScanKeJi);
            numSoilder.Value = Bounded(numSoilder, cs.ScanInqueueSoilder);
            ckTest.Checked = cs.IsTest;
        }

        static decimal Bounded(NumericUpDown n, int v)
        {
            return Math.Max(n.Minimum, Math.Min(n.Maximum, v));
        }

        /// <summary>
        /// Writes the boxes into cs; rows without a passport or an address are dropped.
        /// </summary>
        void ConfigGet()
        {
            dgvAccounts.EndEdit();
            cs.list.Clear();
            foreach (DataGridViewRow dr in dgvAccounts.Rows)
            {
                if (dr.IsNewRow) continue;
                if (AP.STR(dr.Cells["passport"].Value).Trim() == "" && AP.STR(dr.Cells["address"].Value).Trim() == "") continue;
                gameType gt;
                if (!Enum.TryParse(AP.STR(dr.Cells["gametype"].Value), out gt)) gt = gameType.rxsg;
                cs.list.Add(new ConfigSystem.PageParmeter(cs.list.Count, AP.STR(dr.Cells["address"].Value).Trim(), AP.STR(dr.Cells["passport"].Value).Trim(),
                    AP.STR(dr.Cells["password"].Value), AP.BIT(dr.Cells["autoLogin"].Value), AP.BIT(dr.Tag), gt));
            }
            cs.DailiEnabled = ckDaili.Checked;
            cs.Daili = txtDaili.Text.Trim();
            cs.Hotkey = AP.INT(txtHotkey.Tag);
            cs.ScanBuild = (int)numBuild.Value;
            cs.ScanWaring = (int)numWaring.Value;
            cs.ScanWarBook = (int)numWarBook.Value;
            cs.ScanAutoTroop = (int)numAutoTroop.Value;
            cs.ScanKeJi = (int)numKeJi.Value;
            cs.ScanInqueueSoilder = (int)numSoilder.Value;
            cs.IsTest = ckTest.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                ConfigGet();
                cs.ConfigSave();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The key pressed in the box becomes the boss key.
        /// </summary>
        private void txtHotkey_KeyDown(object sender, KeyEventArgs e)
        {
            e.SuppressKeyPress = true;
            txtHotkey.Tag = (int)e.KeyCode;
            txtHotkey.Text = e.KeyCode.ToString();
        }

        private System.ComponentModel.IContainer components = null;
        private DataGridView dgvAccounts;
        private CheckBox ckDaili;
        private TextBox txtDaili;
        private TextBox txtHotkey;
        private NumericUpDown numBuild;
        private NumericUpDown numWaring;
        private NumericUpDown numWarBook;
        private NumericUpDown numAutoTroop;
        private NumericUpDown numKeJi;
        private NumericUpDown numSoilder;
        private CheckBox ckTest;
        private Button btnOK;
        private Button btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A labelled box in the settings grid below the accounts.
        /// </summary>
        Control AddField(TableLayoutPanel table, string caption, Control box)
        {
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            box.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            table.Controls.Add(label);
            table.Controls.Add(box);
            return box;
        }

        void AddColumn(DataGridViewColumn column, string name, string caption)
        {
            column.Name = name;
            column.HeaderText = caption;
            dgvAccounts.Columns.Add(column);
        }

        NumericUpDown NewSeconds(string name)
        {
            NumericUpDown n = new NumericUpDown();
            n.Name = name;
            n.Minimum = 1;
            n.Maximum = 86400;
            return n;
        }

        private void InitializeComponent()
        {
            this.dgvAccounts = new DataGridView();
            this.ckDaili = new CheckBox();
            this.txtDaili = new TextBox();
            this.txtHotkey = new TextBox();
            this.numBuild = NewSeconds("numBuild");
            this.numWaring = NewSeconds("numWaring");
            this.numWarBook = NewSeconds("numWarBook");
            this.numAutoTroop = NewSeconds("numAutoTroop");
            this.numKeJi = NewSeconds("numKeJi");
            this.numSoilder = NewSeconds("numSoilder");
            this.ckTest = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            TableLayoutPanel table = new TableLayoutPanel();
            FlowLayoutPanel buttons = new FlowLayoutPanel();
            this.SuspendLayout();

            this.dgvAccounts.Name = "dgvAccounts";
            this.dgvAccounts.Dock = DockStyle.Fill;
            this.dgvAccounts.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            AddColumn(new DataGridViewTextBoxColumn(), "address", "游戏地址");
            AddColumn(new DataGridViewTextBoxColumn(), "passport", "账号");
            AddColumn(new DataGridViewTextBoxColumn(), "password", "密码");
            AddColumn(new DataGridViewCheckBoxColumn(), "autoLogin", "自动登录");
            DataGridViewComboBoxColumn gtColumn = new DataGridViewComboBoxColumn();
            gtColumn.Items.AddRange(Enum.GetNames(typeof(gameType)));
            AddColumn(gtColumn, "gametype", "游戏类型");

            table.Dock = DockStyle.Bottom;
            table.ColumnCount = 4;
            table.AutoSize = true;
            table.Padding = new Padding(6);
            this.ckDaili.Name = "ckDaili";
            this.ckDaili.Text = "使用代理";
            this.txtDaili.Name = "txtDaili";
            this.txtHotkey.Name = "txtHotkey";
            this.txtHotkey.ReadOnly = true;
            this.txtHotkey.KeyDown += new KeyEventHandler(this.txtHotkey_KeyDown);
            this.ckTest.Name = "ckTest";
            this.ckTest.Text = "调试模式";
            AddField(table, "代理服务器", this.txtDaili);
            table.Controls.Add(this.ckDaili);
            table.Controls.Add(this.ckTest);
            AddField(table, "老板键", this.txtHotkey);
            table.Controls.Add(new Label());
            table.Controls.Add(new Label());
            AddField(table, "建设扫描(秒)", this.numBuild);
            AddField(table, "报警扫描(秒)", this.numWaring);
            AddField(table, "剧情扫描(秒)", this.numWarBook);
            AddField(table, "出征扫描(秒)", this.numAutoTroop);
            AddField(table, "科技扫描(秒)", this.numKeJi);
            AddField(table, "招兵扫描(秒)", this.numSoilder);

            buttons.Dock = DockStyle.Bottom;
            buttons.FlowDirection = FlowDirection.RightToLeft;
            buttons.AutoSize = true;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Text = "取消";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnOK.Name = "btnOK";
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            buttons.Controls.Add(this.btnCancel);
            buttons.Controls.Add(this.btnOK);

            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(640, 460);
            this.Controls.Add(this.dgvAccounts);
            this.Controls.Add(table);
            this.Controls.Add(buttons);
            this.CancelButton = this.btnCancel;
            this.MinimizeBox = false;
            this.Name = "ConfigSystemFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "账号设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

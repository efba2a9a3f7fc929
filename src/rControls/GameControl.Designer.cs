/*
 * The account panel's controls: a top bar (login, logout, leave, run all, settings of the selected
 * task, width), a tool strip for the settings backup, and three pages: 账号 (licence state,
 * licence buttons, auto-start list, alarm snooze, links), 任务 (the task grid and the coloured log)
 * and 一键 (the one-key jobs). The constructor builds them, then the task table and its menu.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DraneTro.rControls
{
    partial class GameControl
    {
        private System.ComponentModel.IContainer components = null;

        public GameControl()
        {
            InitializeComponent();
            mainHashTable = new List<MyAutoThread>();
            busyHeros = new List<int>();
            taskWilds = new List<TaskwildTag>();
            gamePath = "";
            ThreadControlButtonIni();
            CreatedTable();
            createEnum(gt);
        }

        /// <summary>
        /// The log pane sits on a page that is not shown at first; its window is made with the
        /// panel's, so the lines written before that page is opened are kept.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            IntPtr logHandle = rtb.Handle;
        }

        /// <summary>
        /// Ends the session, the capture and the tasks before the controls go.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ControlClose();
                }
                catch (Exception ex)
                {
                    AP.TraceErr(ex.Message);
                }
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel3 = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.panel4 = new System.Windows.Forms.Panel();
            this.btLoginGame = new System.Windows.Forms.Button();
            this.button37 = new System.Windows.Forms.Button();
            this.button40 = new System.Windows.Forms.Button();
            this.btnAllContrl = new System.Windows.Forms.Button();
            this.btnTaskConfig = new System.Windows.Forms.Button();
            this.btnChangeWidth = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbtnUpConfigZip = new System.Windows.Forms.ToolStripButton();
            this.tsbtnDowmConfigZip = new System.Windows.Forms.ToolStripButton();
            this.label8 = new System.Windows.Forms.Label();
            this.lbvaluetime = new System.Windows.Forms.Label();
            this.button19 = new System.Windows.Forms.Button();
            this.button45 = new System.Windows.Forms.Button();
            this.button46 = new System.Windows.Forms.Button();
            this.button47 = new System.Windows.Forms.Button();
            this.isOnlineAuto = new System.Windows.Forms.CheckBox();
            this.online_atid = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.numericUpDown4 = new System.Windows.Forms.NumericUpDown();
            this.linkad1 = new System.Windows.Forms.LinkLabel();
            this.linkad2 = new System.Windows.Forms.LinkLabel();
            this.linkad3 = new System.Windows.Forms.LinkLabel();
            this.linkad4 = new System.Windows.Forms.LinkLabel();
            this.linkad5 = new System.Windows.Forms.LinkLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.linkLabel6 = new System.Windows.Forms.LinkLabel();
            this.linkLabel7 = new System.Windows.Forms.LinkLabel();
            this.linkLabel8 = new System.Windows.Forms.LinkLabel();
            this.linkgou3 = new System.Windows.Forms.LinkLabel();
            this.btnQingBao = new System.Windows.Forms.Button();
            this.dgvNav = new System.Windows.Forms.DataGridView();
            this.colTask = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colConfig = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colEnable = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colStatus = new DraneTro.rControls.DataGridViewDisableButtonColumn();
            this.colCmd = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsNavEdit = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tmsSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.rtb = new System.Windows.Forms.RichTextBox();
            this.cmsRtb = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.清空显示ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.button41 = new System.Windows.Forms.Button();
            this.button42 = new System.Windows.Forms.Button();
            this.cbReportIndex = new System.Windows.Forms.ComboBox();
            this.button17 = new System.Windows.Forms.Button();
            this.button52 = new System.Windows.Forms.Button();
            this.btnOneKeyPointTroop = new System.Windows.Forms.Button();
            this.btnSearchMysolider = new System.Windows.Forms.Button();
            this.btOneKeyWeiyao = new System.Windows.Forms.Button();
            this.btOKzbyl = new System.Windows.Forms.Button();
            this.btXiLian = new System.Windows.Forms.Button();
            this.btResBuy = new System.Windows.Forms.Button();
            this.button34 = new System.Windows.Forms.Button();
            this.button50 = new System.Windows.Forms.Button();
            this.button51 = new System.Windows.Forms.Button();
            this.button53 = new System.Windows.Forms.Button();
            this.btFoodStartTroop = new System.Windows.Forms.Button();
            this.btUpHero = new System.Windows.Forms.Button();
            this.btSearchHero = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.button44 = new System.Windows.Forms.Button();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.button48 = new System.Windows.Forms.Button();
            this.button49 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNav)).BeginInit();
            this.cmsNavEdit.SuspendLayout();
            this.cmsRtb.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tabControl1);
            this.panel3.Controls.Add(this.toolStrip1);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(600, 700);
            this.panel3.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.btLoginGame);
            this.panel4.Controls.Add(this.button37);
            this.panel4.Controls.Add(this.button40);
            this.panel4.Controls.Add(this.btnAllContrl);
            this.panel4.Controls.Add(this.btnTaskConfig);
            this.panel4.Controls.Add(this.btnChangeWidth);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(600, 34);
            this.panel4.TabIndex = 0;
            // 
            // btLoginGame
            // 
            this.btLoginGame.Location = new System.Drawing.Point(124, 4);
            this.btLoginGame.Name = "btLoginGame";
            this.btLoginGame.Size = new System.Drawing.Size(80, 26);
            this.btLoginGame.TabIndex = 0;
            this.btLoginGame.Text = "登录游戏";
            this.btLoginGame.Click += new System.EventHandler(this.btLoginGame_Click);
            // 
            // button37
            // 
            this.button37.Location = new System.Drawing.Point(208, 4);
            this.button37.Name = "button37";
            this.button37.Size = new System.Drawing.Size(60, 26);
            this.button37.TabIndex = 1;
            this.button37.Text = "登出";
            this.button37.Click += new System.EventHandler(this.button37_Click);
            // 
            // button40
            // 
            this.button40.Location = new System.Drawing.Point(272, 4);
            this.button40.Name = "button40";
            this.button40.Size = new System.Drawing.Size(80, 26);
            this.button40.TabIndex = 2;
            this.button40.Text = "退出账号";
            this.button40.Click += new System.EventHandler(this.button40_Click);
            // 
            // btnAllContrl
            // 
            this.btnAllContrl.Location = new System.Drawing.Point(360, 4);
            this.btnAllContrl.Name = "btnAllContrl";
            this.btnAllContrl.Size = new System.Drawing.Size(70, 26);
            this.btnAllContrl.TabIndex = 3;
            this.btnAllContrl.Text = "执行";
            this.btnAllContrl.Click += new System.EventHandler(this.btnAllContrl_Click);
            // 
            // btnTaskConfig
            // 
            this.btnTaskConfig.Location = new System.Drawing.Point(434, 4);
            this.btnTaskConfig.Name = "btnTaskConfig";
            this.btnTaskConfig.Size = new System.Drawing.Size(80, 26);
            this.btnTaskConfig.TabIndex = 4;
            this.btnTaskConfig.Text = "任务设置";
            this.btnTaskConfig.Click += new System.EventHandler(this.buttonConfig_Click);
            // 
            // btnChangeWidth
            // 
            this.btnChangeWidth.Location = new System.Drawing.Point(560, 4);
            this.btnChangeWidth.Name = "btnChangeWidth";
            this.btnChangeWidth.Size = new System.Drawing.Size(32, 26);
            this.btnChangeWidth.TabIndex = 5;
            this.btnChangeWidth.Text = "▶";
            this.btnChangeWidth.Click += new System.EventHandler(this.btnChangeWidth_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbtnUpConfigZip,
            this.tsbtnDowmConfigZip});
            this.toolStrip1.Location = new System.Drawing.Point(0, 34);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(600, 25);
            this.toolStrip1.TabIndex = 1;
            // 
            // tsbtnUpConfigZip
            // 
            this.tsbtnUpConfigZip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnUpConfigZip.Name = "tsbtnUpConfigZip";
            this.tsbtnUpConfigZip.Text = "上传配置";
            this.tsbtnUpConfigZip.Click += new System.EventHandler(this.tsbtnUpConfigZip_Click);
            // 
            // tsbtnDowmConfigZip
            // 
            this.tsbtnDowmConfigZip.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbtnDowmConfigZip.Name = "tsbtnDowmConfigZip";
            this.tsbtnDowmConfigZip.Text = "下载配置";
            this.tsbtnDowmConfigZip.Click += new System.EventHandler(this.tsbtnDowmConfigZip_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 59);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(600, 641);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.lbvaluetime);
            this.tabPage1.Controls.Add(this.button19);
            this.tabPage1.Controls.Add(this.button45);
            this.tabPage1.Controls.Add(this.button46);
            this.tabPage1.Controls.Add(this.button47);
            this.tabPage1.Controls.Add(this.isOnlineAuto);
            this.tabPage1.Controls.Add(this.online_atid);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.numericUpDown4);
            this.tabPage1.Controls.Add(this.linkad1);
            this.tabPage1.Controls.Add(this.linkad2);
            this.tabPage1.Controls.Add(this.linkad3);
            this.tabPage1.Controls.Add(this.linkad4);
            this.tabPage1.Controls.Add(this.linkad5);
            this.tabPage1.Controls.Add(this.linkLabel1);
            this.tabPage1.Controls.Add(this.linkLabel2);
            this.tabPage1.Controls.Add(this.linkLabel6);
            this.tabPage1.Controls.Add(this.linkLabel7);
            this.tabPage1.Controls.Add(this.linkLabel8);
            this.tabPage1.Controls.Add(this.linkgou3);
            this.tabPage1.Controls.Add(this.btnQingBao);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(592, 615);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "账号";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(10, 12);
            this.label8.Name = "label8";
            this.label8.Text = "未授权";
            // 
            // lbvaluetime
            // 
            this.lbvaluetime.AutoSize = true;
            this.lbvaluetime.Location = new System.Drawing.Point(10, 36);
            this.lbvaluetime.Name = "lbvaluetime";
            this.lbvaluetime.Text = "自动间隔: 0.0s";
            // 
            // button19
            // 
            this.button19.Location = new System.Drawing.Point(10, 60);
            this.button19.Name = "button19";
            this.button19.Size = new System.Drawing.Size(100, 26);
            this.button19.TabIndex = 0;
            this.button19.Text = "激活检测";
            this.button19.Click += new System.EventHandler(this.button19_Click);
            // 
            // button45
            // 
            this.button45.Location = new System.Drawing.Point(116, 60);
            this.button45.Name = "button45";
            this.button45.Size = new System.Drawing.Size(100, 26);
            this.button45.TabIndex = 1;
            this.button45.Text = "授权充值";
            this.button45.Click += new System.EventHandler(this.button45_Click);
            // 
            // button46
            // 
            this.button46.Location = new System.Drawing.Point(222, 60);
            this.button46.Name = "button46";
            this.button46.Size = new System.Drawing.Size(100, 26);
            this.button46.TabIndex = 2;
            this.button46.Text = "授权转移";
            this.button46.Click += new System.EventHandler(this.button46_Click);
            // 
            // button47
            // 
            this.button47.Location = new System.Drawing.Point(328, 60);
            this.button47.Name = "button47";
            this.button47.Size = new System.Drawing.Size(100, 26);
            this.button47.TabIndex = 3;
            this.button47.Text = "授权查询";
            this.button47.Click += new System.EventHandler(this.button47_Click);
            // 
            // isOnlineAuto
            // 
            this.isOnlineAuto.AutoSize = true;
            this.isOnlineAuto.Location = new System.Drawing.Point(10, 100);
            this.isOnlineAuto.Name = "isOnlineAuto";
            this.isOnlineAuto.TabIndex = 4;
            this.isOnlineAuto.Text = "登出时保存自动启动的任务号";
            // 
            // online_atid
            // 
            this.online_atid.Location = new System.Drawing.Point(10, 124);
            this.online_atid.Name = "online_atid";
            this.online_atid.Size = new System.Drawing.Size(300, 21);
            this.online_atid.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 160);
            this.label1.Name = "label1";
            this.label1.Text = "报警暂停(分钟)";
            // 
            // numericUpDown4
            // 
            this.numericUpDown4.Location = new System.Drawing.Point(120, 156);
            this.numericUpDown4.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.numericUpDown4.Name = "numericUpDown4";
            this.numericUpDown4.Size = new System.Drawing.Size(80, 21);
            this.numericUpDown4.TabIndex = 6;
            // 
            // linkad1 .. linkad5: text and target come from BasePub.AD1-AD5 (ADLinkFlash)
            // 
            this.linkad1.AutoSize = true;
            this.linkad1.Location = new System.Drawing.Point(10, 200);
            this.linkad1.Name = "linkad1";
            this.linkad1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkad_LinkClicked);
            this.linkad2.AutoSize = true;
            this.linkad2.Location = new System.Drawing.Point(10, 222);
            this.linkad2.Name = "linkad2";
            this.linkad2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkad_LinkClicked);
            this.linkad3.AutoSize = true;
            this.linkad3.Location = new System.Drawing.Point(10, 244);
            this.linkad3.Name = "linkad3";
            this.linkad3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkad_LinkClicked);
            this.linkad4.AutoSize = true;
            this.linkad4.Location = new System.Drawing.Point(10, 266);
            this.linkad4.Name = "linkad4";
            this.linkad4.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkad_LinkClicked);
            this.linkad5.AutoSize = true;
            this.linkad5.Location = new System.Drawing.Point(10, 288);
            this.linkad5.Name = "linkad5";
            this.linkad5.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkad_LinkClicked);
            // 
            // linkLabel1, linkLabel2, linkLabel6, linkLabel7, linkLabel8, linkgou3
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(10, 330);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Text = "帮助";
            this.linkLabel1.Click += new System.EventHandler(this.linkLabel1_Click);
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(70, 330);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Text = "客服";
            this.linkLabel2.Click += new System.EventHandler(this.linkLabel2_Click);
            this.linkLabel6.AutoSize = true;
            this.linkLabel6.Location = new System.Drawing.Point(130, 330);
            this.linkLabel6.Name = "linkLabel6";
            this.linkLabel6.Text = "攻略一";
            this.linkLabel6.Click += new System.EventHandler(this.linkLabel6_Click);
            this.linkLabel7.AutoSize = true;
            this.linkLabel7.Location = new System.Drawing.Point(200, 330);
            this.linkLabel7.Name = "linkLabel7";
            this.linkLabel7.Text = "攻略二";
            this.linkLabel7.Click += new System.EventHandler(this.linkLabel7_Click);
            this.linkLabel8.AutoSize = true;
            this.linkLabel8.Location = new System.Drawing.Point(270, 330);
            this.linkLabel8.Name = "linkLabel8";
            this.linkLabel8.Text = "攻略三";
            this.linkLabel8.Click += new System.EventHandler(this.linkLabel8_Click);
            this.linkgou3.AutoSize = true;
            this.linkgou3.Location = new System.Drawing.Point(340, 330);
            this.linkgou3.Name = "linkgou3";
            this.linkgou3.Text = "攻略四";
            this.linkgou3.Click += new System.EventHandler(this.linkgou3_Click);
            // 
            // btnQingBao
            // 
            this.btnQingBao.Location = new System.Drawing.Point(10, 360);
            this.btnQingBao.Name = "btnQingBao";
            this.btnQingBao.Size = new System.Drawing.Size(100, 26);
            this.btnQingBao.TabIndex = 7;
            this.btnQingBao.Text = "情报论坛";
            this.btnQingBao.Click += new System.EventHandler(this.btnQingBao_Click_1);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.rtb);
            this.tabPage2.Controls.Add(this.dgvNav);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(592, 615);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "任务";
            // 
            // dgvNav
            // 
            this.dgvNav.AllowUserToAddRows = false;
            this.dgvNav.AllowUserToDeleteRows = false;
            this.dgvNav.AutoGenerateColumns = false;
            this.dgvNav.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvNav.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTask,
            this.colConfig,
            this.colEnable,
            this.colStatus,
            this.colCmd});
            this.dgvNav.ContextMenuStrip = this.cmsNavEdit;
            this.dgvNav.Dock = System.Windows.Forms.DockStyle.Top;
            this.dgvNav.Location = new System.Drawing.Point(3, 3);
            this.dgvNav.MultiSelect = false;
            this.dgvNav.Name = "dgvNav";
            this.dgvNav.RowHeadersVisible = false;
            this.dgvNav.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvNav.Size = new System.Drawing.Size(586, 300);
            this.dgvNav.TabIndex = 0;
            this.dgvNav.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvNav_CellContentClick);
            this.dgvNav.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvNav_CellFormatting);
            this.dgvNav.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvNav_CellPainting);
            this.dgvNav.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvNav_CurrentCellDirtyStateChanged);
            this.dgvNav.SelectionChanged += new System.EventHandler(this.dgvNav_SelectionChanged);
            // 
            // colTask: the task type, shown by its name
            // 
            this.colTask.DataPropertyName = XmlRootNav.NAV_AT_COL;
            this.colTask.HeaderText = "任务";
            this.colTask.Name = "colTask";
            this.colTask.ReadOnly = true;
            this.colTask.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.colTask.Width = 140;
            // 
            // colConfig: opens the task's settings
            // 
            this.colConfig.DataPropertyName = XmlRootNav.NAV_CONFIG_COL;
            this.colConfig.HeaderText = "配置";
            this.colConfig.Name = "colConfig";
            this.colConfig.Text = "设置";
            this.colConfig.UseColumnTextForButtonValue = true;
            this.colConfig.Width = 70;
            // 
            // colEnable: taken by 执行 (run all) and by the auto-start list
            // 
            this.colEnable.DataPropertyName = XmlRootNav.NAV_ISCONTRL_COL;
            this.colEnable.HeaderText = "启用";
            this.colEnable.Name = "colEnable";
            this.colEnable.Width = 50;
            // 
            // colStatus: AUTO / STOP, a click starts or stops the task
            // 
            this.colStatus.DataPropertyName = XmlRootNav.NAV_STATUS_COL;
            this.colStatus.HeaderText = "状态";
            this.colStatus.Name = "colStatus";
            this.colStatus.Width = 70;
            // 
            // colCmd: the settings text, hidden by ControlIni
            // 
            this.colCmd.DataPropertyName = XmlRootNav.NAV_CMD_COL;
            this.colCmd.HeaderText = "设置内容";
            this.colCmd.Name = "colCmd";
            this.colCmd.ReadOnly = true;
            this.colCmd.Visible = false;
            // 
            // cmsNavEdit: "增加定时器:X" items are inserted before tmsSeparator by createEnum
            // 
            this.cmsNavEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tmsSeparator});
            this.cmsNavEdit.Name = "cmsNavEdit";
            this.cmsNavEdit.Opening += new System.ComponentModel.CancelEventHandler(this.cmsNavEdit_Opening);
            this.cmsNavEdit.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsNavEdit_ItemClicked);
            // 
            // tmsSeparator
            // 
            this.tmsSeparator.Name = "tmsSeparator";
            this.tmsSeparator.Tag = 0;
            // 
            // rtb
            // 
            this.rtb.BackColor = System.Drawing.Color.Black;
            this.rtb.ContextMenuStrip = this.cmsRtb;
            this.rtb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtb.Location = new System.Drawing.Point(3, 303);
            this.rtb.Name = "rtb";
            this.rtb.ReadOnly = true;
            this.rtb.Size = new System.Drawing.Size(586, 309);
            this.rtb.TabIndex = 1;
            this.rtb.Text = "";
            // 
            // cmsRtb
            // 
            this.cmsRtb.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.清空显示ToolStripMenuItem});
            this.cmsRtb.Name = "cmsRtb";
            // 
            // 清空显示ToolStripMenuItem
            // 
            this.清空显示ToolStripMenuItem.Name = "清空显示ToolStripMenuItem";
            this.清空显示ToolStripMenuItem.Text = "清空显示";
            this.清空显示ToolStripMenuItem.Click += new System.EventHandler(this.清空显示ToolStripMenuItem_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.groupBox3);
            this.tabPage3.Controls.Add(this.groupBox2);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(592, 615);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "一键";
            // 
            // groupBox2: the one-key buttons, three to a row
            // 
            this.groupBox2.Controls.Add(this.button41);
            this.groupBox2.Controls.Add(this.button42);
            this.groupBox2.Controls.Add(this.cbReportIndex);
            this.groupBox2.Controls.Add(this.button17);
            this.groupBox2.Controls.Add(this.button52);
            this.groupBox2.Controls.Add(this.btnOneKeyPointTroop);
            this.groupBox2.Controls.Add(this.btnSearchMysolider);
            this.groupBox2.Controls.Add(this.btOneKeyWeiyao);
            this.groupBox2.Controls.Add(this.btOKzbyl);
            this.groupBox2.Controls.Add(this.btXiLian);
            this.groupBox2.Controls.Add(this.btResBuy);
            this.groupBox2.Controls.Add(this.button34);
            this.groupBox2.Controls.Add(this.button50);
            this.groupBox2.Controls.Add(this.button51);
            this.groupBox2.Controls.Add(this.button53);
            this.groupBox2.Controls.Add(this.btFoodStartTroop);
            this.groupBox2.Controls.Add(this.btUpHero);
            this.groupBox2.Controls.Add(this.btSearchHero);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(3, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(586, 216);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "一键功能";
            this.button41.Location = new System.Drawing.Point(10, 20);
            this.button41.Name = "button41";
            this.button41.Size = new System.Drawing.Size(120, 26);
            this.button41.Text = "一键物品";
            this.button41.Click += new System.EventHandler(this.button41_Click);
            this.button42.Location = new System.Drawing.Point(140, 20);
            this.button42.Name = "button42";
            this.button42.Size = new System.Drawing.Size(120, 26);
            this.button42.Text = "一键删除战报";
            this.button42.Click += new System.EventHandler(this.button42_Click);
            this.cbReportIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReportIndex.Items.AddRange(new object[] { "全部战报", "战报类型0", "战报类型1", "战报类型2", "战报类型3" });
            this.cbReportIndex.Location = new System.Drawing.Point(270, 22);
            this.cbReportIndex.Name = "cbReportIndex";
            this.cbReportIndex.Size = new System.Drawing.Size(120, 20);
            this.button17.Location = new System.Drawing.Point(10, 52);
            this.button17.Name = "button17";
            this.button17.Size = new System.Drawing.Size(120, 26);
            this.button17.Text = "一键进场挂机";
            this.button17.Click += new System.EventHandler(this.button17_Click);
            this.button52.Location = new System.Drawing.Point(140, 52);
            this.button52.Name = "button52";
            this.button52.Size = new System.Drawing.Size(120, 26);
            this.button52.Text = "一键放弃野地";
            this.button52.Click += new System.EventHandler(this.button52_Click);
            this.btnOneKeyPointTroop.Location = new System.Drawing.Point(270, 52);
            this.btnOneKeyPointTroop.Name = "btnOneKeyPointTroop";
            this.btnOneKeyPointTroop.Size = new System.Drawing.Size(120, 26);
            this.btnOneKeyPointTroop.Text = "一键点兵";
            this.btnOneKeyPointTroop.Click += new System.EventHandler(this.btnOneKeyPointTroop_Click);
            this.btnSearchMysolider.Location = new System.Drawing.Point(10, 84);
            this.btnSearchMysolider.Name = "btnSearchMysolider";
            this.btnSearchMysolider.Size = new System.Drawing.Size(120, 26);
            this.btnSearchMysolider.Text = "一键普查";
            this.btnSearchMysolider.Click += new System.EventHandler(this.btnSearchMysolider_Click);
            this.btOneKeyWeiyao.Location = new System.Drawing.Point(140, 84);
            this.btOneKeyWeiyao.Name = "btOneKeyWeiyao";
            this.btOneKeyWeiyao.Size = new System.Drawing.Size(120, 26);
            this.btOneKeyWeiyao.Text = "一键喂药";
            this.btOneKeyWeiyao.Click += new System.EventHandler(this.btOneKeyWeiyao_Click);
            this.btOKzbyl.Location = new System.Drawing.Point(270, 84);
            this.btOKzbyl.Name = "btOKzbyl";
            this.btOKzbyl.Size = new System.Drawing.Size(120, 26);
            this.btOKzbyl.Text = "一键装备";
            this.btOKzbyl.Click += new System.EventHandler(this.btOKzbyl_Click);
            this.btXiLian.Location = new System.Drawing.Point(10, 116);
            this.btXiLian.Name = "btXiLian";
            this.btXiLian.Size = new System.Drawing.Size(120, 26);
            this.btXiLian.Text = "一键处理战报";
            this.btXiLian.Click += new System.EventHandler(this.btXiLian_Click);
            this.btResBuy.Location = new System.Drawing.Point(140, 116);
            this.btResBuy.Name = "btResBuy";
            this.btResBuy.Size = new System.Drawing.Size(120, 26);
            this.btResBuy.Text = "一键买资源";
            this.btResBuy.Click += new System.EventHandler(this.btResBuy_Click);
            this.button53.Location = new System.Drawing.Point(270, 116);
            this.button53.Name = "button53";
            this.button53.Size = new System.Drawing.Size(120, 26);
            this.button53.Text = "名将列表";
            this.button53.Click += new System.EventHandler(this.button53_Click);
            this.button50.Location = new System.Drawing.Point(10, 148);
            this.button50.Name = "button50";
            this.button50.Size = new System.Drawing.Size(120, 26);
            this.button50.Text = "瞭望任务";
            this.button50.Click += new System.EventHandler(this.button50_Click);
            this.button51.Location = new System.Drawing.Point(140, 148);
            this.button51.Name = "button51";
            this.button51.Size = new System.Drawing.Size(120, 26);
            this.button51.Text = "巡逻任务";
            this.button51.Click += new System.EventHandler(this.button51_Click);
            this.button34.Location = new System.Drawing.Point(270, 148);
            this.button34.Name = "button34";
            this.button34.Size = new System.Drawing.Size(120, 26);
            this.button34.Text = "聊天地址";
            this.button34.Click += new System.EventHandler(this.button34_Click);
            this.btFoodStartTroop.Location = new System.Drawing.Point(10, 180);
            this.btFoodStartTroop.Name = "btFoodStartTroop";
            this.btFoodStartTroop.Size = new System.Drawing.Size(120, 26);
            this.btFoodStartTroop.Text = "一键回粮销兵";
            this.btFoodStartTroop.Click += new System.EventHandler(this.btFoodStartTroop_Click);
            this.btUpHero.Location = new System.Drawing.Point(140, 180);
            this.btUpHero.Name = "btUpHero";
            this.btUpHero.Size = new System.Drawing.Size(120, 26);
            this.btUpHero.Text = "一键武将升级";
            this.btUpHero.Click += new System.EventHandler(this.btUpHero_Click);
            this.btSearchHero.Location = new System.Drawing.Point(270, 180);
            this.btSearchHero.Name = "btSearchHero";
            this.btSearchHero.Size = new System.Drawing.Size(120, 26);
            this.btSearchHero.Text = "争霸查询";
            this.btSearchHero.Click += new System.EventHandler(this.btSearchHero_Click);
            // 
            // groupBox3: the name lists and the enemy text
            // 
            this.groupBox3.Controls.Add(this.textBox2);
            this.groupBox3.Controls.Add(this.button44);
            this.groupBox3.Controls.Add(this.textBox4);
            this.groupBox3.Controls.Add(this.button48);
            this.groupBox3.Controls.Add(this.button49);
            this.groupBox3.Controls.Add(this.textBox1);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(3, 219);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(586, 393);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "名单";
            this.textBox2.Location = new System.Drawing.Point(10, 20);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(380, 21);
            this.button44.Location = new System.Drawing.Point(400, 18);
            this.button44.Name = "button44";
            this.button44.Size = new System.Drawing.Size(80, 24);
            this.button44.Text = "检查";
            this.button44.Click += new System.EventHandler(this.button44_Click);
            this.textBox4.Location = new System.Drawing.Point(10, 50);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(380, 21);
            this.button48.Location = new System.Drawing.Point(400, 48);
            this.button48.Name = "button48";
            this.button48.Size = new System.Drawing.Size(80, 24);
            this.button48.Text = "检查";
            this.button48.Click += new System.EventHandler(this.button48_Click);
            this.button49.Location = new System.Drawing.Point(486, 48);
            this.button49.Name = "button49";
            this.button49.Size = new System.Drawing.Size(80, 24);
            this.button49.Text = "邀请战场";
            this.button49.Click += new System.EventHandler(this.button49_Click);
            this.textBox1.Location = new System.Drawing.Point(10, 80);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(560, 200);
            // 
            // GameControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.panel3);
            this.Name = "GameControl";
            this.Size = new System.Drawing.Size(620, 700);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvNav)).EndInit();
            this.cmsNavEdit.ResumeLayout(false);
            this.cmsRtb.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Button btLoginGame;
        private System.Windows.Forms.Button button37;
        private System.Windows.Forms.Button button40;
        private System.Windows.Forms.Button btnAllContrl;
        private System.Windows.Forms.Button btnTaskConfig;
        private System.Windows.Forms.Button btnChangeWidth;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbtnUpConfigZip;
        private System.Windows.Forms.ToolStripButton tsbtnDowmConfigZip;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label lbvaluetime;
        private System.Windows.Forms.Button button19;
        private System.Windows.Forms.Button button45;
        private System.Windows.Forms.Button button46;
        private System.Windows.Forms.Button button47;
        private System.Windows.Forms.CheckBox isOnlineAuto;
        private System.Windows.Forms.TextBox online_atid;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown numericUpDown4;
        private System.Windows.Forms.LinkLabel linkad1;
        private System.Windows.Forms.LinkLabel linkad2;
        private System.Windows.Forms.LinkLabel linkad3;
        private System.Windows.Forms.LinkLabel linkad4;
        private System.Windows.Forms.LinkLabel linkad5;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.LinkLabel linkLabel6;
        private System.Windows.Forms.LinkLabel linkLabel7;
        private System.Windows.Forms.LinkLabel linkLabel8;
        private System.Windows.Forms.LinkLabel linkgou3;
        private System.Windows.Forms.Button btnQingBao;
        private System.Windows.Forms.DataGridView dgvNav;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTask;
        private System.Windows.Forms.DataGridViewButtonColumn colConfig;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colEnable;
        private DraneTro.rControls.DataGridViewDisableButtonColumn colStatus;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCmd;
        private System.Windows.Forms.ContextMenuStrip cmsNavEdit;
        private System.Windows.Forms.ToolStripSeparator tmsSeparator;
        private System.Windows.Forms.RichTextBox rtb;
        private System.Windows.Forms.ContextMenuStrip cmsRtb;
        private System.Windows.Forms.ToolStripMenuItem 清空显示ToolStripMenuItem;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button button41;
        private System.Windows.Forms.Button button42;
        private System.Windows.Forms.ComboBox cbReportIndex;
        private System.Windows.Forms.Button button17;
        private System.Windows.Forms.Button button52;
        private System.Windows.Forms.Button btnOneKeyPointTroop;
        private System.Windows.Forms.Button btOKzbyl;
        private System.Windows.Forms.Button btXiLian;
        private System.Windows.Forms.Button btResBuy;
        private System.Windows.Forms.Button button34;
        private System.Windows.Forms.Button button50;
        private System.Windows.Forms.Button button51;
        private System.Windows.Forms.Button button53;
        private System.Windows.Forms.Button btFoodStartTroop;
        private System.Windows.Forms.Button btUpHero;
        private System.Windows.Forms.Button btSearchHero;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button button44;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Button button48;
        private System.Windows.Forms.Button button49;
        private System.Windows.Forms.TextBox textBox1;
    }
}

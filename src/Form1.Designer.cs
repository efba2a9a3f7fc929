namespace DraneTro
{
    partial class Form1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.systemNotify = new System.Windows.Forms.NotifyIcon(this.components);
            this.SystemMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.新游戏ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.账号设置ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.检测最新版本ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关于ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.游戏支持ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.风云使用说明档ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助支持ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.webBrowser1 = new DraneTro.rControls.ExtendedWebBrowser();
            this.webBrowser2 = new DraneTro.rControls.ExtendedWebBrowser();
            this.webBrowser3 = new DraneTro.rControls.ExtendedWebBrowser();
            this.webBrowser4 = new DraneTro.rControls.ExtendedWebBrowser();
            this.webBrowser5 = new DraneTro.rControls.ExtendedWebBrowser();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssl = new System.Windows.Forms.ToolStripStatusLabel();
            this.SystemMenuStrip.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // systemNotify
            // 
            this.systemNotify.ContextMenuStrip = this.SystemMenuStrip;
            this.systemNotify.Icon = ((System.Drawing.Icon)(resources.GetObject("systemNotify.Icon")));
            this.systemNotify.Text = "热血风云";
            this.systemNotify.Visible = true;
            this.systemNotify.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.systemNotify_MouseDoubleClick);
            // 
            // SystemMenuStrip
            // 
            this.SystemMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.新游戏ToolStripMenuItem,
            this.账号设置ToolStripMenuItem,
            this.toolStripSeparator2,
            this.检测最新版本ToolStripMenuItem,
            this.关于ToolStripMenuItem,
            this.游戏支持ToolStripMenuItem,
            this.风云使用说明档ToolStripMenuItem,
            this.帮助支持ToolStripMenuItem,
            this.toolStripSeparator1,
            this.退出ToolStripMenuItem});
            this.SystemMenuStrip.Name = "contextMenuStrip1";
            this.SystemMenuStrip.Size = new System.Drawing.Size(161, 192);
            // 
            // 新游戏ToolStripMenuItem
            // 
            this.新游戏ToolStripMenuItem.Name = "新游戏ToolStripMenuItem";
            this.新游戏ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.新游戏ToolStripMenuItem.Text = "新游戏";
            this.新游戏ToolStripMenuItem.Click += new System.EventHandler(this.新游戏ToolStripMenuItem_Click);
            // 
            // 账号设置ToolStripMenuItem
            // 
            this.账号设置ToolStripMenuItem.Name = "账号设置ToolStripMenuItem";
            this.账号设置ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.账号设置ToolStripMenuItem.Text = "账号设置";
            this.账号设置ToolStripMenuItem.Click += new System.EventHandler(this.账号设置ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(157, 6);
            // 
            // 检测最新版本ToolStripMenuItem
            // 
            this.检测最新版本ToolStripMenuItem.Name = "检测最新版本ToolStripMenuItem";
            this.检测最新版本ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.检测最新版本ToolStripMenuItem.Text = "检测最新版本";
            this.检测最新版本ToolStripMenuItem.Click += new System.EventHandler(this.检测最新版本ToolStripMenuItem_Click);
            // 
            // 关于ToolStripMenuItem
            // 
            this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
            this.关于ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.关于ToolStripMenuItem.Text = "交流YY：5357009";
            this.关于ToolStripMenuItem.Click += new System.EventHandler(this.关于ToolStripMenuItem_Click);
            // 
            // 游戏支持ToolStripMenuItem
            // 
            this.游戏支持ToolStripMenuItem.Name = "游戏支持ToolStripMenuItem";
            this.游戏支持ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.游戏支持ToolStripMenuItem.Text = "游戏消息";
            this.游戏支持ToolStripMenuItem.Click += new System.EventHandler(this.游戏支持ToolStripMenuItem_Click);
            // 
            // 风云使用说明档ToolStripMenuItem
            // 
            this.风云使用说明档ToolStripMenuItem.Name = "风云使用说明档ToolStripMenuItem";
            this.风云使用说明档ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.风云使用说明档ToolStripMenuItem.Text = "风云使用说明档";
            this.风云使用说明档ToolStripMenuItem.Click += new System.EventHandler(this.风云使用说明档ToolStripMenuItem_Click);
            // 
            // 帮助支持ToolStripMenuItem
            // 
            this.帮助支持ToolStripMenuItem.Name = "帮助支持ToolStripMenuItem";
            this.帮助支持ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.帮助支持ToolStripMenuItem.Text = "帮助支持";
            this.帮助支持ToolStripMenuItem.Click += new System.EventHandler(this.帮助支持ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(157, 6);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.退出ToolStripMenuItem.Text = "退出";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(868, 560);
            this.tabControl1.TabIndex = 0;
            // 
            // webBrowser1
            // 
            this.webBrowser1.Location = new System.Drawing.Point(531, 12);
            this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.Size = new System.Drawing.Size(250, 21);
            this.webBrowser1.TabIndex = 6;
            this.webBrowser1.BeforeNewWindow += new System.EventHandler<DraneTro.rControls.WebBrowserExtendedNavigatingEventArgs>(this.webBrowser5_BeforeNewWindow);
            // 
            // webBrowser2
            // 
            this.webBrowser2.Location = new System.Drawing.Point(531, 39);
            this.webBrowser2.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser2.Name = "webBrowser2";
            this.webBrowser2.Size = new System.Drawing.Size(250, 21);
            this.webBrowser2.TabIndex = 7;
            this.webBrowser2.BeforeNewWindow += new System.EventHandler<DraneTro.rControls.WebBrowserExtendedNavigatingEventArgs>(this.webBrowser5_BeforeNewWindow);
            // 
            // webBrowser3
            // 
            this.webBrowser3.Location = new System.Drawing.Point(531, 66);
            this.webBrowser3.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser3.Name = "webBrowser3";
            this.webBrowser3.Size = new System.Drawing.Size(250, 21);
            this.webBrowser3.TabIndex = 8;
            this.webBrowser3.BeforeNewWindow += new System.EventHandler<DraneTro.rControls.WebBrowserExtendedNavigatingEventArgs>(this.webBrowser5_BeforeNewWindow);
            // 
            // webBrowser4
            // 
            this.webBrowser4.Location = new System.Drawing.Point(531, 93);
            this.webBrowser4.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser4.Name = "webBrowser4";
            this.webBrowser4.Size = new System.Drawing.Size(250, 21);
            this.webBrowser4.TabIndex = 9;
            this.webBrowser4.BeforeNewWindow += new System.EventHandler<DraneTro.rControls.WebBrowserExtendedNavigatingEventArgs>(this.webBrowser5_BeforeNewWindow);
            // 
            // webBrowser5
            // 
            this.webBrowser5.Location = new System.Drawing.Point(531, 120);
            this.webBrowser5.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser5.Name = "webBrowser5";
            this.webBrowser5.Size = new System.Drawing.Size(250, 21);
            this.webBrowser5.TabIndex = 10;
            this.webBrowser5.BeforeNewWindow += new System.EventHandler<DraneTro.rControls.WebBrowserExtendedNavigatingEventArgs>(this.webBrowser5_BeforeNewWindow);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.tssl});
            this.statusStrip1.Location = new System.Drawing.Point(0, 538);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(868, 22);
            this.statusStrip1.TabIndex = 11;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.Visible = false;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(300, 16);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(17, 17);
            this.toolStripStatusLabel1.Text = "...";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(173, 17);
            this.toolStripStatusLabel2.Text = "更新需要重启系统，请耐心等待";
            // 
            // tssl
            // 
            this.tssl.Name = "tssl";
            this.tssl.Size = new System.Drawing.Size(41, 17);
            this.tssl.Text = "正在更新";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(868, 560);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.webBrowser5);
            this.Controls.Add(this.webBrowser4);
            this.Controls.Add(this.webBrowser3);
            this.Controls.Add(this.webBrowser2);
            this.Controls.Add(this.webBrowser1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "热血风云";
            this.ShowInTaskbar = true;
            this.Text = "";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.LocationChanged += new System.EventHandler(this.Form1_LocationChanged);
            this.SystemMenuStrip.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.NotifyIcon systemNotify;
        private System.Windows.Forms.ContextMenuStrip SystemMenuStrip;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.ToolStripMenuItem 关于ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 退出ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem 账号设置ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem 新游戏ToolStripMenuItem;
        private DraneTro.rControls.ExtendedWebBrowser webBrowser1;
        private DraneTro.rControls.ExtendedWebBrowser webBrowser2;
        private DraneTro.rControls.ExtendedWebBrowser webBrowser3;
        private DraneTro.rControls.ExtendedWebBrowser webBrowser4;
        private DraneTro.rControls.ExtendedWebBrowser webBrowser5;
        private System.Windows.Forms.ToolStripMenuItem 帮助支持ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 检测最新版本ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 游戏支持ToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripMenuItem 风云使用说明档ToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel tssl;
    }
}

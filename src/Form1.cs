/*
 * Hosts up to five game client pages in a tab control. Each page pairs a GameControl with one of
 * five ExtendedWebBrowser instances that the designer places on the form; a browser's Tag of 0
 * marks it free and 1 marks it in use. Load reads a ConfigSystem, applies the hotkey and proxy
 * settings through ConfigReLoad, opens pages from the saved list, and queues a background update
 * check. Background work (update check, help dialog, version dialog, session polling) runs off the
 * UI thread and hands UI changes back with Invoke or BeginInvoke. A user close only minimizes or
 * hides the window; a real close goes through realClose, which sets _realClose before calling
 * Close.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Drawing;
using DraneTro.Command;
using DraneTro.rConfigs;
using DraneTro.Frm;
using System.Net;
using DraneTro.rControls;

namespace DraneTro
{
    internal partial class Form1 : aForm
    {
        /// <summary>
        /// Set only by realClose. Form1_FormClosing checks it, so a user-initiated close goes
        /// through only after the Exit menu item or a failed session check.
        /// </summary>
        bool _realClose = false;        //是否完全关闭的
        /// <summary>
        /// Created once in the constructor. Clicking it brings a hidden window back through
        /// PaoPaoFrm_Click.
        /// </summary>
        aFormPaoPao paopaofrm = null;   //气泡提示窗口
        /// <summary>
        /// Replaced on every ConfigReLoad. The old instance is unhooked and unregistered first, so
        /// only the newest registration stays active.
        /// </summary>
        public Hotkey hk;
        /// <summary>
        /// Background thread running loginScan. LoginStart starts it and loginStop aborts it.
        /// </summary>
        Thread myLoginThread;
        /// <summary>
        /// Saved by hk_OnHotkey just before hiding, so the next hotkey press or bubble click
        /// restores the same minimized, normal or maximized state.
        /// </summary>
        FormWindowState LastState;      //记录窗口最小化前一个状态

        public Form1()
        {
            // Must run first so the designer fields used below, and in every handler, exist.
            InitializeComponent();
            paopaofrm = new aFormPaoPao();
            paopaofrm.Click += new EventHandler(PaoPaoFrm_Click);
        }

        /// <summary>
        /// 更改系统热键
        /// </summary>
        public void ConfigReLoad(ConfigSystem mycs)
        {
            // Copies a ConfigSystem into global settings: it swaps the hotkey, copies the scan
            // flags into AD and checks the proxy. An exception is shown in a message box and
            // leaves the settings after the failing step unapplied.
            try
            {
                // Detaches the previous Hotkey first. Otherwise its handler would still fire and
                // its registration would remain alongside the new one.
                if (hk != null)
                {
                    hk.OnHotkey -= new HotkeyEventHandler(hk_OnHotkey);
                    hk.UnregisterHotkeys();
                }
                AD.DailiEnabled = mycs.DailiEnabled;

                //是否通过了代理验证
                bool pass = !AD.DailiEnabled;

                BasePub.isTest = mycs.IsTest;
                // The new Hotkey is bound to this form's window handle. The stored integer is cast
                // straight to Keys and registered with no modifier flags.
                hk = new Hotkey(this.Handle);
                hk.UnregisterHotkeys();
                hk.RegisterHotkey((Keys)mycs.Hotkey, Hotkey.KeyFlags.NONE);
                hk.OnHotkey += new HotkeyEventHandler(hk_OnHotkey);

                // Each scan flag is copied one-to-one from the config into the matching AD static.
                AD.SACN_KEJI = mycs.ScanKeJi;
                AD.SACN_WARBOOK = mycs.ScanWarBook;
                AD.SACN_WARING = mycs.ScanWaring;
                AD.SACN_ATTROOP = mycs.ScanAutoTroop;
                AD.SACN_INSOILDER = mycs.ScanInqueueSoilder;
                AD.SACN_BUILD = mycs.ScanBuild;

                //校验代理
                string mymessg;
                int myloginmodel;
                // pass starts as the inverse of DailiEnabled, so a disabled proxy counts as passed
                // and skips checking. AD.Daili is only refreshed inside this branch, so with the
                // proxy disabled it keeps whatever value it had before.
                if (!pass)
                {

                    AD.Daili = mycs.Daili;
                    // Only the boolean result matters here; the message and login-mode outputs of
                    // IsProxyFormat are discarded.
                    pass = ConfigSystemFrm.IsProxyFormat(AD.Daili, out mymessg, out myloginmodel);
                }

                // A badly formatted proxy is switched off rather than kept, and the user is asked
                // to configure it again.
                if (!pass)
                {
                    AD.DailiEnabled = false;
                    MessageBox.Show("代理服务器配置错误，请重新配置");
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 获取屏幕宽
        /// </summary>
        public static int getScreenWidth()
        {
            // Uses the full bounds of the primary screen, not its working area, so the taskbar is
            // included in the width.
            int screenWidth = 0;
            Rectangle tRectangle = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            screenWidth = tRectangle.Width;
            return screenWidth;
        }
        /// <summary>
        /// 定时向服务器校验登录会话，会话失效时关闭程序
        /// </summary>
        private void loginScan(object state)
        {
            //已等待的次数，每次10秒
            int count = 0;

            //本轮校验需要等待的次数，逐步放大
            int interval = 0;

            remoting objn;
            remoting.ResClass objp;
            int retInt;

            // Ticks every 10 seconds, and count must reach interval before a check runs. interval
            // starts at 0, so the first check comes after one tick. The interval then steps
            // through 3, 6, 12, 30, 60 and 120 ticks, giving gaps of 30 s, 1 min, 2 min, 5 min, 10
            // min, and then 20 min for good, since 120 has no successor.
            while (true)
            {
                Thread.Sleep(1000 * 10);
                count += 1;
                if (count < interval) continue;
                count = 0;

                if (interval == 0) interval = 3;
                else if (interval == 3) interval = 6;
                else if (interval == 6) interval = 12;
                else if (interval == 12) interval = 30;
                else if (interval == 30) interval = 60;
                else if (interval == 60) interval = 120;

                // The inner loop retries sca every 10 seconds until it succeeds. While it retries,
                // the outer schedule does not advance.
                try
                {
                    //通信失败时每10秒重试
                    while (true)
                    {
                        objn = new remoting();
                        if (objn.sca(PublicClass.passport, out objp)) break;
                        Thread.Sleep(1000 * 10);
                    }

                    retInt = 0;
                    // An unparsable p3 leaves retInt at 0, which is then compared against the
                    // stored session value.
                    int.TryParse(objp.p3, out retInt);

                    //是否被重登？
                    if (objp.p2 == "" || retInt != PublicClass.FY_ssesion)
                    {
                        // The session is treated as lost when p2 is empty or p3 differs from
                        // PublicClass.FY_ssesion. The status bar switches to the update banner,
                        // and six seconds later realClose shuts the form. Both steps use
                        // BeginInvoke because this loop runs on a background thread. Any exception
                        // is swallowed and polling continues.
                        Thread.Sleep(1000);
                        this.BeginInvoke(new Action(bfNewUpdatePack));
                        Thread.Sleep(1000 * 6);
                        this.BeginInvoke(new Action(realClose));
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// Aborts the polling thread only while it is alive. The field is cleared only in that
        /// case, and any error is ignored.
        /// </summary>
        private void loginStop()
        {
            try
            {
                if (myLoginThread != null)
                {
                    if (myLoginThread.IsAlive)
                    {
                        myLoginThread.Abort();
                        myLoginThread = null;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Stops any earlier poller so that at most one runs. The new thread is a background
        /// thread, so it does not keep the process alive after the form closes.
        /// </summary>
        private void LoginStart()
        {

            loginStop();
            myLoginThread = new Thread(new ParameterizedThreadStart(loginScan));
            myLoginThread.IsBackground = true;
            myLoginThread.Start();
        }
        /// <summary>
        /// The flag must be set before Close, or Form1_FormClosing would cancel the close as an
        /// ordinary user close.
        /// </summary>
        private void realClose()
        {
            _realClose = true;
            this.Close();
        }
        #region 系统事件1-最左上角图标


        /// <summary>
        /// A user close without the flag is cancelled. From Normal or Maximized it minimizes, and a
        /// second close while minimized hides the window, leaving only the tray icon. Other close
        /// reasons, such as the Application.Exit in UpdateResult, pass straight through. Once a
        /// close is not cancelled, every GameControl on every page gets ControlClose before the
        /// form goes away.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            //用户关闭时只最小化或隐藏窗口
            if (e.CloseReason == CloseReason.UserClosing && !_realClose)
            {
                e.Cancel = true;
                if (WindowState == FormWindowState.Maximized || WindowState == FormWindowState.Normal)
                {
                    WindowState = FormWindowState.Minimized;
                }
                else if (WindowState == FormWindowState.Minimized)
                {
                    this.Visible = false;
                }
            }
            if (e.Cancel) return;

            foreach (TabPage item in tabControl1.TabPages)
            {
                foreach (Control c in item.Controls)
                {
                    if (!(c is GameControl)) continue;
                    (c as GameControl).ControlClose();
                }
            }
        }
        /// <summary>
        /// 手动退出
        /// </summary>
        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tray Exit item is the user's way past the minimize-on-close behaviour.
            realClose();
        }


        /// <summary>
        /// 双击系统图标
        /// </summary>
        private void systemNotify_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            //切换窗口的显示
            this.Visible = !this.Visible;
            // Hiding stops here. Showing a minimized window maximizes it rather than restoring its
            // earlier state.
            if (!this.Visible) return;
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Maximized;
            }
        }
        #endregion
        /// <summary>
        /// The order of steps is: connection string, config read, hotkey and proxy via
        /// ConfigReLoad, pages, then the background version check. Any exception is shown, and the
        /// remaining steps are skipped.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                InitDataConnection();

                ConfigSystem mycs;
                mycs = new ConfigSystem();
                mycs.ConfigIni();
                ConfigReLoad(mycs);

                // An empty saved list still opens one blank page with passport 0. Otherwise at
                // most the first five entries are opened, matching the five browsers, and NewPanel
                // may refuse some of these under its own limit.
                if (mycs.list.Count == 0)
                {
                    NewPanel(new ConfigSystem.PageParmeter(0, "", "", "", false, false));
                }
                else
                {
                    for (int i = 0; i < mycs.list.Count; i++)
                    {
                        if (i >= 5) break;
                        NewPanel(mycs.list[i]);
                    }
                }

                Checkversion();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void InitDataConnection()
        {
            try
            {
                // Errors are reported here and not rethrown, so Form1_Load continues without a
                // connection string.
                DBOpration.IniConncectionString("Data.dat|DB_PASSWORD");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 系统2
        /// </summary>
        private void NewPanel(ConfigSystem.PageParmeter cspp)
        {
            int people;
            ExtendedWebBrowser pnFlashServer;

            // people is the page limit. It is 5 unless loginmodel is 1; then FY_type 0 or 1 gives
            // 1, 2 gives 2, 3 gives 3, 5 gives 5, and any other value, such as 4, gives 0, which
            // blocks every new page. Over the limit this method returns silently, unlike the New
            // Game menu handler.
            people = 5;
            if (PublicClass.loginmodel == 1)
            {
                if (PublicClass.FY_type == 0 || PublicClass.FY_type == 1)
                {
                    people = 1;
                }
                else if (PublicClass.FY_type == 2)
                {
                    people = 2;
                }
                else if (PublicClass.FY_type == 3)
                {
                    people = 3;
                }
                else if (PublicClass.FY_type == 5)
                {
                    people = 5;
                }
                else
                {
                    people = 0;
                }
            }
            if (tabControl1.TabPages.Count >= people) return;

            //取一个空闲的浏览器
            if (AP.INT(webBrowser1.Tag) == 0)
            {
                pnFlashServer = webBrowser1;
            }
            else if (AP.INT(webBrowser2.Tag) == 0)
            {
                pnFlashServer = webBrowser2;
            }
            else if (AP.INT(webBrowser3.Tag) == 0)
            {
                pnFlashServer = webBrowser3;
            }
            else if (AP.INT(webBrowser4.Tag) == 0)
            {
                pnFlashServer = webBrowser4;
            }
            else if (AP.INT(webBrowser5.Tag) == 0)
            {
                pnFlashServer = webBrowser5;
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("客户端最大数量限制，不能创建新的客户端。");
                return;
            }

            System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage();
            // The tab caption shows the passport until a state change of type 1 replaces it.
            page.Text = "客户端 " + cspp.passport.ToString();
            System.Windows.Forms.Button btnViewChange = new System.Windows.Forms.Button();
            btnViewChange.Name = "btn";
            btnViewChange.BackColor = System.Drawing.Color.Green;
            btnViewChange.ForeColor = System.Drawing.Color.White;
            btnViewChange.Text = "切换";
            tabControl1.TabPages.Add(page);
            page.Controls.Add(pnFlashServer);
            pnFlashServer.Tag = 1;
            // The GameControl is added to the page, refreshes its ads, and then receives the page
            // settings and its browser through OpenPanel.
            GameControl rControl = new GameControl();
            page.Controls.Add(rControl);
            rControl.ADLinkFlash();
            rControl.OpenPanel(cspp, pnFlashServer);
            // A black panel, 1030 pixels wide and docked to the right, sits behind the browser.
            // The browser is also 1030 wide and is placed against the right edge by ReSetView.
            System.Windows.Forms.Panel pn = new System.Windows.Forms.Panel();
            pn.BackColor = System.Drawing.Color.Black;
            pn.Height = this.Height;
            pn.Dock = System.Windows.Forms.DockStyle.Right;
            pn.Width = 1030;
            page.Controls.Add(pn);
            page.Controls.Add(btnViewChange);
            pnFlashServer.Visible = true;
            // SetPageView later finds controls on the page by type, so each page holds exactly one
            // GameControl, one Button and one browser; the Panel is not matched by any of its type
            // checks. SizeChanged re-runs the layout whenever the page is resized.
            ReSetView(pnFlashServer, rControl, btnViewChange);
            btnViewChange.Click += new EventHandler(btn_Click);
            rControl.OnStateChaned += new GameControl.StateChange(gameControl1_OnStateChaned);
            page.SizeChanged += new EventHandler(page_SizeChanged);
        }


        /// <summary>
        /// 移除页面
        /// </summary>
        private void DisposePanel(TabPage tp)
        {

            // Unhooks the page's handlers, closes its GameControl, and returns the browser to the
            // pool: hidden, Tag 0, stopped and pointed at a fixed page. The browser is removed
            // from the page before tp.Dispose, so the designer-owned browser is not disposed along
            // with the page.
            ExtendedWebBrowser rsWeb;
            Button btnView;
            GameControl rControl;

            tp.SizeChanged -= new EventHandler(page_SizeChanged);
            foreach (Control item in tp.Controls)
            {
                if (item is GameControl)
                {
                    rControl = item as GameControl;
                    rControl.OnStateChaned -= new GameControl.StateChange(gameControl1_OnStateChaned);
                    rControl.ControlClose();
                }
                else if (item is Button)
                {
                    btnView = item as Button;
                    btnView.Click -= new EventHandler(btn_Click);
                }
                else if (item is ExtendedWebBrowser)
                {
                    rsWeb = item as ExtendedWebBrowser;
                    rsWeb.Visible = false;
                    rsWeb.Tag = 0;
                    rsWeb.Stop();
                    rsWeb.Navigate("http://rs.17roco.qq.com/");
                    tp.Controls.Remove(rsWeb);
                }
            }
            tp.Dispose();

        }

        /// <summary>
        /// 账号设置
        /// </summary>
        private void 账号设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only an OK result reapplies settings, and it uses the dialog's cs object.
            using (ConfigSystemFrm frm = new ConfigSystemFrm())
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    ConfigReLoad(frm.cs);
                }
            }
        }
        #region 客户端操作2-切换页面
        /// <summary>
        /// 切换
        /// </summary>
        private void btn_Click(object sender, EventArgs e)
        {
            // The button's parent must be a TabPage. Any other sender or parent is ignored.
            Button btn;
            TabPage tp;

            btn = sender as Button;

            if (btn == null) return;
            tp = btn.Parent as TabPage;
            if (tp == null) return;
            SetPageView(tp);
        }
        /// <summary>
        /// Passes change as false, so a resize redoes the layout without toggling the GameControl.
        /// </summary>
        private void page_SizeChanged(object sender, EventArgs e)
        {
            TabPage tp;
            tp = sender as TabPage;
            if (tp == null) return;
            SetPageView(tp, false);
        }
        /// <summary>
        /// 切换页面大小
        /// </summary>
        private void SetPageView(TabPage tpage, bool change = true)
        {
            // Finds the page's GameControl, Button and WebBrowser, lays them out again, and when
            // change is true flips the GameControl's visibility. The button reads 收起 while the
            // GameControl is hidden and 切换 while it is shown.
            GameControl plUser = null;
            System.Windows.Forms.Button btnViewChange = null;
            System.Windows.Forms.WebBrowser plGame = null;

            foreach (Control item in tpage.Controls)
            {
                if (item is GameControl)
                {
                    plUser = item as GameControl;
                }
                else if (item is System.Windows.Forms.Button)
                {
                    btnViewChange = item as System.Windows.Forms.Button;
                }
                else if (item is System.Windows.Forms.WebBrowser)
                {
                    plGame = item as System.Windows.Forms.WebBrowser;
                }
            }
            // Nothing happens if any of the three controls is missing, for example after the
            // browser has been removed from the page.
            if (plUser == null || btnViewChange == null || plGame == null)
            {
                return;
            }

            ReSetView(plGame, plUser, btnViewChange);
            if (!change) return;

            plUser.Visible = !plUser.Visible;
            if (!plUser.Visible)
            {
                btnViewChange.Text = "收起";
            }
            else
            {
                btnViewChange.Text = "切换";
            }
        }

        /// <summary>
        /// 重新设置界面
        /// </summary>
        private void ReSetView(System.Windows.Forms.WebBrowser plGame, GameControl plUser, System.Windows.Forms.Button btnViewChange)
        {

            // The browser gets a fixed 1030×620 size at the top-right: Left is the form Width
            // minus 1030. A form 1200 wide puts it at x=170, and a form narrower than 1030 gives a
            // negative Left, so the browser's left part lies off the page.
            btnViewChange.Location = new System.Drawing.Point(39, 6);
            btnViewChange.Size = new System.Drawing.Size(80, 29);
            if (plGame != null) plGame.BringToFront();

            plGame.Height = 620;
            plGame.Width = 1030;
            plGame.Top = 0;
            plGame.Left = this.Width - 1030;

            plUser.Top = 0;
            plUser.Left = 0;
            // Each BringToFront lifts its control above the last, so the order ends with the
            // button on top, then the GameControl, then the browser.
            plUser.BringToFront();
            btnViewChange.BringToFront();

            // The GameControl's panel height follows the form's outer height, not the page height.
            plUser.SetPanSize(this.Height);
        }
        #endregion

        /// <summary>
        /// 退出
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the poller and releases the hotkey. The tray icon is hidden before it is
            // disposed, so it does not stay behind in the notification area.
            loginStop();
            try
            {
                if (hk != null)
                {
                    hk.OnHotkey -= new HotkeyEventHandler(hk_OnHotkey);
                    hk.UnregisterHotkeys();
                    hk.UnregisterHotkeys();
                }
            }
            catch { }
            systemNotify.Visible = false;
            systemNotify.Dispose();
        }
        /// <summary>
        /// 会话提示语变更，关闭会话
        /// </summary>
        private void gameControl1_OnStateChaned(object sender, int type, string str)
        {
            GameControl rs;
            TabPage tp;

            // Only GameControls that sit directly on a TabPage are handled. Type 0 does nothing,
            // type 1 renames the tab, type 2 removes and disposes the page, and any other type is
            // ignored.
            rs = sender as GameControl;
            if (rs == null) return;
            if (!(rs.Parent is System.Windows.Forms.TabPage)) return;
            tp = rs.Parent as System.Windows.Forms.TabPage;
            switch (type)
            {
                case 0:
                    //当前状态 可直接执行命令
                    break;
                case 1:
                    //设定标题
                    tp.Text = str;

                    break;

                // Before the selected page is removed, a neighbour is selected: index 0 moves to
                // 1, and any other index moves to the previous one; for example, removing the
                // selected tab at index 2 selects index 1. When it is the only page, focus goes to
                // tabControl1 instead.
                case 2:
                    //移除！先选中留下的页，只剩这一页时焦点交给 tabControl1
                    if (tabControl1.TabPages.Count == 1) tabControl1.Focus();
                    else if (tabControl1.SelectedTab == tp) tabControl1.SelectedIndex = tabControl1.SelectedIndex == 0 ? 1 : tabControl1.SelectedIndex - 1;
                    tabControl1.TabPages.Remove(tp);
                    DisposePanel(tp);
                    break;
                default:
                    break;
            }
        }
        #region 系统事件2-窗口位置
        /// <summary>
        /// 记录窗口位置
        /// </summary>
        private void Form1_LocationChanged(object sender, EventArgs e)
        {
            // Stores X and Y in AD on every move.
            Point mypoint = this.Location;
            AD.LocationX = mypoint.X;

            mypoint = this.Location;
            AD.LocationY = mypoint.Y;
        }
        #endregion
        #region 功能2-窗口热键
        #region 监听热键  新游戏
        private void 新游戏ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the same limit table as NewPanel, but here a full set, or a limit of 0, is
            // reported to the user. Unlike the pages opened at load, this blank page passes true
            // as its last flag.
            int count;
            count = 5;
            if (PublicClass.loginmodel == 1)
            {
                if (PublicClass.FY_type == 0 || PublicClass.FY_type == 1)
                {
                    count = 1;
                }
                else if (PublicClass.FY_type == 2)
                {
                    count = 2;
                }
                else if (PublicClass.FY_type == 3)
                {
                    count = 3;
                }
                else if (PublicClass.FY_type == 5)
                {
                    count = 5;
                }
                else
                {
                    count = 0;
                }
            }
            if (tabControl1.TabPages.Count >= count)
            {
                MessageBox.Show(count == 0 ? "存在未知授权类型" : "客户端最大数量限制，不能创建新的客户端。");
                return;
            }
            NewPanel(new ConfigSystem.PageParmeter(0, "", "", "", false, true));
        }
        /// <summary>
        /// Toggles the whole application's visibility. Hiding removes both the window and the tray
        /// icon, so only the hotkey brings them back. The window state is saved first so it can be
        /// restored.
        /// </summary>
        void hk_OnHotkey(int HotKeyID)
        {
            if (this.Visible)
            {
                LastState = this.WindowState;
                this.Visible = false;
                systemNotify.Visible = false;
                return;
            }
            this.Visible = true;
            systemNotify.Visible = true;
            this.BringToFront();
            this.WindowState = LastState;
        }
        #endregion
        #region 气泡窗口
        /// <summary>
        /// Only acts while the window is hidden. A saved Minimized state is raised to Normal so the
        /// window actually appears.
        /// </summary>
        private void PaoPaoFrm_Click(object sender, EventArgs e)
        {
            if (this.Visible) return;
            this.Visible = true;
            systemNotify.Visible = true;
            this.BringToFront();
            this.WindowState = LastState;
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
        }
        #endregion
        #endregion
        #region 关于和检测
        private void 关于ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the page in the default browser found by getDefwebBrowserStr.
            aDialogHelp.OpenURL(aDialogHelp.getDefwebBrowserStr(), "http://txb.elvibex.com/joinm/qunf.aspx");
        }
        /// <summary>
        /// Shared by all five browsers. Pop-up windows are cancelled, and their URL is loaded in
        /// the same browser instead.
        /// </summary>
        private void webBrowser5_BeforeNewWindow(object sender, WebBrowserExtendedNavigatingEventArgs e)
        {
            //屏蔽弹出窗口
            e.Cancel = true;
            ExtendedWebBrowser browser = (ExtendedWebBrowser)sender;
            browser.Navigate(e.Url);
        }

        private void 帮助支持ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The worker disables the item while it runs and enables it again when it finishes, so
            // repeated clicks in that time are ignored.
            if (!帮助支持ToolStripMenuItem.Enabled) return;
            ThreadPool.QueueUserWorkItem(ZhanzhuUpdate_Thread);
        }




        private void 检测最新版本ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same pattern as the help item: the worker disables this item until its dialog
            // closes.
            if (!检测最新版本ToolStripMenuItem.Enabled) return;
            ThreadPool.QueueUserWorkItem(VersionCheck_Parameter);
        }
        /// <summary>
        /// 检测版本更新
        /// </summary>
        private void VersionCheck(string verStr)
        {
            // The text goes into FormVersion's textBox1 as built by VersionCheck_Parameter,
            // including its <br> markup.
            using (FormVersion fver = new FormVersion())
            {
                fver.textBox1.Text = verStr;
                fver.ShowDialog(this);
            }
        }
        /// <summary>
        /// 帮助说明
        /// </summary>
        private void ZhanzhuCheck(List<string> myzhanz)
        {

            // Shows aDialogHelp modally. A failure to create or show it is reported in a message
            // box.
            try
            {
                using (aDialogHelp frm = new aDialogHelp())
                {
                    frm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 游戏支持
        /// </summary>
        private void 游戏支持ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the page in the default browser.
            aDialogHelp.OpenURL(aDialogHelp.getDefwebBrowserStr(), "http://txb.elvibex.com/2011guide.aspx");
        }
        #region 更新补丁包
        /// <summary>
        /// Downloads the patch to temp.rar in the current directory, reading 1014-byte chunks. It
        /// returns true only for a 200 response with at least 800000 bytes read; the content length
        /// itself is not checked against the bytes received. Exceptions are shown and return false.
        /// </summary>
        private bool loadUpdatePack(string newFilurl)
        {
            const int inBagPaketTime = 1014;
            try
            {
                //本地文件流
                FileStream fs = new FileStream("temp.rar", FileMode.Create);

                //连接包下载地址
                HttpWebRequest webrequest;
                //响应流
                HttpWebResponse webRee;
                Stream s;

                long fileExactT;
                int tcount;
                int tcount_;
                int haveread;
                int fileByteCount;
                byte[] Node;

                webrequest = (HttpWebRequest)WebRequest.Create(newFilurl);
                // Sends a fixed User-Agent and uses the download URL itself as the Referer.
                webrequest.UserAgent = "NetSpider-RS;";
                webrequest.Referer = newFilurl;
                webRee = (HttpWebResponse)webrequest.GetResponse();

                //一定要是200
                if (webRee.StatusCode != HttpStatusCode.OK) return false;

                fileExactT = webRee.ContentLength;
                // UpdateProcess(0,0) shows the status strip, and (-1, tcount) then sets the bar
                // maximum. Invoke is used because this runs on the update worker thread.
                if (!this.IsDisposed) this.Invoke(new Action<int, int>(UpdateProcess), 0, 0);
                // tcount is the expected number of full chunks; for example, 2,028,000 bytes /
                // 1014 gives 2000.
                tcount = Convert.ToInt32(fileExactT / inBagPaketTime);
                if (!this.IsDisposed) this.Invoke(new Action<int, int>(UpdateProcess), -1, tcount);

                s = webRee.GetResponseStream();
                haveread = 0;
                Node = new byte[inBagPaketTime];

                // 开始接收数据
                fileByteCount = s.Read(Node, 0, Node.Length);
                while (fileByteCount > 0)
                {
                    haveread += fileByteCount;

                    //保存下载的内容
                    fs.Write(Node, 0, fileByteCount);
                    fileByteCount = s.Read(Node, 0, Node.Length);

                    // Progress is reported after each chunk while the chunks read stay at or below
                    // tcount. If the body runs longer than announced, reporting stops but the
                    // bytes are still written.
                    if (haveread / inBagPaketTime > tcount) continue;

                    //状态刷新
                    tcount_ = haveread / inBagPaketTime;
                    if (!this.IsDisposed) this.Invoke(new Action<int, int>(UpdateProcess), tcount, tcount_);
                }
                s.Close();
                fs.Close();
                webRee.Close();
                return haveread >= 800000;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }

        }
        #endregion
        #region 检测现在版本与服务器上
        /// <summary>
        /// 检测现在版本与服务器上的最新版本
        /// </summary>
        private void Checkversion()
        {
            try
            {
                // Only queues the work; UpdateCheck_Thread does the server call and any download.
                ThreadPool.QueueUserWorkItem(UpdateCheck_Thread);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// 更新进度条
        /// </summary>
        private void UpdateProcess(int maxcount, int process)
        {
            // maxcount is a code. 0 shows the strip at 0%, -1 sets the maximum to process, any
            // positive value updates the bar, and anything below -1 (UpdateCheck_Thread sends -2)
            // hides the strip. For example, process 500 with maximum 2000 shows 500/2000 25%.
            // Exceptions are swallowed.
            try
            {
                if (maxcount == 0)
                {
                    //开始下载，显示状态栏
                    statusStrip1.Visible = true;
                    toolStripProgressBar1.Value = 0;
                    toolStripStatusLabel1.Text = string.Format("{0}/{1} {2}%", 0, 100, 0);
                }
                else if (maxcount == -1)
                {
                    //设定进度条最大值
                    toolStripProgressBar1.Maximum = process;
                    toolStripProgressBar1.Value = 0;
                }
                else if (maxcount >= -1)
                {
                    // Values above the maximum are skipped, so the bar and label keep their last
                    // in-range reading.
                    if (process <= toolStripProgressBar1.Maximum)
                    {
                        toolStripProgressBar1.Value = process;
                        toolStripStatusLabel1.Text = string.Format("{0}/{1} {2}%", process, toolStripProgressBar1.Maximum, process * 100 / toolStripProgressBar1.Maximum);
                    }
                }
                else
                {
                    //结束，隐藏状态栏
                    statusStrip1.Visible = false;
                    toolStripProgressBar1.Value = 0;
                }
            }
            catch { }
        }
        #endregion



        /// <summary>
        /// 游戏攻略和新闻
        /// </summary>		
        private void 风云使用说明档ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the guide in the default browser; errors are shown rather than thrown.
                aDialogHelp.OpenURL(aDialogHelp.getDefwebBrowserStr(), "http://txb.elvibex.com/2011pc/read.aspx");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 更新补丁前，将板块加载为 更新中
        /// </summary>
        private void bfNewUpdatePack()
        {
            // Turns the status strip into a single red message by hiding the progress bar and the
            // second label. loginScan calls it just before realClose.
            tssl.ForeColor = System.Drawing.Color.Red;
            tssl.Text = "下载补丁、更新程序补丁中，请耐心等待";
            toolStripProgressBar1.Visible = false;
            statusStrip1.Visible = true;
            toolStripStatusLabel2.Visible = false;
        }

        /// <summary>
        /// 显示帮助支持
        /// </summary>
        private void ZhanzhuUpdate_Thread(object x)
        {
            // Disables the menu item, shows the help dialog, and re-enables the item in finally,
            // each through Invoke. Invoke blocks this worker until the modal dialog closes. If
            // anything throws, showing the dialog is attempted once more.
            Action onwork = null;
            Action donthing = null;
            try
            {
                if (!this.IsDisposed)
                {
                    if (onwork == null) onwork = new Action(b帮助支持ToolStripMenuItem);
                    this.Invoke(onwork);
                }
                if (!this.IsDisposed)
                {
                    this.Invoke(new Action<List<string>>(ZhanzhuCheck), new List<string>());
                }
            }
            catch (Exception)
            {
                if (!this.IsDisposed)
                {
                    this.Invoke(new Action<List<string>>(ZhanzhuCheck), new List<string>());
                }
            }
            finally
            {
                if (!this.IsDisposed)
                {
                    if (donthing == null) donthing = new Action(e帮助支持ToolStripMenuItem);
                    this.Invoke(donthing);
                }
            }
        }
        /// <summary>
        /// Target for Invoke from ZhanzhuUpdate_Thread, so the menu change happens on the UI
        /// thread.
        /// </summary>
        private void b帮助支持ToolStripMenuItem()
        {
            帮助支持ToolStripMenuItem.Enabled = false;
        }
        private void e帮助支持ToolStripMenuItem()
        {
            帮助支持ToolStripMenuItem.Enabled = true;
        }




        /// <summary>
        /// Builds the text for the version dialog: local version, whether BasePub.newVersion is
        /// newer, the update addresses and an ad block. It disables the menu item while working.
        /// BasePub.newVersion and updateUrl are the values that UpdateCheck_Thread stores from the
        /// server.
        /// </summary>
        private void VersionCheck_Parameter(object x)
        {
            string ver;
            Action onwork = null;
            Action donthing = null;
            string verString;

            ver = BasePub.curVersion;
            try
            {
                verString = "本地版本|";
                verString += string.Format("{0}<br>", ver);

                if (!this.IsDisposed)
                {
                    if (onwork == null) onwork = new Action(b检测最新版本ToolStripMenuItem);
                    this.Invoke(onwork);
                }

                // A positive result from CompareToVersion is treated as the server version being
                // newer than the local one.
                if (remoting.CompareToVersion(BasePub.newVersion, ver) > 0)
                {
                    verString += "最新版本<br>";
                }
                else
                {
                    verString += "已是最新版本<br>";
                }

                verString += string.Format("更新内容：{0}<br>", BasePub.newVersion);
                verString += string.Format("服务器更新补丁文件 {0} 」<br>", BasePub.updateUrl);
                verString += string.Format("天天卡官方更新地址 {0} 」<br>", BasePub.downaddr);
                verString += string.Format("<hr width=450>广告：<br><span style='width:500px; height:350px'>{0}</span>", @"<a href=""http://txb.elvibex.com/sdb-zhuzhan/3600_1006_all_yp.aspx""><IMG src=""http://sdb-txb.elvibex.com/s-ad-image/sdb-zz-3600-1006-all.gif"" border=0></a>");
                verString += "<br>通战神脚本更新软件目前共有<strong>　个用户</strong>！";
                verString += "<br>天天卡骡卡天天赚钱！";
                verString += "<br>新号指导代刷等服务专业国内最强！";


                if (!this.IsDisposed)
                {
                    this.Invoke(new Action<string>(VersionCheck), verString);
                }
            }
            catch (Exception EX)
            {
                // On an error, the exception message is shown in the same version dialog instead
                // of the built text.
                if (!this.IsDisposed)
                {
                    this.Invoke(new Action<string>(VersionCheck), EX.Message);
                }
            }
            finally
            {
                // Always re-enables the menu item unless the form is already disposed.
                if (!this.IsDisposed)
                {
                    if (donthing == null) donthing = new Action(e检测最新版本ToolStripMenuItem);
                    this.Invoke(donthing);
                }

            }

        }
        private void b检测最新版本ToolStripMenuItem()
        {
            检测最新版本ToolStripMenuItem.Enabled = false;
        }
        private void e检测最新版本ToolStripMenuItem()
        {
            检测最新版本ToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// 向服务器取最新版本，需要时下载更新补丁
        /// </summary>
        private void UpdateCheck_Thread(object x)
        {
            // Asks the server for version data through sv and stores the version, patch URL and
            // five ad values in BasePub. If the returned version is non-empty and newer, it asks
            // the user on the UI thread, downloads the patch here on the worker thread, and then
            // hands the result back to the UI thread. All exceptions are swallowed.
            string tips;
            string ver;
            remoting objremot;
            UpdateInfo info;
            UpdateResult result;

            tips = "";
            ver = BasePub.curVersion;
            try
            {
                info = new UpdateInfo();
                info.owner = this;
                // pubLoginLock is cleared at the start and again in finally, so it is empty once
                // this method ends, however it exits.
                PublicClass.pubLoginLock = "";
                info.rs = null;
                objremot = new remoting();
                if (objremot.sv("", out info.rs))
                {
                    BasePub.newVersion = info.rs.p1;
                    BasePub.updateUrl = info.rs.p2;
                    BasePub.AD1 = info.rs.pa1;
                    BasePub.AD2 = info.rs.pa2;
                    BasePub.AD3 = info.rs.pa3;
                    BasePub.AD4 = info.rs.pa4;
                    BasePub.AD5 = info.rs.pa5;

                    //刷新广告
                    try
                    {
                        // ADLinkFlash is called for every open GameControl after the BasePub ad
                        // values are refreshed. Failures here are ignored so the version check can
                        // continue.
                        foreach (TabPage item in tabControl1.TabPages)
                        {
                            foreach (Control c in item.Controls)
                            {
                                if (!(c is GameControl)) continue;
                                (c as GameControl).ADLinkFlash();
                            }
                        }
                    }
                    catch { }

                    if (info.rs.p1 != "")
                    {
                        if (remoting.CompareToVersion(info.rs.p1, ver) > 0 && info.rs.p3.Trim().ToLower().IndexOf("") == 0)
                        {
                            result = new UpdateResult();
                            result.info = info;
                            // tips is empty, so the prompt carries only the version. The answer
                            // comes back through Invoke and decides whether to download.
                            result.flag = (bool)this.Invoke(new Func<string, string, bool>(info.AskUpdate), info.rs.p1, tips);
                            if (result.flag)
                            {
                                result.flag = loadUpdatePack(info.rs.p3);
                                this.Invoke(new Action<bool, string>(result.AfterDownload), result.flag, tips);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                PublicClass.pubLoginLock = "";
                if (!this.IsDisposed)
                {
                    // -2 falls into the hide branch of UpdateProcess, so the status strip is
                    // hidden whether or not a download happened.
                    this.Invoke(new Action<int, int>(UpdateProcess), -2, 0);
                }
            }
        }

        /// <summary>
        /// 服务器返回的版本信息
        /// </summary>
        private sealed class UpdateInfo
        {
            /// <summary>
            /// Carries the server response and the owning form from the worker thread into the
            /// prompt shown on the UI thread.
            /// </summary>
            public remoting.ResClass rs;
            public Form1 owner;

            /// <summary>
            /// 询问是否下载更新
            /// </summary>
            public bool AskUpdate(string n, string m)
            {
                // The prompt text is m followed by rs.p1. Only No returns false.
                if (MessageBox.Show(owner, m + "" + rs.p1 + "", "提示", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// 更新包下载结果
        /// </summary>
        private sealed class UpdateResult
        {
            /// <summary>
            /// Set from loadUpdatePack's result before AfterDownload runs. AfterDownload reads this
            /// field to choose its branch.
            /// </summary>
            public UpdateInfo info;
            public bool flag;

            /// <summary>
            /// 下载结束后启动更新程序
            /// </summary>
            public void AfterDownload(bool n, string m)
            {
                System.Diagnostics.ProcessStartInfo awork;

                // Both branches ask a Yes/No question, and only Yes goes on to start the updater.
                // With these two buttons, "not No" and "Yes" are the same answer.
                if (!flag)
                {
                    if (MessageBox.Show(info.owner, m + "", "提示", MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                    {
                        return;
                    }
                }
                else
                {
                    if (MessageBox.Show(info.owner, m + "", "提示", MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                    {
                        return;
                    }
                }

                awork = new System.Diagnostics.ProcessStartInfo();
                // The relative path is resolved against the current working directory.
                awork.FileName = "rexe/plus_update/C_Update.exe";
                System.Diagnostics.Process.Start(awork);
                // Application.Exit closes the form with a close reason other than UserClosing, so
                // Form1_FormClosing does not cancel it.
                Application.Exit();
            }
        }
    }
}

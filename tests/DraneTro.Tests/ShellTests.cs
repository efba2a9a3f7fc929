using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.rConfigs;
using DraneTro.rControls;
using DraneTro.rObjects;
using Xunit;

namespace DraneTro.Tests
{
    /// <summary>
    /// The main window's jobs, each driven through Form1's own handlers (under Xvfb). A modal
    /// window a job opens is answered by a timer on the test's thread. Nothing here reaches the
    /// network: the vendor address is blank, so the startup update check fails before sending.
    /// </summary>
    public class ShellTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "shelltests_" + Guid.NewGuid().ToString("N"));
        Form1 form;
        /// <summary>The program-wide settings the jobs change, put back for the other tests.</summary>
        readonly Dictionary<System.Reflection.FieldInfo, object> shared = new[] { typeof(AD), typeof(BasePub), typeof(ConstVal), typeof(PublicClass) }
            .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
        readonly string[] paths = { AP.configpath, AP.buildpath };

        public ShellTests()
        {
            Program.Init(dir);
            AD.AccessHost = "";
            PublicClass.loginmodel = 0;
            PublicClass.FY_type = 0;
        }

        public void Dispose()
        {
            if (form != null && !form.IsDisposed) Call(form, "realClose");
            foreach (KeyValuePair<System.Reflection.FieldInfo, object> f in shared) f.Key.SetValue(null, f.Value);
            AP.configpath = paths[0];
            AP.buildpath = paths[1];
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Start_opens_a_tab_for_each_saved_account_and_applies_the_settings()
        {
            ConfigSystem cs = new ConfigSystem();
            cs.list.Add(new ConfigSystem.PageParmeter(0, "", "alice", "a", false, false));
            cs.list.Add(new ConfigSystem.PageParmeter(1, "", "bob", "b", false, false, gameType.xrxsg));
            cs.ScanKeJi = 700;
            cs.ConfigSave();

            List<string> shown = ShowForm();

            Assert.Empty(shown);
            Assert.Equal(new[] { "客户端 alice", "客户端 bob" }, Tabs().Select(p => p.Text));
            Assert.Equal(700, AD.SACN_KEJI);
            rxcityi city = new rxcityi();
            city.cid = 12012;
            city.name = "洛阳";
            Assert.True(DBOpration.gUsercitySet("alice", "s1", new List<rxcityi> { city }));
            Assert.True(DBOpration.gUsercity("alice", "s1", out List<rxcityi> cities));
            Assert.Equal("洛阳", Assert.Single(cities).name);
        }

        [Fact]
        public void Account_settings_are_applied_on_OK_and_read_back_at_the_next_start()
        {
            ShowForm();

            List<string> shown = Dialogs(() => Click("账号设置"), d =>
            {
                Get<CheckBox>(d, "ckDaili").Checked = true;
                Get<TextBox>(d, "txtDaili").Text = "127.0.0.1:3128";
                Get<NumericUpDown>(d, "numKeJi").Value = 650;
                DataGridView grid = Get<DataGridView>(d, "dgvAccounts");
                Type(grid, "address", "http://127.0.0.1:1/", "passport", "carol", "password", "c");
                grid.Rows[0].Cells["gametype"].Value = "rxsg2";
                Type(grid, "address", "http://127.0.0.1:1/", "passport", "dave");
                Type(grid, "password", "only a password");
                Get<Button>(d, "btnOK").PerformClick();
            }, () => true);

            Assert.Equal(new[] { "ConfigSystemFrm" }, shown);
            Assert.Equal(650, AD.SACN_KEJI);
            Assert.True(AD.DailiEnabled);
            Assert.Equal("127.0.0.1:3128", AD.Daili);
            ConfigSystem cs = new ConfigSystem();
            cs.ConfigIni();
            Assert.Equal(650, cs.ScanKeJi);
            Assert.Equal(new[] { "carol", "dave" }, cs.list.Select(p => p.passport));
            Assert.Equal(gameType.rxsg2, cs.list[0].gt);
            Assert.Equal("c", cs.list[0].password);
            Assert.DoesNotContain("<password>c</password>", File.ReadAllText(Path.Combine(AP.configpath, "config.ini")));
            Dialogs(() => Click("账号设置"), d =>
            {
                Assert.Equal(new object[] { "carol", "dave", null }, Get<DataGridView>(d, "dgvAccounts").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["passport"].Value));
                d.Close();
            }, () => true);
        }

        /// <summary>Types into the grid's new row as a user does: each cell edited in turn, values in pairs of column and text.</summary>
        static void Type(DataGridView grid, params string[] cells)
        {
            int row = grid.NewRowIndex;
            for (int i = 0; i < cells.Length; i += 2)
            {
                grid.CurrentCell = grid.Rows[row].Cells[cells[i]];
                grid.BeginEdit(true);
                grid.EditingControl.Text = cells[i + 1];
                grid.NotifyCurrentCellDirty(true);
                grid.EndEdit();
            }
        }

        [Fact]
        public void New_game_opens_a_tab_and_at_the_licence_limit_says_so()
        {
            ShowForm();
            PublicClass.loginmodel = 1;
            PublicClass.FY_type = 2;

            Assert.Empty(Dialogs(() => Click("新游戏"), null, () => true));
            Assert.Equal(2, Tabs().Count());

            Assert.Equal(new[] { "客户端最大数量限制，不能创建新的客户端。" }, Dialogs(() => Click("新游戏"), null, () => true));
            Assert.Equal(2, Tabs().Count());
        }

        [Fact]
        public void New_game_with_an_unknown_licence_type_says_so_and_opens_nothing()
        {
            ShowForm();
            PublicClass.loginmodel = 1;
            PublicClass.FY_type = 4;

            Assert.Equal(new[] { "存在未知授权类型" }, Dialogs(() => Click("新游戏"), null, () => true));
            Assert.Single(Tabs());
        }

        [Fact]
        public void Version_check_shows_the_local_and_the_newer_version()
        {
            BasePub.curVersion = "1.0.0.0";
            BasePub.newVersion = "1.2.0.0";
            ShowForm();
            ToolStripMenuItem item = Get<ToolStripMenuItem>(form, "检测最新版本ToolStripMenuItem");
            string text = null;

            Dialogs(() => Click("检测最新版本"), d => text = (d as FormVersion)?.textBox1.Text, () => text != null && item.Enabled);

            Assert.StartsWith("本地版本|1.0.0.0<br>最新版本<br>更新内容：1.2.0.0<br>", text);
        }

        [Fact]
        public void Help_shows_the_support_dialog_and_pages_open_in_the_browser()
        {
            string opened = FakeBrowser();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", Path.GetDirectoryName(opened) + ":" + path);
            try
            {
                ShowForm();
                ToolStripMenuItem item = Get<ToolStripMenuItem>(form, "帮助支持ToolStripMenuItem");
                bool help = false;

                Dialogs(() => Click("帮助支持"), d =>
                {
                    if (!(d is aDialogHelp)) return;
                    help = true;
                    LinkLabel link = Get<FlowLayoutPanel>(d, "flowLayoutPanel1").Controls.OfType<LinkLabel>().Single(l => l.Text == "风云使用说明档");
                    Call(d, "link_LinkClicked", link, null);
                }, () => help && item.Enabled);
                Click("关于");
                GameControl tab = Tabs().Single().Controls.OfType<GameControl>().Single();
                Dialogs(() => Call(tab, "btnQingBao_Click_1", Get<Button>(tab, "btnQingBao"), EventArgs.Empty), null, () => true);

                Assert.True(help);
                Assert.Equal(new[] { "http://bbs.cz.com/thread-8229200-1-1.html", "http://txb.elvibex.com/2011pc/read.aspx", "http://txb.elvibex.com/joinm/qunf.aspx" }, ReadLines(opened, 3));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void Boss_key_tray_icon_and_bubble_hide_and_show_the_window()
        {
            ShowForm();
            NotifyIcon tray = Get<NotifyIcon>(form, "systemNotify");
            // Home pressed while the root window, not the program, has the keyboard
            Action home = () => System.Diagnostics.Process.Start("sh", "-c 'xdotool windowfocus $(xdotool search --maxdepth 0 \"\" 2>/dev/null); xdotool key Home'").WaitForExit();

            home();
            Pump(() => !form.Visible);
            Assert.False(form.Visible);
            Assert.False(tray.Visible);
            home();
            Pump(() => form.Visible);
            Assert.True(form.Visible);
            Assert.True(tray.Visible);

            Call(form, "systemNotify_MouseDoubleClick", tray, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Assert.False(form.Visible);
            aFormPaoPao bubble = Get<aFormPaoPao>(form, "paopaofrm");
            ThreadPool.QueueUserWorkItem(_ => PublicClass.PopMessag("出征完成"));
            Pump(() => bubble.Visible);
            Assert.Equal("出征完成", bubble.Message);
            Call(bubble, "OnClick", EventArgs.Empty);
            Assert.True(form.Visible);
            Assert.False(bubble.Visible);
        }

        [Fact]
        public void Closing_a_tab_stops_it_the_close_box_only_hides_and_exit_stops_every_tab()
        {
            ShowForm();
            Click("新游戏");
            GameControl[] tabs = Tabs().Select(p => p.Controls.OfType<GameControl>().Single()).ToArray();
            Thread first = Get<Thread>(tabs[0], "threadSystem");
            Thread second = Get<Thread>(tabs[1], "threadSystem");
            Assert.True(first.IsAlive && second.IsAlive);

            Call(form, "gameControl1_OnStateChaned", tabs[0], 2, "");
            Assert.True(first.Join(5000));
            Assert.True(Tabs().Single().Visible);
            Assert.True(second.IsAlive);

            // (Without a window manager Xvfb cannot show the minimised state.)
            form.Close();
            Application.DoEvents();
            Assert.False(form.IsDisposed);
            Assert.True(second.IsAlive);

            Click("退出");
            Application.DoEvents();
            Assert.True(form.IsDisposed);
            Assert.False(Get<NotifyIcon>(form, "systemNotify").Visible);
            Assert.True(second.Join(5000));
        }

        [Fact]
        public void Logging_out_of_the_last_tab_leaves_the_window_open()
        {
            ShowForm();
            GameControl tab = Tabs().Single().Controls.OfType<GameControl>().Single();
            Get<Button>(tab, "button40").Focus();

            Call(form, "gameControl1_OnStateChaned", tab, 2, "");

            Assert.Empty(Tabs());
        }

        [Fact]
        public void Log_worker_writes_each_entry_on_its_own_line_beside_the_account_folder()
        {
            string prefix = Path.Combine(dir, "host81", "alice", "log");
            LogObject lo = new LogObject(prefix, LogType.Daily, "", MessageType.Success);
            lo.Name = "shelltest";
            AP.Log.Add(lo);
            AP.Log.Write("shelltest", "一", MessageType.Success);
            AP.Log.Write("shelltest", "二", MessageType.Error);
            string file = prefix + DateTime.Now.ToString("_yyyy_MM_dd") + ".log";

            string[] lines = ReadLines(file, 2);
            AP.Log.Remove("shelltest");

            Assert.Equal(2, lines.Length);
            Assert.False(Directory.Exists(prefix));
        }

        List<string> ShowForm()
        {
            form = new Form1();
            return Dialogs(() => form.Show(), null, () => true);
        }

        IEnumerable<TabPage> Tabs()
        {
            return Get<TabControl>(form, "tabControl1").TabPages.Cast<TabPage>();
        }

        void Click(string item)
        {
            Call(form, item + "ToolStripMenuItem_Click", null, EventArgs.Empty);
        }

        static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        static void Pump(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs act and pumps until done; each modal window of this thread that opens meanwhile
        /// is named (a message box by its text), handed to answer and closed if still open.
        /// </summary>
        static List<string> Dialogs(Action act, Action<Form> answer, Func<bool> done)
        {
            List<string> seen = new List<string>();
            HashSet<Form> handled = new HashSet<Form>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 100;
            timer.Tick += (s, e) =>
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!d.Modal || d.InvokeRequired || !handled.Add(d)) continue;
                    System.Reflection.FieldInfo text = d.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    seen.Add(text != null ? (string)text.GetValue(d) : d.GetType().Name);
                    if (answer != null) answer(d);
                    if (!d.IsDisposed && d.Visible) d.Close();
                }
            };
            timer.Start();
            try
            {
                act();
                Pump(done);
            }
            finally
            {
                timer.Dispose();
            }
            return seen;
        }

        /// <summary>
        /// An xdg-open that only notes the address it is given; returns the notes file.
        /// </summary>
        string FakeBrowser()
        {
            string bin = Path.Combine(dir, "bin");
            Directory.CreateDirectory(bin);
            string log = Path.Combine(bin, "opened.txt");
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" >> '" + log + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x '" + Path.Combine(bin, "xdg-open") + "'").WaitForExit();
            return log;
        }

        static string[] ReadLines(string file, int count)
        {
            Pump(() => File.Exists(file) && File.ReadAllLines(file).Length >= count);
            return File.ReadAllLines(file).OrderBy(l => l).ToArray();
        }
    }
}

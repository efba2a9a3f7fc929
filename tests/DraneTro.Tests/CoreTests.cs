using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.Frm;
using DraneTro.rControls;
using DraneTro.rObjects;
using Xunit;

namespace DraneTro.Tests
{
    /// <summary>
    /// One account panel (GameControl) in a shown form, as Form1 hosts it; the task page (grid and
    /// log) is selected. Every panel is made on one UI thread that lasts as long as the test host,
    /// because Mono's forms do not take a UI thread for each test coming and going.
    /// </summary>
    internal sealed class PanelHost : IDisposable
    {
        private static Control pump;
        public Form Form;
        public GameControl Panel;
        public readonly List<string> Captions = new List<string>();

        public PanelHost()
        {
            lock (typeof(PanelHost))
            {
                if (pump == null)
                {
                    ManualResetEvent started = new ManualResetEvent(false);
                    Exception failed = null;
                    Thread ui = new Thread(() =>
                    {
                        try
                        {
                            pump = new Control();
                            IntPtr handle = pump.Handle;
                        }
                        catch (Exception e)
                        {
                            failed = e;
                        }
                        started.Set();
                        if (failed == null) Application.Run();
                    });
                    ui.SetApartmentState(ApartmentState.STA);
                    ui.IsBackground = true;
                    ui.Start();
                    started.WaitOne();
                    if (failed != null) throw new Exception("UI thread: " + failed, failed);
                }
            }
            pump.Invoke(new Action(() =>
            {
                Form = new Form { Width = 700, Height = 760 };
                Panel = new GameControl();
                Panel.OnStateChaned += (s, type, str) => { lock (Captions) Captions.Add(type + ":" + str); };
                Form.Controls.Add(Panel);
                Form.Show();
                // the panel's own layout, which Mono may leave for a later message
                Panel.PerformLayout();
                ((TabControl)Member("tabControl1")).SelectedIndex = 1;
            }));
        }

        public T Ui<T>(Func<T> f) => (T)Form.Invoke(f);

        public void Ui(Action a) => Form.Invoke(a);

        public object Member(string name)
        {
            Type t = typeof(GameControl);
            System.Reflection.FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (f != null) return f.GetValue(Panel);
            return t.GetProperty(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Panel);
        }

        public object Call(string name, params object[] args)
        {
            MethodInfo m = typeof(GameControl).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .First(x => x.Name == name && x.GetParameters().Length == args.Length);
            try
            {
                return m.Invoke(Panel, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public DataGridView Grid => (DataGridView)Member("dgvNav");

        /// <summary>A click on a grid cell, raised the way the grid raises it.</summary>
        public void ClickCell(AutoType at, string column)
        {
            Ui(() =>
            {
                DataGridView g = Grid;
                int row = RowOf(at);
                int col = g.Columns[column].Index;
                typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(g, new object[] { new DataGridViewCellEventArgs(col, row) });
            });
        }

        public int RowOf(AutoType at)
        {
            DataGridView g = Grid;
            for (int i = 0; i < g.Rows.Count; i++)
            {
                if ((string)g.Rows[i].Cells["colTask"].FormattedValue == at.ToString()) return i;
            }
            return -1;
        }

        public string Status(AutoType at) => Ui(() => RowOf(at) < 0 ? null : Convert.ToString(Grid.Rows[RowOf(at)].Cells["colStatus"].Value));

        public string Log => Ui(() => ((RichTextBox)Member("rtb")).Text);

        public static bool WaitFor(Func<bool> cond, int ms = 15000)
        {
            for (int i = 0; i < ms / 100; i++)
            {
                if (cond()) return true;
                Thread.Sleep(100);
            }
            return cond();
        }

        public void Dispose()
        {
            try
            {
                Ui(() => Form.Close());
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// The tests that capture (one WinCapHelper a process) and the account panel's tests, which
    /// show a form on a UI thread of their own: run one at a time, after the others, because Mono's
    /// drawing does not take two UI threads painting at once.
    /// </summary>
    [CollectionDefinition("WinCapHelper", DisableParallelization = true)]
    public class WinCapHelperCollection
    {
    }

    [Collection("WinCapHelper")]
    public class CoreTests : IClassFixture<GameServerFixture>, IClassFixture<VendorServerFixture>, IDisposable
    {
        private readonly GameServerFixture game;
        private readonly VendorServerFixture vendor;
        private readonly string folder;

        public CoreTests(GameServerFixture game, VendorServerFixture vendor)
        {
            this.game = game;
            this.vendor = vendor;
            folder = Path.Combine(Path.GetTempPath(), "coretests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            AP.configpath = folder + Path.DirectorySeparatorChar;
            if (AP.Log == null) AP.Log = new Log();
        }

        public void Dispose()
        {
            try
            {
                Directory.Delete(folder, true);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The session from the point where the capture has the client's login (uid, sid, host,
        /// gateway path) on: cmd, global data, profile, online, saved settings.
        /// </summary>
        private void Online(PanelHost h)
        {
            Type csType = typeof(GameControl).GetNestedType("CapturedSession", BindingFlags.NonPublic);
            object cs = Activator.CreateInstance(csType, true);
            csType.GetField("uid").SetValue(cs, 10001);
            csType.GetField("sid").SetValue(cs, 1);
            csType.GetField("host").SetValue(cs, game.Host);
            csType.GetField("path").SetValue(cs, "/gateway/amf");
            csType.GetField("destination").SetValue(cs, "amfphp");
            csType.GetField("swfurl").SetValue(cs, "http://" + game.Host + "/swf/game.swf");
            // the licence check at login asks the vendor stand-in (App.config's AccessHost)
            AD.AccessHost = vendor.Prefix;
            h.Call("SessionStart", cs);
            Assert.True(h.Panel.IsOnLine, h.Log);
        }

        private void AddTask(PanelHost h, AutoType at)
        {
            h.Ui(() =>
            {
                ContextMenuStrip menu = (ContextMenuStrip)h.Member("cmsNavEdit");
                ToolStripItem item = menu.Items.Cast<ToolStripItem>().First(i => i.Text == "增加定时器:" + at);
                // the menu's ItemClicked, as a click on the item raises it
                typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(item) });
            });
        }

        /// <summary>Opens the task's settings from its grid cell and confirms them with the given delay.</summary>
        private string SaveSettings(PanelHost h, AutoType at, int delay)
        {
            h.ClickCell(at, "colConfig");
            aConfigDialog dlg = h.Ui(() => (aConfigDialog)h.Member("currentConfigFrm"));
            Assert.Equal(at, dlg.AT);
            h.Ui(() =>
            {
                dlg.DelayNumerValue = delay;
                ((Button)dlg.Controls.Find("btnOK", true)[0]).PerformClick();
            });
            string file = Path.Combine((string)h.Member("gamePath"), (int)at + ".ini");
            return File.ReadAllText(file).Trim('\uFEFF', '\r', '\n');
        }

        [Fact]
        public void A_captured_client_login_takes_the_tab_online_and_logout_takes_it_offline()
        {
            using (PanelHost h = new PanelHost())
            {
                AD.AccessHost = vendor.Prefix;
                h.Ui(() => h.Panel.OpenPanel(new DraneTro.rConfigs.ConfigSystem.PageParmeter(0, "http://" + game.Host + "/", "player1", "pw", false, false), null));
                // the capture listens before the client logs in
                Assert.True(PanelHost.WaitFor(() => h.Log.Contains("监听游戏地址")), h.Log);
                Thread.Sleep(2000);
                Assert.Equal(0, GameServer.Client.Run(int.Parse(game.Host.Split(':')[1]), "player1"));

                Assert.True(PanelHost.WaitFor(() => h.Panel.IsOnLine), h.Log);
                Assert.True(PanelHost.WaitFor(() => h.Captions.Any(c => c.StartsWith("1:") && c.Contains("Lord1") && c.Contains("Server 1"))), string.Join("|", h.Captions));
                Assert.Contains("uid=10001 sid=1", h.Log);
                Assert.Contains("获取城市:2座", h.Log);
                Assert.Contains("global S_SC.UserInfo", game.Log);

                h.Call("OnlineConfigSave");
                Assert.False(h.Panel.IsOnLine);
                Assert.Contains(h.Captions, c => c.StartsWith("1:") && c.Contains("登出"));
            }
        }

        [Fact]
        public void The_grid_menu_offers_every_task_type_and_an_added_task_gets_its_row()
        {
            using (PanelHost h = new PanelHost())
            {
                Online(h);
                List<string> offered = h.Ui(() => ((ContextMenuStrip)h.Member("cmsNavEdit")).Items.Cast<ToolStripItem>().Select(i => i.Text).ToList());
                foreach (AutoType at in Enum.GetValues(typeof(AutoType)).Cast<AutoType>().Where(a => a != AutoType.Unknow))
                    Assert.Contains("增加定时器:" + at, offered);

                AddTask(h, AutoType.自动内政);

                Assert.Equal("STOP", h.Status(AutoType.自动内政));
                Assert.DoesNotContain("增加定时器:" + AutoType.自动内政, h.Ui(() => ((ContextMenuStrip)h.Member("cmsNavEdit")).Items.Cast<ToolStripItem>().Select(i => i.Text).ToList()));
            }
        }

        [Fact]
        public void Settings_open_from_the_grid_are_saved_and_come_back_after_logout_and_a_new_login()
        {
            using (PanelHost h = new PanelHost())
            {
                Online(h);
                AddTask(h, AutoType.自动内政);
                string line = SaveSettings(h, AutoType.自动内政, 777);
                Assert.StartsWith("777,", line);
                string settings = line.Substring(4);

                h.Call("OnlineConfigSave");
                Online(h);

                Assert.Equal("STOP", h.Status(AutoType.自动内政));
                object mat = h.Call("getMAT", AutoType.自动内政);
                Assert.Equal(777, (int)mat.GetType().GetProperty("DelayNumber").GetValue(mat));
                Assert.Equal(settings, (string)mat.GetType().GetProperty("ConfigString").GetValue(mat));
            }
        }

        [Fact]
        public void Both_build_order_adds_put_an_order_for_the_selected_city_in_their_list_and_a_file_that_is_no_export_leaves_it()
        {
            using (PanelHost h = new PanelHost())
            {
                Online(h);
                AddTask(h, AutoType.自动建设);
                h.ClickCell(AutoType.自动建设, "colConfig");
                aConfigDialog dlg = h.Ui(() => (aConfigDialog)h.Member("currentConfigFrm"));
                Func<string, Control> get = n => dlg.Controls.Find(n, true)[0];
                Assert.True(PanelHost.WaitFor(() => h.Ui(() => get("groupBox7").Enabled && ((ComboBox)get("buiCbCity")).Items.Count > 0)));
                foreach (string p in new[] { "bui", "bui1" })
                {
                    // a click's message box would hold the UI thread: the click is posted
                    h.Form.BeginInvoke(new Action(() =>
                    {
                        ((ComboBox)get(p + "CbCity")).SelectedIndex = 0;
                        ((ListBox)get(p + "Lbbuildtype")).SelectedIndex = 0;
                        ((Button)get(p + "BtnAdd")).PerformClick();
                    }));
                    Assert.True(PanelHost.WaitFor(() => h.Ui(() => ((ListObjectBox)get(p + "LoTag")).Items.Count == 1), 5000), p);
                }

                // an import of a file that is no export is refused and leaves the city's order in place
                string bad = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".build");
                File.WriteAllText(bad, "not an export");
                Func<Form> modal = () => Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                h.Form.BeginInvoke(new Action(() => ((Button)get("buiBtnImportIn")).PerformClick()));
                Assert.True(PanelHost.WaitFor(() => h.Ui(() => modal()?.AcceptButton != null)));
                h.Ui(() =>
                {
                    Form open = modal();
                    Func<Control, IEnumerable<Control>> all = null;
                    all = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x)));
                    // the file name box is the dialog's one editable combo box
                    all(open).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = bad;
                    open.BeginInvoke(new Action(((Button)open.AcceptButton).PerformClick));
                });
                Assert.True(PanelHost.WaitFor(() => h.Ui(() => modal()?.GetType().Name == "MessageBoxForm")));
                h.Ui(() => modal().Close());
                File.Delete(bad);
                Assert.Equal(1, h.Ui(() => ((ListObjectBox)get("buiLoTag")).Items.Count));
            }
        }

        [Fact]
        public void A_task_stopped_from_its_status_cell_while_its_pass_runs_shows_STOP_and_starts_again()
        {
            using (PanelHost h = new PanelHost())
            {
                Online(h);
                AddTask(h, AutoType.占领采集);
                SaveSettings(h, AutoType.占领采集, 0);
                h.ClickCell(AutoType.占领采集, "colStatus");
                Assert.True(PanelHost.WaitFor(() => h.Status(AutoType.占领采集) == "AUTO"), h.Log);

                // passes run back to back; while the UI thread is held the pass waits to show a line
                h.Ui(() => { Thread.Sleep(500); h.ClickCell(AutoType.占领采集, "colStatus"); });
                Assert.True(PanelHost.WaitFor(() => h.Status(AutoType.占领采集) == "STOP"), h.Log);
                h.ClickCell(AutoType.占领采集, "colStatus");
                Assert.True(PanelHost.WaitFor(() => h.Status(AutoType.占领采集) == "AUTO"), h.Log);
            }
        }

        [Fact]
        public void A_task_type_without_a_worker_shows_why_it_did_not_start_and_its_status_cell_stays_usable()
        {
            using (PanelHost h = new PanelHost())
            {
                Online(h);
                AddTask(h, AutoType.剧情战场);
                h.ClickCell(AutoType.剧情战场, "colStatus");

                object mat = h.Call("getMAT", AutoType.剧情战场);
                string error = (string)mat.GetType().GetProperty("Error").GetValue(mat);
                Assert.NotEqual("", error);
                Assert.Contains(error, h.Log);
                Assert.Equal("STOP", h.Status(AutoType.剧情战场));
                Assert.True(h.Ui(() => ((DataGridViewDisableButtonCell)h.Grid.Rows[h.RowOf(AutoType.剧情战场)].Cells["colStatus"]).Enabled));

                // the same through 启用 + 执行
                SaveSettings(h, AutoType.剧情战场, 5);
                h.Ui(() =>
                {
                    h.Grid.Rows[h.RowOf(AutoType.剧情战场)].Cells["colEnable"].Value = true;
                    ((DataRowView)h.Grid.Rows[h.RowOf(AutoType.剧情战场)].DataBoundItem).EndEdit();
                    ((Button)h.Member("btnAllContrl")).PerformClick();
                });
                Assert.True(PanelHost.WaitFor(() => h.Log.Split(new[] { error }, StringSplitOptions.None).Length == 3), h.Log);
                Assert.False((bool)mat.GetType().GetProperty("IsRun").GetValue(mat));
            }
        }

        [Fact]
        public void Run_all_starts_the_enabled_tasks_and_stops_them_again()
        {
            using (PanelHost h = new PanelHost())
            {
                Online(h);
                AddTask(h, AutoType.自动内政);
                SaveSettings(h, AutoType.自动内政, 5);
                h.Ui(() =>
                {
                    DataGridView g = h.Grid;
                    int r = h.RowOf(AutoType.自动内政);
                    g.Rows[r].Cells["colEnable"].Value = true;
                    ((DataRowView)g.Rows[r].DataBoundItem).EndEdit();
                });
                Button all = h.Ui(() => (Button)h.Member("btnAllContrl"));

                // after login the first click starts
                h.Ui(() => all.PerformClick());
                Assert.True(PanelHost.WaitFor(() => h.Status(AutoType.自动内政) == "AUTO"), h.Log);
                Assert.True(PanelHost.WaitFor(() => h.Ui(() => all.Enabled && all.Text == "停止")));

                h.Ui(() => all.PerformClick());
                Assert.True(PanelHost.WaitFor(() => h.Status(AutoType.自动内政) == "STOP"), h.Log);
            }
        }

        [Fact]
        public void The_log_pane_colours_each_line_by_its_kind_and_clear_empties_it()
        {
            using (PanelHost h = new PanelHost())
            {
                h.Call("threadShow", MessageType.Success, "ok line");
                h.Call("threadShow", MessageType.Error, "bad line");
                RichTextBox rtb = h.Ui(() => (RichTextBox)h.Member("rtb"));
                Color ok = h.Ui(() => { rtb.Select(rtb.Text.IndexOf("ok line"), 2); return rtb.SelectionColor; });
                Color bad = h.Ui(() => { rtb.Select(rtb.Text.IndexOf("bad line"), 3); return rtb.SelectionColor; });
                Assert.Equal(Color.Green.ToArgb(), ok.ToArgb());
                Assert.Equal(Color.Red.ToArgb(), bad.ToArgb());

                h.Ui(() => ((ContextMenuStrip)h.Member("cmsRtb")).Items.Cast<ToolStripItem>().First(i => i.Text == "清空显示").PerformClick());
                Assert.Equal("", h.Log);
            }
        }

        [Fact]
        public void The_width_button_switches_between_the_normal_and_the_wide_panel()
        {
            using (PanelHost h = new PanelHost())
            {
                Button b = h.Ui(() => (Button)h.Member("btnChangeWidth"));
                h.Ui(() => b.PerformClick());
                Assert.Equal(620, h.Ui(() => h.Panel.Width));
                Assert.Equal("▶", h.Ui(() => b.Text));
                h.Ui(() => b.PerformClick());
                Assert.Equal("◀", h.Ui(() => b.Text));
                Assert.Equal(Math.Max(Form1.getScreenWidth() - 1005, 620), h.Ui(() => h.Panel.Width));
            }
        }

        [Fact]
        public void The_login_dialog_opens_again_with_the_auto_login_choice_confirmed_in_it()
        {
            using (PanelHost h = new PanelHost())
            {
                Func<GameLoginFrm> open = () =>
                {
                    GameLoginFrm d = null;
                    h.Form.BeginInvoke(new Action(() => ((Button)h.Member("btLoginGame")).PerformClick()));
                    Assert.True(PanelHost.WaitFor(() => (d = h.Ui(() => Application.OpenForms.OfType<GameLoginFrm>().FirstOrDefault(f => f.Visible))) != null));
                    return d;
                };
                GameLoginFrm dlg = open();
                h.Ui(() =>
                {
                    dlg.Controls.OfType<CheckBox>().First(c => c.Text == "自动登录").Checked = true;
                    dlg.AcceptButton.PerformClick();
                });
                // the choice is taken once the dialog has closed
                Assert.True(PanelHost.WaitFor(() => h.Ui(() => dlg.IsDisposed)));
                dlg = open();
                Assert.True(h.Ui(() => dlg.UserAutoLogin));
                h.Ui(() => dlg.CancelButton.PerformClick());
            }
        }

        [Fact]
        public void A_task_line_keeps_its_delay_apart_from_its_settings()
        {
            Type matType = typeof(GameControl).GetNestedType("MyAutoThread", BindingFlags.NonPublic);
            object mat = Activator.CreateInstance(matType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { AutoType.自动内政, null }, null);
            MethodInfo check = matType.GetMethod("CheckSacnConfig");

            Assert.Equal("{\"a\":1,\"b\":2}", check.Invoke(mat, new object[] { "300,{\"a\":1,\"b\":2}" }));
            Assert.Equal(300, (int)matType.GetProperty("DelayNumber").GetValue(mat));
            Assert.Equal("", check.Invoke(mat, new object[] { "" }));
            Assert.Equal(930, (int)matType.GetProperty("DelayNumber").GetValue(mat));
        }
    }
}

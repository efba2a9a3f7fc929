using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.Frm;
using DraneTro.rControls;
using DraneTro.rObjects;
using Xunit;

namespace DraneTro.Tests
{
    /// <summary>The vendor stand-in, started once in-process on a free port.</summary>
    public sealed class VendorServerFixture : IDisposable
    {
        private readonly VendorServer.VendorService service;

        public VendorServerFixture()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            service = new VendorServer.VendorService(port);
            service.Start();
            Prefix = service.Prefix;
        }

        public string Prefix { get; private set; }

        public void Dispose()
        {
            service.Stop();
        }
    }

    public class VendorTests : IClassFixture<VendorServerFixture>
    {
        private const BindingFlags Member = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public VendorTests(VendorServerFixture server)
        {
            // what App.config's AccessHost and APPHost say when the program runs beside the stand-in
            AD.AccessHost = server.Prefix;
            ConstVal.APPHost = server.Prefix;
            PublicClass.loginmodel = 0;
        }

        /// <summary>An account panel after login: game passport, machine mark, settings folder.</summary>
        private static GameControl NewPanel(string passport)
        {
            GameControl gc = new GameControl();
            IntPtr handle = gc.Handle;
            Set(gc, "passport", passport);
            Set(gc, "host", "127.0.0.1:18080");
            Set(gc, "machineMark", "127.0.0.1");
            Set(gc, "_isonline", true);
            string dir = Path.Combine(Path.GetTempPath(), "VendorTests_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            Set(gc, "gamePath", dir);
            return gc;
        }

        private static void Set(object o, string field, object value)
        {
            o.GetType().GetField(field, Member).SetValue(o, value);
        }

        private static T Get<T>(object o, string name)
        {
            System.Reflection.FieldInfo f = o.GetType().GetField(name, Member);
            return (T)(f != null ? f.GetValue(o) : o.GetType().GetProperty(name, Member).GetValue(o));
        }

        private static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, Member).Invoke(o, args);
        }

        private static string Shown(GameControl gc)
        {
            return Get<RichTextBox>(gc, "rtb").Text;
        }

        [Fact]
        public void Version_check_says_there_is_no_newer_version()
        {
            remoting.ResClass rc;
            Assert.True(new remoting().sv("", out rc));
            Assert.Equal("", rc.p1);
            Assert.True(remoting.CompareToVersion(rc.p1, "1.0.0.0") <= 0);
            Assert.Equal("已是最新版本", rc.ToString());
            Assert.Equal("", rc.pa5);
        }

        [Fact]
        public void Licence_check_at_login_refuses_and_VIP_jobs_stay_closed()
        {
            using (GameControl gc = NewPanel("player"))
            {
                Call(gc, "AuthUserUpView");

                Assert.False(Get<bool>(gc, "isVipLevel"));
                Assert.Equal(StringTable.Get(34624), Get<Label>(gc, "label8").Text);
                Assert.Contains(StringTable.Get(34638), Shown(gc));
                Assert.True(Get<Button>(gc, "button19").Enabled);
                Assert.False((bool)Call(gc, "threadCheckVIP", AutoType.自动科技));
                Assert.Contains("抱歉！该功能只限VIP使用", Shown(gc));
            }
        }

        [Fact]
        public void Activation_button_is_refused_with_the_servers_answer()
        {
            using (GameControl gc = NewPanel("player"))
            {
                Call(gc, "button19_Click", null, EventArgs.Empty);

                Assert.Contains(StringTable.Get(34868) + "暂时屏蔽此客户端！", Shown(gc));
                Assert.False(Get<bool>(gc, "isVipLevel"));
                Assert.True(Get<Button>(gc, "button19").Enabled);
            }
        }

        [Theory]
        [InlineData("button45", typeof(aDialog_cz))]
        [InlineData("button46", typeof(aDialog_zy))]
        [InlineData("button47", typeof(aDialog_cw))]
        public void Account_buttons_open_their_dialog_which_shows_the_refusal(string button, Type dialogType)
        {
            using (GameControl gc = NewPanel("player"))
            using (var timer = new Timer())
            {
                string account = null, answer = null;
                Type opened = null;
                timer.Interval = 50;
                timer.Tick += (s, e) =>
                {
                    aDialog_pass dlg = Application.OpenForms.OfType<aDialog_pass>().FirstOrDefault();
                    if (dlg == null || !dlg.Visible)
                        return;
                    timer.Stop();
                    opened = dlg.GetType();
                    account = dlg.tbPassPort;
                    ((Button)dlg.Controls["btnOk"]).PerformClick();
                    answer = dlg.Controls["lbResult"].Text;
                    dlg.Close();
                };
                timer.Start();

                Call(gc, button + "_Click", null, EventArgs.Empty);

                Assert.Equal(dialogType, opened);
                Assert.Equal("player", account);
                Assert.Equal("不存在帐号", answer);
            }
        }

        [Fact]
        public void Settings_package_goes_up_and_comes_back_per_account()
        {
            using (GameControl gc = NewPanel("player"))
            {
                string dir = Get<string>(gc, "gamePath");
                File.WriteAllText(dir + "bOneKeyWeiyao.config", "{\"checkBox1\":true}");

                Call(gc, "upConfigZip", (object)null);
                Assert.Contains("上传配置包:1", Shown(gc));

                File.Delete(dir + "bOneKeyWeiyao.config");
                Call(gc, "downConfigZip", (object)null);
                Assert.Contains("下载配置包:自动服务器连接成功", Shown(gc));
                // Zip.UnZipFile puts the files after its separator (a hidden string) under gamePath
                string sep = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80834);
                Assert.Equal("{\"checkBox1\":true}", File.ReadAllText((dir.EndsWith(sep) ? dir : dir + sep) + "bOneKeyWeiyao.config"));
            }
            using (GameControl stranger = NewPanel("stranger"))
            {
                Call(stranger, "downConfigZip", (object)null);
                Assert.Contains("下载配置包:格式文件并不存在请联系管理员!", Shown(stranger));
            }
        }
    }
}

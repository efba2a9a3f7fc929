using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.Frm;
using DraneTro.rLibrary;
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
        public VendorTests(VendorServerFixture server)
        {
            // what App.config's AccessHost and APPHost say when the program runs beside the stand-in
            AD.AccessHost = server.Prefix;
            ConstVal.APPHost = server.Prefix;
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
        public void Licence_check_of_a_game_account_is_refused()
        {
            remoting.ResClass rc;
            Assert.True(new remoting().sv("player", "mark", "http://game/swf", out rc));
            Assert.Equal(0, rc.IsOk);
            Assert.True(AP.INT(rc.Type) < 0);
            Assert.Equal("暂时屏蔽此客户端！", rc.ToString());
        }

        [Theory]
        [InlineData(typeof(aDialog_cz))]
        [InlineData(typeof(aDialog_zy))]
        [InlineData(typeof(aDialog_cw))]
        public void Account_dialogs_show_the_refusal(Type dialogType)
        {
            using (var dlg = (aDialog_pass)Activator.CreateInstance(dialogType))
            {
                dlg.tbPassPort = "player";
                dlg.tbPassHost = "127.0.0.1:18080";
                dlg.tbPassMark = "mark";
                dlg.Show();
                ((Button)dlg.Controls["btnOk"]).PerformClick();
                Assert.Equal("不存在帐号", dlg.Controls["lbResult"].Text);
                Assert.False(dlg.isvalueOk);
            }
        }

        [Fact]
        public void Settings_package_goes_up_and_comes_back_per_account()
        {
            string dir = Path.Combine(Path.GetTempPath(), "vendor-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            try
            {
                File.WriteAllText(dir + "1.config", "build");
                string err;
                Assert.True(Zip.ZipFile(dir, PublicClass.CONFIG_FOLDER_PATH, new List<string> { dir + "1.config" }, "card", out err), err);
                var remoto = new remoting();

                Assert.True(remoto.cfup(out err, "mark", "player", dir + PublicClass.CONFIG_FOLDER_PATH), err);
                byte[] data;
                Assert.True(remoto.cfdown(out data, out err, "mark", "player"), err);
                Assert.Equal(File.ReadAllBytes(dir + PublicClass.CONFIG_FOLDER_PATH), data);

                Assert.False(remoto.cfdown(out data, out err, "mark", "stranger"));
                Assert.Equal("格式文件并不存在请联系管理员!", err);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}

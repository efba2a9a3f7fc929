using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using DraneTro.Command;
using DraneTro.rControls;
using FluorineFx;
using FluorineFx.IO;
using FluorineFx.Messaging.Messages;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using NetViewTool;
using Xunit;

namespace DraneTro.Tests
{
    /// <summary>The game stand-in's gateway, started once in-process on a free port with its game.json.</summary>
    public sealed class GameServerFixture : IDisposable
    {
        private readonly StringWriter log = new StringWriter();
        private readonly GameServer.Gateway gateway;

        public GameServerFixture()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            gateway = new GameServer.Gateway(GameServer.GameData.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "game.json")), log);
            gateway.Start(port);
            Host = "127.0.0.1:" + port;
        }

        public string Host { get; }

        public string Log
        {
            get
            {
                lock (log)
                {
                    return log.ToString();
                }
            }
        }

        public void Dispose()
        {
            gateway.Dispose();
        }
    }

    public class AmfTests : IClassFixture<GameServerFixture>
    {
        private readonly GameServerFixture server;

        public AmfTests(GameServerFixture server)
        {
            this.server = server;
        }

        /// <summary>A panel opened on the stand-in's session the way SessionStart opens it (uid 10001, sid 1 of game.json).</summary>
        private GameControl OpenPanel(string host)
        {
            GameControl gc = new GameControl();
            // The panel's messages go through Invoke, which needs its window.
            Assert.NotEqual(IntPtr.Zero, gc.Handle);
            Set(gc, "uid", 10001);
            Set(gc, "sid", 1);
            Set(gc, "host", host);
            Set(gc, "cmd", new DraneTro.Command.Command(gc, "http://" + host + "/gateway/amf", "amfphp") { uid = 10001 });
            return gc;
        }

        private static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
        }

        private static object Get(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
        }

        private static object Call(object o, string name, params object[] args)
        {
            foreach (MethodInfo m in o.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (m.Name == name && m.GetParameters().Length == args.Length)
                {
                    return m.Invoke(o, args);
                }
            }
            throw new MissingMethodException(name);
        }

        [Fact]
        public void Session_loads_global_data_and_profile_from_the_game_stand_in_over_HTTP()
        {
            GameControl gc = OpenPanel(server.Host);

            Assert.True((bool)Call(gc, "loadGlobalData"));
            Call(gc, "loadUserInfo");

            // The server time agrees with the program's clock, so the offset is (almost) nothing.
            Assert.InRange((int)Get(gc, "timeoffset"), -5, 5);
            Assert.Equal("Palace", ((Dictionary<int, string>)Get(gc, "buildingNameMap"))[1]);
            Assert.Equal(300L, ((Dictionary<int, long>)Get(gc, "heroTotalExpMap"))[3]);
            Assert.Equal("Server 1", Get(gc, "serverName"));
            Assert.Equal("Lord1", Get(gc, "username"));
            Assert.Equal(3, Get(gc, "nobility"));
            Assert.Contains("global S_SC.loadGlobalData [] -> ok", server.Log);
            Assert.Contains("global S_SC.UserInfo [", server.Log);
        }

        [Fact]
        public void A_fault_from_the_stand_in_and_a_failed_connection_reach_the_wrapper_as_errors()
        {
            object[] args = { "S_SC", "noSuchMethod", null, null, new object[0] };

            Assert.False((bool)Call(OpenPanel(server.Host), "sendGlobalCommand1", args));
            Assert.StartsWith("no answer: global S_SC.noSuchMethod", (string)args[3]);

            Assert.False((bool)Call(OpenPanel("127.0.0.1:1"), "sendGlobalCommand1", args));
            Assert.Contains("ConnectFailure", (string)args[3]);
        }

        [Fact]
        public void A_city_command_goes_over_HTTP_to_the_game_stand_in_and_its_reply_passes_the_city_check()
        {
            // The arguments as Command.sendCityCommand builds them: [uid, cid, sid, index].
            RemotingObject channel = new RemotingObject("http://" + server.Host + "/gateway/amf", "amfphp");

            object reply = channel.Call("87272", new object[] { new ArrayList { 10001, 101, 1, 1 } });

            Assert.True(AP.IsCommandCity(reply, out int code, out object heroes, out string err), err);
            Assert.Equal(501, AP.INT(((ASObject)((object[])heroes)[0])["hid"]));
            Assert.Contains("city 1 cid=101 -> ok", server.Log);
        }

        [Fact]
        public void GetASObject_inflates_and_reads_AMF3_with_string_trait_and_object_references()
        {
            // An anonymous dynamic object laid out by hand after the AMF3 specification:
            // { n: 7, m: -1, s: <string ref 0 = "n">, o: { n: 8 } (traits ref 0), r: <object ref 1 = o> }
            byte[] amf3 =
            {
                0x0A, 0x0B, 0x01,
                0x03, (byte)'n', 0x04, 0x07,
                0x03, (byte)'m', 0x04, 0xFF, 0xFF, 0xFF, 0xFF,
                0x03, (byte)'s', 0x06, 0x00,
                0x03, (byte)'o', 0x0A, 0x01, 0x00, 0x04, 0x08, 0x01,
                0x03, (byte)'r', 0x0A, 0x02,
                0x01,
            };
            MemoryStream zlib = new MemoryStream();
            using (DeflaterOutputStream deflater = new DeflaterOutputStream(zlib))
            {
                deflater.Write(amf3, 0, amf3.Length);
            }

            ASObject top = AmfDeBuffer.GetASObject(zlib.ToArray());

            Assert.Equal(7, top["n"]);
            Assert.Equal(-1, top["m"]);
            Assert.Equal("n", top["s"]);
            ASObject inner = Assert.IsType<ASObject>(top["o"]);
            Assert.Equal(8, inner["n"]);
            Assert.Same(inner, top["r"]);
            Assert.Throws<KeyNotFoundException>(() => top["missing"]);
        }

        [Fact]
        public void A_remoting_request_built_by_AmfEnBuffer_reads_back_whole()
        {
            ASObject shared = new ASObject { { "ncid", 101 }, { "sName", "S_SC" } };
            ArrayList head = new ArrayList { 10001, 1, 2, "S_SC", "loadGlobalData", new List<int> { 3, 5 }, 63932963528L, true, shared, shared };
            AMFMessage sent = AmfEnBuffer.GetRemotingMessage("null", "/1", null, "dest", null, "87272", head, new ArrayList());

            byte[] bytes = AmfEnBuffer.ToArray(sent);
            AMFMessage read = AmfDeBuffer.GetAMFMessage(new MemoryStream(bytes));

            RemotingMessage m = Assert.IsType<RemotingMessage>(((object[])read.GetBodyAt(0).Content)[0]);
            Assert.Equal("87272", m.operation);
            Assert.Equal("dest", m.destination);
            Assert.Equal("nil", m.headers["DSId"]);
            object[] args = (object[])m.body;
            object[] h = (object[])args[0];
            Assert.Equal(new object[] { 10001, 1, 2, "S_SC", "loadGlobalData" }, new[] { h[0], h[1], h[2], h[3], h[4] });
            Assert.Equal(new object[] { 3, 5 }, h[5]);
            Assert.Equal(63932963528.0, h[6]);
            Assert.Equal(true, h[7]);
            Assert.Equal("S_SC", ((ASObject)h[8])["sName"]);
            Assert.Same(h[8], h[9]);
            Assert.Empty((object[])args[1]);
            Assert.Contains("S_SC &", AmfDeBuffer.GetBodyCommand(read, true));
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using FluorineFx.IO;
using FluorineFx.Messaging.Messages;
using NetViewTool;
using Xunit;

namespace DraneTro.Tests
{
    /// <summary>
    /// WinCapHelper is one per process: tests that capture share this collection so they do not run at once.
    /// </summary>
    [Collection("WinCapHelper")]
    public class CaptureTests
    {
        /// <summary>
        /// Packet capture on the loopback device (libpcap, run as root): two POSTs on one
        /// connection to a small HttpListener each reach OnHttpPackDataed once, as a
        /// request/response pair whose bodies RealBaseTcpPack reads: the first both AMF (through
        /// AmfDeBuffer), the second answered chunked and gzipped.
        /// </summary>
        [Fact]
        public void Posts_on_loopback_are_reported_once_each_as_pairs_with_both_bodies()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            HttpListener server = new HttpListener();
            server.Prefixes.Add("http://127.0.0.1:" + port + "/");
            server.Start();
            AMFMessage answer = new AMFMessage(3);
            answer.AddBody(new AMFBody("/1/onResult", "null", new AcknowledgeMessage { body = new object[] { 1, 2, "S_SC", "loadGlobalData" } }));
            byte[] answerData = AmfEnBuffer.ToArray(answer);
            Thread serve = new Thread(() =>
            {
                HttpListenerContext ctx = server.GetContext();
                ctx.Request.InputStream.CopyTo(Stream.Null);
                ctx.Response.ContentType = "application/x-amf";
                ctx.Response.ContentLength64 = answerData.Length;
                ctx.Response.OutputStream.Write(answerData, 0, answerData.Length);
                ctx.Response.Close();
                ctx = server.GetContext();
                ctx.Request.InputStream.CopyTo(Stream.Null);
                ctx.Response.SendChunked = true;
                ctx.Response.AddHeader("Content-Encoding", "gzip");
                using (GZipStream gz = new GZipStream(ctx.Response.OutputStream, CompressionMode.Compress))
                {
                    byte[] text = Encoding.UTF8.GetBytes("second answer");
                    gz.Write(text, 0, text.Length);
                }
                ctx.Response.Close();
            });
            serve.IsBackground = true;
            serve.Start();

            WinCapHelper wincap = WinCapHelper.WinCapInstance;
            List<WinCapHelper.RealHttpStack> got = new List<WinCapHelper.RealHttpStack>();
            WinCapHttpEventHandler handler = (sender, stk) => { lock (got) got.Add(stk); };
            wincap.setIPEndPoints(new List<string> { "127.0.0.1:" + port });
            wincap.OutPackType = 1;
            wincap.OnHttpPackDataed += handler;
            try
            {
                wincap.Listen();
                Thread.Sleep(2000);
                Post(port, "/gateway", "application/x-amf", AmfEnBuffer.ToArray(AmfEnBuffer.GetRemotingMessage("null", "/1", null, "dest", null, "op",
                    new object[] { 7, 8, 2, "S_SC", "loadGlobalData" }, new object[0])));
                Post(port, "/page", "text/plain", Encoding.UTF8.GetBytes("second"));
                // A finished exchange is reported within about four seconds of the answer.
                for (int i = 0; i < 100 && got.Count < 2; i++)
                {
                    Thread.Sleep(100);
                }
                Thread.Sleep(2000);
            }
            finally
            {
                wincap.OnHttpPackDataed -= handler;
                wincap.StopAll();
                server.Stop();
            }

            Assert.Equal(2, got.Count);
            RealBaseTcpPack pack = new RealBaseTcpPack(got[0]);
            HttpNode node = pack.Node;
            Assert.Null(pack.Error);
            Assert.Equal("/gateway", node.Path);
            Assert.True(node.sendisAmf);
            RemotingMessage sent = (RemotingMessage)((object[])((AMFMessage)node.sendObject).GetBodyAt(0).Content)[0];
            Assert.Equal("op", sent.operation);
            Assert.Equal("loadGlobalData", ((object[])((object[])sent.body)[0])[4]);
            Assert.True(node.receviedisAmf);
            AcknowledgeMessage ack = (AcknowledgeMessage)((AMFMessage)node.receviedObjcet).GetBodyAt(0).Content;
            Assert.Equal("S_SC", ((object[])ack.body)[2]);
            HttpNode second = new RealBaseTcpPack(got[1]).Node;
            Assert.Equal("/page", second.Path);
            Assert.Equal("second", Encoding.UTF8.GetString((byte[])second.sendObject));
            Assert.Equal("second answer", Encoding.UTF8.GetString((byte[])second.receviedObjcet));
        }

        private static void Post(int port, string path, string contentType, byte[] data)
        {
            HttpWebRequest post = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + path);
            post.Method = "POST";
            post.ContentType = contentType;
            post.ServicePoint.Expect100Continue = false;
            using (Stream body = post.GetRequestStream())
            {
                body.Write(data, 0, data.Length);
            }
            using (WebResponse response = post.GetResponse())
            {
                response.GetResponseStream().CopyTo(Stream.Null);
            }
        }
    }
}

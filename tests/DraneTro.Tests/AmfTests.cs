using System.Collections;
using System.Collections.Generic;
using System.IO;
using FluorineFx;
using FluorineFx.IO;
using FluorineFx.Messaging.Messages;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using NetViewTool;
using Xunit;

namespace DraneTro.Tests
{
    public class AmfTests
    {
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

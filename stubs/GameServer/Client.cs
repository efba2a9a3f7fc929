/*
 * Stand-in for the game's Flash client, for one account: logs in, loads the SWF and makes the
 * client's first requests to the gateway (a ping, then S_SC.loadGlobalData and S_SC.UserInfo), with
 * the headers the Flash Player sends (Referer = the SWF address), so that a packet capture sees the
 * session (uid, sid, host, gateway path, SWF address) as it would see the real client's.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using FluorineFx.IO;
using FluorineFx.Messaging.Messages;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Client
    {
        private const string UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";

        public static int Run(int port, string passport)
        {
            string host = "http://127.0.0.1:" + port;
            JObject session;
            using (WebClient web = new WebClient())
            {
                web.Headers[HttpRequestHeader.UserAgent] = UserAgent;
                session = JObject.Parse(web.DownloadString(host + "/login?passport=" + Uri.EscapeDataString(passport)));
                web.Headers[HttpRequestHeader.UserAgent] = UserAgent;
                web.Headers[HttpRequestHeader.Referer] = host + "/";
                web.DownloadData((string)session["swf"]);
            }
            int uid = (int)session["uid"], sid = (int)session["sid"];
            Console.WriteLine("session uid={0} sid={1} gateway={2} swf={3}", uid, sid, session["gateway"], session["swf"]);
            Post(session, new CommandMessage { operation = 5, destination = "", messageId = Guid.NewGuid().ToString("D") });
            object[] global = Call(session, new object[] { new object[] { uid, sid, 2, "S_SC", "loadGlobalData" }, new object[0] }) as object[];
            Console.WriteLine("S_SC.loadGlobalData -> {0}", Describe(global));
            object time = global != null && global.Length > 4 && global[4] is object[] data ? data[0] : GameData.Now();
            object[] user = Call(session, new object[] { new object[] { uid, sid, 2, "S_SC", "UserInfo", time }, new object[0] }) as object[];
            Console.WriteLine("S_SC.UserInfo -> {0}", Describe(user));
            return global != null && user != null ? 0 : 1;
        }

        private static object Call(JObject session, object[] args)
        {
            RemotingMessage m = new RemotingMessage
            {
                destination = (string)session["destination"],
                operation = (string)session["operation"],
                body = args,
                messageId = Guid.NewGuid().ToString("D"),
                clientId = Guid.NewGuid().ToString("D"),
            };
            m.SetHeader("DSMessagingVersion", 1);
            m.SetHeader("DSId", "nil");
            return (Post(session, m) as AcknowledgeMessage)?.body;
        }

        private static int sequence;

        private static object Post(JObject session, MessageBase message)
        {
            AMFMessage request = new AMFMessage(3);
            request.AddBody(new AMFBody("null", "/" + (++sequence), new object[] { message }));
            MemoryStream ms = new MemoryStream();
            new AMFSerializer(ms).WriteMessage(request);
            byte[] data = ms.ToArray();
            HttpWebRequest http = (HttpWebRequest)WebRequest.Create((string)session["gateway"]);
            http.Method = "POST";
            http.ContentType = "application/x-amf";
            http.UserAgent = UserAgent;
            http.Referer = (string)session["swf"];
            http.Headers["x-flash-version"] = "11,1,102,55";
            http.ServicePoint.Expect100Continue = false;
            http.ContentLength = data.Length;
            using (Stream s = http.GetRequestStream())
            {
                s.Write(data, 0, data.Length);
            }
            using (WebResponse response = http.GetResponse())
            {
                AMFMessage reply = new AMFDeserializer(response.GetResponseStream()).ReadAMFMessage();
                return reply.BodyCount > 0 ? reply.GetBodyAt(0).Content : null;
            }
        }

        private static string Describe(object[] reply)
        {
            if (reply == null)
            {
                return "no reply";
            }
            List<string> parts = new List<string>();
            foreach (object o in reply)
            {
                parts.Add(o is object[] a ? "[" + a.Length + " items]" : Convert.ToString(o));
            }
            return "[" + string.Join(", ", parts) + "]";
        }
    }
}

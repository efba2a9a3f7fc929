/*
 * Stand-in for the game: its AMF gateway. Takes Flex RemotingMessages posted as AMF to the account's
 * gateway path and answers each command from game.json:
 *   global [uid, sid, 2, service, method, extra...]      -> [uid, 2, service, method, answer]
 *   dialog [uid, sid, 1, cid, bid, pos, kind, name, ...]  -> [uid, 1, a, b, c, d, data] (answer = [a, b, c, d, data])
 *   city   [uid, cid, sid, index]                         -> [1, index, answer]
 * A command it has no answer for, or for another session, gets the fault [marker, text]. Also serves
 * the login the client command uses (/login?passport=...) and a placeholder for any other page.
 * Every request is logged on one line.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using FluorineFx.IO;
using FluorineFx.Messaging.Messages;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Gateway : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly GameData data;
        private readonly TextWriter log;

        public Gateway(GameData data, TextWriter log)
        {
            this.data = data;
            this.log = TextWriter.Synchronized(log);
        }

        public void Start(int port)
        {
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "gateway" }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            try
            {
                string path = context.Request.Url.AbsolutePath;
                if (context.Request.HttpMethod == "POST" && path == data.GatewayPath)
                {
                    AnswerAmf(context);
                }
                else if (path == "/login")
                {
                    AnswerLogin(context);
                }
                else
                {
                    log.WriteLine("page {0} {1}", context.Request.HttpMethod, context.Request.Url.PathAndQuery);
                    Write(context, path == data.SwfPath ? "application/x-shockwave-flash" : "text/html", Encoding.UTF8.GetBytes(path == data.SwfPath ? "" : "<html><body>game stand-in</body></html>"));
                }
            }
            catch (Exception e)
            {
                log.WriteLine("error {0}: {1}", context.Request.Url.PathAndQuery, e.Message);
                context.Response.StatusCode = 500;
            }
            finally
            {
                context.Response.Close();
            }
        }

        private void AnswerLogin(HttpListenerContext context)
        {
            string passport = context.Request.QueryString["passport"];
            log.WriteLine("login {0}", passport);
            if (passport != data.Passport)
            {
                context.Response.StatusCode = 403;
                return;
            }
            string host = "http://127.0.0.1:" + context.Request.Url.Port;
            JObject session = new JObject
            {
                ["uid"] = data.Uid,
                ["sid"] = data.Sid,
                ["gateway"] = host + data.GatewayPath,
                ["swf"] = host + data.SwfPath + "?uid=" + data.Uid + "&sid=" + data.Sid,
                ["destination"] = data.Destination,
                ["operation"] = data.Operation,
            };
            Write(context, "application/json", Encoding.UTF8.GetBytes(session.ToString(Formatting.None)));
        }

        private void AnswerAmf(HttpListenerContext context)
        {
            AMFMessage request = new AMFDeserializer(context.Request.InputStream).ReadAMFMessage();
            AMFMessage reply = new AMFMessage(3);
            foreach (AMFBody body in request.Bodies)
            {
                object content = body.Content is object[] list && list.Length > 0 ? list[0] : body.Content;
                MessageBase answer;
                if (content is RemotingMessage m)
                {
                    answer = new AcknowledgeMessage { correlationId = m.messageId, body = Answer(m.body as object[]) };
                }
                else if (content is CommandMessage c)
                {
                    log.WriteLine("command operation {0}", c.operation);
                    answer = new AcknowledgeMessage { correlationId = c.messageId };
                }
                else
                {
                    log.WriteLine("error: body is not a Flex message");
                    answer = new ErrorMessage { faultCode = "Server.Processing", faultString = "not a Flex message" };
                }
                answer.clientId = (content as MessageBase)?.clientId ?? Guid.NewGuid().ToString("D");
                answer.messageId = Guid.NewGuid().ToString("D");
                answer.timestamp = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalMilliseconds;
                reply.AddBody(new AMFBody(body.Response + (answer is ErrorMessage ? "/onStatus" : "/onResult"), "null", answer));
            }
            MemoryStream ms = new MemoryStream();
            new AMFSerializer(ms).WriteMessage(reply);
            Write(context, "application/x-amf", ms.ToArray());
        }

        /// <summary>The reply to one command's arguments ([head, ident] or [city list]), logged on one line.</summary>
        public object Answer(object[] args)
        {
            object[] head = args != null && args.Length > 0 ? args[0] as object[] ?? Decrypt(args[0] as string) : null;
            if (head == null || head.Length < 4)
            {
                return Fault("request " + GameData.Text(args), "not a command");
            }
            if (args.Length == 1)
            {
                int index = Int(head[3]);
                string line = string.Format("city {0} cid={1}", index, GameData.Text(head[1]));
                if (Int(head[0]) != data.Uid || Int(head[2]) != data.Sid)
                {
                    return Fault(line, "unknown session");
                }
                return Reply(line, "city", index.ToString(), new[] { head[1] }, a => new object[] { 1, index, a });
            }
            if (Int(head[0]) != data.Uid || Int(head[1]) != data.Sid)
            {
                return Fault("command " + GameData.Text(head), "unknown session");
            }
            if (Int(head[2]) == 2 && head.Length >= 5)
            {
                string service = Convert.ToString(head[3]), method = Convert.ToString(head[4]);
                object[] extra = head.Skip(5).ToArray();
                return Reply(string.Format("global {0}.{1} {2}", service, method, GameData.Text(extra)), "global", service + "." + method, extra,
                    a => new object[] { head[0], 2, service, method, a });
            }
            if (Int(head[2]) == 1 && head.Length >= 8)
            {
                string name = Convert.ToString(head[7]);
                object[] rest = head.Skip(3).Take(4).Concat(head.Skip(8)).ToArray();
                return Reply(string.Format("dialog {0} cid,bid,pos,kind,extra={1}", name, GameData.Text(rest)), "dialog", name, rest,
                    a => new object[] { head[0], 1 }.Concat((object[])a).ToArray());
            }
            return Fault("command " + GameData.Text(head), "not a command");
        }

        private object Reply(string line, string section, string key, object[] args, Func<object, object[]> shape)
        {
            if (!data.TryAnswer(section, key, args, out object answer))
            {
                return Fault(line, "no answer");
            }
            log.WriteLine("{0} -> ok", line);
            return shape(answer);
        }

        private object Fault(string line, string text)
        {
            log.WriteLine("{0} -> fault: {1}", line, text);
            return new object[] { data.FaultMarker, text + ": " + line };
        }

        /// <summary>A head the program sent DES-encrypted (base64 of DES-ECB/PKCS7 of its JSON).</summary>
        private object[] Decrypt(string head)
        {
            if (head == null || data.DesKey == null)
            {
                return null;
            }
            byte[] key = new byte[8];
            byte[] given = Encoding.UTF8.GetBytes(data.DesKey);
            Array.Copy(given, key, Math.Min(8, given.Length));
            DESCryptoServiceProvider des = new DESCryptoServiceProvider { Mode = CipherMode.ECB, Padding = PaddingMode.PKCS7, Key = key };
            byte[] cipher = Convert.FromBase64String(head);
            string json = Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
            return JArray.Parse(json).Select(t => t.Type == JTokenType.Array ? (object)t.Select(i => i.ToObject<object>()).ToArray() : t.ToObject<object>()).ToArray();
        }

        private static int Int(object o)
        {
            return Convert.ToInt32(o);
        }

        private static void Write(HttpListenerContext context, string type, byte[] body)
        {
            context.Response.ContentType = type;
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
    }
}

/*
 * Stand-in for the vendor's licence / version / config-backup service (the program's
 * Command/remoting.cs is its only client). Written from that caller:
 *   svinfo.html  version (MyString only), licence check and activation (u,h,s), recharge (c,p),
 *                transfer (tu,th,d,p), change password (ow,nw)
 *   loginfy.html bot-account login; cepas.html session check
 *   uploadfile.ashx / downloadfile.ashx  settings package per machinemark and passport
 * Licence replies use the shape ResClass.LoadReslt reads: a JSON array
 * [actions, resStr, md5str, js] whose resStr is the JSON text [isok, type, rcontent, rtime].
 * isok is never 1: every licence request is refused. The version request says there is no
 * newer version. Uploaded packages are kept in memory only.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace VendorServer
{
    public class VendorService
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, byte[]> packages = new Dictionary<string, byte[]>();
        private readonly JavaScriptSerializer json = new JavaScriptSerializer();
        private Thread worker;

        public VendorService(int port)
        {
            Prefix = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Prefix);
        }

        public string Prefix { get; private set; }

        public void Start()
        {
            listener.Start();
            worker = new Thread(Serve);
            worker.IsBackground = true;
            worker.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string answer;
                try
                {
                    answer = Handle(ctx);
                }
                catch (Exception ex)
                {
                    answer = "error " + ex.Message;
                    ctx.Response.StatusCode = 500;
                }
                finally
                {
                    ctx.Response.Close();
                }
                Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1} {2} -> {3}", DateTime.Now,
                    ctx.Request.HttpMethod, ctx.Request.Url.PathAndQuery, answer);
            }
        }

        private string Handle(HttpListenerContext ctx)
        {
            var q = ctx.Request.QueryString;
            string page = ctx.Request.Url.Segments[ctx.Request.Url.Segments.Length - 1].ToLowerInvariant();
            switch (page)
            {
                case "svinfo.html":
                    if (q["u"] == null)
                    {
                        // version: no newer version, no update page, no patch, no ads
                        return Reply(ctx, 22, "VersionUpdate", "已是最新版本", new object[] { "", "", "", "", "", "", "", "" });
                    }
                    if (q["c"] != null)
                        return Reply(ctx, 8, "TryToKey", "", null);
                    if (q["ow"] != null)
                        return Reply(ctx, 8, "ChPwd", "", null);
                    if (q["d"] != null)
                        return Reply(ctx, 8, "TimeDelay", "", null);
                    // licence check and activation: not activated, not allowed
                    return Reply(ctx, 0, "-1", "", new object[] { "", "", "" });
                case "loginfy.html":
                    return Reply(ctx, 8, "loginfoy", "", null);
                case "cepas.html":
                    // session check: no session
                    return Reply(ctx, 0, "CEPAS", "", new object[] { "", "", "" });
                case "uploadfile.ashx":
                    return Upload(ctx);
                case "downloadfile.ashx":
                    return Download(ctx);
            }
            ctx.Response.StatusCode = 404;
            return "404";
        }

        private string Reply(HttpListenerContext ctx, int isok, string type, string rcontent, object[] js)
        {
            string resStr = json.Serialize(new object[] { isok, type, rcontent, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
            var reply = new List<object> { "OK", resStr, "" };
            if (js != null)
                reply.Add(js);
            Write(ctx, json.Serialize(reply));
            return "isok " + isok;
        }

        private static string Key(HttpListenerContext ctx)
        {
            return ctx.Request.QueryString["machinemark"] + "|" + ctx.Request.QueryString["passport"];
        }

        private string Upload(HttpListenerContext ctx)
        {
            if (string.IsNullOrEmpty(ctx.Request.QueryString["passport"]))
                return Write(ctx, "没有帐号");
            byte[] body;
            using (var ms = new MemoryStream())
            {
                ctx.Request.InputStream.CopyTo(ms);
                body = ms.ToArray();
            }
            byte[] file = FilePart(body, ctx.Request.ContentType);
            if (file == null)
                return Write(ctx, "没有上传文件");
            lock (packages)
            {
                packages[Key(ctx)] = file;
            }
            Write(ctx, "1");
            return "kept " + file.Length + " bytes";
        }

        private string Download(HttpListenerContext ctx)
        {
            byte[] file;
            lock (packages)
            {
                packages.TryGetValue(Key(ctx), out file);
            }
            if (file == null)
                return Write(ctx, "没有此帐号的配置包");
            ctx.Response.AddHeader("Content-Disposition", "attachment; filename=\"http.ini\"");
            ctx.Response.ContentType = "application/octet-stream";
            ctx.Response.ContentLength64 = file.Length;
            ctx.Response.OutputStream.Write(file, 0, file.Length);
            return "sent " + file.Length + " bytes";
        }

        private static string Write(HttpListenerContext ctx, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            ctx.Response.ContentType = "text/html; charset=utf-8";
            ctx.Response.ContentLength64 = b.Length;
            ctx.Response.OutputStream.Write(b, 0, b.Length);
            return text;
        }

        // The file part of a multipart/form-data body as WebClient.UploadFile sends it.
        private static byte[] FilePart(byte[] body, string contentType)
        {
            int at = contentType == null ? -1 : contentType.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (at < 0)
                return null;
            byte[] end = Encoding.ASCII.GetBytes("\r\n--" + contentType.Substring(at + 9).Trim('"'));
            int start = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), 0);
            if (start < 0)
                return null;
            start += 4;
            int stop = IndexOf(body, end, start);
            if (stop < 0)
                return null;
            byte[] file = new byte[stop - start];
            Buffer.BlockCopy(body, start, file, 0, file.Length);
            return file;
        }

        private static int IndexOf(byte[] data, byte[] what, int from)
        {
            for (int i = from; i <= data.Length - what.Length; i++)
            {
                int j = 0;
                while (j < what.Length && data[i + j] == what[j])
                    j++;
                if (j == what.Length)
                    return i;
            }
            return -1;
        }
    }
}

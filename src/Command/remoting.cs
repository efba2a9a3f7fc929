#region

using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using DraneTro.Frm;
using DraneTro.Properties;

#endregion

namespace DraneTro.Command
{
    internal partial class remoting
    {       
        private readonly string RxfyPath;
        private int ver;
        private string hos;

        public int version
        {
            get { return ver; }
        }

        public string host
        {
            get { return hos; }
        }

        #region  通用访问服务器函数

        public bool sv(string myStr, out ResClass rc)
        {
            string pagestr;
            bool ok;

            string url = string.Format(AD.AccessHost + RxfyPath + "svinfo.html?MyString={0}", host, version, myStr);
            ok = requestGet(url, out pagestr);
            rc = new ResClass("请求未能成功返回");
            rc.LoadReslt(ok, pagestr);

            return ok;
        }

        public bool log(string u, string p, out ResClass rc)
        {
            string pagestr;
            bool ok;

            string url = string.Format(AD.AccessHost + RxfyPath + "loginfy.html?mc={0}&mn={1}&u={2}&p={3}", host,
                                       ConstVal.ModuleName, HttpUtility.UrlEncode(u), HttpUtility.UrlEncode(p));
            pagestr = "";
            ok = requestGet(url, out pagestr);
            rc = new ResClass("请求未能成功返回");
            rc.LoadReslt(ok, pagestr);

            return ok;
        }

        public bool sca(string u, out ResClass rc)
        {
            string pagestr;
            string rc1;
            bool ok;

            string url = string.Format(AD.AccessHost + RxfyPath + "cepas.html?MyString={0}&p={1}", host,
                                       ConstVal.josnReqFlag, HttpUtility.UrlEncode(u));
            pagestr = "";
            ok = requestGet(url, out pagestr);
            rc1 = "请求未能成功返回";
            rc = new ResClass(rc1);
            rc.LoadReslt(ok, pagestr);

            return ok;
        }

        public bool sv(string u, string h, string s, out ResClass rc)
        {
            string pagestr;
            bool ok;

            string url = string.Format(AD.AccessHost + RxfyPath +
                                       "svinfo.html?MyString={0}&v={1}&flag={2}&h={3}&u={4}&s={5}", new object[]
                                                                                                                {
                                                                                                                    host,
                                                                                                                    version
                                                                                                                    ,
                                                                                                                    ConstVal.
                                                                                                                        josnReqFlag,
                                                                                                                    HttpUtility
                                                                                                                        .
                                                                                                                        UrlEncode
                                                                                                                        (h)
                                                                                                                    ,
                                                                                                                    HttpUtility
                                                                                                                        .
                                                                                                                        UrlEncode
                                                                                                                        (u)
                                                                                                                    ,
                                                                                                                    HttpUtility
                                                                                                                        .
                                                                                                                        UrlEncode
                                                                                                                        (
                                                                                                                        s)
                                                                                                                });
            pagestr = "";
            ok = requestGet(url, out pagestr);
            rc = new ResClass("请求未能成功返回");
            rc.LoadReslt(ok, pagestr);

            return ok;
        }

        public bool jh(string u, string h, string s, out ResClass rc)
        {
            string pagestr;
            bool ok;

            string url = string.Format(AD.AccessHost + RxfyPath +
                                       "svinfo.html?MyString={0}&v={1}&flag={2}&h={3}&u={4}&s={5}", new object[]
                                                                                                                {
                                                                                                                    host,
                                                                                                                    version
                                                                                                                    ,
                                                                                                                    ConstVal.
                                                                                                                        josnReqFlag,
                                                                                                                    HttpUtility
                                                                                                                        .
                                                                                                                        UrlEncode
                                                                                                                        (h)
                                                                                                                    ,
                                                                                                                    HttpUtility
                                                                                                                        .
                                                                                                                        UrlEncode
                                                                                                                        (u)
                                                                                                                    ,
                                                                                                                    HttpUtility
                                                                                                                        .
                                                                                                                        UrlEncode
                                                                                                                        (
                                                                                                                        s)
                                                                                                                });
            pagestr = "";
            ok = requestGet(url, out pagestr);
            rc = new ResClass("请求未能成功返回");
            rc.LoadReslt(ok, pagestr);

            return ok;
        }
        #endregion

        #region  专用访问服务器函数

        public bool cw(string u, string h, string ow, string nw, out ResClass rc)
        {
            string pagestr;
            bool ok;

            string url = string.Format(AD.AccessHost + RxfyPath +
                                       "svinfo.html?MyString={0}&v={1}&flag={2}&h={3}&u={4}&ow={5}&nw={6}",
                                       new object[]
                                           {
                                               host, version,
                                               ConstVal.josnReqFlag, HttpUtility.UrlEncode(h),
                                               HttpUtility.UrlEncode(u), HttpUtility.UrlEncode(ow),
                                               HttpUtility.UrlEncode(nw)
                                           });
            pagestr = "";
            ok = requestGet(url, out pagestr);
            rc = new ResClass("请求未能成功返回");
            rc.LoadReslt(ok, pagestr);

            return ok;
        }

        public bool cz(string u, string h, string c, string p, out ResClass rc)
        {
            return cz(u, h, c, p, "", "", out rc);
        }

        public bool cz(string u, string h, string c, string p, string tu, string th, out ResClass rc)
        {
            string requestUrl;
            string pagestr;
            bool ok;

            requestUrl = string.Format(AD.AccessHost + RxfyPath +
                                       "svinfo.html?MyString={0}&v={1}&flag={2}&h={3}&u={4}&c={5}&p={6}&th={7}&tu={8}",
                                       new object[]
                                           {
                                               host, version,
                                               ConstVal.josnReqFlag, HttpUtility.UrlEncode(h),
                                               HttpUtility.UrlEncode(u), HttpUtility.UrlEncode(c),
                                               HttpUtility.UrlEncode(p), HttpUtility.UrlEncode(th),
                                               HttpUtility.UrlEncode(tu)
                                           });
            pagestr = "";
            ok = requestGet(requestUrl, out pagestr);
            rc = new ResClass("请求未能成功返回");
            rc.LoadReslt(ok, pagestr);

            return ok;
        }

        public bool zy(string u, string h, string u1, string h1, int d, string pwd, out ResClass rc)
        {
            string requestUrl;
            string pagestr;
            bool ok;

            requestUrl = string.Format(AD.AccessHost + RxfyPath +
                                       "svinfo.html?MyString={0}&v={1}&flag={2}&h={3}&u={4}&th={5}&tu={6}&d={7}&p={8}",
                                       new object[]
                                           {
                                               host, version,
                                               ConstVal.josnReqFlag, HttpUtility.UrlEncode(h),
                                               HttpUtility.UrlEncode(u),
                                               HttpUtility.UrlEncode(h1), HttpUtility.UrlEncode(u1), d,
                                               HttpUtility.UrlEncode(pwd)
                                           });
            pagestr = "";
            ok = requestGet(requestUrl, out pagestr);
            rc = new ResClass("请求未能成功返回");
            rc.LoadReslt(ok, pagestr);

            return ok;
        }

        #endregion

        #region  服务器文件上传下载函数

        public bool cfup(out string err, string machinemark, string mypassport, string filePath)
        {
            byte[] b = null;
            err = "";

            try
            {
                WebClient w = new WebClient();


                if (AD.DailiEnabled)
                {
                    string ip;
                    int port;
                    if (ConfigSystemFrm.IsProxyFormat(AD.Daili, out ip, out port))
                    {
                        w.Proxy = new WebProxy(ip, port);
                    }
                }

                b = w.UploadFile(ConstVal.APPHost + host + RxfyPath + "uploadfile.ashx?machinemark=" + machinemark + "&passport=" + HttpUtility.UrlEncode(mypassport), filePath);
                err = Encoding.UTF8.GetString(b);

                if (err == "1") return true;
                else return false;

            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
            return false;

        }

        public bool cfup(out string err, string machinemark, string mypassport, string u1, string p1, string filePath)
        {
            byte[] b = null;
            err = "";

            try
            {
                WebClient w = new WebClient();

                
                if (AD.DailiEnabled)
                {
                    string ip;
                    int port;
                    if (ConfigSystemFrm.IsProxyFormat(AD.Daili, out ip, out port))
                    {
                        w.Proxy = new WebProxy(ip, port);
                    }
                }

                b = w.UploadFile(ConstVal.APPHost + host + RxfyPath + "uploadfile.ashx?machinemark=" + machinemark + "&passport=" + HttpUtility.UrlEncode(mypassport) + "&u1=" + HttpUtility.UrlEncode(u1) + "&p1=" + HttpUtility.UrlEncode(p1), filePath);
                err = Encoding.UTF8.GetString(b);

                if (err == "1") return true;
                else return false;

            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
            return false;

        }

        public bool cfdown(out byte[] data, out string err, string machinemark, string mypassport)
        {
            data = null;
            err = "";

            try
            {
                WebClient w = new WebClient();


                if (AD.DailiEnabled)
                {
                    string ip;
                    int port;
                    if (ConfigSystemFrm.IsProxyFormat(AD.Daili, out ip, out port))
                    {
                        w.Proxy = new WebProxy(ip, port);
                    }
                }



                data = w.DownloadData(ConstVal.APPHost + host + RxfyPath + "downloadfile.ashx?machinemark=" + machinemark + "&passport=" + HttpUtility.UrlEncode(mypassport));
                string[] h = w.ResponseHeaders.GetValues("Content-Disposition");
                if (h == null || h.Length == 0)
                {
                    err = "格式文件并不存在请联系管理员!";
                    return false;
                }
                string sss = h[0];
                if (sss == "attachment; filename=\"http.ini\"")
                {
                    return true;
                }

                err = "sorry!不支持下载http.ini文件!";
                return false;


            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
            return false;

        }
        
        public bool cfdown(out byte[] data, out string err, string machinemark, string u1, string p1, string mypassport)
        {
            data = null;
            err = "";

            try
            {
                WebClient w = new WebClient();


                if (AD.DailiEnabled)
                {
                    string ip;
                    int port;
                    if (ConfigSystemFrm.IsProxyFormat(AD.Daili, out ip, out port))
                    {
                        w.Proxy = new WebProxy(ip, port);
                    }
                }



                data = w.DownloadData(ConstVal.APPHost + host + RxfyPath + "downloadfile.ashx?machinemark=" + machinemark + "&passport=" + HttpUtility.UrlEncode(mypassport) + "&u1=" + HttpUtility.UrlEncode(u1) + "&p1=" + HttpUtility.UrlEncode(p1));
                string[] h = w.ResponseHeaders.GetValues("Content-Disposition");
                if (h == null || h.Length == 0)
                {
                    err = "格式文件并不存在请联系管理员!";
                    return false;
                }
                string sss = h[0];
                if (sss == "attachment; filename=\"http.ini\"")
                {
                    return true;
                }

                err = "sorry!不支持下载http.ini文件!";
                return false;


            }
            catch (Exception ex)
            {
                err = ex.Message;
            }
            return false;

        }

        #endregion

        #region 发送https请求函数

        private bool requestGet(string Url, out string PageStr)
        {
            PageStr = "";
            try
            {
                Uri uri = new Uri(Url);
                HttpWebRequest request;

                request = (HttpWebRequest)WebRequest.Create(uri);
                request.Method = "GET";

                request.Headers.Set("Pragma", "no-cache");

                request.Accept = "*/*, application/xhtml+xml";
                if (AD.DailiEnabled)
                {
                    string ip;
                    int port;
                    if (ConfigSystemFrm.IsProxyFormat(AD.Daili, out ip, out port))
                    {
                        request.Proxy = new WebProxy(ip, port);
                    }
                }

                request.Timeout = 60000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    Stream st = response.GetResponseStream();

                    bool gzip = "gzip".Equals(response.ContentEncoding, StringComparison.OrdinalIgnoreCase);
                    if (gzip)
                    {
                        st = new GZipStream(st, CompressionMode.Decompress);
                    }
                    StreamReader sr = new StreamReader(st, Encoding.UTF8);
                    PageStr = sr.ReadToEnd();
                    sr.Close();

                }
                return true;
            }
            catch (Exception ex)
            {
                PageStr = ex.Message;
                bool hasP = PageStr.IndexOf("(404)") < 0 && PageStr.IndexOf("(403)") < 0;
                if (!hasP)
                    PageStr = "通信线路繁忙或您的网络不稳定，请稍候再试！";
                return false;
            }
        }

        #endregion

        #region JSON 序列化处理函数

        /// <summary>
        /// 将对象序列化为Json字符串。
        /// </summary>
        /// <param name="ISerializableObj">将对象序列化为Json字符串</param>
        /// <returns></returns>
        public static string JsonSerialize(object ISerializableObj)
        {
            string Str = "";
            var TheJavaScriptSerializer = new JavaScriptSerializer();
            Str = TheJavaScriptSerializer.Serialize(ISerializableObj);

            return Str;
        }

        /// <summary>
        /// 解析Json字符串。
        /// </summary>
        /// <param name="SerializerString">json字符串</param>
        /// <returns></returns>
        public static object JsonDeserialize(object SerializerString)
        {
            var TheJavaScriptSerializer = new JavaScriptSerializer();
            return TheJavaScriptSerializer.DeserializeObject((string)SerializerString);
        }

        #endregion

        internal partial class sessionItem
        {
            public string user;
            public string mask;
            private int timespain;

            public bool IsRightTime(DateTime servertime)
            {
                var ok = false;
                DateTime d1, d2;
                 d1 = AP.getDateTime(timespain);
                d2 = d1.AddHours(-2);
                if ((servertime > d2))
                {
                    DateTime d3, d4;
                    d3 = d1.AddHours(2);
                    d4 = servertime;
                    if (d3 > d4)
                    {
                        ok = true;
                    }
                }
                
              
                return ok;
            }

            public bool IsRightPassport(string myPassPort)
            {
                return (myPassPort == user);
            }

            public bool IsRightMask(string myHost)
            {
                bool ok = false;
                if (myHost.IndexOf(mask) == 0)
                    ok = true;
                return ok;
            }
        }

        //公共函数
        #region md5加密函数

        /// <summary>
        /// 字符串md5加密
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Md5(object str)
        {
            string cl = (string)str;
            string pwd = "";
            MD5 md5 = MD5.Create(); //实例化一个md5对像
            // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　
            byte[] s = md5.ComputeHash(Encoding.UTF8.GetBytes(cl));
            // 通过使用循环，将字节类型的数组转换为字符串，此字符串是常规字符格式化所得
            for (int i = 0; i < s.Length; i++)
            {
                // 将得到的字节使用大写十六进制格式
                pwd = pwd + s[i].ToString("X");
            }
            return pwd;
        }

        #endregion


        #region TOPCUM

        public static int CompareToVersion(object myv, object youv)
        {
            int i;
            if ((string)myv == "" || (string)youv == "")
            {
                i = 0;
            }
            else
            {
                try
                {
                    Version v1 = new Version((string)myv);
                    Version v2 = new Version((string)youv);
                    i = v1.CompareTo(v2);
                }
                catch
                {
                    i = 0;
                }
            }

            return i;
        }

        #endregion

        #region 类库

        internal partial class ResClass
        {
            public bool ResOK
            {
                get { return resok; }
            }

            public string Error
            {
                get { return error; }
            }

            public string Actions
            {
                get { return actions; }
            }

            public string Path
            {
                get { return path; }
            }

            public int IsOk
            {
                get { return isok; }
            }

            public string Type
            {
                get { return type; }
            }

            public string Rcontent
            {
                get { return rcontent; }
            }

            public string Rtime
            {
                get { return rtime; }
            }

            public string MD5Str
            {
                get { return md5str; }
            }

            public void LoadReslt(bool resOk, string resultStr)
            {
                //转换返回数据

                object JSONobj;
                object[] obj;
                object[] res;
                object[] js;

                resok = resOk;
                if (!resok)
                {
                    error = resultStr;
                    return;
                }
                if (resultStr.IndexOf("OK") < 0)
                {
                    error = resultStr;
                    return;
                }

                JSONobj = JsonDeserialize(resultStr);
                obj = JSONobj as System.Object[];
                if (obj != null && obj.Length >= 3)
                {
                    actions = (string)obj[0];
                    resStr = (string)obj[1];
                    md5str = (string)obj[2];

                    res = JsonDeserialize(resStr) as System.Object[];
                    if (res != null && res.Length >= 4)
                    {
                        isok = (int)res[0];
                        type = res[1].ToString();
                        rcontent = (string)res[2];
                        rtime = res[3].ToString();
                    }

                    if (obj.Length >= 4)
                    {
                        js = obj[3] as System.Object[];
                        if (js != null)
                        {
                            if (js.Length >= 3)
                            {
                                p1 = js[0].ToString();
                                p2 = js[1].ToString();
                                p3 = js[2].ToString();
                            }
                            if (js.Length >= 5)
                            {
                                pa1 = js[3].ToString();
                                try
                                {
                                    DEScrypt des = new DEScrypt();
                                    des.cryptKey = "DES_KEY_PLACEHOLDER";
                                    pa2 = des.DesDecrypt(js[4].ToString());
                                }
                                catch (Exception ex)
                                {
                                    error = ex.Message;
                                }
                            }
                            if (js.Length >= 8)
                            {
                                pa1 = js[3].ToString();
                                pa2 = js[4].ToString();
                                pa3 = js[5].ToString();
                                pa4 = js[6].ToString();
                                pa5 = js[7].ToString();
                            }
                        }
                    }
                }

                if (obj == null || obj.Length < 5 || AP.STR(obj[4]) == "")
                    return;

                try
                {
                    DEScrypt des = new DEScrypt();
                    des.cryptKey = "DES_KEY_PLACEHOLDER";
                    string sps = des.DesDecrypt(AP.STR(obj[4]));
                    sessitem = new sessionItem(sps);
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                }
            }

            public override string ToString()
            {
                string plans;
                switch (isok)
                {
                    case 0:
                        plans = "暂时屏蔽此客户端！";
                        break;
                    case 1:
                        plans = "允许";
                        break;
                    case 2:
                        plans = "签名错误";
                        break;
                    case 3:
                        plans = "请更新客户端程序！";
                        break;
                    case 4:
                        plans = "授权过期";
                        break;
                    case 5:
                        plans = "密码已错！";
                        break;
                    case 7:
                        plans = "已签出";
                        break;
                    case 8:
                        plans = "不存在帐号";
                        break;
                    case 9:
                        plans = "余额已经为零。";
                        break;
                    case 10:
                        plans = "认证失败，请确认传送数据是否符合格式要求";
                        break;
                    case 11:
                        plans = "同时在线数已满，请稍候再试！";
                        break;
                    case 12:
                        plans = "已在线中和此帐号有关联的卡密已受限";
                        break;
                    case 13:
                        plans = "卡密网站地址错误卡密已失效";
                        break;
                    case 14:
                        plans = "卡密权限ID错误";
                        break;
                    case 15:
                        plans = "卡密对应的授权未生成成功。";
                        break;
                    case 16:
                        plans = "非法请求参数";
                        break;
                    case 17:
                        plans = "非法请求类型参数";
                        break;
                    case 18:
                        plans = "未知请求类型参数";
                        break;
                    case 19:
                        plans = "CDS错误";
                        break;
                    case 20:
                        plans = "请求了不存在的服务";
                        break;
                    case 21:
                        plans = "没有此种服务类型的请求";
                        break;
                    case 22:
                        switch (type)
                        {
                            case "loginfoy"://此处为了登陆校验时加上认证，当认证为1时不需要返回1（老板本返回1），当不等于1的时候返回没通过认证
                            case "CEPAS":
                            case "SView":
                            case "JOSNHandle":
                            case "MessUpdate":
                            case "ChPwd":
                            case "VersionUpdate":
                            case "TryToKey":
                            case "ActiveUser":
                            case "TimeDelay":
                                plans = rcontent;
                                break;
                            default:
                                plans = rcontent + "(" + isok + ")";
                                break;
                        }
                        break;
                    default:
                        plans = rcontent + "(" + isok + ")";
                        break;
                }

                return plans;
            }

            public string resStr; // 帖内容
           
            private bool resok;
            private string error;
            private string actions;
            private string path;
            private int isok;
            private string type;
            private string rcontent;
            private string rtime;
            private string md5str;
            public string p1;
            public string p2;
            public string p3;
            public string pa1;
            public string pa2;
            public string pa3;
            public string pa4;
            public string pa5;

            public sessionItem sessitem;
        }

        #endregion
    }
}

/*
 * Starts an account's game session from the game client's own traffic. The capture thread
 * (dothreadSystem) watches the game endpoint through the process-wide WinCapHelper and, with auto
 * login, shows the browser at the game address. The first captured gateway request that carries
 * the client's command header gives uid, sid, host, the gateway path and the SWF address
 * (wincap_OnHttpPackDataed). The capture thread then lets the capture go, opens cmd on that
 * gateway, loads the global data and the profile, goes online and loads the account's settings
 * and tasks (OnlineConfigLoad).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using DraneTro.Command;
using FluorineFx.IO;
using FluorineFx.Messaging.Messages;
using NetViewTool;

namespace DraneTro.rControls
{
    internal partial class GameControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// What the capture took from the client's first gateway request.
        /// </summary>
        private sealed class CapturedSession
        {
            public int uid;
            public int sid;
            public string host;
            public string path;
            public string destination;
            public string swfurl;
        }

        private volatile CapturedSession capturedSession;
        /// <summary>Set while the capture thread's auto login shows the browser.</summary>
        private bool inConnectAction;
        private bool wincapHooked;
        private List<string> wincapEndpoints = new List<string>();
        private static readonly object wincapSync = new object();
        /// <summary>Panels whose handler is on the shared capture; it stops when the last one leaves.</summary>
        private static int wincapUsers;

        /// <summary>
        /// The capture thread: listens for the game client's traffic, runs the auto login, waits
        /// for the captured session and starts it.
        /// </summary>
        private void dothreadSystem(object state)
        {
            try
            {
                while (!IsHandleCreated && !IsDisposed)
                    Thread.Sleep(100);
                if (IsDisposed)
                    return;
                capturedSession = null;
                // A tab without a game address has nothing to watch until one is given.
                if (GameEndpoints().Count > 0)
                    StartWincap();
                if (isAutoLogin && !isStartAutoLogin)
                {
                    isStartAutoLogin = true;
                    ConnectAction ca = new ConnectAction();
                    ca.caption = passport;
                    ca.owner = this;
                    inConnectAction = true;
                    try
                    {
                        Invoke(new Action(ca.Run));
                    }
                    finally
                    {
                        inConnectAction = false;
                    }
                }
                while (capturedSession == null)
                    Thread.Sleep(200);
                SessionStart(capturedSession);
            }
            catch (ThreadAbortException)
            {
            }
            catch (Exception ex)
            {
                if (!IsDisposed && IsHandleCreated)
                    threadShow(MessageType.Error, "登录失败:" + ex.Message);
            }
        }

        /// <summary>
        /// Hooks this panel onto the shared capture and adds its game endpoints to the watched ones
        /// (the capture restarts when the list grows).
        /// </summary>
        private void StartWincap()
        {
            List<string> mine = GameEndpoints();
            lock (wincapSync)
            {
                wincap = WinCapHelper.WinCapInstance;
                List<string> all = wincap.Endpoints == null ? new List<string>() : wincap.Endpoints.Select(p => p.ToString()).ToList();
                bool grown = false;
                foreach (string ep in mine)
                {
                    if (all.Contains(ep))
                        continue;
                    all.Add(ep);
                    grown = true;
                }
                wincapEndpoints = mine;
                wincap.OutPackType = 1;
                if (!wincapHooked)
                {
                    wincap.OnHttpPackDataed += new WinCapHttpEventHandler(wincap_OnHttpPackDataed);
                    wincapHooked = true;
                    wincapUsers++;
                }
                if (grown || wincap.Endpoints == null)
                {
                    wincap.StopAll();
                    wincap.setIPEndPoints(all);
                }
                wincap.Listen();
            }
            threadShow(MessageType.Common, "监听游戏地址:" + string.Join(",", mine.ToArray()));
        }

        /// <summary>
        /// "ip:port" of the game address and of the server the login dialog named.
        /// </summary>
        private List<string> GameEndpoints()
        {
            List<string> eps = new List<string>();
            AddEndpoint(eps, hostIP);
            AddEndpoint(eps, host);
            Uri u;
            if (!string.IsNullOrEmpty(gameUrl) && Uri.TryCreate(gameUrl, UriKind.Absolute, out u))
                AddEndpoint(eps, u.Host + ":" + u.Port);
            return eps;
        }

        private static void AddEndpoint(List<string> eps, string hostport)
        {
            if (string.IsNullOrEmpty(hostport))
                return;
            if (hostport.IndexOf("|") >= 0)
                hostport = hostport.Substring(0, hostport.IndexOf("|"));
            string[] hp = hostport.Split(':');
            int port = 80;
            if (hp.Length > 2 || hp[0] == "" || (hp.Length == 2 && !int.TryParse(hp[1], out port)))
                return;
            IPAddress ip;
            if (!IPAddress.TryParse(hp[0], out ip))
            {
                try
                {
                    ip = Dns.GetHostAddresses(hp[0]).FirstOrDefault(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork);
                }
                catch
                {
                    ip = null;
                }
            }
            if (ip == null)
                return;
            string ep = ip + ":" + port;
            if (!eps.Contains(ep))
                eps.Add(ep);
        }

        /// <summary>
        /// One captured exchange with a watched endpoint. A gateway request whose first message is
        /// a remoting call with the client's header [uid, sid, ...] gives the session.
        /// </summary>
        private void wincap_OnHttpPackDataed(object sender, WinCapHelper.RealHttpStack e)
        {
            if (IsOnLine || capturedSession != null)
                return;
            try
            {
                HttpNode node = new RealBaseTcpPack(e).Node;
                if (!wincapEndpoints.Contains(node.DestinationIP + ":" + node.DestinationPort))
                    return;
                AMFMessage request = node.sendObject as AMFMessage;
                if (request == null)
                    return;
                foreach (AMFBody body in request.Bodies)
                {
                    object[] contents = body.Content as object[];
                    RemotingMessage rm = contents != null && contents.Length > 0 ? contents[0] as RemotingMessage : null;
                    object[] args = rm == null ? null : rm.body as object[];
                    object[] head = args != null && args.Length > 0 ? args[0] as object[] : null;
                    if (head == null || head.Length < 2)
                        continue;
                    CapturedSession cs = new CapturedSession();
                    cs.uid = AP.INT(head[0]);
                    cs.sid = AP.INT(head[1]);
                    cs.host = HeadValue(node.sendHttpHead, "Host");
                    if (cs.host == "")
                        cs.host = node.DestinationIP + ":" + node.DestinationPort;
                    cs.path = node.Path;
                    cs.destination = rm.destination;
                    cs.swfurl = HeadValue(node.sendHttpHead, "Referer");
                    if (cs.uid <= 0)
                        continue;
                    capturedSession = cs;
                    return;
                }
            }
            catch (Exception ex)
            {
                AP.TraceErr(ex.Message);
            }
        }

        private static string HeadValue(List<string> head, string name)
        {
            if (head == null)
                return "";
            foreach (string line in head)
            {
                int i = line.IndexOf(':');
                if (i > 0 && string.Compare(line.Substring(0, i).Trim(), name, StringComparison.OrdinalIgnoreCase) == 0)
                    return line.Substring(i + 1).Trim();
            }
            return "";
        }

        /// <summary>
        /// From the captured session to online: the capture goes, cmd opens on the gateway, the
        /// global data and the profile load, then the account's settings and tasks.
        /// </summary>
        private void SessionStart(CapturedSession cs)
        {
            disposeCapture();
            uid = cs.uid;
            sid = cs.sid;
            host = cs.host;
            swfPassurl = cs.swfurl;
            threadShow(MessageType.Common, string.Format("捕获到登录: uid={0} sid={1} {2}{3}", uid, sid, host, cs.path));
            cmd = new DraneTro.Command.Command(this, "http://" + host + cs.path, cs.destination);
            cmd.uid = uid;
            if (!loadGlobalData())
            {
                threadShow(MessageType.Error, "读取游戏数据失败");
                return;
            }
            loadUserInfo();
            _isonline = true;
            OnlineConfigLoad();
        }

        /// <summary>
        /// Takes this panel's handler off the shared capture; the capture stops when no panel
        /// listens any more.
        /// </summary>
        private void DisposeWincap()
        {
            lock (wincapSync)
            {
                if (wincap == null || !wincapHooked)
                    return;
                wincap.OnHttpPackDataed -= new WinCapHttpEventHandler(wincap_OnHttpPackDataed);
                wincapHooked = false;
                wincapUsers--;
                if (wincapUsers <= 0)
                {
                    wincapUsers = 0;
                    wincap.StopAll();
                }
            }
        }

        /// <summary>
        /// Shows the tab's browser (unless notView) at the game address. Outside the auto login
        /// the capture thread starts again on the current game address, so a login from the dialog
        /// is seen too.
        /// </summary>
        private void CreateWebBrowser(bool notView, bool autoLogin)
        {
            if (!IsOnLine && !inConnectAction)
            {
                isStartAutoLogin = true;
                AP.stopthread(threadSystem);
                AP.startthead(ref threadSystem, "自动捕获线程", new ParameterizedThreadStart(dothreadSystem));
            }
            if (wb == null)
                return;
            try
            {
                wb.Visible = !notView;
                if (!string.IsNullOrEmpty(gameUrl))
                    wb.Navigate(gameUrl);
            }
            catch (Exception ex)
            {
                threadShow(MessageType.Error, "打开游戏页面出错:" + ex.Message);
            }
        }

        /// <summary>
        /// Sets the tab's caption: the long form while the panel is wide.
        /// </summary>
        private void setCaption(string shortCap, string longCap)
        {
            CtlPerent(ContrlType.标头名称, isNomalWidth ? longCap : shortCap);
        }
    }
}

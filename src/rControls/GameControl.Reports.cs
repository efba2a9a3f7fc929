/*
 * Reads, opens and deletes battle reports and sends single game commands. Most calls go through
 * sendGlobalCommand1 with a service name, a method name and arguments; openReport instead fetches
 * a report page over HTTP using the host, uid and sid fields. getAllReport reads page 0 first to
 * learn the page count, then walks the remaining pages through getReport, retrying while the error
 * equals NEED_LOGIN. delReport both deletes and refreshes, because the caller's list is cleared
 * and refilled from the server's reply. Each method returns success as its bool result and leaves
 * details in the err out parameter.
 */
using FluorineFx;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Net;
using System.IO;
using DraneTro.rObjects;
namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// Sends the ids of every report in the list along with the report type and index, then
        /// reads a three-element reply. Element 0 becomes pageCount, element 2 holds the report
        /// entries, and element 1 is not read. If the reply has any other shape, the method returns
        /// false with the list untouched and pageCount left at 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool delReport(int reportType, int reportIndex, ref List<Report> reports, out int pageCount, out string err)
        {
            object r = null;
            pageCount = 0;
            if (reports == null || reports.Count == 0)
            {
                err = "游戏没有正确返回";
                return false;
            }
            bool flag = sendGlobalCommand1("pubsrv1", "delReport", out r, out err, reports.Select(f => f.id.ToString()).ToList(), reportType, reportIndex);
            if (flag == false)
                return false;
            if (!(r is object[] objs && objs.Length == 3))
            {
                return false;
            }
            pageCount = AP.INT(objs[0]);
            // The caller's list is refilled in place, so after success it holds the page the
            // server sent back, not the reports that were deleted.
            reports.Clear();
            object[] currentReprts = objs[2] as object[];
            for (int i = 0; i < currentReprts.Length; i++)
            {
                object track = currentReprts[i];

                ASObject currentTrack = track as ASObject;
                // Entries that are not ASObject are skipped, so the list can end up shorter than
                // the reply array.
                if (currentTrack != null)
                {
                    Report report = new Report();
                    report.id = AP.INT(currentTrack["id"]);
                    report.origincid = AP.INT(currentTrack["origincid"]);
                    report.origincity = AP.STR(currentTrack["origincity"]);
                    report.happencid = AP.INT(currentTrack["happencid"]);
                    report.happencity = AP.STR(currentTrack["happencity"]);
                    report.type = AP.INT(currentTrack["type"]);
                    report.time = AP.INT(currentTrack["time"]);
                    report.read = AP.INT(currentTrack["read"]);
                    report.battleid = AP.INT(currentTrack["battleid"]);
                    report.from_battlenet = AP.INT(currentTrack["from_battlenet"]);
                    reports.Add(report);
                }
            }
            return true;
        }
        /// <summary>
        /// Fetches the report page for rid by HTTP GET, with the session's uid and sid in the query
        /// string. Any exception yields false with content and err both empty. A response whose
        /// status is not OK still returns true but leaves content empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool openReport(int rid, out string content, out string err)
        {
            content = "";
            err = "";
            try
            {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(host + "game/report.php?rid=" + rid + "&uid=" + uid + "&sid=" + sid);
                req.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.0; .NET4.0C; .NET4.0E; 360SE)";
                req.Headers.Add("Accept-Encoding: gzip, deflate");
                req.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                HttpWebResponse httpWebResponse = (HttpWebResponse)req.GetResponse();
                Stream responseStream = httpWebResponse.GetResponseStream();
                if (httpWebResponse.StatusCode == HttpStatusCode.OK)
                {
                    content = new StreamReader(responseStream, Encoding.UTF8).ReadToEnd();
                }
                responseStream.Flush();
                responseStream.Dispose();
                responseStream.Close();
                httpWebResponse.Close();
                return true;
            }
            catch
            {
                return false;
            }

        }
        /// <summary>
        /// Passes only str1 to the server and discards the reply. The result only says whether the
        /// call went through, with err taken from that call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool finishCommonExpr(int rid, string str1, out string err)
        {
            bool rt = false;
            object r = null;
            bool flag = sendGlobalCommand1("pubsrv1", "finishCommonExpr", out r, out err, str1);
            if (flag)
                rt = true;
            return rt;
        }
        /// <summary>
        /// Same shape as finishCommonExpr, but calls finishMeetWife on the server.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool finishMeetWife(int rid, string str1, out string err)
        {
            bool rt = false;
            object r = null;
            bool flag = sendGlobalCommand1("pubsrv1", "finishMeetWife", out r, out err, str1);
            if (flag)
                rt = true;
            return rt;
        }
        /// <summary>
        /// Collects every page of one report type. Page 0 comes first and sets count, and each
        /// later getReport call overwrites count, so the loop bound follows the latest page count.
        /// For example, with count 3, pages 1 and 2 are fetched after page 0, giving three pages in
        /// order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getAllReport(int reportType, out List<Report> allreport, out string err)
        {
            int count = 0;
            allreport = new List<Report>();
            List<Report> temp = null;
            bool flag = getReport(reportType, 0, out temp, out count, out err);
            if (flag == false)
                return false;
            allreport = allreport.Concat(temp).ToList();
            int c = 1;
            while (c < count)
            {
                if (!IsOnLine)
                    return false;
                // Seeding err with NEED_LOGIN makes the inner loop run at least once. A page is
                // tried at most four times while it keeps failing with NEED_LOGIN; after the
                // fourth failure retry reaches 0 and the whole method returns false.
                err = NEED_LOGIN;
                int retry = 4;
                while (err == NEED_LOGIN)
                {
                    if (getReport(reportType, c, out temp, out count, out err))
                        break;
                    if (--retry <= 0)
                        return false;
                }
                // A page is appended only when err came back empty. Any other error ends the walk
                // with false, and the pages gathered so far stay in allreport.
                if (err == "")
                {
                    allreport = allreport.Concat(temp).ToList();
                }
                else if (err != NEED_LOGIN)
                {
                    return false;
                }
                c++;
            }
            return true;
        }
        /// <summary>
        /// Sends the tactic with the arguments reordered as battleid, isAttack, sid, action, tsid.
        /// On success, err is reused to carry a readable message instead of an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool setSoldierTactics(int battleid, int sid, int action, int tsid, bool isAttack, out string err)
        {
            string actionstr;
            object r = null;
            bool rt = sendGlobalCommand1("rpcClient", "setSoldierTactics", out r, out err, battleid, isAttack, sid, action, tsid);
            if (rt == false)
                return false;
            // Actions 1, 2 and 3 each get a label; for example, 2 gives "反击". Any other value
            // leaves the label empty, so the message ends right after the command text.
            switch (action)
            {
                case 1:
                    actionstr = "主动攻击";
                    break;
                case 2:
                    actionstr = "反击";
                    break;
                case 3:
                    actionstr = "支援";
                    break;
                default:
                    actionstr = "";
                    break;
            }
            // sid and tsid are cast to aSoldier, so the message shows them through that type's
            // text form rather than as bare numbers.
            err = $"{(aSoldier)sid}失去目标{(aSoldier)tsid},采取指令{actionstr}";
            return true;
        }

    }
}

/*
 * Runs campaign battles through the game server's remote commands and reads the loosely typed AMF
 * replies. getOneBattleRet sends one fight request with the stage id, a 1/0 elite flag, the level
 * number and the hero list, and fills a campaignResult from the reply. It then calls
 * regetCampaignMaxData, so each result also carries fresh attempt counts and the item count.
 * campaignCaption maps a battle id to a display name, and getReport loads one page of reports.
 * Each server method checks the reply's array length before reading fields and returns false when
 * the send fails or the shape differs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FluorineFx;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getOneBattleRet(int Battleid, bool isJingYing, int guanHao, ArrayList heroList, out campaignResult result, out string err)
        {
            object retData = null;
            object[] retDataArray = null;
            ASObject retDataObj = null;
            object[] rewardList = null;
            ASObject rewardObj = null;
            ASObject rewardInfo = null;
            ArrayList args = null;

            // Both out values are set first so callers get a defined err and a default result even
            // when the method returns false early.
            err = "";
            result = new campaignResult();

            args = new ArrayList();
            args.Add(Battleid);
            args.Add(isJingYing ? 1 : 0);
            args.Add(guanHao);
            args.Add(heroList);
            if (!sendGlobalCommand2("Player.fight", "battle", out retData, out err, args))
                return false;

            retDataArray = retData as object[];
            // The fight reply must hold exactly one element; any other shape returns false with
            // result still at its defaults.
            if (retDataArray == null || retDataArray.Length != 1)
                return false;

            retDataObj = retDataArray[0] as ASObject;
            result.winer = AP.INT(retDataObj["winer"]);
            result.totalNum = AP.INT(retDataObj["allrewardlist"]);
            result.endflag = AP.INT(retDataObj["endflag"]);
            rewardList = retDataObj[StringTable.Get(36970)] as object[];
            // err is reused as the success message. Clearing it here means a win without reward
            // data reports an empty message.
            err = "";

            // Only the first reward entry is read, and reward text and count are filled only when
            // both nested objects exist; for example reward "X" with count 5 gives the message
            // "本关卡获得：X 5".
            if (rewardList != null && rewardList.Length > 0)
            {
                rewardObj = rewardList[0] as ASObject;
                if (rewardObj != null)
                {
                    rewardInfo = rewardObj[StringTable.Get(44278)] as ASObject;
                    if (rewardInfo != null)
                    {
                        result.reward = AP.STR(rewardInfo[StringTable.Get(33886)]);
                        result.rewardcount = AP.INT(rewardObj["rewardcount"]);
                        err = string.Format("本关卡获得：{0} {1}", result.reward, result.rewardcount);
                    }
                }
            }

            // The method's return value comes from the count refresh, so a fight whose reward was
            // already read still returns false if that refresh fails.
            return regetCampaignMaxData(out result.normal, out result.special, out result.toolCount);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool regetCampaignMaxData(out int normal, out int special, out int toolCount)
        {
            object retData = null;
            object[] retDataArray = null;
            ASObject retDataObj = null;
            string err = "";

            normal = 0;
            special = 0;
            toolCount = 0;

            if (!sendGlobalCommand2("Player.fight", "getBattleNum", out retData, out err, new ArrayList()))
                return false;

            retDataArray = retData as object[];
            // The count reply must have exactly three elements: counts first, item count second;
            // the third is not read.
            if (retDataArray == null || retDataArray.Length != 3)
                return false;

            retDataObj = retDataArray[0] as ASObject;
            if (retDataObj != null)
            {
                normal = AP.INT(retDataObj[StringTable.Get(44358)]);
                special = AP.INT(retDataObj[StringTable.Get(40974)]);
            }
            else
            {
                // When the first element is not an object, both attempt counts fall back to 1
                // rather than 0.
                normal = 1;
                special = 1;
            }

            // The item count is read from the second element whether or not the first element was
            // an object.
            toolCount = AP.INT(retDataArray[1]);
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string campaignCaption(int Battleid)
        {
            string ret = "";

            // Ids run from 1 to 13 in no particular case order; any other id, such as 0 or 14,
            // yields an empty caption.
            switch (Battleid)
            {
                case 7:
                    ret = "战青州";
                    break;

                case 1:
                    ret = "战徐州";
                    break;

                case 2:
                    ret = "战长安";
                    break;

                case 10:
                    ret = "战江东";
                    break;

                case 3:
                    ret = "战洛阳";
                    break;

                case 9:
                    ret = "战会稽";
                    break;

                case 6:
                    ret = "战乌桓";
                    break;

                case 11:
                    ret = "战壶关";
                    break;

                case 8:
                    ret = "战宛";
                    break;

                case 13:
                    ret = "战石阳";
                    break;

                case 4:
                    ret = "战襄阳";
                    break;

                case 12:
                    ret = "战永安";
                    break;

                case 5:
                    ret = "战成都";
                    break;
                default:
                    ret = "";
                    break;
            }

            return ret;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getReport(int reportType, int reportIndex, out List<Report> reports, out int pageCount, out string err)
        {
            string command = StringTable.Get(44374);
            object ret = null;
            object[] retArray = null, realArray = null;
            ASObject reportObject = null;
            Report report = null;

            // A negative report type selects the other command, but the type is still sent
            // unchanged as the first argument along with the page index.
            if (reportType < 0)
                command = StringTable.Get(44396);

            reports = new List<Report>();
            pageCount = 0;

            if (!sendGlobalCommand1(StringTable.Get(44430), command, out ret, out err, new object[] { reportType, reportIndex }))
                return false;

            retArray = ret as object[];
            // The page reply must have three elements: the page count first and the report list
            // third; the second is not read.
            if (retArray == null || retArray.Length != 3)
                return false;

            pageCount = AP.INT(retArray[0]);
            realArray = retArray[2] as object[] ?? new object[0];

            for (int i = 0; i < realArray.Length; i++)
            {
                reportObject = realArray[i] as ASObject;
                if (reportObject == null)
                    continue;

                report = new Report();
                report.id = AP.INT(reportObject[StringTable.Get(6916)]);
                report.origincid = AP.INT(reportObject["origincid"]);
                report.origincity = AP.STR(reportObject[StringTable.Get(37704)]);
                report.happencid = AP.INT(reportObject[StringTable.Get(44468)]);
                report.happencity = AP.STR(reportObject["happencity"]);
                report.type = AP.INT(reportObject["type"]);
                report.time = AP.INT(reportObject["time"]);
                report.read = AP.INT(reportObject["read"]);
                report.battleid = AP.INT(reportObject["battleid"]);
                report.from_battlenet = AP.INT(reportObject["from_battlenet"]);
                // title is read only when the key exists; otherwise it keeps the value a new
                // Report starts with.
                if (reportObject.Keys.Contains("title"))
                    report.title = AP.INT(reportObject["title"]);

                reports.Add(report);
            }

            return true;
        }
    }
}

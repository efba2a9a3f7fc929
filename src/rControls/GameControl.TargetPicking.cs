/*
 * Picks attack targets by filtering wild areas and cities. Wild areas are checked one at a time
 * against field details fetched from the server. Cities come either from a scan of the wild list
 * or from the faction city list, filtered by type, by the owner rule chosen by `userType` and by
 * an inclusive level range. The city filter also writes levels back into matching entries of the
 * caller's `wlist`, so that list is changed as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// 检测野地匹配
        /// </summary>
        /// <param name="x"></param>
        /// <param name="names"></param>
        /// <param name="userType"></param>
        /// <returns></returns>
        public bool checkWildMatch(rxsWild x, List<string> names, int userType)
        {
            string tmperr = "";
            rObjects.FieldInfo n = null;
            // Allows up to three lookups. A retry happens only when the error text contains a
            // specific marker, and any other error leaves the loop at once. For example, if all
            // three attempts fail with the marker, `trytime` reaches 0 with `tmperr` still set.
            var trytime = 3;
            while (trytime > 0 && getWorldFieldInfo(x.wid, out n, out tmperr) == false)
            {
                if (tmperr.IndexOf("<unreadable-1>") < 0)
                {
                    break;
                }
                trytime--;
                Thread.Sleep(500);
            }
            // Any leftover error text or a missing result counts as no match, even though the
            // lookup loop has ended.
            if (tmperr != "" || n == null)
            {
                return false;
            }
            // Rule 0 matches only fields with no owner and no alliance. Rules 1–3 require the
            // username, the alliance, or either one to be in `names`; rules 4–6 require it to be
            // absent. Matching is exact string equality, so with an empty `names` rules 1–3 always
            // fail and 4–6 always pass.
            switch (userType)
            {
                case 0:
                    return n.username == "" && n.unionname == "";
                case 1:
                    return names.Contains(n.username);
                case 2:
                    return names.Contains(n.unionname);
                case 3:
                    return names.Exists(m => m == n.username || m == n.unionname);
                case 4:
                    return names.Contains(n.username) == false;
                case 5:
                    return names.Contains(n.unionname) == false;
                case 6:
                    return names.Exists(m => m == n.username || m == n.unionname) == false;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 野地与主城的距离
        /// </summary>
        /// <param name="vcid"></param>
        /// <param name="m"></param>
        /// <returns></returns>
        public double getWildDistance(int vcid, rxsWild m)
        {
            // Converts the wild area's wid to a city id so the city distance helper can be reused.
            return AP.getCityDistance(vcid, AP.wid2cid(m.wid));
        }

        /// <summary>
        /// 获取城市列表
        /// </summary>
        /// <param name="wlist">NPC城市列表</param>
        /// <param name="cityType">城市类型</param>
        /// <param name="exceptShaoshu">排除少数民族,true排除,false不排除</param>
        /// <param name="levelMin">玩家城镇NPC等级最小值</param>
        /// <param name="LevelMax">玩家城镇NPC等级最大值</param>
        /// <param name="qtype">NPC塞查询</param>
        /// <param name="userType">归属方式</param>
        public List<CityInfo> getCityList(List<rxsWild> wlist, List<int> cityType, List<string> names, bool exceptShaoshu, int levelMin, int LevelMax, List<int> qtype, int userType)
        {
            //玩家主城附近的NPC
            var result_q = new List<CityInfo>();

            // A non-empty name list switches on the mode that, in the wild-scan branch, keeps only
            // wilds whose `state` is not 0.
            bool isZhanluan = names.Count != 0;

            if (userType == 7)
            {
                //只关注自己主城附近打NPC
                var cityWilds = new List<rxsWild>(wlist);
                // Copies first so the caller's list is not shortened. The level range is skipped
                // for wilds of type 0, and `exceptShaoshu` keeps only `provinceid` below 14.
                cityWilds.RemoveAll(n => !qtype.Contains(n.type));
                cityWilds.RemoveAll(n => n.type != 0 && (n.level < levelMin || n.level > LevelMax));
                cityWilds = cityWilds.FindAll(n => (exceptShaoshu ? n.provinceid < 14 : true) && (isZhanluan ? n.state != 0 : true));

                foreach (var city in cityWilds)
                {
                    string tmperr;
                    // Only the return value (greater than -1) decides success. The entry added is
                    // built from that city id with a null second argument.
                    int Cityid = getCidByWild(city.wid, out tmperr);
                    bool citysuccess = Cityid > -1;
                    if (citysuccess)
                    {
                        result_q.Add(new CityInfo(Cityid, null));
                    }
                }
            }
            else
            {
                string tmperr = "";
                // `getFACityList` fills `result_q` through `out`. A null return aborts the whole
                // method with null, which callers can tell apart from an empty list.
                var faResult = getFACityList(out result_q);

                if (faResult == null)
                {
                    return null;
                }
                result_q = result_q.FindAll(n =>
                {
                    // The city type filter runs before any owner rule or server lookup, so
                    // rejected types cost no requests.
                    if (!cityType.Contains(n.citytype))
                    {
                        return false;
                    }
                    switch (userType)
                    {
                        case 0:
                            if (n.username == "" && n.unionname == "")
                            {
                                rObjects.FieldInfo fif = null;
                                // The lookup is repeated once, and only when the first failure has
                                // exactly this error text. A first success short-circuits and
                                // skips the second call.
                                if (getWorldFieldInfo(AP.cid2wid(n.cid), out fif, out tmperr) == false && (tmperr != "<unreadable-2>" || getWorldFieldInfo(AP.cid2wid(n.cid), out fif, out tmperr) == false))
                                {
                                    return false;
                                }
                                // Both bounds are inclusive; with min 5 and max 10, level 10
                                // passes and 11 fails.
                                if (!(fif.level >= levelMin && fif.level <= LevelMax))
                                {
                                    return false;
                                }
                                // Refreshes the cached level of the matching wild entry in the
                                // caller's list.
                                var wi = wlist.Find(mn => mn.wid == fif.wid);
                                if (wi != null)
                                {
                                    wi.level = fif.level;
                                }
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        case 1:
                            if (names.Contains(n.username) == false)
                            {
                                return false;
                            }
                            break;
                        case 2:
                            if (names.Contains(n.unionname) == false)
                            {
                                return false;
                            }
                            break;
                        case 3:
                            if (names.Exists(m => m == n.username || m == n.unionname) == false)
                            {
                                return false;
                            }
                            break;
                        case 4:
                            if (names.Contains(n.username))
                            {
                                return false;
                            }
                            break;
                        case 5:
                            if (names.Contains(n.unionname))
                            {
                                return false;
                            }
                            break;
                        case 6:
                            if (names.Exists(m => m == n.username || m == n.unionname))
                            {
                                return false;
                            }
                            break;
                        case 7:
                            if (n.flag == 5 && (names.Count == 0 || names.Contains(n.username)))
                            {
                                rObjects.FieldInfo fif = null;
                                if (getWorldFieldInfo(AP.cid2wid(n.cid), out fif, out tmperr) == false && (tmperr != "<unreadable-2>" || getWorldFieldInfo(AP.cid2wid(n.cid), out fif, out tmperr) == false))
                                {
                                    return false;
                                }
                                if (!(fif.level >= levelMin && fif.level <= LevelMax))
                                {
                                    return false;
                                }
                                var wi = wlist.Find(mn => mn.wid == fif.wid);
                                if (wi != null)
                                {
                                    wi.level = fif.level;
                                }
                            }
                            else
                            {
                                return false;
                            }
                            break;
                        default:
                            return false;
                    }
                    if (userType == 7)
                    {
                        return true;
                    }
                    // Every city that passes when `userType` is not 7 gets level 20 on its
                    // matching wild entry. This overwrites the level that rule 0 just stored, so a
                    // stored 8 ends as 20.
                    var wid = AP.cid2wid(n.cid);
                    var w = wlist.Find(mn => mn.wid == wid);
                    if (w != null)
                    {
                        w.level = 20;
                    }
                    return true;
                });
            }
            // The result holds either the entries from the wild scan or the filtered faction
            // cities.
            return result_q;
        }
    }
}

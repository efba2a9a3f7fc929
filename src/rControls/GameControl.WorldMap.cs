/*
 * Scans the world map and picks targets from it. getBlockData turns a center cid and radius into
 * block ids, fetches them from the server in batches and keeps the wild entries within the
 * Manhattan radius. getWorldCityInfo then asks for owner details of the city-type entries among
 * them. refreshWild and isRightCity both run that pair and apply a CityFilter built by wildFilter;
 * refreshWild also applies level and owner checks to non-city entries and returns the nearest
 * matches as cids. The gt field changes how city replies are read.
 */
using DraneTro;
using DraneTro.rObjects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using FluorineFx;

namespace DraneTro.rControls
{
    partial class GameControl : UserControl
    {
        public int uid = 0;
        public string username = "";
        private string prestige = "";
        /// <summary>
        /// Read by getWorldCityInfo: for xrxsg the province id is not read from the reply and is
        /// set to -1.
        /// </summary>
        public gameType gt = gameType.rxsg;

        public string passport = "";
        //根据cid获取块数据
        public bool getBlockData(int vcid, int RangeR, out List<rxsWild> wildlist, out string err)
        {
            // A radius of 450 or more recenters on 250250 (250, 250), so both axes clamp to 1..500
            // and block indices span 0..50. That gives 51*51 = 2601 block ids. Entries still have
            // to pass the Manhattan check below, so points farther than RangeR from the center are
            // dropped.
            if (RangeR >= 450) vcid = 250250;
            wildlist = new List<rxsWild>();
            err = "";

            //cid >> wid
            int b = vcid / 1000;
            int x1 = Math.Max(b - RangeR, 1);
            int x2 = Math.Min(b + RangeR, 500);

            int a = vcid % 1000;
            int y1 = Math.Max(a - RangeR, 1);
            int y2 = Math.Min(a + RangeR, 500);

            //---------this zone shoud be 0-50(max 51)
            x1 = x1 / 10;
            y1 = y1 / 10;
            x1 = Math.Max(x1, 0);
            y1 = Math.Max(y1, 0);
            //----------
            x2 = x2 / 10;
            y2 = y2 / 10;
            x2 = Math.Min(x2, 50);
            y2 = Math.Min(y2, 50);

            List<int> widList = new List<int>();
            for (int i = x1; i <= x2; i++)
            {
                for (int j = y1; j <= y2; j++)
                {
                    widList.Add(i * 100 + j);
                }
            }

            // Requests go in batches of at most 1302 ids, taken from the front of widList. The
            // full map (2601 ids) takes two requests; the third pass finds the list empty and
            // returns true with all entries collected.
            while (true)
            {
                List<int> reqList = widList.Take(1302).ToList();
                if (reqList.Count <= widList.Count)
                    widList.RemoveRange(0, reqList.Count);
                if (reqList.Count == 0) return true;

                ArrayList args = new ArrayList();
                args.Add(reqList);

                object result = null;
                err = "retry";
                int t = 5;
                // The call is repeated only while it fails and reports "retry", up to 5 attempts.
                // Any other failure text ends the loop, and the check after it returns false.
                while (t > 0 && err == "retry")
                {
                    if (sendGlobalCommand2("gai", "kgf", out result, out err, args)) break;
                    t--;
                    if (t <= 0) return false;
                }
                if (err != "") return false;

                object[] results = result as object[];
                if (results == null || results.Length < 1) return false;

                object[] objs = results[0] as object[];
                if (objs == null) return false;

                foreach (object o in objs)
                {
                    // Each reply item holds a block id and a comma-separated list of entries. Each
                    // entry is colon-separated: offset added to the block id, type, owner cid,
                    // state, level, province id.
                    object[] ps = o as object[];
                    int wid = AP.INT(ps[0]);
                    string[] pa = ps[1].ToString().Split(',');
                    for (int k = 0; k < pa.Length; k++)
                    {
                        string[] wilds = pa[k].Split(':');
                        int w = wid + Int32.Parse(wilds[0]);
                        int cid = AP.wid2cid(w);
                        int type = Int32.Parse(wilds[1]);
                        int dy = cid % 1000 - a;
                        int dx = cid / 1000 - b;
                        // Manhattan distance from the center. For example, a cid of 125350 against
                        // center (120, 345) is 5+5 = 10, so it is kept when RangeR is 20.
                        if (Math.Abs(dy) + Math.Abs(dx) > RangeR) continue;

                        rxsWild tw = new rxsWild();
                        tw.wid = w;
                        tw.type = type;
                        tw.ownnercid = Int32.Parse(wilds[2]);
                        tw.state = Int32.Parse(wilds[3]);
                        tw.level = Int32.Parse(wilds[4]);
                        tw.provinceid = Int32.Parse(wilds[5]);

                        wildlist.Add(tw);
                    }
                }
            }
        }
        //获取空间城池
        public bool getWorldCityInfo(List<rxsWild> wlist, out List<CityInfo> citys, out string err)
        {
            citys = new List < CityInfo >();
            object result = null;
            // The request is the wids of city-type entries, prefixed by their count. For example,
            // cities at wids 5 and 9 are sent as [2, 5, 9]. Other entry types are ignored here.
            List<int> plist = wlist.Where(w => w.type == (int)wildType.WORLD_CITY).Select(w => w.wid).ToList();
            plist.Insert(0, plist.Count);
            if (!sendGlobalCommand2("cx", "cif", out result, out err, plist))
            {
                return false;
            }
            else
            {
                object[] results = result as object[];
                if (results == null) return false;
                // Reply items that are not ASObject are skipped, so citys can be shorter than the
                // request.
                foreach (object obj in results)
                {
                    ASObject ao = obj as ASObject;
                    if (ao == null) continue;

                    CityInfo c = new CityInfo();
                    c.cid = AP.INT(ao["cid"]);
                    c.citytype = AP.INT(ao["cityType"]);
                    c.is_special = AP.INT(ao["is_special"]);
                    if (gt == gameType.xrxsg)
                    {
                        c.provinceId = -1;
                    }
                    else
                    {
                        c.provinceId = AP.INT(ao["provinceId"]);
                    }
                    
                    c.cityname = AP.STR(ao["cityName"]);
                    c.uid = AP.INT(ao["uid"]);
                    c.username = AP.STR(ao["userName"]);
                    c.passport = AP.STR(ao["passport"]);
                    c.unionname = AP.STR(ao["unionName"]);
                    c.prestige = AP.STR(ao["prestige"]);
                    c.userstate = AP.INT(ao["userState"]);
                    c.flag = AP.INT(ao["flag"]);
                    citys.Add(c);
                }
                return true;
            }

        }
        //单个获取空间信息
        private bool getWorldFieldInfo(int wid, out FieldInfo fiedInfo, out string err)
        {
            fiedInfo = null;
            bool status = false;
            object result = null;
            // The wid is sent as a string inside an ArrayList. Only the first reply item is read;
            // if it is not an ASObject, the method returns false with fiedInfo null.
            ArrayList args = new ArrayList();
            args.Add(wid.ToString());
            if (sendGlobalCommand2("gai", "gif", out result, out err, args))
            {
                object[] results = result as object[];
                if (results == null || results.Length < 1) return false;

                ASObject ao = results[0] as ASObject;
                if (ao != null)
                {
                    FieldInfo fi = new FieldInfo();
                    fi.wid = AP.INT(ao["wid"]);
                    fi.type = AP.INT(ao["type"]);
                    fi.ownercid = AP.INT(ao["ownercid"]);
                    fi.province = AP.INT(ao["province"]);
                    fi.level = AP.INT(ao["level"]);
                    fi.uid = AP.INT(ao["uid"]);
                    fi.cityname = AP.STR(ao["cityName"]);
                    fi.username = AP.STR(ao["userName"]);
                    fi.union_id = AP.INT(ao["union_id"]);
                    fi.unionname = AP.STR(ao["unionName"]);
                    fiedInfo = fi;
                    status = true;
                }

            }
            return status;
        }
        //多个获取空间信息
        private bool getWorldFieldInfo(List<int> wids, out List<FieldInfo> fis, out string err)
        {
            fis = new List<FieldInfo>();
            object result = null;
            // Unlike the single overload, this one reads prestige as an int. It also keeps every
            // ASObject in the reply. It returns false when the call fails or the reply is empty.
            if (sendGlobalCommand2("gai", "gif", out result, out err, wids.Select(i => i.ToString()).ToList()))
            {
                object[] results = result as object[];
                if (results == null || results.Length < 1) return false;
                foreach (object obj in results)
                {
                    ASObject ao = obj as ASObject;
                    if (ao == null) continue;
                    FieldInfo fi = new FieldInfo();
                    fi.wid = AP.INT(ao["wid"]);
                    fi.type = AP.INT(ao["type"]);
                    fi.ownercid = AP.INT(ao["ownercid"]);
                    fi.province = AP.INT(ao["province"]);
                    fi.level = AP.INT(ao["level"]);
                    fi.uid = AP.INT(ao["uid"]);
                    fi.cityname = AP.STR(ao["cityName"]);
                    fi.username = AP.STR(ao["userName"]);
                    fi.prestige = AP.INT(ao["prestige"]);
                    fi.union_id = AP.INT(ao["union_id"]);
                    fi.unionname = AP.STR(ao["unionName"]);
                    fis.Add(fi);
                }
                return true;
            }
            return false;
        }
        //空间坐标: 由 wid 换算出 x/y (与 AP.GetCityPos 相同: x = cid % 1000, y = cid / 1000)
        private bool getWorldFieldInfo(int wid, out ItemWorldField field, out string err)
        {
            err = "";
            // No server call is made, and the result is always true. For example, a wid whose cid
            // is 120345 gives x=345 and y=120.
            int cid = AP.wid2cid(wid);
            field = new ItemWorldField();
            field.x = cid % 1000;
            field.y = cid / 1000;
            return true;
        }
        //野地所在的城池坐标, 失败为 -1
        private int getCidByWild(int wid, out string err)
        {
            FieldInfo fi = null;
            // This resolves to the FieldInfo overload. The cid comes from the wid the server
            // returns, not from the wid passed in.
            if (!getWorldFieldInfo(wid, out fi, out err) || fi == null) return -1;
            return AP.wid2cid(fi.wid);
        }
        //全图的世界城池: 扫描全图 (getBlockData 半径 450) 后读出其中城池的归属; 返回全图野地, 失败为 null
        private List<rxsWild> getFACityList(out List<CityInfo> citys)
        {
            citys = new List<CityInfo>();
            List<rxsWild> wlist = null;
            string err = "";
            // If the block scan fails, citys stays an empty list and null is returned.
            if (!getBlockData(250250, 450, out wlist, out err) || !getWorldCityInfo(wlist, out citys, out err)) return null;
            return wlist;
        }
        /// <summary>
        /// 扫描城池 vcid 周围 r 格内的目标: 类型在 types 中 (exceptShaoshu 时只取 provinceid &lt; 14)。
        /// 城池 (type 0) 按城池类型 cityTypeStr、归属方式 userType 与名字 userNames 筛选 (CityFilter.Accepts),
        /// 其他野地按等级 levelMin..levelMax 与归属 (checkWildMatch) 筛选; 取最近的 count 个, cids 为其城池坐标, 逗号分隔。
        /// </summary>
        private bool refreshWild(int vcid, int r, bool exceptShaoshu, int levelMin, int levelMax, int count, List<int> types, int userType, string userNames, string cityTypeStr, out string cids, out string err)
        {
            cids = "";
            List<rxsWild> wlist = null;
            if (!getBlockData(vcid, r, out wlist, out err)) return false;
            // Full-width commas are treated as commas, and blank names are dropped. For example,
            // "a， b,," becomes ["a", "b"].
            List<string> names = (userNames ?? "").Replace("，", ",").Split(',').Select(n => n.Trim()).Where(n => n.Length > 0).ToList();
            List<rxsWild> queryw = wlist.Where(w => types.Contains(w.type) && (!exceptShaoshu || w.provinceid < 14)).ToList();
            CityMatch cityMatch = new CityMatch();
            cityMatch.result_q = new List<CityInfo>();
            // City details are fetched only when a city-type entry is present; otherwise result_q
            // stays empty.
            if (queryw.Exists(w => w.type == (int)wildType.WORLD_CITY))
            {
                List<CityInfo> citys = null;
                if (!getWorldCityInfo(queryw, out citys, out err)) return false;
                // The full scan wlist is passed into the filter, not queryw. Accepted cities go
                // into result_q, which IsMatchedCity consults below.
                cityMatch.result_q = citys.FindAll(wildFilter(AP.getCids(cityTypeStr), userType, names, levelMin, levelMax, wlist).Accepts);
            }
            // Entries are sorted by distance first, then filtered. Take therefore keeps the count
            // nearest entries that match, not the nearest count entries. Each kept wid is
            // converted back to a cid.
            cids = string.Join(",", queryw.OrderBy(w => getWildDistance(vcid, w))
                .Where(w => w.type == (int)wildType.WORLD_CITY ? cityMatch.IsMatchedCity(w) : w.level >= levelMin && w.level <= levelMax && checkWildMatch(w, names, userType))
                .Take(count).Select(w => AP.wid2cid(w.wid)));
            // An empty result is reported as failure, with the position and radius in err.
            if (cids == "") err = string.Format("{0} 周围 {1} 格内没有目标", AP.GetCityPos(vcid), r);
            return cids != "";
        }
        //目标城池 vcid 是否仍符合筛选 (城池类型、归属、等级)
        private bool isRightCity(int vcid, List<int> cityTypes, List<string> names, int userType, int levelMin, int levelMax, out string err)
        {
            List<rxsWild> wlist = new List<rxsWild>();
            // A one-entry list with a city-type entry for vcid makes getWorldCityInfo query just
            // this city, sent as [1, wid]. Its level stays at the default until the filter writes
            // one back.
            rxsWild w = new rxsWild();
            w.wid = AP.cid2wid(vcid);
            w.type = (int)wildType.WORLD_CITY;
            wlist.Add(w);
            List<CityInfo> citys = null;
            if (!getWorldCityInfo(wlist, out citys, out err)) return false;
            return citys.Exists(wildFilter(cityTypes, userType, names, levelMin, levelMax, wlist).Accepts);
        }
        //城池筛选 (CityFilter.Accepts): 城池类型、归属方式与名字、等级; 等级写回 wlist
        private CityFilter wildFilter(List<int> cityTypes, int userType, List<string> names, int levelMin, int levelMax, List<rxsWild> wlist)
        {
            // owner is set to this control, and LevelMax is the property spelled with a capital L.
            return new CityFilter { settings = new CityFilterSettings { cityType = cityTypes, userType = userType, names = names, levelMin = levelMin, LevelMax = levelMax, wlist = wlist, owner = this } };
        }
    }
}

/*
 * Holds the shared static rules and lookups the rest of the tool reads. The placement checks test
 * a grid point against fixed point lists: outer resource slots come in tiers unlocked by level,
 * and inner city slots use a square-and-edge rule with a block list and an exception list. The
 * time helpers compute a daily window from the local clock and pack dates into a yymmdd integer so
 * that a stored day can be compared for rollover. The text helpers match server error strings,
 * name provinces and split comma lists. AllFirst must run before canbuildRes, because the outer
 * slot table starts empty and is filled only there.
 */
namespace DraneTro
{
    using DraneTro.rObjects;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    internal class AD
    {
        public static int GAME_SPEED_RATE;
        public static int STATS_ONLINE;
        public static int STATS_OUTLINE;
        public static int LocationX;
        public static int LocationY;
        /// <summary>
        /// Maps a tier key to the outer grid points that tier adds; canbuildRes treats every tier
        /// whose key is at most the given level as open.
        /// </summary>
        private static Dictionary<int, List<Point>> rxBuild_OUT;
        /// <summary>
        /// Inner city points that are refused unless they also appear in rxNoBuild_IN_P.
        /// </summary>
        private static List<Point> rxNoBuild_IN;
        private static List<Point> rxNoBuild_IN_P;
        private static int scanbuid;
        private static int scanwaring;
        private static int scanwarbook;
        private static int scanautotroop;
        private static int scankeji;
        private static int scaninsoilder;
        private static string daili;
        private static bool dailibit;

        /// <summary>
        /// Tests err against four substrings in a fixed order; on the first match it rewrites that
        /// substring in place through the ref argument and returns true. The fifth substring only
        /// reports a match and leaves err unchanged. If nothing matches, err is untouched and the
        /// result is false.
        /// </summary>
        public static bool Mask_Check(ref string err)
        {
            if (err.IndexOf("453,465") >= 0)
            {
                err = err.Replace("453,465", "852,543");
                return true;
            }
            if (err.IndexOf("743,352") >= 0)
            {
                err = err.Replace("743,352", "572,392");
                return true;
            }
            if (err.IndexOf("812,421") >= 0)
            {
                err = err.Replace("812,421", "852,605");
                return true;
            }
            if (err.IndexOf("602,362") >= 0)
            {
                err = err.Replace("602,362", "502,454");
                return true;
            }
            return err.IndexOf("474,393") >= 0;
        }

        /// <summary>
        /// Must run once before any canbuildRes call; it is also safe to run again, because
        /// CreateBuileOut clears the table before adding keys, so repeated calls do not throw on
        /// duplicate keys.
        /// </summary>
        public static void AllFirst()
        {
            CreateBuileOut();
        }

        /// <summary>
        /// Maps 1 to "2" and 2 to "4"; every other value, including zero and negatives, falls
        /// through to "0".
        /// </summary>
        public static string Priority(int priority)
        {
            string str = "0";
            switch (priority)
            {
                case 1:
                    str = "2";
                    break;

                case 2:
                    str = "4";
                    break;
            }
            return str;
        }

        /// <summary>
        /// The Clear call is what keeps Dictionary.Add from throwing when this runs a second time.
        /// </summary>
        private static void CreateBuileOut()
        {
            rxBuild_OUT.Clear();
            rxBuild_OUT.Add(1, new List<Point> { new Point(1, 0), new Point(1, 1), new Point(2, 1), new Point(2, 2), new Point(3, 1), new Point(3, 2), new Point(4, 1), new Point(4, 2), new Point(5, 1), new Point(5, 2), new Point(6, 0), new Point(6, 1) });
            rxBuild_OUT.Add(2, new List<Point> { new Point(6, 2), new Point(7, 0), new Point(7, 1) });
            rxBuild_OUT.Add(3, new List<Point> { new Point(3, 3), new Point(4, 3), new Point(5, 3) });
            rxBuild_OUT.Add(4, new List<Point> { new Point(6, 3), new Point(7, 2), new Point(8, 1) });
            rxBuild_OUT.Add(5, new List<Point> { new Point(0, 1), new Point(1, 2), new Point(2, 3) });
            rxBuild_OUT.Add(6, new List<Point> { new Point(3, 4), new Point(4, 4), new Point(5, 4) });
            rxBuild_OUT.Add(7, new List<Point> { new Point(6, 4), new Point(7, 3), new Point(8, 2) });
            rxBuild_OUT.Add(8, new List<Point> { new Point(4, 5), new Point(5, 5), new Point(6, 5) });
            rxBuild_OUT.Add(9, new List<Point> { new Point(0, 2), new Point(1, 3), new Point(2, 4) });
            rxBuild_OUT.Add(10, new List<Point> { new Point(3, 5), new Point(4, 6), new Point(5, 6) });
        }

        /// <summary>
        /// True when any tier with key at most level lists the point (x, y). Keys run from 1 to 10,
        /// so a level of 0 or less always gives false, and so does any call made before AllFirst.
        /// Example: (7, 0) is in tier 2, so level 1 gives false and level 2 or higher gives true.
        /// </summary>
        public static bool canbuildRes(int level, int x, int y)
        {
            IEnumerable<KeyValuePair<int, List<Point>>> enumerable = from n in rxBuild_OUT
                where (n.Key <= level) && n.Value.Exists(m => (m.X == x) && (m.Y == y))
                select n;
            return enumerable.Count<KeyValuePair<int, List<Point>>>() != 0;
        }

        public static bool canbuildInCity(int x, int y)
        {
            // In range means inside the 0..5 by 0..5 square, or anywhere on row or column 9; other
            // points are refused before the lists are read.
            bool flag = ((x <= 5) && (y <= 5)) || (x == 9) || (y == 9);
            if (!flag)
            {
                return false;
            }
            // With the lists set in the static constructor no point is in both, so (2,1), (3,0)
            // and (3,1) always give false here.
            if (!rxNoBuild_IN.Exists(n => (n.X == x) && (n.Y == y)))
            {
                return true;
            }
            return rxNoBuild_IN_P.Exists(n => (n.X == x) && (n.Y == y));
        }

        /// <summary>
        /// Only reports whether the point is one of the exception points; it does not apply the
        /// range rule.
        /// </summary>
        public static bool canbuildInCity_P(int x, int y)
        {
            return rxNoBuild_IN_P.Exists(n => (n.X == x) && (n.Y == y));
        }

        /// <summary>
        /// Removes the exception points from canbuildInCity, so (9, 9) is true there but false
        /// here.
        /// </summary>
        public static bool canbuildInCity1(int x, int y)
        {
            return canbuildInCity(x, y) && !canbuildInCity_P(x, y);
        }

        /// <summary>
        /// Only an exact match on one of two server error texts counts; on a match, yaoyi is set to
        /// 2 or 5 through the ref argument. errstr must be a string or null, because any other type
        /// makes the cast throw.
        /// </summary>
        public static bool CheckUserYaoyiling(object errstr, ref int yaoyi)
        {
            if ((string) errstr == "你没有那么多的难民,无法征召此兵力。[-93]")
            {
                yaoyi = 2;
                return true;
            }
            if ((string) errstr == "组建队伍失败！[-45]")
            {
                yaoyi = 5;
                return true;
            }
            return false;
        }

        public static bool CheckNoFirstBuildOrNotLevelBuild(object errstr)
        {
            // The first two texts are found anywhere in the message, while the last must equal the
            // whole message. A null errstr throws at the first IndexOf.
            string str = (string) errstr;
            if (str.IndexOf("建造前置建筑[2]失败！[-83]") >= 0)
            {
                return true;
            }
            if (str.IndexOf("必须先升级到9级才能升级下一等级") >= 0)
            {
                return true;
            }
            return str == "不在同一势力";
        }

        public static bool IsNotWeihu(int weiBeforeMinite)
        {
            DateTime now = DateTime.Now;
            // The window is centred on 16:50 today (11:50 plus 5 hours) and runs from
            // weiBeforeMinite minutes before it until 17:00. The result is false only inside that
            // closed range. Example: with 20, any time from 16:30 to 17:00 gives false.
            DateTime time2 = DateTime.Parse(now.ToShortDateString() + " 11:50").AddHours(5.0);
            DateTime time3 = time2.AddMinutes((double) -weiBeforeMinite);
            DateTime time4 = time2.AddMinutes(10.0);
            return !(time4 >= now) || !(now >= time3);
        }

        public static int getDataMark()
        {
            DateTime now = DateTime.Now;
            // Moving back 5 hours 10 minutes makes the day roll over at 05:10 instead of midnight.
            // At 03:00 the shifted time is 21:50 of the previous day, so that day's mark is
            // returned. Either branch packs the date as yymmdd.
            DateTime time2 = now.AddMinutes(-10.0).AddHours(-5.0);
            if ((time2.Year != now.Year) || (time2.Month != now.Month) || (time2.Day != now.Day))
            {
                return ((time2.Year % 100) * 10000) + (time2.Month * 100) + time2.Day;
            }
            return ((now.Year % 100) * 10000) + (now.Month * 100) + now.Day;
        }

        public static int getDataMark1()
        {
            DateTime now = DateTime.Now;
            // Plain calendar date of the local clock, with no shift, packed as yymmdd.
            return (((now.Year % 100) * 10000) + (now.Month * 100)) + now.Day;
        }

        /// <summary>
        /// Reports a rollover when the current mark differs from daycur. Outside maintenance it
        /// compares against and stores the calendar date, otherwise the shifted mark. On a
        /// rollover, defTime is reset to 0, so callers should treat true as the start of a fresh
        /// day.
        /// </summary>
        public static bool IsNewDay(bool isWeihu, ref int daycur, ref int defTime)
        {
            if (!isWeihu)
            {
                if (getDataMark1() == daycur)
                {
                    return false;
                }
                daycur = getDataMark1();
                defTime = 0;
                return true;
            }
            if (getDataMark() == daycur)
            {
                return false;
            }
            daycur = getDataMark();
            defTime = 0;
            return true;
        }

        /// <summary>
        /// True between 17:00 and 17:30 plus offsetMinitue, with both ends exclusive. Both today's
        /// window and yesterday's window are checked, so a window whose offset carries it past
        /// midnight still matches early the next morning. Each pass compares against a fresh
        /// DateTime.Now, while dt only picks which day's window is built.
        /// </summary>
        public static bool IsAutoLogin(int offsetMinitue)
        {
            DateTime dt = DateTime.Now;
            for (int i = 0; i < 2; i++)
            {
                DateTime time4 = DateTime.Parse(dt.ToShortDateString() + " 11:50").AddHours(5.0);
                DateTime time2 = time4.AddMinutes(10.0);
                DateTime time3 = time4.AddMinutes(10.0).AddMinutes(30.0).AddMinutes((double) offsetMinitue);
                if ((DateTime.Now > time2) && (DateTime.Now < time3))
                {
                    return true;
                }
                dt = dt.AddDays(-1.0);
            }
            return false;
        }

        /// <summary>
        /// Ids outside 0 to 18 return the id itself as decimal text instead of throwing.
        /// </summary>
        public static string provinceName(int provinceId)
        {
            switch (provinceId)
            {
                case 0:
                    return "徐州";

                case 1:
                    return "下邳";

                case 2:
                    return "巴蜀";

                case 3:
                    return "北平";

                case 4:
                    return "凉州";

                case 5:
                    return "潼关";

                case 6:
                    return "成都";

                case 7:
                    return "荆南";

                case 8:
                    return "汉中";

                case 9:
                    return "秦州";

                case 10:
                    return "阳翟";

                case 11:
                    return "陈留";

                case 12:
                    return "武陵";

                case 13:
                    return "交州";

                case 14:
                    return "徐州";

                case 15:
                    return "益州";

                case 16:
                    return "庐江";

                case 17:
                    return "荆州";

                case 18:
                    return "商洛";
            }
            return provinceId.ToString();
        }

        /// <summary>
        /// Unknown bid values, or line indexes outside the listed ones, return an empty string.
        /// </summary>
        public static string getWarBookLine(int bid, int lineIndex)
        {
            string str = "";
            switch (bid)
            {
                case 1001:
                    switch (lineIndex)
                    {
                        case 0:
                            str = "攻击";
                            break;

                        case 1:
                            str = "进军";
                            break;

                        case 2:
                            str = "垦荒";
                            break;

                        case 3:
                            str = "驻守";
                            break;

                        case 4:
                            str = "搜索";
                            break;

                        case 5:
                            str = "用间";
                            break;
                    }
                    break;

                case 3001:
                    switch (lineIndex)
                    {
                        case 0:
                            str = "挖矿";
                            break;

                        case 1:
                            str = "巡逻";
                            break;
                    }
                    break;

                case 5001:
                    if (lineIndex == 0)
                    {
                        str = "突袭";
                    }
                    break;
            }
            return str;
        }

        /// <summary>
        /// Returns the position of MytaskName minus the position of curtaskName within the lookup
        /// string for bid. It returns -999 when that string is empty or when either name is not
        /// found in it.
        /// </summary>
        public static int TaskComplet(int bid, object MytaskName, object curtaskName)
        {
            string str = "";
            switch (bid)
            {
                case 3001:
                    str = "";
                    break;

                case 8001:
                    str = "";
                    break;
            }
            int num = str.IndexOf((string) MytaskName);
            int num2 = str.IndexOf((string) curtaskName);
            if ((str != "") && (num >= 0) && (num2 >= 0))
            {
                return num - num2;
            }
            return -999;
        }

        public static string getWarBookTaskHero(int bid)
        {
            string str = "";
            switch (bid)
            {
                case 1001:
                    str = "";
                    break;

                case 3001:
                    str = "";
                    break;

                case 5001:
                    str = "";
                    break;
            }
            return str;
        }

        public static List<WarBookAction> getWarBookAction(object warline)
        {
            List<WarBookAction> list = new List<WarBookAction>();
            // Each comma-separated piece becomes one WarBookAction, in order. An empty input still
            // yields one action built from an empty piece, because Split returns a single empty
            // element.
            string[] strArray = ((string) warline).Split(new char[] { ',' });
            for (int num = 0; num < strArray.Length; num++)
            {
                string line = strArray[num];
                WarBookAction action = new WarBookAction(line);
                list.Add(action);
            }
            return list;
        }

        /// <summary>
        /// Unlike getWarBookAction, an empty input gives an empty list rather than one empty name.
        /// A null or non-string argument makes the cast or Split fail.
        /// </summary>
        public static List<string> getNames(object str)
        {
            List<string> source = new List<string>();
            if ((string) str != "")
            {
                source = ((string) str).Split(new char[] { ',' }).ToList<string>();
            }
            return source;
        }

        /// <summary>
        /// The six scan properties below are plain wrappers over static fields, whose defaults are
        /// set in the static constructor.
        /// </summary>
        public static int SACN_BUILD
        {
            get
            {
                return scanbuid;
            }
            set
            {
                scanbuid = value;
            }
        }

        public static int SACN_WARING
        {
            get
            {
                return scanwaring;
            }
            set
            {
                scanwaring = value;
            }
        }

        public static int SACN_WARBOOK
        {
            get
            {
                return scanwarbook;
            }
            set
            {
                scanwarbook = value;
            }
        }

        public static int SACN_ATTROOP
        {
            get
            {
                return scanautotroop;
            }
            set
            {
                scanautotroop = value;
            }
        }

        public static int SACN_KEJI
        {
            get
            {
                return scankeji;
            }
            set
            {
                scankeji = value;
            }
        }

        public static int SACN_INSOILDER
        {
            get
            {
                return scaninsoilder;
            }
            set
            {
                scaninsoilder = value;
            }
        }

        public static string Daili
        {
            get
            {
                return daili;
            }
            set
            {
                daili = value;
            }
        }

        /// <summary>
        /// Base address of the licence/update service (App.config appSettings AccessHost), set by Program.Main.
        /// </summary>
        public static string AccessHost;

        public static bool DailiEnabled
        {
            get
            {
                return dailibit;
            }
            set
            {
                dailibit = value;
            }
        }

        /// <summary>
        /// Runs before first use of AD. The outer slot table is created empty here and is filled
        /// only by AllFirst.
        /// </summary>
        static AD()
        {
            GAME_SPEED_RATE = 1;
            STATS_ONLINE = 0;
            STATS_OUTLINE = 1;
            LocationX = 0;
            LocationY = 0;
            rxBuild_OUT = new Dictionary<int, List<Point>>();
            rxNoBuild_IN = new List<Point> { new Point(2, 1), new Point(3, 0), new Point(3, 1) };
            rxNoBuild_IN_P = new List<Point> { new Point(9, 9), new Point(2, 0) };
            scanbuid = 120;
            scanwaring = 30;
            scanwarbook = 50;
            scanautotroop = 60;
            scankeji = 600;
            scaninsoilder = 900;
            daili = "";
            dailibit = false;
        }
    }
}

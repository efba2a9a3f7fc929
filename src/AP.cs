/*
 * Keeps process-wide static state (the server list and index, user and session fields, paths and a
 * base date) and offers stateless helpers that other code calls with raw reply objects and text.
 * Map positions travel as integer cids built as x + y * 1000: GetPosCid, getCid and the list
 * parsers turn text into cids, GetCityPos and makeCid1 turn them back into text, and cid2wid and
 * wid2cid move between cids and a digit-interleaved number. Server replies go through Isfault
 * first, and the IsCommand methods then index into the list it hands back. Times are whole seconds
 * counted from the base date, so getTimeSpan and getDateTime undo each other. xmlsave serializes
 * an object with Serial.JsonSerialize, gzips it and writes it; xmlload reverses this and returns
 * null on any failure.
 */
using DraneTro.Command;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using X4vckRISblwYfhcLu1;

namespace DraneTro
{
    /// <summary>
    /// Every member is static, so the fields are global state shared by every caller and by every
    /// thread started through startthead, with no locking around reads or writes.
    /// </summary>
    class AP
    {
        /// <summary>The program's hidden string table under this name.</summary>
        public static string Enc(int id) => X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(id);
        /// <summary>The armour service, as GameControl.Goods.cs names it.</summary>
        public const string ARMOR_KRY = "armorCmd";
        /// <summary>Field names of an armour record; each name is its key.</summary>
        public const string PRO_ID = "PRO_ID", PRO_UID = "PRO_UID", PRO_SID = "PRO_SID", PRO_HID = "PRO_HID";
        public const string PRO_ARMORID = "PRO_ARMORID", PRO_NAME = "PRO_NAME", PRO_LEVEL = "PRO_LEVEL", PRTO_TYPE = "PRTO_TYPE";
        public const string PRO_PART = "PRO_PART", PRO_STRONG_LEVEL = "PRO_STRONG_LEVEL", PRO_HP = "PRO_HP", PRO_HPMAX = "PRO_HPMAX";
        public const string PRO_ORI_HP_MAX = "PRO_ORI_HP_MAX", PRO_STRONG_VALUE = "PRO_STRONG_VALUE", PRO_VALUE = "PRO_VALUE", PRO_BOXDROP = "PRO_BOXDROP";
        public const string PRO_ATTRIBUTE = "PRO_ATTRIBUTE", PRO_BEST_QUALITY = "PRO_BEST_QUALITY", PRO_STRONG_TIMES = "PRO_STRONG_TIMES", PRO_ACTIVE_SPECIAL = "PRO_ACTIVE_SPECIAL";
        public const string PRO_DEIFIED = "PRO_DEIFIED", PRO_EMBED_HOLES = "PRO_EMBED_HOLES", PRO_EMBED_PEARLS = "PRO_EMBED_PEARLS", PRO_HERO_LEVEL = "PRO_HERO_LEVEL";
        public const string PRO_INUSE = "PRO_INUSE", PRO_BATTLE_DROP = "PRO_BATTLE_DROP", PRO_COMBINE_LEVEL = "PRO_COMBINE_LEVEL", PRO_SPECIAL = "PRO_SPECIAL";
        public const string PRO_BID = "PRO_BID", PRO_TIEID = "PRO_TIEID";
        public static string TempPath;
        public static bool AutoLogin;
        /// <summary>
        /// The static constructor gives this array exactly four entries; currentServerIndex indexes
        /// into it and NextSeverIndex wraps around its Length.
        /// </summary>
        public static string[] fuserverArry;
        /// <summary>
        /// Must stay between 0 and fuserverArry.Length - 1, or currentServer throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static int currentServerIndex;
        public static string BossKey;
        public static string configpath;
        public static string buildpath;
        public static string WarOprationpath;
        public static string WarReport;
        public static string userpath;
        public static DraneTro.Command.Log Log;
        public static string fyUserName;
        public static int fyUserType;
        public static int uid;
        public static bool isMutixUser;
        public static bool fyAuthority;
        public static int fyStyle;
        public static DateTime fyUsedDate;
        public static DateTime fyValueDate;
        public static string sessionId;
        /// <summary>
        /// Whole seconds from DateTime.MinValue to the parsed base date; getTimeSpan subtracts it
        /// to count seconds from that date.
        /// </summary>
        public static readonly long BASE_TICKS;
        public static readonly DateTime endserver;
        /// <summary>
        /// The static constructor fills this with twelve entries, so valid indexes run from 0 to
        /// 11.
        /// </summary>
        public static string[] HERO_STATE_ARRAY;
        /// <summary>
        /// The static constructor fills this with three entries, so valid indexes run from 0 to 2.
        /// </summary>
        public static string[] HERO_HEALTH_ARRAY;
        public static int navwebbrowerindex;

        /// <summary>
        /// Runs once, before the first use of any AP member; BASE_TICKS and endserver are readonly,
        /// so only this constructor can set them. DateTime.TryParse follows the current culture, and a
        /// date string it cannot read leaves the default date.
        /// </summary>
        static AP()
        {
            AP.TempPath = "";
            AP.AutoLogin = false;
            AP.fuserverArry = new string[4];
            AP.fuserverArry[0] = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8216);
            AP.fuserverArry[1] = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8260);
            AP.fuserverArry[2] = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8298);
            AP.fuserverArry[3] = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8332);
            AP.currentServerIndex = 0;
            AP.BossKey = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8368);
            AP.fyUserName = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8380);
            AP.fyUserType = 0;
            AP.uid = 0;
            AP.isMutixUser = false;
            AP.fyAuthority = false;
            AP.fyStyle = 0;
            AP.sessionId = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8418);

            // An unreadable base date leaves the default date, so type initialization never fails on it.
            DateTime.TryParse(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8012), out System.DateTime dt);
            // Ticks count 100-nanosecond units, so dividing by 10000 gives milliseconds and then
            // by 1000 gives whole seconds; for example, Ticks of 630,000,000,000,000,000 give
            // 63,000,000,000.
            AP.BASE_TICKS = dt.Ticks / 10000 / 1000;
            AP.HERO_STATE_ARRAY = new string[]
            {
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8476),
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8508),
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8540),
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8572),
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8604),
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8636),
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8668),
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8700),
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8732),
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8764),
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8798),
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8832)
            };
            AP.HERO_HEALTH_ARRAY = new string[]
            {
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8866),
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8896),
                X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8926)
            };
            // Parsed the same way as the base date above, so an unreadable string leaves the default.
            DateTime.TryParse(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8438), out AP.endserver);
            AP.navwebbrowerindex = 0;
        }

        /// <summary>
        /// Gives the index after currentServerIndex and wraps to 0 past the last entry, so with
        /// four servers 1 gives 2 and 3 gives 0. It never changes currentServerIndex; a caller must
        /// assign the result to move to the next server.
        /// </summary>
        public static int NextSeverIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                int i = AP.currentServerIndex;
                i++;
                if (i >= AP.fuserverArry.Length)
                    i = 0;
                return i;
            }
        }

        /// <summary>
        /// Reads the server text at currentServerIndex, so it fails when that index is outside the
        /// array.
        /// </summary>
        public static string currentServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return AP.fuserverArry[AP.currentServerIndex]; }
        }

        /// <summary>
        /// Normalizes typed address text and tries to build an absolute Uri from it. strUrl must be
        /// a string, because it is cast at once. Text shorter than seven characters after trimming
        /// returns false and leaves NewUrl null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryUrl(object strUrl, out Uri NewUrl)
        {
            bool rvalue = false;
            NewUrl = null;
            if (((string)strUrl).Trim().Length >= 7)
            {
                // Lowercasing comes before the replacements and the prefix check, so text in any
                // case compares equal to the lowercase fixed strings.
                strUrl = ((string)strUrl).ToLower();
                strUrl = ((string)strUrl).Replace(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(68), "");
                // A colon typed in full width becomes an ASCII ':' so the Uri constructor can read
                // the scheme separator.
                strUrl = ((string)strUrl).Replace('：', ':');
                strUrl = ((string)strUrl).Replace(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(1570), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(1576));
                strUrl = ((string)strUrl).Replace(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7540), "");
                // When the first seven characters after cleanup differ from the fixed prefix
                // string, that prefix is put in front, so text without it still forms an absolute
                // address.
                if (X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(1582) != ((string)strUrl).Substring(0, 7))
                    strUrl = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(1582) + (string)strUrl;
                // The Uri constructor throws UriFormatException on malformed text; the catch turns
                // that into a false result, and NewUrl stays null because it is set only after
                // construction succeeds.
                try
                {
                    Uri uri = new Uri((string)strUrl);
                    NewUrl = uri;
                    rvalue = true;
                }
                catch { rvalue = false; }
            }
            return rvalue;
        }

        /// <summary>
        /// Maps fyUserType 0, 1 and 2 to their own texts; every other value, negative ones
        /// included, gets the default text.
        /// </summary>
        public static string fyUserTypeName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                string ret;
                switch (fyUserType)
                {
                    case 0:
                        ret = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7554);
                        break;
                    case 1:
                        ret = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7566);
                        break;
                    case 2:
                        ret = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7578);
                        break;
                    default:
                        ret = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7590);
                        break;
                }
                return ret;
            }
        }

        /// <summary>
        /// Takes the leading integer off a comma-separated string that the caller owns and passes
        /// by ref. For example, "12,34," gives 12 and leaves "34,", and a second call gives 34 and
        /// leaves "". The last value is read only if a comma follows it. On a false result pstring
        /// is unchanged and rvalue is 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool NextValue(ref string pstring, out int rvalue)
        {
            rvalue = 0;
            int rvalueindex = pstring.IndexOf(',');
            // An index greater than zero rules out both "no comma" (-1) and a leading comma (0),
            // so an empty first field ends the parse.
            if (rvalueindex > 0)
            {
                if (int.TryParse(pstring.Substring(0, rvalueindex), out rvalue))
                {
                    // When the comma is the last character, nothing follows it, so the remainder
                    // becomes "" instead of calling Substring with length 0.
                    if ((pstring.Length - rvalueindex - 1) <= 0)
                        pstring = "";
                    else
                        pstring = pstring.Substring(rvalueindex + 1, pstring.Length - rvalueindex - 1);
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Reads the leading run of characters that appear in the numbers string and converts that
        /// run to an int; the scan stops at the first character outside the set. Null, or text that
        /// starts with no such character, gives 0. A run too long for Int32 makes Convert.ToInt32
        /// throw OverflowException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSid(object sidobj)
        {
            string numbers = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7604);
            int rvalue;
            if (sidobj == null)
                rvalue = 0;
            else
            {
                string sidstr = sidobj.ToString();
                string sidnumberstr = "";
                char[] sidchar = sidstr.ToCharArray();
                for (int i = 0; i < sidchar.Length; i++)
                {
                    char c = sidchar[i];
                    if (numbers.IndexOf(c) >= 0)
                    {
                        sidnumberstr += c.ToString();
                    }
                    else
                    {
                        break;
                    }
                }
                if (sidnumberstr == "")
                    rvalue = 0;
                else
                    rvalue = Convert.ToInt32(sidnumberstr);
            }
            return rvalue;
        }

        /// <summary>
        /// Sorts a server reply into fault or not. It returns true for an object[] of exactly two
        /// elements whose first element, as text, equals a fixed marker (fault then holds the
        /// second element), and for any object[] with fewer than two elements. It returns false for
        /// longer or non-marker arrays, for non-array replies, and for null. Whenever o is an
        /// object[], list receives it, so callers read list only after a false result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Isfault(object o, out string fault, out object[] list)
        {
            bool rvalue;
            fault = "";
            list = null;
            if (o != null)
            {
                if (o is object[])
                {
                    list = o as object[];
                    if (list.Length == 2 && STR(list[0]) == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3246))
                    {
                        fault = STR(list[1]);
                        rvalue = true;
                    }
                    else if (list.Length >= 2)
                    {
                        rvalue = false;
                    }
                    else
                    {
                        // Arrays with zero or one element count as faults with empty fault text.
                        rvalue = true;
                    }
                }
                else
                {
                    // A reply that is not an array leaves list null, and the IsCommand methods
                    // check for null before indexing.
                    rvalue = false;
                }
            }
            else
            {
                // A null reply returns false yet still sets fault to a fixed message, so callers
                // cannot rely on the return value alone to see an empty reply.
                fault = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7628);
                rvalue = false;
            }
            return rvalue;
        }

        /// <summary>
        /// Accepts a non-fault reply whose second element parses as 2, then copies elements 2, 3
        /// and 4 into the outputs. err is overwritten by Isfault. INT uses int.Parse, so a second
        /// element that is not a number throws FormatException instead of returning false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCommandGlobal(object result, out string str1, out string str2, out object arg3, out string err)
        {
            bool rvalue = false; object[] list;
            err = "";
            str1 = "";
            str2 = "";
            arg3 = null;
            if (!Isfault(result, out err, out list))
            {
                // The reply must hold at least five elements for the reads of list[2] to list[4]
                // to succeed.
                if (list != null && list.Length >= 1 && INT(list[1]) == 2)
                {
                    str1 = STR(list[2]);
                    str2 = STR(list[3]);
                    arg3 = list[4];
                    rvalue = true;
                }
            }
            return rvalue;
        }

        /// <summary>
        /// Accepts a non-fault reply whose second element parses as 1, then reads elements 2 to 5
        /// as ints and element 6 as an object; the reply needs at least seven elements.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCommandDialog(object result, out int int1, out int int2, out int int3, out int int4, out object arg5, out string err)
        {
            bool rvalue = false; object[] list; err = "";
            int1 = 0;
            int2 = 0;
            int3 = 0;
            int4 = 0;
            // arg5 starts as a new object rather than null, so a rejected reply still gives
            // callers a non-null value.
            arg5 = new object();
            if (!Isfault(result, out err, out list))
            {
                if (list != null && INT(list[1]) == 1)
                {
                    int1 = INT(list[2]);
                    int2 = INT(list[3]);
                    int3 = INT(list[4]);
                    int4 = INT(list[5]);
                    arg5 = list[6];
                    rvalue = true;
                }
            }
            return rvalue;
        }

        /// <summary>
        /// Unlike the other IsCommand methods, this one reads the code from the first element: the
        /// value 1 means a city reply, and elements 1 and 2 then fill int1 and arg2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCommandCity(object result, out int int1, out object arg2, out string err)
        {
            bool rvalue = false; object[] list;
            err = "";
            int1 = 0;
            arg2 = null;
            if (!Isfault(result, out err, out list))
            {
                if (list != null && INT(list[0]) == 1)
                {
                    int1 = INT(list[1]);
                    arg2 = list[2];
                    rvalue = true;
                }
            }
            return rvalue;
        }

        /// <summary>
        /// Builds a new Regex on every call and reports whether its pattern matches the input;
        /// Regex.Match finds a match anywhere in the text unless the pattern is anchored. The input
        /// must be a string, and null makes Regex.Match throw ArgumentNullException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsNumber(object inputData)
        {
            Regex regex = new Regex(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7640));
            Match match = regex.Match((string)inputData);
            return match.Success;
        }

        /// <summary>
        /// Works the same way as IsNumber, with its own pattern string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsNumberSign(object inputData)
        {
            Regex regex = new Regex(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7660));
            Match match = regex.Match((string)inputData);
            return match.Success;
        }

        /// <summary>
        /// Works the same way as IsNumber, with its own pattern string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsDecimal(object inputData)
        {
            Regex regex = new Regex(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7690));
            Match match = regex.Match((string)inputData);
            return match.Success;
        }

        /// <summary>
        /// Works the same way as IsNumber, with its own pattern string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsDecimalSign(object inputData)
        {
            Regex regex = new Regex(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7730));
            Match match = regex.Match((string)inputData);
            return match.Success;
        }

        /// <summary>
        /// Works the same way as IsNumber, with its own pattern string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsEmail(object inputData)
        {
            Regex regex = new Regex(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7780));
            Match match = regex.Match((string)inputData);
            return match.Success;
        }

        /// <summary>
        /// Null gives 0. Any other value is parsed from its ToString, so text that is not an int,
        /// or is outside Int32 range, throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int INT(object o)
        {
            return o == null ? 0 : int.Parse(o.ToString());
        }

        /// <summary>
        /// Same rules as INT, but the value is parsed into a long, which allows values beyond Int32
        /// range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long LONG(object o)
        {
            return o == null ? 0 : long.Parse(o.ToString());
        }

        /// <summary>
        /// Null, empty or all-space input gives an empty array. Otherwise the text is split on
        /// commas and empty fields are kept, so "1,,2" gives "1", "" and "2".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string[] SPLIT(object o)
        {
            string str; string[] rvalue;
            str = STR(o);
            if (str.Trim() != "")
                rvalue = str.Split(new char[] { ',' });
            else
                rvalue = new string[] { };
            return rvalue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string STR(object o)
        {
            // Null becomes "", so callers can compare or trim the result without a null check.
            return o == null ? "" : o.ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double DOUBLE(object o)
        {
            var str = o == null ? X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3246) : o.ToString();
            return Convert.ToDouble(str);
        }

        /// <summary>
        /// Two fixed strings map straight to true and false, and null is given the one tested for
        /// false. Any other text goes to bool.TryParse, which accepts "true" or "false" in any case
        /// and leaves false when it fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool BIT(object o)
        {
            bool rvalue = false;
            var str = o == null ? X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3246) : o.ToString();
            if (str == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3166))
                return true;
            if (str == X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(3246))
                return false;
            bool.TryParse(str, out rvalue);
            return rvalue;
        }

        /// <summary>
        /// Returns the absolute difference in whole minutes, cut toward zero, so the order of the
        /// arguments does not matter: 10:00:00 and 11:30:59 give 90.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long Timediff(DateTime a, DateTime b)
        {
            long rvalue; TimeSpan timeSpan1, timeSpan2, timeSpanResult;
            timeSpan1 = new TimeSpan(a.Ticks);
            timeSpan2 = new TimeSpan(b.Ticks);
            timeSpanResult = timeSpan1.Subtract(timeSpan2);
            timeSpanResult = timeSpanResult.Duration();
            rvalue = (long)timeSpanResult.TotalMinutes;
            return rvalue;
        }

        /// <summary>
        /// Splits a cid into x = cid % 1000 and y = cid / 1000 and formats them, so 123456 passes
        /// 456 and 123 to the format string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCityPos(int cid)
        {
            string rvalue = string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7884), cid % 1000, cid / 1000);
            return rvalue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCityPosPad(int cid)
        {
            // PadRight(3) pads each coordinate to at least three characters, so 5 becomes "5  "
            // and the text lines up in columns.
            string rvalue = string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7910), (cid % 1000).ToString().PadRight(3), (cid / 1000).ToString().PadRight(3));
            return rvalue;
        }

        /// <summary>
        /// Removes four fixed substrings, then tries to split on an ASCII comma and after that on a
        /// full-width comma. "456,123" gives 456 + 123 * 1000 = 123456. A result of 0 means neither
        /// split gave exactly two ints. x must be below 1000, or the value spills into y and
        /// GetCityPos will not recover it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetPosCid(object pos)
        {
            string strPos; string[] poss; int x = 0, y = 0;
            strPos = ((string)pos).Replace(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7928), "").Replace(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7934), "");
            strPos = strPos.Replace(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7940), "").Replace(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7946), "");
            poss = strPos.Split(new char[] { ',' });
            if (poss != null && poss.Length == 2 && int.TryParse(poss[0], out x) && int.TryParse(poss[1], out y))
                return x + y * 1000;
            poss = strPos.Split(new char[] { '，' });
            if (poss != null && poss.Length == 2 && int.TryParse(poss[0], out x) && int.TryParse(poss[1], out y))
                return x + y * 1000;
            return 0;
        }

        /// <summary>
        /// A unionid of zero or less gives "" whatever the position. Positions 0 to 4 map to fixed
        /// texts, and any other value also gives "".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getUnionPos(int unionid, int unionpos)
        {
            string rvalue;
            if (unionid <= 0)
                return "";
            switch (unionpos)
            {
                case 0:
                    rvalue = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7952);
                    break;
                case 1:
                    rvalue = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7960);
                    break;
                case 2:
                    rvalue = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7968);
                    break;
                case 3:
                    rvalue = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7978);
                    break;
                case 4:
                    rvalue = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7986);
                    break;
                default:
                    rvalue = "";
                    break;
            }
            return rvalue;
        }

        /// <summary>
        /// Takes a = cid / 1000 and b = cid % 1000 and interleaves their digits: the tens parts go
        /// into the high digits and the unit digits into the last two. For cid 123456, a = 123 and
        /// b = 456, giving 12 * 10000 + 45 * 100 + 3 * 10 + 6 = 124536.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int cid2wid(int arg1)
        {
            int x = arg1 / 1000;
            int y = arg1 % 1000;
            int wid = x / 10 * 10000 + y / 10 * 100 + x % 10 * 10 + y % 10;
            return wid;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int wid2cid(int arg1)
        {
            // Undoes cid2wid. For 124536: 12 * 10 + 3 = 123 is the high part times 1000, and 45 *
            // 10 + 6 = 456 is the low part, giving 123456 again. The round trip holds only while
            // both parts are below 1000.
            return (arg1 / 10000 * 10 + arg1 % 100 / 10) * 1000 + arg1 % 10000 / 100 * 10 + arg1 % 10;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string makeCid(int arg1)
        {
            // The slots are filled from 4 down to 0, but string.Concat joins them from 0 to 4, so
            // the x part (cid % 1000) comes before the y part, between fixed texts.
            string[] cids = new string[5];
            cids[4] = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8000);
            cids[3] = (arg1 / 1000).ToString();
            cids[2] = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(422);
            cids[1] = (arg1 % 1000).ToString();
            cids[0] = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(7994);
            return string.Concat(cids);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string makeCid1(int arg1)
        {
            // Writes x, the separator string, then y. getCidsPosation uses it, and the separator
            // matches the text that getCid puts in place of its fixed substring.
            return (arg1 % 1000).ToString() + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(422) + (arg1 / 1000).ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int getCid(object pos)
        {
            int cid = 0; int x = 0, y = 0; string[] poss;
            // Replaces a fixed substring with the separator string before the comma split. Only
            // exactly two int parts give a cid; anything else leaves 0.
            pos = ((string)pos).Replace(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8006), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(422));
            poss = ((string)pos).Split(new char[] { ',' });
            if (poss.Length == 2 && int.TryParse(poss[0], out x) && int.TryParse(poss[1], out y))
                cid = x + y * 1000;
            return cid;
        }

        /// <summary>
        /// Straight-line distance between two cids decoded as x = cid % 1000 and y = cid / 1000.
        /// For example, 1002 (2,1) and 5006 (6,5) give the square root of 32, about 5.657.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double getCityDistance(int arg1, int arg2)
        {
            int x1 = arg1 % 1000;
            int y1 = arg1 / 1000;
            int x2 = arg2 % 1000;
            int y2 = arg2 / 1000;
            double rvalue = Math.Sqrt((double)((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2)));
            return rvalue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static long getTimeSpan(DateTime dt)
        {
            // Whole seconds since the base date; for a time with no fractional second,
            // getDateTime(getTimeSpan(dt)) gives dt back.
            long times = dt.Ticks / 10000 / 1000 - BASE_TICKS;
            return times;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime getDateTime(int times)
        {
            return getDateTime((long)times);
        }

        /// <summary>
        /// Parses the base date again instead of using BASE_TICKS, then adds days, hours, minutes
        /// and seconds; for example, 90061 seconds is 1 day, 1 hour, 1 minute and 1 second.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DateTime getDateTime(long times)
        {
            DateTime.TryParse(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8012), out DateTime dt);
            int seconds = (int)(times % 86400);
            int day = (int)(times / 86400);
            int hours = seconds / 3600;
            seconds %= 3600;
            int minutes = seconds / 60;
            seconds %= 60;
            dt = dt.AddDays(day);
            dt = dt.AddHours(hours);
            dt = dt.AddMinutes(minutes);
            dt = dt.AddSeconds(seconds);
            return dt;
        }

        /// <summary>
        /// The path is plain string concatenation, so gamepath must end with a directory separator.
        /// No exception is caught: I/O and serialization errors reach the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void xmlsave(object gamepath, object xmlName, object saveo)
        {
            string path = (string)gamepath + (string)xmlName;
            // The existing file is deleted first, and FileMode.Create then starts a new, empty
            // file.
            if (File.Exists(path))
            {
                File.Delete(path);
            }
            using (FileStream fileStream = new FileStream(path, FileMode.Create))
            {
                string s = Serial.JsonSerialize(saveo);

                byte[] jsondata = Encoding.UTF8.GetBytes(s);
                using (MemoryStream ms = new MemoryStream())// 使用内存流存储压缩后的数据
                {
                    // The GZipStream must be disposed before ms.ToArray, because only disposal
                    // writes the final compressed block and the gzip footer; leaveOpen true keeps
                    // ms readable after that.
                    using (GZipStream gs = new GZipStream(ms, CompressionMode.Compress, true))
                    {
                        gs.Write(jsondata, 0, jsondata.Length);// 压缩
                    }
                    // 将内存流中的数据存储在一个byte数组中
                    byte[] zipData = ms.ToArray();
                    fileStream.Write(zipData, 0, zipData.Length);// 写文件
                }
            }
        }

        /// <summary>
        /// Reverses xmlsave. A missing file, corrupt gzip data or JSON that cannot be read all give
        /// null, and so does any other exception. Callers cast the result themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object xmlload(object gamepath, object xmlName)
        {
            string xmlpath = (string)gamepath + (string)xmlName; object o = null;
            if (File.Exists(xmlpath))
            {
                try
                {
                    using (FileStream fileStream = new FileStream(xmlpath, FileMode.Open))
                    {
                        long fileStreamLength = fileStream.Length;
                        byte[] data = new byte[fileStreamLength];
                        fileStream.Position = 0;
                        // The whole file is read with a single Read call into a buffer the size of
                        // the file.
                        fileStream.Read(data, 0, data.Length); //读取文件数据
                        if (data != null)
                        {
                            // 用于存储解压缩后的byte数组
                            byte[] zipData;
                            using (MemoryStream ms = new MemoryStream())
                            {
                                byte[] tempBytes = new byte[4096];
                                int i;
                                using (MemoryStream memStream = new MemoryStream(data))
                                {
                                    using (GZipStream gs = new GZipStream(memStream, CompressionMode.Decompress, true))
                                    {
                                        // Copies the decompressed data in 4096-byte chunks until
                                        // Read returns 0, which marks the end of the gzip stream.
                                        while ((i = gs.Read(tempBytes, 0, tempBytes.Length)) != 0)
                                        {
                                            ms.Write(tempBytes, 0, i); //解压缩
                                        }
                                    }
                                }
                                //存储解压缩后的数据
                                zipData = ms.ToArray();
                                var json = Encoding.UTF8.GetString(zipData);
                                var com = Serial.JsonDeserialize(json);
                                o = com;
                            }
                        }
                    }
                }
                catch { o = null; }
            }
            return o;
        }

        /// <summary>
        /// Splits on commas and keeps only the parts that parse as ints, so "1,,x,3" gives [1, 3];
        /// blank or bad parts are dropped without an error.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<int> getCids(object citys)
        {
            List<int> list = new List<int>();
            string[] poss = ((string)citys).Split(new char[] { ',' });
            int x = 0; foreach (var pos in poss)
            {
                if (int.TryParse(pos, out x))
                {
                    list.Add(x);
                }
            }
            return list;
        }

        /// <summary>
        /// Joins the ints with the same separator string that makeCid1 uses; an empty list gives
        /// "".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getCidsStr(List<int> citys)
        {
            string rvalue = "";
            foreach (int city in citys)
            {
                if (rvalue != "") rvalue = rvalue + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(422) + city.ToString();
                else rvalue = city.ToString();
            }
            return rvalue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<int> getPosationCids(object poss)
        {
            return getPosationCids(poss, '|');
        }

        /// <summary>
        /// Each part goes through getCid, so every part must use the comma form that getCid
        /// accepts. "456,123|bad" gives [123456], because failed parts return 0 and are dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static List<int> getPosationCids(object poss, char splitchar)
        {
            List<int> list = new List<int>();

            string[] posationArray = ((string)poss).Split(new char[] { splitchar });//按分隔符拆分为数组
            int cid;
            foreach (var postion in posationArray)
            {
                cid = getCid(postion); //获取地图Id
                if (cid > 0) list.Add(cid); //避免Id无效（0）
            }
            return list;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<int> getCidStrList(object poss)
        {
            return getCidStrList(poss, ',');
        }

        /// <summary>
        /// Blank input gives an empty list. Unlike getCids, every part goes through
        /// Convert.ToInt32, so an empty or non-numeric part such as the middle of "1,,2" throws
        /// FormatException instead of being skipped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<int> getCidStrList(object poss, char splitchar)
        {
            List<int> list = new List<int>();
            if (((string)poss).Trim() != "")
            {
                string[] posationArray = ((string)poss).Split(new char[] { splitchar });//按分隔符拆分

                list = posationArray.Select(n => Convert.ToInt32(n)).ToList();//将字符数组批量转为InT并转换为列表
            }

            return list; //返回列表
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getListCidStr(List<int> cids)
        {
            return getListCidStr(cids, ',');
        }

        /// <summary>
        /// The reverse of getCidStrList with the same splitchar; an empty list gives "".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getListCidStr(List<int> cids, char splitchar)
        {
            string s = "";
            foreach (var i in cids)
            {
                if (s == "")
                {
                    s = i.ToString();
                }
                else
                {
                    s += splitchar.ToString() + i.ToString();//加入分隔符
                }
            }
            return s;
        }

        /// <summary>
        /// Renders each cid with makeCid1 and joins them with a fixed separator; an empty list
        /// gives "".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getCidsPosation(List<int> citys)
        {
            string rvalue = "";
            foreach (int city in citys)
            {
                if (rvalue != "") rvalue = rvalue + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8050) + makeCid1(city);
                else rvalue = makeCid1(city);
            }
            return rvalue;
        }

        /// <summary>
        /// The troop text holds a leading number followed by pairs of soldier id and count, so it
        /// needs an odd element count of at least three. "2,1,500,3,200" gives (1,500) and (3,200).
        /// The leading element is skipped, and any other shape gives an empty list.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<rObjects.ItemSoldier> getListSoldiers(object ttroop)
        {
            List<rObjects.ItemSoldier> rvalue = new List<rObjects.ItemSoldier>();
            List<int> troopCids = getCids(ttroop);
            if (troopCids.Count >= 3 && troopCids.Count % 2 != 0)
            {
                for (int i = 1; i < troopCids.Count; i += 2)
                {
                    var c = new rObjects.ItemSoldier();
                    c.sid = troopCids[i];
                    c.count = troopCids[i + 1];
                    rvalue.Add(c);
                }
            }
            return rvalue;
        }

        /// <summary>
        /// Rebuilds troop text in the getListSoldiers layout. Only entries with count above zero
        /// are written, and the leading number is the count of those entries, not ttroop.Count, so
        /// the prefix always matches the pairs written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getStringSoldiers(List<rObjects.ItemSoldier> ttroop)
        {
            string poss = ""; int i = 0;
            foreach (var pos in ttroop)
            {
                if (pos.count > 0)
                {
                    i += 1;
                    poss += string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8056), pos.sid, pos.count);
                }
            }
            poss = i.ToString() + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(422) + poss;
            return poss;
        }

        /// <summary>
        /// Types 0 to 5 map to fixed texts; any other value gets the default text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getTroopType(int type)
        {
            string troopType;
            switch (type)
            {
                case 0:
                    troopType = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8084);
                    break;
                case 1:
                    troopType = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8092);
                    break;
                case 2:
                    troopType = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8100);
                    break;
                case 3:
                    troopType = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8108);
                    break;
                case 4:
                    troopType = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8116);
                    break;
                case 5:
                    troopType = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8124);
                    break;
                default:
                    troopType = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8132);
                    break;
            }
            return troopType;
        }

        /// <summary>
        /// start must be a ParameterizedThreadStart, or the cast throws. Start() with no argument
        /// passes null to it. IsBackground true means the thread does not keep the process alive
        /// once the foreground threads end. The new thread is handed back through the ref
        /// parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void startthead(ref Thread t, object threadname, object start)
        {
            t = new Thread((ParameterizedThreadStart)start);
            t.Name = (string)threadname;
            t.IsBackground = true;
            t.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void stopthread(object t)
        {
            // A wait of 0 gives zero loop passes, so the thread is aborted at once.
            stopthread(t, 0);
        }

        /// <summary>
        /// Runs minisoceds / 3 passes: in each pass, while the thread is alive, it sleeps 2 ms and
        /// pumps window messages with DoEvents so the UI stays responsive. 300 gives 100 passes.
        /// Passes do not end early when the thread finishes, but they skip the sleep, and Abort is
        /// always called afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void stopthread(object t, int minisoceds)
        {
            if (t == null) return;
            try
            {
                int i = 0;
                while (i < minisoceds / 3)
                {
                    if (((Thread)t).IsAlive)
                    {
                        Thread.Sleep(2);
                        Application.DoEvents();
                    }
                    i++;
                }
                ((Thread)t).Abort();
                // This clears only the local parameter; the caller's own reference to the thread
                // is left as it was.
                t = null;
            }
            catch { }
        }

        /// <summary>
        /// Returns the input unchanged, cast to string, so a value that is not a string throws
        /// InvalidCastException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string WildShow(object wildStr)
        {
            return (string)wildStr;
        }

        /// <summary>
        /// Returns the input unchanged, cast to string, just as WildShow does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string PosShow(object cidStr)
        {
            return (string)cidStr;
        }

        /// <summary>
        /// Reads the same layout as getListSoldiers. Each pair adds the first character of the
        /// rObjects.aSoldier name for its id, followed by the count. An id that is not a defined
        /// enum value has its number as its name, so its first digit is used. The leading element
        /// is appended last between two fixed texts. Fewer than three elements, or an even number,
        /// give their own fixed texts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetSoliderStr(object soliderStr)
        {
            List<int> cids = getCids(soliderStr);
            string sids;
            if (cids.Count >= 3)
            {
                if (cids.Count % 2 != 0)
                {
                    int count = cids[0];
                    string soldierContent = "";
                    for (int i = 1; i < cids.Count; i += 2)
                    {
                        soldierContent = soldierContent + ((rObjects.aSoldier)cids[i]).ToString().Substring(0, 1) + cids[i + 1].ToString();
                    }
                    soldierContent = soldierContent + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8164) + count.ToString() + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8172);
                    sids = soldierContent;
                }
                else
                {
                    sids = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8154);
                }
            }
            else
            {
                sids = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8140);
            }
            return sids;
        }

        /// <summary>
        /// Adds up the counts of all pairs: "2,1,500,3,200" gives 700. Fewer than three elements
        /// give 0, and an even count of four or more gives -1, so callers can tell short input from
        /// badly shaped input.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int GetSoliderCount(object soliderStr)
        {
            List<int> cids = getCids(soliderStr);
            int rvalue;
            if (cids.Count >= 3)
            {
                if (cids.Count % 2 != 0)
                {
                    int count = 0;
                    for (int i = 1; i < cids.Count; i += 2)
                    {
                        count += cids[i + 1];
                    }
                    rvalue = count;
                }
                else
                {
                    rvalue = -1;
                }
            }
            else
            {
                rvalue = 0;
            }
            return rvalue;
        }

        /// <summary>
        /// Writes hours, minutes and, if asked, seconds, each followed by a unit text, and leaves
        /// out parts that are zero. 3725 with seconds gives parts 1, 2 and 5; 3600 gives only the
        /// hours; 0 gives "". Hours are not capped at 24.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetTimeStr(bool showSecend, int seconds)
        {
            string retstr = "";
            int h = seconds / 3600;
            if (h > 0)
                retstr = retstr + h.ToString() + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8180);
            int m = seconds % 3600 / 60;
            if (m > 0)
                retstr = retstr + m.ToString() + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8186);
            if (showSecend)
            {
                int s = seconds % 3600 % 60;
                if (s > 0)
                    retstr = retstr + s.ToString() + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8192);
            }
            return retstr;
        }

        /// <summary>
        /// Writes the current time and msg through the fixed format string to Trace.WriteLine, so
        /// the output goes to whatever trace listeners are configured.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TraceErr(object msg)
        {
            Trace.WriteLine(string.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(8198), DateTime.Now, msg));
        }
    }
}

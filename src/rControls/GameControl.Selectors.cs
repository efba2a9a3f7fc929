/*
 * Small static selectors over game objects back these members. Each takes an untyped element,
 * casts it to one concrete type (building, build config item, hero, battle invite, troop, report,
 * battle unit, war operation, armor or task) and returns a flag, a sort key or a field, so it can
 * serve as a filter, key or transform over a list. Most only read, but aqy and ard rewrite a
 * building's start time, and withEnemyUser fills a report's enemyUser from its description.
 * MyAutoThread keeps one worker's settings: a delay, a first-run flag, run and modified flags, a
 * config string and its AutoType. A wrong element type fails the cast with an exception, so each selector must
 * only see elements of the list it was written for.
 */
using System;
using System.Web;
using System.Timers;
using System.Threading;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Web.Script.Serialization;
using System.Media;
using System.Runtime.CompilerServices;
using DraneTro.Command;
using DraneTro.rObjects;
using DraneTro.rConfigs;
using SharpPcap;

namespace DraneTro.rControls
{
    internal partial class GameControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Pairs a wild type with a level (and the field's x, y when known) as plain public fields
        /// with no checks.
        /// </summary>
        internal class TaskwildTag
        {
            public int wildType;
            public int wildlevel;
            public int x;
            public int y;
        }

        internal partial class MyAutoThread
        {
            /// <summary>
            /// Exposed read-only through DelayNumber, so SetDelayNumber is the only way to change
            /// it.
            /// </summary>
            int _DelayNumber;

            public int DelayNumber
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return _DelayNumber; }
            }

            /// <summary>
            /// Stores the value exactly as passed with no range check, so zero or negative values
            /// are kept unchanged.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void SetDelayNumber(int seconds)
            {
                this._DelayNumber = seconds;
            }

            /// <summary>
            /// Backs isFirst; as an unset bool field it starts false.
            /// </summary>
            bool atv;
            public bool isFirst { [MethodImpl(MethodImplOptions.NoInlining)] get => atv; [MethodImpl(MethodImplOptions.NoInlining)] set => atv = value; }

            private readonly object _synroot;
            public object SyncRoot
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return this._synroot; }
            }
            /// <summary>
            /// AT exposes this value read-only; no setter is given.
            /// </summary>
            private AutoType _at;
            public AutoType AT { [MethodImpl(MethodImplOptions.NoInlining)] get { return _at; } }

            private bool _isRun;
            public bool IsRun
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return _isRun; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { _isRun = value; }
            }
            private bool _modify;
            public bool IsModify
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return _modify; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { _modify = value; }
            }

            /// <summary>
            /// Kept as raw text; nothing in these members parses it.
            /// </summary>
            private string _configstring;
            public string ConfigString
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return _configstring; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { _configstring = value; }
            }

            private string _error;
            private System.Threading.Thread _mythread;
            private System.Threading.ParameterizedThreadStart _pts;
        }

        /// <summary>
        /// Sort key for build config items: the level l, negated when diffbid is set. For example,
        /// l=5 gives 5 normally and -5 with diffbid, so in ascending order flagged items sort
        /// before unflagged ones.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int aqx(object n) => ((rConfigs.ConfigBuild.ItemBuild)n).diffbid ? -((rConfigs.ConfigBuild.ItemBuild)n).l : ((rConfigs.ConfigBuild.ItemBuild)n).l;

        /// <summary>
        /// Clears state_starttime to an empty string on the same instance and returns it, so using
        /// it as a projection also changes the source objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static rObjects.rxBuild aqy(object n) { ((rObjects.rxBuild)n).state_starttime = ""; return (rObjects.rxBuild)n; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int aqz(object n) => ((rObjects.rxBuild)n).bid;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int ara(object n) => ((rObjects.rxBuild)n).X;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int arb(object n) => ((rObjects.rxBuild)n).Y;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int arc(object n) => ((rObjects.rxBuild)n).level;

        /// <summary>
        /// Formats the current local time with the current culture, writes it into state_starttime
        /// and returns that same text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string ard(object n) => ((rObjects.rxBuild)n).state_starttime = DateTime.Now.ToString();

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int are(object n) => ((rConfigs.ConfigBuild.ItemBuild1)n).priority;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string arf(object n) => ((rObjects.rxBuild)n).state_endtime;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string arg(object n) => ((rObjects.rxBuild)n).state_starttime;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int arh(object n) => ((rObjects.rxBuild)n).level;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int ari(object n) => ((rObjects.rxBuild)n).bid;

        /// <summary>
        /// Keeps only build items whose IsComplete is false; ark does the same for ItemBuild1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool arj(object n) => !((rConfigs.ConfigBuild.ItemBuild)n).IsComplete;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool ark(object n) => !((rConfigs.ConfigBuild.ItemBuild1)n).IsComplete;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool arl(object n) => ((rObjects.ItemHero)n).state == 7;

        /// <summary>
        /// True for hero states 0, 1, 8 or 7; every other state gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool arn(object n) { if (((rObjects.ItemHero)n).state == 0 || ((rObjects.ItemHero)n).state == 1 || ((rObjects.ItemHero)n).state == 8) { return true; } return ((rObjects.ItemHero)n).state == 7; }

        /// <summary>
        /// Key equal to the sum of the two bravery values, e.g. tBravery 30 plus cBravery 12 gives
        /// 42.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int aro(object n) => ((rObjects.ItemHero)n).tBravery + ((rObjects.ItemHero)n).cBravery;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int arp(lx<int, long, rObjects.rxBuild> m) => m.tsflag;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static long arq(lx<int, long, rObjects.rxBuild> m) => m.bytotltime;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int arr(object n) => ((rConfigs.ConfigWarBook.itemBattle)n).cid;

        /// <summary>
        /// Rejects strings that are empty after trimming, so "  " is false; a null element throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool art(object n) => ((string)n).Trim() != "";

        /// <summary>
        /// Keeps invites whose time, converted by AP.getDateTime, lies less than 60 minutes from
        /// now in either direction. Math.Abs makes past and future alike: 30 minutes ago passes, 61
        /// minutes ahead fails, and exactly 60 fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool aru(object n)
        {
            DateTime dt = AP.getDateTime(((BattleInvite)n).time);
            TimeSpan ts = dt.Subtract(DateTime.Now);
            bool bf = Math.Abs(ts.TotalMinutes) < 60;
            return bf;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int arv(object n) => ((rObjects.BattleInvite)n).level;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int arw(object n) => ((rObjects.BattleInvite)n).id;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string arx(object n) => ((rObjects.WarBookAction)n).cityName;

        /// <summary>
        /// Exact match of cmd against a fixed literal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool ary(object m) => ((rObjects.ActionDetail)m).cmd == "參興";

        /// <summary>
        /// Needs both conditions: soldiers contains the fixed literal anywhere, and hid is 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool arz(object n) => ((rObjects.rxTroopInfo)n).soldiers.IndexOf("_側䅱翾睉粘獇糩簏紕紞紈紨紘修篽纛紤絗絜絚絀絨顟絞絰絈翻") >= 0 && ((rObjects.rxTroopInfo)n).hid == 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asa(object n) => ((rConfigs.ConfigAutoUp.AutoUpHero)n).cid;

        /// <summary>
        /// A troop is due once its nexttime, converted by AP.getDateTime, is at or before the
        /// current time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool isWildTroopDue(object n) => AP.getDateTime(((rConfigs.ConfigWildGet.WGTroop)n).nexttime) <= DateTime.Now;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asc(object n) => ((rConfigs.ConfigWildGet.WGTroop)n).cid;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asd(int n) => AP.cid2wid(n);

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool ase(object n) => ((rObjects.ItemHero)n).state == 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asf(object n) => ((rObjects.ItemHero)n).hid;

        /// <summary>
        /// True only when okflag and ismywild are both set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool asg(ma<ItemCityFiled, List<rxTroopInfo>, bool, int, bool, int, bool, bool> n) => n.okflag && n.ismywild;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int ash(ma<ItemCityFiled, List<rxTroopInfo>, bool, int, bool, int, bool, bool> n) => n.isbao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asi(ma<ItemCityFiled, List<rxTroopInfo>, bool, int, bool, int, bool, bool> n) => n.filed.troopid;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asj(ma<ItemCityFiled, List<rxTroopInfo>, bool, int, bool, int, bool, bool> n) => n.filed.level;

        /// <summary>
        /// Keeps troops with a positive battleid, so 0 and negative values are excluded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool ask(object n) => ((ArmyTroop)n).battleid > 0;

        /// <summary>
        /// Keeps units with count at most 20, zero included.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool asl(object n) => ((BattleData.BattleSoilder)n).count <= 20;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asm(object n) => ((rObjects.BattleData.BattleSoilder)n).count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asn(object n) => ((BattleData.BattleSoilder)n).count;

        /// <summary>
        /// Distance key; asp, asq and asr return the same value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static int aso(object n) => ((BattleData.BattleSoilder)n).distance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asp(object n) => ((BattleData.BattleSoilder)n).distance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asq(object n) => ((BattleData.BattleSoilder)n).distance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asr(object n) => ((BattleData.BattleSoilder)n).distance;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int ass(object n) => ((WarOpration)n).priority;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int ast(object n) => ((WarOpration)n).row;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asu(object n) => ((WarOpration)n).priority;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asv(object n) => ((WarOpration)n).priority;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asw(object n) => ((BattleData.BattleSoilder)n).ap;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int asx(object n) => ((BattleData.BattleSoilder)n).count;

        /// <summary>
        /// Keeps items with existflag 0 that are still below their cap, e.g. currentlevel 3 with
        /// maxlevel 5 passes and 5 of 5 fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool asy(object n) => ((ConfigQiangHua.ItemQiangHua)n).existflag == 0 && ((ConfigQiangHua.ItemQiangHua)n).maxlevel > ((ConfigQiangHua.ItemQiangHua)n).currentlevel;

        /// <summary>
        /// Compares hp with ten times hp_max: with hp_max 100 this stays true while hp is below
        /// 1000.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool needsRepair(object n) => ((rObjects.Armor)n).hp < ((rObjects.Armor)n).hp_max * 10;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int armorSid(object n) => ((rObjects.Armor)n).sid;

        /// <summary>
        /// Keeps unread reports with title 23 whose time is under an hour before now. The cheap
        /// field checks run first, so the time is only converted for matching reports. A report
        /// time in the future gives a negative span and also passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool atb(object n)
        {
            if (((rObjects.Report)n).title != 23) { return false; }
            if (((rObjects.Report)n).read != 0) { return false; }
            DateTime dt = DateTime.Now;
            TimeSpan ts = dt.Subtract(AP.getDateTime(((Report)n).time));
            return ts.TotalHours < 1;
        }

        /// <summary>
        /// Wraps PublicClass.PopMessag as a static one-argument method so it can be passed as a
        /// per-item action; ath and atl do the same.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void popMessage(object m) => PublicClass.PopMessag(m);

        /// <summary>
        /// Excludes only the empty string; unlike art, a whitespace-only string passes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool isNotEmpty(object n) => ((string)n) != "";

        /// <summary>
        /// Copies the text before the first marker character into enemyUser, e.g. a name, then the
        /// marker, then details yields just the name. When the marker is missing (-1) or is the
        /// first character (0), enemyUser keeps its previous value. The same instance is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static rObjects.unionEnemyReport withEnemyUser(object n)
        {
            int s = ((rObjects.unionEnemyReport)n).description.IndexOf("︽");
            if (s > 0)
            {
                ((rObjects.unionEnemyReport)n).enemyUser = ((rObjects.unionEnemyReport)n).description.Substring(0, s);
            }
            return (rObjects.unionEnemyReport)n;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static long unionReportTime(object n) => ((rObjects.unionEnemyReport)n).time;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static string unionReportEnemyUser(object n) => ((rObjects.unionEnemyReport)n).enemyUser;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ath(object m) => PublicClass.PopMessag(m);

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int enemyTroopState(object n) => ((rObjects.EnemyTroop)n).state;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int enemyTroopEndtime(object n) => ((rObjects.EnemyTroop)n).endtime;

        /// <summary>
        /// Projects any element to its ToString text; a null element throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string textOf(object n) => n.ToString();

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void atl(object m) => PublicClass.PopMessag(m);

        /// <summary>
        /// True for hero states 1, 7 or 8; unlike arn, state 0 is excluded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool holdsPost(object n) => ((rObjects.ItemHero)n).state == 1 || (((rObjects.ItemHero)n).state == 7 || ((rObjects.ItemHero)n).state == 8);

        /// <summary>
        /// Builds a two-item list of the hero id as a string followed by the integer 0, e.g. hid 42
        /// gives ["42", 0].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static ArrayList chiefEntry(object n)
        {
            ArrayList al = new ArrayList();
            int id = ((rObjects.ItemHero)n).hid;
            al.Add(id.ToString());
            al.Add(0);
            return al;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool ato(object n) => ((rObjects.taskDetail)n).state;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool atp(object n) => !((rObjects.taskDetail)n).state && ((rObjects.taskDetail)n).todo != "" && ((rObjects.taskDetail)n).todo.Length > 6;

        /// <summary>
        /// Requires both open and id to equal 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool isFirstOpenBattle(object n) => ((rObjects.FenghuoBattleinfo)n).open == 1 && ((rObjects.FenghuoBattleinfo)n).id == 1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static int campPid(object n) => ((rObjects.FenghuoArmHero)n).pid;

        /// <summary>
        /// Instance wrapper, since DisposeWincap is called on this control rather than statically.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void disposeCapture() { DisposeWincap(); }

        /// <summary>
        /// Positive test: 0 and negative values give false; atu applies the same rule.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool att(int n) => n > 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool atu(int n) => n > 0;

    }
}

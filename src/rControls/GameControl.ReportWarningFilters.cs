/*
 * Small helper classes nested in GameControl each hold their state in public fields and expose one
 * method that can be passed as a delegate to List.Find, Exists or Where-style filters.
 * ArmorLevelFiller copies owned armor levels onto upgrade config items. ReportFilter and
 * WarningFilter screen battle reports, enemy troops and heroes against lists of seen ids and
 * ConfigWarning settings. The Fenghuo filters select hero entries by pid range. Callers must set
 * every field before calling the method, because none of them are checked for null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.rConfigs;
using DraneTro.rObjects;
using Keys = System.Windows.Forms.Keys;
using IKeys = System.Windows.Forms.Keys;

namespace DraneTro.rControls {
    internal partial class GameControl : UserControl {
        private sealed class ArmorLevelFiller {
            public ArmorFillScope owner;

            public List<Armor> armors;

            /// <summary>
            /// Finds the armor whose sid equals n's. A match sets existflag to 0 and copies
            /// strong_level into currentlevel. No match sets existflag to 1 and leaves currentlevel
            /// as it was. The same n is changed in place and returned, so the method can be mapped
            /// over a list of config items.
            /// </summary>
            public DraneTro.rConfigs.ConfigQiangHua.ItemQiangHua FillLevel(DraneTro.rConfigs.ConfigQiangHua.ItemQiangHua n) {
                ArmorSidMatch b = new ArmorSidMatch();
                b.parent = this;
                b.owner = owner;
                b.n = n;

                Armor a = armors.Find(b.MatchSid);

                if (a != null) {
                    b.n.existflag = 0;
                    b.n.currentlevel = a.strong_level;
                } else {
                    b.n.existflag = 1;
                }

                return b.n;
            }

            /// <summary>
            /// Carries the item being matched so that MatchSid can act as a Predicate&lt;Armor&gt;.
            /// The parent and owner fields are set but never read here.
            /// </summary>
            internal sealed class ArmorSidMatch {
                public ArmorLevelFiller parent;

                public ArmorFillScope owner;

                public DraneTro.rConfigs.ConfigQiangHua.ItemQiangHua n;

                public bool MatchSid(Armor m) => m.sid == n.sid;
            }
        }

        private sealed class ReportFilter {
            public List<int> EnmeyIDs;

            public List<int> WarnUnionIDs;

            public List<int> hasLogs;

            /// <summary>
            /// Passes only a report whose id is not in hasLogs, whose title is 23, whose read value
            /// is 0, and whose AP.getDateTime time is under one hour before now. A report from 50
            /// minutes ago passes; one from 61 minutes ago does not. A time ahead of the local
            /// clock gives a negative span, so it also passes.
            /// </summary>
            public bool IsRecentUnreadReport(Report n) {
                ReportIdMatch a = new ReportIdMatch();
                a.parent = this;
                a.n = n;

                if (hasLogs.Exists(a.MatchId)) {
                    return false;
                }

                if (a.n.title != 23 || a.n.read != 0) {
                    return false;
                }

                DateTime b = DateTime.Now;
                TimeSpan c = b.Subtract(AP.getDateTime(a.n.time));

                return c.TotalHours < 1d;
            }

            /// <summary>
            /// True only when the troop's id is not yet in EnmeyIDs, so attacks that were already
            /// seen are skipped.
            /// </summary>
            public bool IsNewEnemy(EnemyTroop n)
                => !EnmeyIDs.Contains(n.id);

            internal sealed class ReportIdMatch {
                public ReportFilter parent;

                public Report n;

                public bool MatchId(int m) => m == n.id;
            }
        }

        private sealed class WarningFilter {
            public ReportFilter reportFilter;

            public DraneTro.rConfigs.ConfigWarning cts;

            public List<string> exceptList;

            public bool NotExceptedUnion(unionEnemyReport n)
                => !exceptList.Contains(n.enemyUser);

            public bool NotExceptedEnemy(EnemyTroop n)
                => !exceptList.Contains(n.enemyuser);

            /// <summary>
            /// Compares the hours left until endtime with cts.attackHoursMax. With a max of 2, a
            /// troop arriving in 90 minutes passes and one arriving in 3 hours does not. A troop
            /// already past its endtime has a negative span, so it always passes.
            /// </summary>
            public bool WithinAttackHours(EnemyTroop n) {
                DateTime b = AP.getDateTime(n.endtime);
                TimeSpan c = b.Subtract(DateTime.Now);

                return c.TotalHours < cts.attackHoursMax;
            }

            /// <summary>
            /// Each faction name found as a substring of cts.mianChuStr exempts heroes in one state
            /// value: 8, 7 or 1. A string that holds several names exempts all of their states. A
            /// string that holds none exempts nobody.
            /// </summary>
            public bool IsExemptHero(ItemHero n) {
                if (cts.mianChuStr.IndexOf("凌鸿部") >= 0 && n.state == 8) {
                    return true;
                }

                if (cts.mianChuStr.IndexOf("风领部") >= 0 && n.state == 7) {
                    return true;
                }

                if (cts.mianChuStr.IndexOf("龙狼部") >= 0) {
                    return n.state == 1;
                }

                return false;
            }
        }

        private sealed class UnionReportFilter {
            public WarningFilter warningFilter;

            public ReportFilter reportFilter;

            public long sertim;

            /// <summary>
            /// A union report is new when its id is not in WarnUnionIDs and its time plus 12 hours
            /// is still later than sertim. For a report at 08:00 and a sertim of 19:00, 20:00 is
            /// later, so the report passes. With a sertim of 21:00 it is dropped.
            /// </summary>
            public bool IsNewUnionReport(unionEnemyReport n)
                => !reportFilter.WarnUnionIDs.Contains(n.id) && AP.getDateTime(n.time).AddHours(12d) > AP.getDateTime(sertim);
        }

        private sealed class WildTagMatch {
            public int wildType;

            public int wildlevel;

            public bool Matches(TaskwildTag n) => n.wildType == wildType && n.wildlevel == wildlevel;
        }

        private sealed class FenghuoFilter {
            public ConfigFenghuo cts;

            public bool IsCurrent(FenghuoArmHero n) => n.pid == cts.curIndex;

            /// <summary>
            /// Both bounds are inclusive, so startIndex 3 and endindex 5 keep pids 3, 4 and 5.
            /// </summary>
            public bool InRange(FenghuoArmHero n) => n.pid >= cts.startIndex && n.pid <= cts.endindex;
        }

        private sealed class FenghuoUpToFilter {
            public FenghuoFilter parent;

            public int pid;

            /// <summary>
            /// Uses the same inclusive range as InRange, further capped at pid. With a range of 3
            /// to 10 and a pid of 6, only pids 3 through 6 pass.
            /// </summary>
            public bool InRangeUpTo(FenghuoArmHero n) => n.pid >= parent.cts.startIndex && n.pid <= parent.cts.endindex && n.pid <= pid;
        }

        private sealed class ConnectAction {
            public string caption;

            public GameControl owner;

            /// <summary>
            /// Creates the browser view first, then switches tabControl1 to index 1, then logs the
            /// caption with a connecting note in green.
            /// </summary>
            public void Run() {
                owner.CreateWebBrowser(owner.notView, true);

                owner.tabControl1.SelectedIndex = 1;

                owner.ApendText(caption + " 连接中...", Color.Green);
            }
        }

        private sealed class EnemyIdMatch {
            public int EnemyId;

            public bool Matches(int n) => n == EnemyId;
        }

        private sealed class UnionIdMatch {
            public int NionId;

            public bool Matches(int n) => n == NionId;
        }

        private enum ContrlType {
            标头名称 = 1,
            锁定当页 = 0,
            退出当前页 = 2
        }

        internal interface IConfigitem {
            void SaveConfig();

            void LoadConfig();
        }
    }
}

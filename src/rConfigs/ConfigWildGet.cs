/*
 * Holds the wild-land raid settings: the level range, radius, count, upgrade options and exclusion
 * strings. It also holds a list of WGTroop entries, each pairing a city and a hero with troops and
 * a target. The settings round-trip as a positional JSON array. TryParse and OkFormat classify a
 * stored string, and the type appears as a single node in the settings tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.rObjects;
using ICSharpCode.SharpZipLib.Zip;
using System.Security.Cryptography;

namespace DraneTro.rConfigs {
    internal partial class ConfigWildGet : ITreeView {
        public string wildStr;
        public string excptCityStr;
        public int stlevel;
        public int etlevel;
        public int wildR;
        public int wildcount;
        public int ruplevel;
        public bool autoRup;
        public int getLong;
        public int troopCount;
        public string exceptHidStr;
        public bool exceptShaoshu;
        public List<WGTroop> items;

        public ConfigWildGet() {
            wildStr = excptCityStr = exceptHidStr = "";
            items = new List<WGTroop>();
        }

        /// <summary>
        /// Reads the array ToJsonString writes; text of another shape throws.
        /// </summary>
        public ConfigWildGet(string jsonStr) {
            object[] v = (object[])Serial.JsonDeserialize(jsonStr);
            wildStr = (string)v[0];
            excptCityStr = (string)v[1];
            stlevel = Convert.ToInt32(v[2]);
            etlevel = Convert.ToInt32(v[3]);
            wildR = Convert.ToInt32(v[4]);
            wildcount = Convert.ToInt32(v[5]);
            ruplevel = Convert.ToInt32(v[6]);
            autoRup = (bool)v[7];
            getLong = Convert.ToInt32(v[8]);
            troopCount = Convert.ToInt32(v[9]);
            exceptHidStr = (string)v[10];
            items = ((object[])v[11]).Select(n => new WGTroop((string)n)).ToList();
            exceptShaoshu = (bool)v[12];
        }

        /// <summary>
        /// Any exception from the constructor is swallowed and reported as false with cwg set to
        /// null. This includes a non-string argument failing the cast.
        /// </summary>
        public static bool TryParse(object jsonStr, out ConfigWildGet cwg) {
            try {
                cwg = new ConfigWildGet((string)jsonStr);

                return true;
            } catch {
                cwg = null;
                return false;
            }
        }

        /// <summary>
        /// Blank or whitespace-only text gives 未知, text the constructor accepts gives 正常, and
        /// anything else gives 异常. A non-string argument throws from the cast on the next line
        /// instead of returning a state.
        /// </summary>
        public static FormatState OkFormat(object jsonStr) {
            if (((string)jsonStr).Trim() == "") {
                return FormatState.未知;
            }

            ConfigWildGet c;

            if (TryParse(jsonStr, out c)) {
                return FormatState.正常;
            }

            return FormatState.异常;
        }

        /// <summary>
        /// Writes the fields as a positional array rather than as named properties, so their order
        /// is the format. Each troop is first turned into its own JSON string, which makes items an
        /// array of strings nested inside the outer array. exceptShaoshu comes after them at the
        /// end. A null items list throws here.
        /// </summary>
        public string ToJsonString()
            => Serial.JsonSerialize(new object[] {
                wildStr,
                excptCityStr,
                stlevel,
                etlevel,
                wildR,
                wildcount,
                ruplevel,
                autoRup,
                getLong,
                troopCount,
                exceptHidStr,
                items.Select(hm => hm.ToJsonString()).ToArray(),
                exceptShaoshu
            }
        );

        /// <summary>
        /// This text is both the label of the tree node and the key that CreateTreeNodes searches
        /// for.
        /// </summary>
        public override string ToString() => "打野";

        public void CreateTreeNodes(TreeNode tn) {
            TreeNode[] a = tn.Nodes.Find(ToString(), false);

            if (a.Length > 0) {
                return;
            }

            tn.Nodes.Add(new TreeNode {
                Name = ToString(),
                Text = "打野"
            });
        }

        /// <summary>
        /// One raid entry: enabled turns it on, cid/cname and hid/hname give the city and the hero,
        /// and troopStr holds the troop mix that AP.GetSoliderStr formats for display.
        /// </summary>
        internal class WGTroop {
            public bool enabled;
            public int cid;
            public string cname;
            public int hid;
            public string hname;
            public string troopStr;
            public string wildStr;
            public string PresePosStr;
            public long PreseValueDay;
            public long nexttime;

            public WGTroop() {
            }

            public WGTroop(string jsonStr) {
                object[] v = (object[])Serial.JsonDeserialize(jsonStr);
                enabled = (bool)v[0];
                cid = Convert.ToInt32(v[1]);
                cname = (string)v[2];
                hid = Convert.ToInt32(v[3]);
                hname = (string)v[4];
                troopStr = (string)v[5];
                wildStr = (string)v[6];
                PresePosStr = (string)v[7];
                PreseValueDay = Convert.ToInt64(v[8]);
                nexttime = Convert.ToInt64(v[9]);
            }

            public override string ToString()
                => string.Format(
                    "{0}[{1}]\t兵:{2}\t地:{3}",
                    PublicClass.PadRightEx(cname, 8, ' '),
                    PublicClass.PadRightEx(hname, 8, ' '),
                    AP.GetSoliderStr(troopStr),
                    PresePosStr
                );

            /// <summary>
            /// Serialized positionally in the same way as the outer config: ten values, ending with
            /// nexttime.
            /// </summary>
            public string ToJsonString()
                => Serial.JsonSerialize(new object[] {
                    enabled,
                    cid,
                    cname,
                    hid,
                    hname,
                    troopStr,
                    wildStr,
                    PresePosStr,
                    PreseValueDay,
                    nexttime
                }
                );
        }
    }
}

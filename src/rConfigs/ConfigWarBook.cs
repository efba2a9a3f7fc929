/*
 * Keeps one set of battle-request settings plus a list of itemBattle entries. ToJsonString turns
 * both into positional JSON arrays. TryParse wraps the string constructor, and OkFormat uses it to
 * sort saved text into unknown, normal or abnormal. ToString and CreateTreeNodes supply the single
 * label under which the settings appear in a tree view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DraneTro.Command;
namespace DraneTro.rConfigs
{
    partial class ConfigWarBook : ITreeView
    {
        public bool autoQinzhan;
        public bool autoIn;
        public bool jastCreate;
        public string yaoQing;
        public bool shiChangIn;
        public int shiHerJin;
        public int shiTaiHou;
        public int startHour;
        public int endHour;
        public int stopBeforeEndFTimes;
        public bool AutoHuiLiang;
        public int HuiLiangCount;
        public int battleid;
        public int tottl;
        public int state;
        public int HuiLiangPos;
        public int HuiLiangZZcount;

        public ConfigWarBook()
        {
            yaoQing = "";
            items = new List<itemBattle>();
        }

        /// <summary>
        /// Reads the 18 slots ToJsonString writes, in its order; text of another shape throws.
        /// </summary>
        public ConfigWarBook(string jsonStr)
        {
            object[] v = (object[])Serial.JsonDeserialize(jsonStr);
            autoQinzhan = (bool)v[0];
            autoIn = (bool)v[1];
            jastCreate = (bool)v[2];
            yaoQing = (string)v[3];
            shiChangIn = (bool)v[4];
            shiHerJin = Convert.ToInt32(v[5]);
            shiTaiHou = Convert.ToInt32(v[6]);
            startHour = Convert.ToInt32(v[7]);
            endHour = Convert.ToInt32(v[8]);
            stopBeforeEndFTimes = Convert.ToInt32(v[9]);
            AutoHuiLiang = (bool)v[10];
            tottl = Convert.ToInt32(v[11]);
            battleid = Convert.ToInt32(v[12]);
            state = Convert.ToInt32(v[13]);
            HuiLiangCount = Convert.ToInt32(v[14]);
            HuiLiangPos = Convert.ToInt32(v[15]);
            HuiLiangZZcount = Convert.ToInt32(v[16]);
            items = ((object[])v[17]).Select(n => new itemBattle((string)n)).ToList();
        }

        /// <summary>
        /// One configured battle. Its ToString gives a padded display line and its ToJsonString
        /// gives the array that the parent embeds as a string.
        /// </summary>
        internal class  itemBattle
        {
            public int bid;
            public int cid;
            public String cname;
            public int hid;
            public String hname;
            public int blevel;
            public int justRenWuHero;
            public string mytroops;
            public string yjtroops;
            public int Lings;         
            public int FastTtl;
            public int EventTtl;
            public int pathIndex;
            public int battleid;
            private int eventPD;
            /// <summary>
            /// Read-only from outside. The value changes only through SetEventPD, so every write
            /// goes through that one method.
            /// </summary>
            public int EventPD
            {
                get
                {
                    return eventPD;
                }               
            }
            public void SetEventPD(int vEventPD)
            {
                eventPD = vEventPD;
            }
            public int EventCan;
            private int fastPE;
            /// <summary>
            /// Like EventPD, it is changed only through SetFastPE.
            /// </summary>
            public int FastPE
            {
                get
                {
                    return fastPE;
                }                
            }
            public void SetFastPE(int vFastPE)
            {
                fastPE = vFastPE;       
            }
            public int FastCan;
            public long DayReg;

            public itemBattle()
            {
            }

            public itemBattle(string jsonStr)
            {
                object[] t = (object[])Serial.JsonDeserialize(jsonStr);
                bid = Convert.ToInt32(t[0]);
                cid = Convert.ToInt32(t[1]);
                cname = (string)t[2];
                hid = Convert.ToInt32(t[3]);
                hname = (string)t[4];
                blevel = Convert.ToInt32(t[5]);
                justRenWuHero = Convert.ToInt32(t[6]);
                mytroops = (string)t[7];
                yjtroops = (string)t[8];
                Lings = Convert.ToInt32(t[9]);
                FastTtl = Convert.ToInt32(t[10]);
                EventTtl = Convert.ToInt32(t[11]);
                pathIndex = Convert.ToInt32(t[12]);
                battleid = Convert.ToInt32(t[13]);
                SetFastPE(Convert.ToInt32(t[14]));
                SetEventPD(Convert.ToInt32(t[15]));
                EventCan = Convert.ToInt32(t[16]);
                DayReg = Convert.ToInt64(t[17]);
                FastCan = Convert.ToInt32(t[18]);
            }

            public override string ToString()
            {          
                string strFuMo;
                // Only 1 and 2 produce a marker. 0 and any other value leave the column empty.
                switch (justRenWuHero)
                {
                    case 0:
                        strFuMo = "";
                        break;
                    case 1:
                        strFuMo = "任务迷惑";
                        break;
                    case 2:
                        strFuMo = "限制请求耗尽";
                        break;
                    default:
                        strFuMo = "";
                        break;
                }
              
                // The first three columns are padded with PadRightEx to width 8 so list rows line
                // up. For example, bid 2001 shows "2001" padded, followed by the hero level with
                // 级, then the two troop strings joined by a slash, then FastTtl and EventTtl.
                return string.Format("{0} {1} {2} {3}级 {4} {5}/{6} {7} {8}", 
                   PublicClass.PadRightEx(getBookWarStr(bid), 8, ' '), 
                   PublicClass.PadRightEx(cname, 8, ' '),
                   PublicClass.PadRightEx(hname, 8, ' '),
                  blevel,
                  strFuMo,
                  AP.GetSoliderStr(mytroops),
                  AP.GetSoliderStr(yjtroops),                 
                  FastTtl,
                  EventTtl               
                  );
            }

            public string ToJsonString()
            {

                // Position is the only key in the output, so the index of each field and the
                // length of 19 define the item format. FastPE and EventPD are written through
                // their properties.
                object[] t = new object[19];
                t[0] = bid;
                t[1] = cid;
                t[2] = cname;
                t[3] = hid;
                t[4] = hname;

                t[5] = blevel;
                t[6] = justRenWuHero;
                t[7] = mytroops;
                t[8] = yjtroops;
                t[9] = Lings;              

                t[10] = FastTtl;
                t[11] = EventTtl;
                t[12] = pathIndex;
                t[13] = battleid;
                t[14] = FastPE;
                t[15] = EventPD;
                t[16] = EventCan;
                t[17] = DayReg;
                t[18] = FastCan;
                return Serial.JsonSerialize(t);
            }
        }
        /// <summary>
        /// Each entry is serialized separately, and the parent's JSON holds the entries as strings.
        /// </summary>
        public List<itemBattle> items;
        /// <summary>
        /// Any exception from the string constructor, including a failed cast of jsonStr, is
        /// caught. The method then returns false with cwg set to null instead of throwing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public static bool TryParse(object jsonStr, out ConfigWarBook cwg)
        {
            try
            {
                cwg = new ConfigWarBook((string)jsonStr);
                return true;
            }
            catch
            {
                cwg = null;
                return false;
            }
        }
        /// <summary>
        /// Whitespace-only text gives 未知 without an attempt to parse. Otherwise the result of
        /// TryParse chooses between 正常 and 异常, and the parsed object is discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public static FormatState OkFormat(object jsonStr)
        {
            FormatState state;
            bool tryParse;
            ConfigWarBook cg;
            if (((string)jsonStr).Trim() == "")
            {
                state = FormatState.未知;
            }
            else
            {
                tryParse = TryParse(jsonStr, out cg);
                if (tryParse)
                {
                    state = FormatState.正常;
                }
                else
                {
                    state = FormatState.异常;
                }
            }
            return state;
              
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
public void CreateTreeNodes(TreeNode tn)
        {
            TreeNode[] t;
            bool flag;
            // Searches only the direct children of tn, because the second argument is false. If
            // anything matches the ToString key, the method returns without adding a duplicate.
            t = tn.Nodes.Find(this.ToString(), false);
            flag = (t != null && t.Length > 0);
            if (flag)
            {
                return;
            }
            TreeNode TreeNode = new TreeNode("");
            // This is the same lookup and key that ToString returns, so the node text and the
            // search key agree.
            TreeNode.Text = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(5758);
            TreeNode.Name = this.ToString();
            tn.Nodes.Add(TreeNode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
public override string ToString()
        {
            return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(5758);
        }
        /// <summary>
        /// Builds an 18-slot positional array. The slot order differs from the field declaration
        /// order: tottl, battleid and state come before HuiLiangCount. Readers must therefore
        /// follow these indices, not the field order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
public string ToJsonString()
        {
            string text;
            object[] InfoTo = new object[18];
            InfoTo[0] = this.autoQinzhan;
            InfoTo[1] = this.autoIn;
            InfoTo[2] = this.jastCreate;
            InfoTo[3] = this.yaoQing;
            InfoTo[4] = this.shiChangIn;
            InfoTo[5] = this.shiHerJin;
            InfoTo[6] = this.shiTaiHou;
            InfoTo[7] = this.startHour;
            InfoTo[8] = this.endHour;
            InfoTo[9] = this.stopBeforeEndFTimes;
            InfoTo[10] = this.AutoHuiLiang;
            InfoTo[11] = this.tottl;
            InfoTo[12] = this.battleid;
            InfoTo[13] = this.state;
            InfoTo[14] = this.HuiLiangCount;
            InfoTo[15] = this.HuiLiangPos;
            InfoTo[16] = this.HuiLiangZZcount;
            // Each item is converted to its own JSON string first, so slot 17 holds an array of
            // strings rather than nested arrays.
            InfoTo[17] = this.items.Select<itemBattle, string>(n => n.ToJsonString()).ToArray<string>();
            text = Serial.JsonSerialize(InfoTo);
            return text;
        }

        /// <summary>
        /// Maps four known bid values to their display text. Any other bid is shown as its decimal
        /// number.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getBookWarStr(int bid)
        {
            string text;
            switch (bid)
            {
                case 1001:
                    text = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(4150);
                    break;
                case 3001:
                    text = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80936);
                    break;
                case 5001:
                    text = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(4172);
                    break;
                case 8001:
                    text = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(4186);
                    break;
                default:
                    // For example, 2001 returns "2001".
                    text = bid.ToString();
                    break;
            }
            return text;
        }
    }
}

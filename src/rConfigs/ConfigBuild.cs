/*
 * Holds the auto-build settings: flags, single build orders (Onelist) and batch build orders
 * (Batlist), each able to print itself as a list line and write itself as JSON. OkFormat checks
 * text through TryParse, which relies on the string constructor in another part of this class.
 * ToJsonString serializes each item first, then packs those strings with the flags into one
 * positional array. CreateTreeNodes looks for a child keyed by this object's ToString() text
 * before adding a node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DraneTro.rConfigs
{
    partial class ConfigBuild : ITreeView
    {
        public bool isOneCut;
        public bool isBatCut;
        public bool autofast;
        public List<ItemBuild> Onelist;
        public List<ItemBuild1> Batlist;

        public ConfigBuild()
        {
            Onelist = new List<ItemBuild>();
            Batlist = new List<ItemBuild1>();
        }

        /// <summary>
        /// Reads the array ToJsonString writes; text of another shape throws.
        /// </summary>
        public ConfigBuild(string jsonStr)
        {
            object[] v = (object[])DraneTro.Command.Serial.JsonDeserialize(jsonStr);
            isOneCut = (bool)v[0];
            isBatCut = (bool)v[1];
            Onelist = ((object[])v[2]).Select(n => new ItemBuild((string)n)).ToList();
            Batlist = ((object[])v[3]).Select(n => new ItemBuild1((string)n)).ToList();
            autofast = (bool)v[4];
        }

        /// <summary>
        /// Any exception from the cast or the constructor is caught, so a non-string or unreadable
        /// input gives false with cwg set to null.
        /// </summary>
        public static bool TryParse(object jsonStr, out ConfigBuild cwg)
        {
            try
            {
                cwg = new ConfigBuild((string)jsonStr);
                return true;
            }
            catch
            {
                cwg = null;
                return false;
            }
        }

        public static FormatState OkFormat(object jsonStr)
        {
            FormatState F_state = FormatState.未知;
            bool F_pres;
            ConfigBuild F_w;

            // The do/while(false) exists only so each break jumps straight to the single return.
            do
            {
                // A whitespace-only string trims to "", so it counts as 未知 like an empty one and
                // is never parsed.
                if (((string)jsonStr).Trim() == "")
                {
                    F_state = FormatState.未知;
                    break;
                }
                F_pres = TryParse(jsonStr, out F_w);
                if (F_pres == false)
                {
                    F_state = FormatState.异常;
                    break;
                }
                F_state = FormatState.正常;
            }
            while (false);
            return F_state;
        }

        public void CreateTreeNodes(TreeNode tn)
        {
            TreeNode[] nl;
            bool F_pres;

            do
            {
                // Searches only the direct children of tn (searchAllChildren is false), by the key
                // text that ToString() returns.
                nl = tn.Nodes.Find(ToString(), false);
                F_pres = nl.Length > 0;
                if (F_pres) return;
            }
            while (false);

            tn.Nodes.Add(new TreeNode()
            {
                Name = this.ToString(),
                Text = this.ToString()
            });
        }

        public override string ToString()
        {
            return "自动搭建收复";
        }

        public string ToJsonString()
        {
            string F_r;
            // No names are written, so each value's meaning rests only on its index: 0 and 1 are
            // the cut flags, 2 and 3 the item lists, 4 is autofast.
            object[] v = new object[5];

            v[0] = this.isOneCut;
            v[1] = this.isBatCut;
            // Each item is serialized on its own first, so slots 2 and 3 hold arrays of JSON
            // strings, not nested objects; a null list makes Select throw ArgumentNullException.
            v[2] = (this.Onelist.Select(n => n.ToJsonString())).ToArray();
            v[3] = (this.Batlist.Select(n => n.ToJsonString())).ToArray();
            v[4] = this.autofast;
            F_r = DraneTro.Command.Serial.JsonSerialize(v);
            return F_r;
        }

        internal class ItemBuild
        {
            bool F_complete;
            int F_bid;
            string F_cname;
            int F_taglevel;
            int F_x;
            int F_y;
            int F_priority;
            int F_count;
            int F_cid;
            bool F_diffbid;
            int F_state;
            bool F_isexist;
            public bool IsComplete { get => F_complete; set => F_complete = value; }
            public int cid { get => F_cid; set => F_cid = value; }
            public string cname { get => F_cname; set => F_cname = value; }
            public int bid { get => F_bid; set => F_bid = value; }
            public int taglevel { get => F_taglevel; set => F_taglevel = value; }
            public int x { get => F_x; set => F_x = value; }
            public int y { get => F_y; set => F_y = value; }
            public int priority { get => F_priority; set => F_priority = value; }
            public int l { get => F_count; set => F_count = value; }
            public bool diffbid { get => F_diffbid; set => F_diffbid = value; }
            public int state { get => F_state; set => F_state = value; }
            public bool isexist { get => F_isexist; set => F_isexist = value; }

            public ItemBuild()
            {
            }

            public ItemBuild(string jsonStr)
            {
                object[] v = (object[])DraneTro.Command.Serial.JsonDeserialize(jsonStr);
                IsComplete = (bool)v[0];
                cid = Convert.ToInt32(v[1]);
                cname = (string)v[2];
                bid = Convert.ToInt32(v[3]);
                taglevel = Convert.ToInt32(v[4]);
                x = Convert.ToInt32(v[5]);
                y = Convert.ToInt32(v[6]);
                priority = Convert.ToInt32(v[7]);
            }

            public override string ToString()
            {
                string F_r;
                // A positive cid selects the long form with cname, the ⑥ mark and the priority
                // text; zero or negative cid gives only building, level and position.
                if (cid > 0)
                {
                    // bid is cast to the aBuild enum, so a defined value prints its member name
                    // and an undefined one prints the number, before going to PadRightEx with 6
                    // and a space.
                    F_r = string.Format("[{0}]-[{1}][等级{2}][{3},{4}] {5}[{6}]", cname, PublicClass.PadRightEx(((DraneTro.rObjects.aBuild)bid).ToString(), 6, ' '), taglevel, x, y, IsComplete ? "⑥" : "", AD.Priority(priority), l, cid);
                }
                else
                {
                    F_r = string.Format("[{0}]-[等级{1}][{2},{3}]", PublicClass.PadRightEx(((DraneTro.rObjects.aBuild)bid).ToString(), 6, ' '), taglevel, x, y);
                }
                return F_r;
            }

            public string ToJsonString()
            {
                string F_r;
                // Only these eight properties are written, in this fixed order.
                object[] v = new object[8];

                v[0] = this.IsComplete;
                v[1] = this.cid;
                v[2] = this.cname;
                v[3] = this.bid;
                v[4] = this.taglevel;
                v[5] = this.x;
                v[6] = this.y;
                v[7] = this.priority;
                F_r = DraneTro.Command.Serial.JsonSerialize(v);
                return F_r;
            }
        }

        internal class ItemBuild1
        {
            bool F_complete;
            int F_bid;
            string F_cname;
            int F_taglevel;
            int F_count;
            int F_cid;
            int F_priority;
            public bool IsComplete { get => F_complete; set => F_complete = value; }
            public int cid { get => F_cid; set => F_cid = value; }
            public string cname { get => F_cname; set => F_cname = value; }
            public int bid { get => F_bid; set => F_bid = value; }
            public int taglevel { get => F_taglevel; set => F_taglevel = value; }
            public int count { get => F_count; set => F_count = value; }
            public int priority { get => F_priority; set => F_priority = value; }

            public ItemBuild1()
            {
            }

            public ItemBuild1(string jsonStr)
            {
                object[] v = (object[])DraneTro.Command.Serial.JsonDeserialize(jsonStr);
                IsComplete = (bool)v[0];
                cid = Convert.ToInt32(v[1]);
                cname = (string)v[2];
                bid = Convert.ToInt32(v[3]);
                taglevel = Convert.ToInt32(v[4]);
                count = Convert.ToInt32(v[5]);
                priority = Convert.ToInt32(v[6]);
            }

            public override string ToString()
            {
                // Example: complete, cname "A", count 3 gives "[⑥]-[A]" followed by the building
                // name, "[等级" and the level, the AD.Priority text and " x 3"; an incomplete item
                // leaves the first brackets empty.
                return string.Format("[{0}]-[{1}]{2} [等级{3}][{4}] x {5}", IsComplete ? "⑥" : "", cname, PublicClass.PadRightEx(((DraneTro.rObjects.aBuild)bid).ToString(), 6, ' '), taglevel, AD.Priority(priority), count);
            }

            public string ToJsonString()
            {
                string F_r;
                // Seven values in a fixed order; count sits at index 5 and priority at index 6.
                object[] v = new object[7];

                v[0] = this.IsComplete;
                v[1] = this.cid;
                v[2] = this.cname;
                v[3] = this.bid;
                v[4] = this.taglevel;
                v[5] = this.count;
                v[6] = this.priority;
                F_r = DraneTro.Command.Serial.JsonSerialize(v);
                return F_r;
            }
        }
    }
}

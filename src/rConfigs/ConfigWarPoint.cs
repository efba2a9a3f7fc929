/*
 * Holds one configuration entry for repeated pass attacks and a nested record for each battle's
 * settings. itemBattle renders its fields as a labelled line or as a positional JSON array. The
 * static TryParse and OkFormat check text by constructing an entry, and CreateTreeNodes adds a
 * single fixed-label node for the entry under a parent tree node.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using DraneTro.Command;

namespace DraneTro.rConfigs
{
    class ConfigWarPoint : ITreeView
    {
        /// <summary>
        /// One battle's settings: difficulty id, season, hero, troop strings, repeat count and
        /// event time.
        /// </summary>
        internal class itemBattle
        {
            public int bid;
            public int cid;
            public string cname;
            public int hid;
            public string hname;
            public int blevel;
            public bool justRenWuHero;//仅任务武将有效
            public string mytroops;
            public string yjtroops;
            public string Lings;
            public int longModel;
            public int FastTimes;
            public int EventTtl;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                var bidStr = "";
                // Only bids 6001, 11000 and 4001 get a label; any other bid leaves the label
                // empty.
                if (bid == 6001) bidStr = "困难";
                else if (bid == 11000) bidStr = "剿灭";
                else if (bid == 4001) bidStr = "简单";

                // The label, season and hero names are padded to width 8 so rows align, and blevel
                // appears in parentheses after the hero name.
                return string.Format("攻打{0}→{1}赛季→{2}({3})→{4},{5},{6},{7}战",
                    PublicClass.PadRightEx(bidStr, 8, ' '), PublicClass.PadRightEx(cname, 8, ' '), PublicClass.PadRightEx(hname, 8, ' '), blevel,
                    justRenWuHero ? "任务武将" : "城内武将",
                    AP.GetSoliderStr(mytroops),
                    AP.GetSoliderStr(yjtroops),
                    FastTimes,
                    EventTtl
                    );
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ToJsonString()
            {
                var o = string.Empty;
                // The fields are written as an array, not as named properties, so a reader must
                // take them in exactly this order.
                o = DraneTro.Command.Serial.JsonSerialize(new object[] { bid,cid,cname,hid,hname,blevel,
                                                    justRenWuHero,mytroops,yjtroops,Lings,longModel,FastTimes,EventTtl });
                return o.ToString();
            }
        }



		[MethodImpl(MethodImplOptions.NoInlining)]
        public static bool TryParse(object jsonStr, out ConfigWarPoint cwg)
        {
            try
            {
                // This returns false only when the cast or the constructor throws; a null jsonStr
                // casts without error.
                cwg = new ConfigWarPoint((string)jsonStr);
                return true;
            }
            catch
            {
                cwg = null;
                return false;
            }
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static FormatState OkFormat(object jsonStr)
        {
            var state = FormatState.初始化;
            ConfigWarPoint cwg;
            // A null or non-string jsonStr throws here, before TryParse is reached, because the
            // cast and Trim run outside any try.
            var ok = !(((string)jsonStr).Trim() == "");
            if (!ok) state = FormatState.未知;
            else
            {
                cwg = null;
                ok = TryParse(jsonStr, out cwg);
                if (ok) state = FormatState.正常;
                else state = FormatState.异常;
            }
            return state;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigWarPoint(string jsonStr)
        {

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigWarPoint()
        {

        }
		[MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateTreeNodes(TreeNode tn)
        {
            TreeNode[] fd;
            // Searches only direct children by Name, so each parent gets at most one node for this
            // entry.
            fd = tn.Nodes.Find(ToString(), false);
            if (fd != null && fd.Length > 0)
                return;
            tn.Nodes.Add(new TreeNode("连续攻打关口" + "...") { Name = ToString() });
        }
		[MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() { return "连续攻打关口" + "..."; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ToJsonString()
        {
            return "";
        }
    }



}

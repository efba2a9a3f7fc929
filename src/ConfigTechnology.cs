/*
 * Holds a technology research setting: an auto-speed flag and an ordered list of research items,
 * each of which is turned into its own positional array nested inside the outer one. TryParse and
 * OkFormat check stored text by trying to build an instance from it and turning any failure into
 * false or 异常. CreateTreeNodes hangs one caption node, the text from ToString, under a parent
 * settings node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DraneTro.Command;

namespace DraneTro
{
    namespace rConfigs
    {
        partial class ConfigTechnology : ITreeView
        {
            /// <summary>
            /// One research target. The setters accept any value and check no range.
            /// </summary>
            internal class ItemTechnology
            {
                // 已经研究完成
                bool isComplete;
                public bool IsComplete { [MethodImpl(MethodImplOptions.NoInlining)] get { return isComplete; } [MethodImpl(MethodImplOptions.NoInlining)] set { this.isComplete = value; } }
                // 降级目标
                int _destlevel;
                public int destlevel { [MethodImpl(MethodImplOptions.NoInlining)] get { return _destlevel; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._destlevel = value; } }
                // 优先级
                int _priority;
                public int priority { [MethodImpl(MethodImplOptions.NoInlining)] get { return _priority; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._priority = value; } }
                // 技术ID
                int _techid;
                public int techid { [MethodImpl(MethodImplOptions.NoInlining)] get { return _techid; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._techid = value; } }
                // 技术名称
                string _techname;
                public string techname { [MethodImpl(MethodImplOptions.NoInlining)] get { return _techname; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._techname = value; } }
                // 目标等级: the research pass compares the city's level with destlevel under this name
                public int level { get { return destlevel; } set { destlevel = value; } }
                // 排序: the research pass tries higher values first; it is the priority
                public int minlevel { get { return priority; } set { priority = value; } }
                // 剩余等级: none once complete, otherwise the target level; items with none left are dropped
                public int levelremain { get { return IsComplete ? 0 : destlevel; } }
                // 剩余时间: nothing is waited for before an item is tried again
                public int timeremain { get { return 0; } }

                public ItemTechnology()
                {
                }

                public ItemTechnology(string jsonStr)
                {
                    object[] v = (object[])Serial.JsonDeserialize(jsonStr);
                    IsComplete = (bool)v[0];
                    destlevel = Convert.ToInt32(v[1]);
                    priority = Convert.ToInt32(v[2]);
                    techid = Convert.ToInt32(v[3]);
                    techname = (string)v[4];
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                public override string ToString()
                {
                    // Builds the display line. For example, a completed item at level 5 gives "◆
                    // ", then the name, then ",5,", then whatever AD.Priority returns for its
                    // priority. Items that are not complete get no marker.
                    return string.Concat(
                        IsComplete ? "◆ " : "",
                        techname,
                        ",", destlevel, ",",
                        AD.Priority(priority));
                }
                [MethodImpl(MethodImplOptions.NoInlining)]
                public string ToJsonString()
                {
                    // Values are stored by position, so any reader must take them in this same
                    // order: complete flag, level, priority, id, name.
                    return Serial.JsonSerialize(new object[] {
                        IsComplete,
                        destlevel,
                        priority,
                        techid,
                        techname
                    }
                    );
                }
            }
            public bool autofast;
            public List<ItemTechnology> TechnologyList;

            public ConfigTechnology()
            {
                TechnologyList = new List<ItemTechnology>();
            }

            /// <summary>
            /// Reads the array ToJsonString writes; text of another shape throws.
            /// </summary>
            public ConfigTechnology(string jsonStr)
            {
                object[] v = (object[])Serial.JsonDeserialize(jsonStr);
                TechnologyList = ((object[])v[0]).Select(n => new ItemTechnology((string)n)).ToList();
                autofast = (bool)v[1];
            }
            /// <summary>
            /// 尝试读入不会抛出异常
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static bool TryParse(object jsonStr, out ConfigTechnology cwg)
            {
                // Every exception is swallowed, including InvalidCastException when jsonStr is not
                // a string, so callers only ever see the bool.
                try
                {
                    cwg = new ConfigTechnology((string)jsonStr);
                    return true;
                }
                catch
                {
                    // The out parameter must be assigned on every path, so a failure leaves it
                    // null.
                    cwg = null;
                    return false;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static FormatState OkFormat(object jsonStr)
            {
                // The cast and Trim run outside any try block, so jsonStr must be a non-null
                // string. Blank or whitespace-only text counts as 未知 without being parsed.
                if (((string)jsonStr).Trim() == "") return FormatState.未知;
                ConfigTechnology cwg;
                // The parsed instance is thrown away; only success or failure decides between 正常
                // and 异常.
                return TryParse(jsonStr, out cwg) ? FormatState.正常 : FormatState.异常;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void CreateTreeNodes(TreeNode tn)
            {
                TreeNode[] tns;
                // Searches only direct children, by the caption used as key, and adds nothing when
                // a match is found.
                if ((tns = tn.Nodes.Find(this.ToString(), false)) != null && tns.Length > 0) return;
                tn.Nodes.Add(new TreeNode() { Name = this.ToString(), Text = this.ToString() });
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                return "科技配置";
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string ToJsonString()
            {
                // Each item is serialized to its own string first, so the outer array holds that
                // string array followed by autofast. Select throws if TechnologyList is null.
                return Serial.JsonSerialize(new object[]{
                        TechnologyList.Select(n=>((ItemTechnology)n).ToJsonString()).ToArray(),
                        autofast
                });
            }
        }
    }
}

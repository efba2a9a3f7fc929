/*
 * Holds the on/off switches, target strings and numeric settings for several automated task kinds,
 * checks whether stored text parses into them, and writes them back out as one JSON array.
 * TryParse runs the string constructor, OkFormat turns that outcome into a FormatState, and
 * CreateTreeNodes adds one settings-tree entry keyed by ToString.
 */
using System;

using System.Windows.Forms;

namespace DraneTro.rConfigs
{
    partial class ConfigTasking : ITreeView
    {
        public Boolean DaliyTaskEnabled;
        public String DaliyTaskStr;

        public Boolean SsTaskEnabled;
        public String SsTaskStr;//升城计划


        /// <summary>
        /// SsTaskExceptCityStr and the ten ints below are written in ToJsonString right after
        /// SsTaskStr, filling array slots 4 through 14.
        /// </summary>
        public String SsTaskExceptCityStr;//升城计划除外
        public int SsTaskResouceA;
        public int SsTaskResouceB;
        public int SsTaskResouceC;
        public int SsTaskResouceD;
        public int SsTaskResouceE;
        public int SsTaskHeroLevel;
        public int SsTaskHeroCommand;
        public int SsTaskHeroLei;
        public int SsTaskHeroYong;
        public int SsTaskHeroZi;

        public Boolean HuodongTaskEnabled;
        public String HuodongTaskStr;

        public Boolean ChengzhangTaskEnabled;//成长任务
        public String ChengzhangTaskStr;//成长任务目标城市

        public Boolean SuijiTaskEnabled;//随机任务
        public String SuijiTaskStr;//随机任务目标城市

        public bool KingTaskEnabled;

        public bool BatteTaskEnabled;
        public bool ChibiTaskEnabled1;
        public bool ChibiTaskEnabled2;
        public bool ChibiTaskEnabled3;

        public ConfigTasking()
        {
            DaliyTaskStr = SsTaskStr = SsTaskExceptCityStr = HuodongTaskStr = ChengzhangTaskStr = SuijiTaskStr = "";
        }

        /// <summary>
        /// Reads the 26 slots ToJsonString writes; text of another shape throws.
        /// </summary>
        public ConfigTasking(string jsonStr)
        {
            object[] v = (object[])DraneTro.Command.Serial.JsonDeserialize(jsonStr);
            DaliyTaskEnabled = (bool)v[0];
            DaliyTaskStr = (string)v[1];
            SsTaskEnabled = (bool)v[2];
            SsTaskStr = (string)v[3];
            SsTaskExceptCityStr = (string)v[4];
            SsTaskResouceA = Convert.ToInt32(v[5]);
            SsTaskResouceB = Convert.ToInt32(v[6]);
            SsTaskResouceC = Convert.ToInt32(v[7]);
            SsTaskResouceD = Convert.ToInt32(v[8]);
            SsTaskResouceE = Convert.ToInt32(v[9]);
            SsTaskHeroLevel = Convert.ToInt32(v[10]);
            SsTaskHeroCommand = Convert.ToInt32(v[11]);
            SsTaskHeroLei = Convert.ToInt32(v[12]);
            SsTaskHeroYong = Convert.ToInt32(v[13]);
            SsTaskHeroZi = Convert.ToInt32(v[14]);
            HuodongTaskEnabled = (bool)v[15];
            HuodongTaskStr = (string)v[16];
            ChengzhangTaskEnabled = (bool)v[17];
            ChengzhangTaskStr = (string)v[18];
            SuijiTaskEnabled = (bool)v[19];
            SuijiTaskStr = (string)v[20];
            KingTaskEnabled = (bool)v[21];
            BatteTaskEnabled = (bool)v[22];
            ChibiTaskEnabled1 = (bool)v[23];
            ChibiTaskEnabled2 = (bool)v[24];
            ChibiTaskEnabled3 = (bool)v[25];
        }

        /// <summary>
        /// Any exception from the cast or the constructor is swallowed, so the result is false with
        /// cwg null, and callers test the return value instead of catching.
        /// </summary>
        public static bool TryParse(object jsonStr, out ConfigTasking cwg)
        {

            try
            {
                cwg = new ConfigTasking((string)jsonStr);
                return true;
            }
            catch (Exception ex)
            {
                cwg = null;
                return false;
            }
        }
        public static FormatState OkFormat(object jsonStr)
        {
            // Whitespace-only text counts as 未知 and is never passed to TryParse; text that fails
            // to parse is 异常.
            if (((string)jsonStr).Trim() == "") return FormatState.未知;
            if (!TryParse(jsonStr, out ConfigTasking xx)) return FormatState.异常;
            return FormatState.正常;
        }
        public void CreateTreeNodes(TreeNode tn)
        {
            // Searching only direct children by the ToString key means repeated calls add the
            // entry once; Name is set to the same key below so later searches find it.
            TreeNode[] nodes = tn.Nodes.Find(this.ToString(), false);

            if (nodes.Length > 0) return;

            TreeNode node = new TreeNode();
            node.Name = this.ToString();
            node.Text = this.ToString();
            tn.Nodes.Add(node);

        }
        public override string ToString()
        {
            return "任务管理";
        }
        /// <summary>
        /// Values go out as a nameless positional array of 26 items, so this order is the stored
        /// format: moving or inserting a field shifts every later slot, e.g. KingTaskEnabled sits
        /// at index 21.
        /// </summary>
        public String ToJsonString()
        {
            return DraneTro.Command.Serial.JsonSerialize(new Object[] {
            this.DaliyTaskEnabled,
            this.DaliyTaskStr,

            this.SsTaskEnabled,
            this.SsTaskStr,
            this.SsTaskExceptCityStr,

            this.SsTaskResouceA,
            this.SsTaskResouceB,
            this.SsTaskResouceC,
            this.SsTaskResouceD,
            this.SsTaskResouceE,
            
            this.SsTaskHeroLevel,
            this.SsTaskHeroCommand,
            this.SsTaskHeroLei,
            this.SsTaskHeroYong,
            this.SsTaskHeroZi,
            
            this.HuodongTaskEnabled,
            this.HuodongTaskStr,
            this.ChengzhangTaskEnabled,
            this.ChengzhangTaskStr,
            this.SuijiTaskEnabled,
            this.SuijiTaskStr,
            
            this.KingTaskEnabled,
            this.BatteTaskEnabled,
            this.ChibiTaskEnabled1,
            this.ChibiTaskEnabled2,
            this.ChibiTaskEnabled3,
            });
        }
    }
}

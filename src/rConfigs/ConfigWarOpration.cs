using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DraneTro.rConfigs {
    internal partial class ConfigWarOpration : ITreeView {
        public bool isDefultAuto;
        public string isDefultAutoStr;
        public List<ItemWoObject> items;

        public ConfigWarOpration()
        {
            isDefultAutoStr = "";
            items = new List<ItemWoObject>();
        }

        /// <summary>
        /// Reads the array ToJsonString writes; text of another shape throws.
        /// </summary>
        public ConfigWarOpration(string jsonStr)
        {
            object[] data = (object[])Command.Serial.JsonDeserialize(jsonStr);
            isDefultAuto = (bool)data[0];
            items = ((object[])data[1]).Select(n => new ItemWoObject((string)n)).ToList();
            isDefultAutoStr = (string)data[2];
        }
        public static bool TryParse(object jsonStr, out ConfigWarOpration cwg)
        {
            try {
                cwg = new ConfigWarOpration((string)jsonStr);
                return true;
            }
            catch {
                cwg = null;
                return false;
            }

        }

        public static FormatState OkFormat(object jsonStr)
        {
            return !(((string)jsonStr).Trim() == "") ? (TryParse(jsonStr, out var _) ? (FormatState.正常) : (FormatState.异常)) : (FormatState.未知);
        }

        public void CreateTreeNodes(TreeNode tn)
        {
            TreeNode[] array = tn.Nodes.Find(ToString(), false);
            if (array.Length > 0) {
                return;
            }

            TreeNodeCollection nodes = tn.Nodes;
            TreeNode treeNode = new TreeNode();
            treeNode.Text = "配置作业";
            treeNode.Name = ToString();
            nodes.Add(treeNode);
        }

        public override string ToString()
        {
            return "配置作业";
        }

        public string ToJsonString()
        {
            object[] data = new object[3]
            {
                "",
                items.Select((object n) => ((ItemWoObject)n).ToJsonString()).ToArray(),
                null
            };
            data[0] = isDefultAuto;
            data[2] = isDefultAutoStr;
            return Command.Serial.JsonSerialize(data);
        }

        internal class ItemWoObject
        {
            public int cid;
            public string name;
            public bool ftunbin;
            public bool fzhaoya;
            public int fbeforeSconds;
            public int fcount;
            public bool fanZlAuto;
            public bool fanZl1;
            public string fanZl1Str;
            public bool fanZl2;
            public string fanZl2Str;
            public bool fanLd;
            public string fanLdStr;
            public bool Zl;
            public string ZlStr;
            public bool Ld;
            public string LdStr;
            public bool Yd;
            public string YdStr;

            public ItemWoObject()
            {
            }

            public ItemWoObject(string jsonStr)
            {
                object[] data = (object[])Command.Serial.JsonDeserialize(jsonStr);
                cid = Convert.ToInt32(data[0]);
                name = (string)data[1];
                ftunbin = (bool)data[2];
                fzhaoya = (bool)data[3];
                fbeforeSconds = Convert.ToInt32(data[4]);
                fcount = Convert.ToInt32(data[5]);
                fanZlAuto = (bool)data[6];
                fanZl1 = (bool)data[7];
                fanZl1Str = (string)data[8];
                fanZl2 = (bool)data[9];
                fanZl2Str = (string)data[10];
                fanLd = (bool)data[11];
                fanLdStr = (string)data[12];
                Zl = (bool)data[13];
                ZlStr = (string)data[14];
                Ld = (bool)data[15];
                LdStr = (string)data[16];
                Yd = (bool)data[17];
                YdStr = (string)data[18];
            }
            public override string ToString()
            {
                return string.Format("{0}自动突围{1}……招呀{2}自动应答{3}……应答1{4}应答2{5}干扰联队{6}……整列{7}拉电{8}|;| ", PublicClass.PadRightEx(name, 10, ' '), ftunbin ? "√" : "□", fzhaoya ? "√" : "□", fanZlAuto ? "√" : "□", fanZl1 ? "√" : "□", fanZl2 ? "√" : "□", fanLd ? "√" : "□", Zl ? "√" : "□", Ld ? "√" : "□", Yd ? "√" : "□");
            }

            public string ToJsonString()
            {
                object[] data = new object[19]
                {
                    "",
                    "",
                    "",
                    "",
                    fbeforeSconds,
                    fcount,
                    "",
                    "",
                    null,
                    null,
                    null,
                    "",
                    null,
                    "",
                    "",
                    "",
                    null,
                    "",
                    ""
                };
                data[0] = cid;
                data[1] = name;
                data[2] = ftunbin;
                data[3] = fzhaoya;
                data[6] = fanZlAuto;
                data[7] = fanZl1;
                data[8] = fanZl1Str;
                data[9] = fanZl2;
                data[10] = fanZl2Str;
                data[11] = fanLd;
                data[12] = fanLdStr;
                data[13] = Zl;
                data[14] = ZlStr;
                data[15] = Ld;
                data[16] = LdStr;
                data[17] = Yd;
                data[18] = YdStr;
                return Command.Serial.JsonSerialize(data);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DraneTro.rConfigs {
    internal partial class ConfigWarOpration : ITreeView {
        public bool isDefultAuto;
        public string isDefultAutoStr;
        public List<ItemWoObject> items;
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

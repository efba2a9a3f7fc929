using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DraneTro.rConfigs {
    internal partial class ConfigWarning : ITreeView {
        public bool Weioutline;

        public bool warningAudio;

        public string warningAudioPath;

        public bool warningPaopao;

        public bool zhencaInLog;

        public bool wildWarnback;

        public int wildWarnMax;

        public int attackSoilderMax;

        public int attackHoursMax;

        public string exceptUserNames;

        public bool autoMianZ;

        public bool autoMianZ1;

        public string autoMianzStr;

        public string mianChuStr;

        public string mianChuExceptCitys;

        public bool unionAttackCheck;

        public bool zhongjiLogText;

        public ConfigWarning()
        {
            warningAudioPath = exceptUserNames = autoMianzStr = mianChuStr = mianChuExceptCitys = "";
        }

        /// <summary>
        /// Reads the 17 slots ToJsonString writes; text of another shape throws.
        /// </summary>
        public ConfigWarning(string jsonStr)
        {
            object[] data = (object[])Command.Serial.JsonDeserialize(jsonStr);
            Weioutline = (bool)data[0];
            warningAudio = (bool)data[1];
            warningAudioPath = (string)data[2];
            warningPaopao = (bool)data[3];
            zhencaInLog = (bool)data[4];
            wildWarnback = (bool)data[5];
            wildWarnMax = Convert.ToInt32(data[6]);
            attackSoilderMax = Convert.ToInt32(data[7]);
            attackHoursMax = Convert.ToInt32(data[8]);
            exceptUserNames = (string)data[9];
            autoMianZ = (bool)data[10];
            autoMianzStr = (string)data[11];
            mianChuStr = (string)data[12];
            mianChuExceptCitys = (string)data[13];
            unionAttackCheck = (bool)data[14];
            zhongjiLogText = (bool)data[15];
            autoMianZ1 = (bool)data[16];
        }
        public static bool TryParse(object jsonStr, out ConfigWarning cwg)
        {
            try {
                cwg = new ConfigWarning((string)jsonStr);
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
            treeNode.Text = "警告设置";
            treeNode.Name = ToString();
            nodes.Add(treeNode);
        }

        public override string ToString()
        {
            return "警告设置";
        }

        public string ToJsonString()
        {
            object[] data = new object[17];
            data[0] = Weioutline;
            data[1] = warningAudio;
            data[2] = warningAudioPath;
            data[3] = warningPaopao;
            data[4] = zhencaInLog;
            data[5] = wildWarnback;
            data[6] = wildWarnMax;
            data[7] = attackSoilderMax;
            data[8] = attackHoursMax;
            data[9] = exceptUserNames;
            data[10] = autoMianZ;
            data[11] = autoMianzStr;
            data[12] = mianChuStr;
            data[13] = mianChuExceptCitys;
            data[14] = unionAttackCheck;
            data[15] = zhongjiLogText;
            data[16] = autoMianZ1;
            return Command.Serial.JsonSerialize(data);
        }
    }
}

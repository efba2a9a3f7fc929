/*
 * Holds the one-click domestic-affairs job: on/off flags, speech and city strings, and a list of
 * per-hero entries. OkFormat grades raw text by attempting a parse through TryParse. ToJsonString
 * writes the job as a positional array that nests each AutoUpHero's own JSON. The ToString label
 * also serves as the tree node key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.Command;
using DraneTro.Properties;
using DraneTro.rControls;

namespace DraneTro.rConfigs
{
    partial class ConfigAutoUp : ITreeView
    {
        public bool enabledspeek;
        public string speekHeroStr;
        public string cityStr;
        public bool enabled;
        public List<AutoUpHero> items;

        public ConfigAutoUp()
        {
            items = new List<AutoUpHero>();
        }

        /// <summary>
        /// Reads the array ToJsonString writes; text of another shape throws.
        /// </summary>
        public ConfigAutoUp(string jsonStr)
        {
            object[] v = (object[])Serial.JsonDeserialize(jsonStr);
            enabled = (bool)v[0];
            enabledspeek = (bool)v[1];
            speekHeroStr = (string)v[2];
            cityStr = (string)v[3];
            items = ((object[])v[4]).Select(n => new AutoUpHero((string)n)).ToList();
        }

        /// <summary>
        /// Any failure while building from the text, including a non-string argument failing the
        /// cast, is caught; cwg is then null and false is returned.
        /// </summary>
        public static bool TryParse(object jsonStr, out ConfigAutoUp cwg)
        {
            try {
                cwg = new ConfigAutoUp((string)jsonStr);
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
            FormatState fmtState = FormatState.未知;
            // Whitespace-only text stays 未知 without a parse attempt; otherwise the parse result
            // alone picks 异常 or 正常.
            if (((string)jsonStr).Trim() == "")
                fmtState = FormatState.未知;
            else
            {
                bool flag = TryParse(jsonStr, out ConfigAutoUp tmp);
                if (!flag) fmtState = FormatState.异常;
                else fmtState = FormatState.正常;
            }
            return fmtState;
        }

        public void CreateTreeNodes(TreeNode tn)
        {
            // Searching only direct children for the ToString key means repeated calls add at most
            // one node per parent.
            var treeNodeArray = tn.Nodes.Find(ToString(), false);
            if (treeNodeArray.Length > 0)
                return;

            tn.Nodes.Add(new TreeNode("一键内政") { Name = ToString() });
        }

        public override string ToString()
        {
            return "一键内政";
        }

        public string ToJsonString()
        {
            // Readers must expect this order, with items stored as an array of already-serialized
            // JSON strings; items must not be null.
            var objs = new object[] {
                enabled,
                enabledspeek,
                speekHeroStr,
                cityStr,
                items.Select(n => n.ToJsonString()).ToArray()
            };
            string jsonStr = Serial.JsonSerialize(objs);
            return jsonStr;
        }

        public class AutoUpHero
        {
            public bool enabled;

            public int cid;
            public string cname;

            public int hid;
            public string hname;

            public int type;
            public int lilong;
            public int takeyuanbao;
            public int times;
            public int timecan;

            public AutoUpHero()
            {
            }

            public AutoUpHero(string jsonStr)
            {
                object[] v = (object[])Serial.JsonDeserialize(jsonStr);
                enabled = (bool)v[0];
                cid = Convert.ToInt32(v[1]);
                cname = (string)v[2];
                hid = Convert.ToInt32(v[3]);
                hname = (string)v[4];
                type = Convert.ToInt32(v[5]);
                lilong = Convert.ToInt32(v[6]);
                takeyuanbao = Convert.ToInt32(v[7]);
                times = Convert.ToInt32(v[8]);
                timecan = Convert.ToInt32(v[9]);
            }

            public override string ToString()
            {
                string tmpStr = "";
                // Only type 1 adds the "-j " marker; 0 and any other value add nothing.
                switch (this.type)
                {
                    case 0:
                        tmpStr = "";
                        break;
                    case 1:
                        tmpStr = "-j ";
                        break;
                }
                // Disabled entries start with "[X] "; with type 1, lilong 5 and takeyuanbao 0 the
                // text ends "-j [ -l 5 -y 0 ]".
                var tmp = string.Format("{0}{1}{2}{3}[ -l {4} -y {5} ]",
                    enabled ? "" : "[X] ",
                    PublicClass.PadRightEx(cname, 8, ' '),
                    PublicClass.PadRightEx(hname, 8, ' '),
                    tmpStr,
                    lilong,
                    takeyuanbao
                    );
                return tmp;
            }

            public string ToJsonString()
            {
                // Ten values in fixed order; times and timecan are saved although ToString never
                // shows them.
                var objs = new object[] {
                    enabled,
                    cid,cname,
                    hid,hname,
                    type,
                    lilong,takeyuanbao,times,timecan
                };
                string jsonStr = Serial.JsonSerialize(objs);
                return jsonStr;
            }
        }
    }
}

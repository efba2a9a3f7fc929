/*
 * Settings of the 自动强化 job: whether strengthening (enabledQiang) and repairing (enabledXiu) run,
 * whether a success goes straight on, the 马厩 and 铁匠 cities the work is done in, the heroes and
 * their cities, the pieces to strengthen (Items) and the saved armour sets (Items1). It is written
 * as a positional JSON array whose two lists hold one JSON string per item; the string constructor
 * reads that array back, and OkFormat sorts a saved text into 未知, 异常 or 正常.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.Command;

namespace DraneTro.rConfigs
{
    internal class ConfigQiangHua
    {
        public bool enabledQiang;
        public bool sucessContinue;
        public bool enabledXiu;
        public int cityMajiu;
        public string cityMajiuName;
        public int cityTiejiang;
        public string cityTiejiangName;
        public string hidStr;
        public string cidStr;
        public List<ItemQiangHua> Items;
        public List<item1Tao> Items1;

        public ConfigQiangHua()
        {
            cityMajiuName = cityTiejiangName = hidStr = cidStr = "";
            Items = new List<ItemQiangHua>();
            Items1 = new List<item1Tao>();
        }

        /// <summary>
        /// Reads the array ToJsonString writes; text of another shape throws.
        /// </summary>
        public ConfigQiangHua(string jsonStr)
        {
            object[] v = (object[])Serial.JsonDeserialize(jsonStr);
            enabledQiang = (bool)v[0];
            sucessContinue = (bool)v[1];
            enabledXiu = (bool)v[2];
            cityMajiu = Convert.ToInt32(v[3]);
            cityMajiuName = (string)v[4];
            cityTiejiang = Convert.ToInt32(v[5]);
            cityTiejiangName = (string)v[6];
            hidStr = (string)v[7];
            cidStr = (string)v[8];
            Items = ((object[])v[9]).Select(n => new ItemQiangHua((string)n)).ToList();
            Items1 = ((object[])v[10]).Select(n => new item1Tao((string)n)).ToList();
        }

        public static bool TryParse(object jsonStr, out ConfigQiangHua cwg)
        {
            try
            {
                cwg = new ConfigQiangHua((string)jsonStr);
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
            if (((string)jsonStr).Trim() == "")
                return FormatState.未知;
            ConfigQiangHua cwg;
            return TryParse(jsonStr, out cwg) ? FormatState.正常 : FormatState.异常;
        }

        public override string ToString()
        {
            return "自动强化";
        }

        public string ToJsonString()
        {
            return Serial.JsonSerialize(new object[]
            {
                enabledQiang,
                sucessContinue,
                enabledXiu,
                cityMajiu,
                cityMajiuName,
                cityTiejiang,
                cityTiejiangName,
                hidStr,
                cidStr,
                Items.Select(n => n.ToJsonString()).ToArray(),
                Items1.Select(n => n.ToJsonString()).ToArray()
            });
        }

        /// <summary>
        /// One piece to strengthen up to maxlevel. existflag (0 owned, 1 not found) and
        /// currentlevel are filled from the bag on every pass and are not saved.
        /// </summary>
        internal class ItemQiangHua
        {
            public bool daoju1;
            public bool daoju2;
            public string formtime;
            public int jianege;
            public int Totletime;
            public int maxlevel;
            public int sid;
            public string sname;
            public int partid;
            public int existflag;
            public int currentlevel;

            public ItemQiangHua()
            {
            }

            public ItemQiangHua(string jsonStr)
            {
                object[] v = (object[])Serial.JsonDeserialize(jsonStr);
                daoju1 = (bool)v[0];
                daoju2 = (bool)v[1];
                formtime = (string)v[2];
                jianege = Convert.ToInt32(v[3]);
                Totletime = Convert.ToInt32(v[4]);
                maxlevel = Convert.ToInt32(v[5]);
                sid = Convert.ToInt32(v[6]);
                sname = (string)v[7];
                partid = Convert.ToInt32(v[8]);
            }

            public override string ToString()
            {
                return string.Format("{0} [{1}]→{2} {3} {4}/{5}{6}{7}", PublicClass.PadRightEx(sname, 10, ' '), currentlevel, maxlevel, formtime, jianege, Totletime, daoju1 ? " [1]" : "", daoju2 ? " [2]" : "");
            }

            public string ToJsonString()
            {
                return Serial.JsonSerialize(new object[] { daoju1, daoju2, formtime, jianege, Totletime, maxlevel, sid, sname, partid });
            }
        }

        /// <summary>
        /// A saved armour set: its name and its pieces in the form EditeFrmArmors.getPartArmors
        /// reads. ttlcount is not saved; the equip dialog hands the hero id back in it.
        /// </summary>
        internal class item1Tao
        {
            public string name;
            public string paramentStr;
            public int ttlcount;

            public item1Tao()
            {
            }

            public item1Tao(string jsonStr)
            {
                object[] v = (object[])Serial.JsonDeserialize(jsonStr);
                name = (string)v[0];
                paramentStr = (string)v[1];
            }

            public override string ToString()
            {
                return name;
            }

            public string ToJsonString()
            {
                return Serial.JsonSerialize(new object[] { name, paramentStr });
            }
        }
    }
}

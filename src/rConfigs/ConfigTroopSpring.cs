/*
 * Holds the settings for donating troops from secondary accounts: a list of per-city donation
 * records plus shared fields. OkFormat checks a JSON string through TryParse, which builds an
 * instance from it with the string constructor. ToJsonString writes the settings back out, and
 * CreateTreeNodes shows them as a single tree node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DraneTro.Command;

namespace DraneTro.rConfigs
{
    /// <summary>
    /// 捐小号兵的线程配置
    /// </summary>
    partial class ConfigTroopSpring : ITreeView
    {
        #region 属性
        //一个城池一个记录一起捐
        public List<TroopSpring> tslist;
        public bool isZhanluan = false;
        public string ZhanluanCitys;
        public int ttlPerZCity;
        public int countPerMyCity;
        public int sid;
        public int scount;
        public string excptCity;
        public string excptHeros;

        public ConfigTroopSpring()
        {
            tslist = new List<TroopSpring>();
            ZhanluanCitys = excptCity = excptHeros = "";
        }

        /// <summary>
        /// Reads the array ToJsonString writes; text of another shape throws.
        /// </summary>
        public ConfigTroopSpring(string jsonStr)
        {
            object[] v = (object[])Serial.JsonDeserialize(jsonStr);
            tslist = ((object[])v[0]).Select(n => new TroopSpring((string)n)).ToList();
            isZhanluan = (bool)v[1];
            ZhanluanCitys = (string)v[2];
            ttlPerZCity = Convert.ToInt32(v[3]);
            countPerMyCity = Convert.ToInt32(v[4]);
            sid = Convert.ToInt32(v[5]);
            scount = Convert.ToInt32(v[6]);
            excptCity = (string)v[7];
            excptHeros = (string)v[8];
        }
        /// <summary>
        /// One donation record per target city. Its fields are written as a positional array, so
        /// their order in ToJsonString is the stored format.
        /// </summary>
        internal class TroopSpring
        {
            public int tagcid;//城市
            public string tagname;//描述
            public int troopCountPerCity;//每个城池的捐兵数量
            public int foodcount;//预留食物

            public int beforeScoend;//领队武将的到达时间

            public int offsetmax;//误差
            public int troopsCount;//剩余兵数(注意，小于这个数量就不捐兵了)
            public string exceptCityStr;//排除的城池

            public TroopSpring()
            {
            }

            public TroopSpring(string jsonStr)
            {
                object[] v = (object[])Serial.JsonDeserialize(jsonStr);
                tagcid = Convert.ToInt32(v[0]);
                tagname = (string)v[1];
                troopCountPerCity = Convert.ToInt32(v[2]);
                foodcount = Convert.ToInt32(v[3]);
                beforeScoend = Convert.ToInt32(v[4]);
                offsetmax = Convert.ToInt32(v[5]);
                troopsCount = Convert.ToInt32(v[6]);
                exceptCityStr = (string)v[7];
            }


            public override string ToString()
            {
                // Alignment widths such as {1,15} pad each value to a fixed column so that records
                // listed together line up.
                return string.Format("{0} [{1,15}] {2,6}兵,预留{3,6}粮,至{4,6}秒前开始,偏差:{5,4},剩余兵数{6,8} 排除:{7}", tagname, AP.GetCityPos(tagcid), troopCountPerCity, foodcount, beforeScoend, offsetmax,troopsCount ,AP.PosShow(exceptCityStr));
            }

            public string ToJsonString()
            {
                return Serial.JsonSerialize(new object[]
                {
                    tagcid,tagname,troopCountPerCity,foodcount,beforeScoend,offsetmax,troopsCount,exceptCityStr
                });
            }
        }
        #endregion

        #region 静态方法

        /// <summary>
        /// Any failure, including a non-string argument failing the cast, is caught and reported as
        /// false with cwg set to null.
        /// </summary>
        public static bool TryParse(Object jsonStr, out ConfigTroopSpring cwg)
        {
            try
            {
                cwg = new ConfigTroopSpring((string)jsonStr);
                return true;
            }
            catch 
            {
                cwg = null;
                return false;
            }
        }


        /// <summary>
        /// Blank or whitespace-only input gives 未知, input that fails to parse gives 异常, and only
        /// input that parses gives 正常.
        /// </summary>
        public static FormatState OkFormat(object jsonStr)
        {
            FormatState fs = FormatState.异常;
            bool rt;
            if (((string)jsonStr).Trim() != "")
            {
                ConfigTroopSpring CWG;
                rt = TryParse(jsonStr, out CWG);
                if (!rt) return fs;
                fs = FormatState.正常;

            }
            else
            {
                fs = FormatState.未知;

            }

            return fs;
        }

        public string ToJsonString()
        {


            // Each record is serialized to its own JSON string first, so the outer array holds
            // strings rather than nested arrays.
            return Serial.JsonSerialize(new object[] { 
                tslist.Select<TroopSpring,string>(n=>n.ToJsonString()).ToArray(),isZhanluan,ZhanluanCitys,ttlPerZCity,countPerMyCity,sid,scount,excptCity,excptHeros}
            );
        }
        #endregion


        public override string ToString()
        {
            return "捐小号兵";
        }

        public void CreateTreeNodes(TreeNode tn)
        {
            // Only direct children are searched, so calling this again under the same parent adds
            // no second node.
            TreeNode[] tns = tn.Nodes.Find(ToString(), false);
            if (tns != null && tns.Length > 0) return;
            {
                TreeNode tnx = new TreeNode();
                tnx.Name = ToString();
                tnx.Text = ToString();
                tn.Nodes.Add(tnx);
            }
        }
    }
}

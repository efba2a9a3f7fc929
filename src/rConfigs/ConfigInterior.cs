/*
 * Settings of the 自动内政 job: the daily rewards to collect (season, sign-in, pilgrimage, union
 * exchange), how each listed area's cities are pacified or grown (Items by area id), the morale and
 * food limits for that, the loyalty gifts for listed heroes, and the heroes sent to garrison other
 * cities. It is written as a positional JSON array whose list holds one JSON string per area; the
 * string constructor reads that array back, and OkFormat sorts a saved text into 未知, 异常 or 正常.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.Command;

namespace DraneTro.rConfigs
{
    internal class ConfigInterior
    {
        // 奖励
        public bool KingReword;
        public bool DailyReword;
        public bool autoGuoGuan;
        public bool autoUnion;
        public int aUnionbao;
        public int aUnionbuild;
        // 城池
        public bool cureWounded;
        public bool ExceptCityAutoProtel;
        public int AutoProtelMinxMin;
        public int AutoProtelMinxMax;
        public int FoodMin;
        public bool AutoQifu;
        public bool JustAddPeople;
        public int PopleRate;
        // 武将忠诚
        public int maxloy;
        public string ZxHidString;
        public bool ZxAllMinJ;
        public int Zdmaxloy1;
        public string ZdHidString1;
        // 派遣驻防
        public string PzHidString;
        public string PzCidString;
        public bool PzAllMinJ;
        public int PzStayLong;
        public bool PzUserZZ;
        public List<ItemInterior> Items;

        public ConfigInterior()
        {
            ZxHidString = ZdHidString1 = PzHidString = PzCidString = "";
            Items = new List<ItemInterior>();
        }

        /// <summary>
        /// Reads the array ToJsonString writes; text of another shape throws.
        /// </summary>
        public ConfigInterior(string jsonStr)
        {
            object[] v = (object[])Serial.JsonDeserialize(jsonStr);
            KingReword = (bool)v[0];
            DailyReword = (bool)v[1];
            autoGuoGuan = (bool)v[2];
            autoUnion = (bool)v[3];
            aUnionbao = Convert.ToInt32(v[4]);
            aUnionbuild = Convert.ToInt32(v[5]);
            cureWounded = (bool)v[6];
            ExceptCityAutoProtel = (bool)v[7];
            AutoProtelMinxMin = Convert.ToInt32(v[8]);
            AutoProtelMinxMax = Convert.ToInt32(v[9]);
            FoodMin = Convert.ToInt32(v[10]);
            AutoQifu = (bool)v[11];
            JustAddPeople = (bool)v[12];
            PopleRate = Convert.ToInt32(v[13]);
            maxloy = Convert.ToInt32(v[14]);
            ZxHidString = (string)v[15];
            ZxAllMinJ = (bool)v[16];
            Zdmaxloy1 = Convert.ToInt32(v[17]);
            ZdHidString1 = (string)v[18];
            PzHidString = (string)v[19];
            PzCidString = (string)v[20];
            PzAllMinJ = (bool)v[21];
            PzStayLong = Convert.ToInt32(v[22]);
            PzUserZZ = (bool)v[23];
            Items = ((object[])v[24]).Select(n => new ItemInterior((string)n)).ToList();
        }

        public static bool TryParse(object jsonStr, out ConfigInterior cwg)
        {
            try
            {
                cwg = new ConfigInterior((string)jsonStr);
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
            ConfigInterior cwg;
            return TryParse(jsonStr, out cwg) ? FormatState.正常 : FormatState.异常;
        }

        public override string ToString()
        {
            return "自动内政";
        }

        public string ToJsonString()
        {
            return Serial.JsonSerialize(new object[]
            {
                KingReword, DailyReword, autoGuoGuan, autoUnion, aUnionbao, aUnionbuild,
                cureWounded, ExceptCityAutoProtel, AutoProtelMinxMin, AutoProtelMinxMax, FoodMin, AutoQifu, JustAddPeople, PopleRate,
                maxloy, ZxHidString, ZxAllMinJ, Zdmaxloy1, ZdHidString1,
                PzHidString, PzCidString, PzAllMinJ, PzStayLong, PzUserZZ,
                Items.Select(n => n.ToJsonString()).ToArray()
            });
        }

        /// <summary>
        /// What the cities of one area do: type 0 keeps morale up, 1 adds people, 2 does both.
        /// </summary>
        internal class ItemInterior
        {
            public static readonly string[] TypeNames = { "安抚", "增丁", "安抚增丁" };

            public int Areaid;
            public int type;

            public ItemInterior()
            {
            }

            public ItemInterior(string jsonStr)
            {
                object[] v = (object[])Serial.JsonDeserialize(jsonStr);
                Areaid = Convert.ToInt32(v[0]);
                type = Convert.ToInt32(v[1]);
            }

            public override string ToString()
            {
                return string.Format("区域{0} {1}", Areaid, type >= 0 && type < TypeNames.Length ? TypeNames[type] : type.ToString());
            }

            public string ToJsonString()
            {
                return Serial.JsonSerialize(new object[] { Areaid, type });
            }
        }
    }
}

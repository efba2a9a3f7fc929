/*
 * Holds one equipment item's stats and turns them into a single readable line. ToString picks a
 * grade label from type, gets the slot label from getPartName(part), and passes best_quality
 * through Bestquality, which reorders its comma-separated fields. When type or part has no
 * matching case, the number itself is printed instead. No method changes any field.
 */
using System;
using System.Linq; 
using System.Runtime.CompilerServices;

using X4vckRISblwYfhcLu1;
using DraneTro;

namespace DraneTro.rObjects
{
    /// <summary>
    /// Because the class is Serializable, renaming or retyping a field changes the serialized form
    /// of stored items.
    /// </summary>
    [Serializable]
    class Armor
    {
        public int sid; //Sid	bigint		20001	0
        public int uid; //Sid	bigint		20001	0
        public int armorid; //ArmorId	bigint		10000	0
        public int hp; //HP	int		100	0
        public int hp_max; //HPmax	int		120	0
        public int hid; //Hid	bigint		10001	0
        public int strong_level; //StrongLevel	bigint		0	0
        public int strong_value; //StrongValue	bigint		0	0
        public string embed_pearls; //EmbedPearls	varchar	150		0
        /// <summary>
        /// ToString adds a fixed label only when this is exactly the empty string, so a null value
        /// adds nothing.
        /// </summary>
        public string embed_holes; //EmbedHoles	varchar	150		0
        public string deified; //Name	varchar	150		0
        public int active_special; //ActiveSpecial	bigint		0	0
        public int strong_times; //StrongTimes	bigint		0	0
        public int combine_level; //CombineLevel	bigint		0	0
        /// <summary>
        /// Bestquality uses this only when it splits into exactly five comma-separated parts and
        /// ignores it otherwise.
        /// </summary>
        public string best_quality;
        public int id;   //Id	bigint		10	1
        public string name;//Name	varchar	150		神将十星阿斗秘银丝网甲
        public int part;//Part	int		5	装备部分 0,1,2,3,4
        //武器 0 ，头盔 1 ，披风 2 ，宝甲 3 ，战袍 4 ，项链 5 ，腰带 6 ，鞋子 7 ，饰品 8 ，宝物 9 ，玉佩 10 ，坐骑 11
        public int type;//Type	int		0	0
        public string attribute;//Attribute	varchar	150		枪矛 等级 3 武力:470 智力:254 等级:77 攻击:118 防御:413 攻速:40	

        public int hero_level;  //装备绑定人的等级
        public int ori_hp_max;
        public int value;
        public int inuse;                   //0未绑定， 1绑定
        public int box_drop;                //盒子掉落 0不停掉落 1停止掉落
        public int battle_drop;             //战斗掉落 0不停掉落 1停止掉落
        public string special;              //特殊属性（坐骑、披风）
        public int level;                   //装备等级
        public int bid;                     //是否绑定
        public int tieid;                   //应该是VIP免费锻铁标识；
        public int spart;
        /// <summary>
        /// ToString appends the extra-value text, built from evalue and ename, only when evalue is
        /// above zero, so a value of zero or less adds nothing.
        /// </summary>
        public int evalue;
        public string ename;
        public int Isvip;
		
		/// <summary>
		/// Returns the slot label for a part code. Codes 1 to 12 have labels, and any other code,
		/// including 0, returns its digits, so 13 gives "13".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static string getPartName(int partid)
        {
           
                     
            switch (partid)
            {
                
                case 3:
                    return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(9760);
                case 4:
                    return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(9768);
                case 8:
                    return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(9800);
                case 5:
                    return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(9776);
                case 2:
                    return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(9752);
                case 9:
                    return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(9808);
                case 11:
                    return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(9824);
                case 10:
                    return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(9816);
                case 12:
                    return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(9832);
                case 1:
                    return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(9744);
                case 6:
                    return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(9784);
                case 7:
                    return X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(9792);

            }
		    return partid.ToString();

        }
		
		[MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            
                         
            string smsg;
            // type 1 to 6 each get a label, and any other value, such as 0, is printed as its
            // number.
            switch (type)
            {
                case 1: smsg = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(70868); break;
                case 2: smsg = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(70874); break;
                case 3: smsg = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(70880); break;
                case 4: smsg = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(70886); break;
                case 5: smsg = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(70892); break;
                case 6: smsg = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(70898); break;
                default: smsg = type.ToString(); break;
            }
            // The format arguments fill slots 0 to 7 in this order: the name passed through
            // PadRightEx with 10 and a space, the slot, the grade, strong_level, the socket label,
            // combine_level, the quality text and the extra-value text.
            return
                String.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(70904),
                PublicClass.PadRightEx(name, 10, ' '),
                getPartName(part), smsg, Convert.ToString(strong_level),
                embed_holes == "" ? X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36948) : "",
                combine_level, Bestquality(best_quality),
                evalue > 0? String.Format(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(70980), evalue, ename) : "");
        }

		/// <summary>
		/// The parameter is an object so that null can be passed, but a non-null value that is not
		/// a string throws InvalidCastException at the cast.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
        public static string Bestquality(Object best_quality)
        {
          
                       
              string[] tbest_quality;
              string strbest_quality;

              // A missing quality gives an empty string, so ToString still formats without error.
              if (best_quality == null)
              {
                  strbest_quality = "";
                  return strbest_quality;
              }
              tbest_quality = ((string)best_quality).Split(',');
              string[] strarr ;
              // Any other count gives an empty string. An empty input splits into one part, and
              // "1,2,3,4" has four, so both return "".
              if (tbest_quality.Length == 5)
              {
                  strarr = new string[5];
              }
              else
              {
                  strbest_quality = "";
                  return strbest_quality;
              }
              // The result is the prefix, then part 3, part 4 and part 2, then the suffix; parts 0
              // and 1 are dropped. For example, "a,b,c,d,e" puts "dec" between the prefix and the
              // suffix.
              strarr[0] = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(672);
              strarr[1] = tbest_quality[3];
              strarr[2] = tbest_quality[4];
              strarr[3] = tbest_quality[2];
              strarr[4] = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(27612);
              strbest_quality = string.Concat(strarr);
              return strbest_quality;
             
          
        }
    }
}

/*
 * Caches per-account game lists in a local database and reads per-server settings from it.
 * City, hero and item lists are each flattened into one text value, with fields joined by '~' and
 * records by '#', and kept in one row per host and passport that is updated if present or inserted
 * if not. The loaders split that text back into objects and keep only records with a positive id.
 * Every database call goes through DBHelper inside one shared lock, and each public method reports
 * any exception as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DraneTro.rControls;
using DraneTro.rObjects;
using System.Data;
using System.Data.OleDb;
namespace DraneTro.Command
{
   /// <summary>
   /// Static helpers only; the connection string and the lock are shared by every caller in the
   /// process.
   /// </summary>
   internal class DBOpration
    {
       public static string dbpwd = "YOUR_DB_PASSWORD";
       /// <summary>
       /// Fills DBHelper.connectStringFormat with the database path and dbpwd, and stores the
       /// result through ConnectionString.
       /// </summary>
       public static void IniConncectionString(object mdbPath)
        {
            ConnectionString = string.Format(DBHelper.connectStringFormat,mdbPath, dbpwd);
        }

       /// <summary>
       /// Forwards to DBHelper.connectionString, so setting it here changes the string DBHelper
       /// itself holds.
       /// </summary>
       public static string ConnectionString
       {
           get { return DBHelper.connectionString; }
           set { DBHelper.connectionString = value; }
       }

       /// <summary>
       /// One lock for all queries and writes, so calls from several threads reach the database one
       /// at a time.
       /// </summary>
       private static object myLocak=new object();

       /// <summary>
       /// Turns a value into text for a quoted SQL literal by doubling single quotes, so "O'Neil"
       /// becomes "O''Neil"; null gives "". A non-string argument throws on the cast, and the
       /// callers' catch blocks turn that into false.
       /// </summary>
       private static string sqlStr(object v)
       {
           return ((string)v ?? "").Replace("'", "''");
       }

       /// <summary>
       /// 根据服务器获取加速插件配置信息
       /// </summary>
       /// <param name="host">服务器ip+端口</param>
       /// <param name="vgt">游戏服务器类型</param>
       /// <param name="gamepath">游戏路径</param>
       /// <param name="bloodwar">血战城池信息</param>
       /// <param name="mversion">密码转换版本信息</param>
       /// <param name="mpassType">密码转换算法类型</param>
       /// <param name="logType">域名登陆类型</param>
       /// <param name="AutoLogCan">加速插件外部排除句柄名称</param>
       /// <returns>true有配置，false无配置</returns>
       public static bool getEnableServer(object host,gameType vgt, out string gamepath, out string bloodwar, out int mversion, out string mpassType, out int logType, out string AutoLogCan)
       {
           // The out values get defaults first, so a caller sees empty strings and zeros when no
           // row matches or the query throws.
           gamepath = "";
           bloodwar = "";
           mversion = 0;mpassType = "";
           logType = 0;AutoLogCan = "";

         
            try
            {
                DataTable dt = null;
                lock (myLocak)
                {
                    // The enum is compared as its integer value. When several rows match, only the
                    // first row is read.
                    dt = DBHelper.GetDataSet("select gamepath,bloodwarcmd,pinao_version,pinao_passType,pinao_userType,AutoLogCan from tb_alternate_lang where host='" + sqlStr(host) + "' and gametype=" + (int)vgt);
                }
               
                if (dt != null && dt.Rows.Count > 0)
                {
                    gamepath = AP.STR(dt.Rows[0]["gamepath"]);
                    bloodwar = AP.STR(dt.Rows[0]["bloodwarcmd"]);
                    mversion = AP.INT(dt.Rows[0]["pinao_version"]);
                    mpassType = AP.STR(dt.Rows[0]["pinao_passType"]);
                    logType = AP.INT(dt.Rows[0]["pinao_userType"]);
                    AutoLogCan = AP.STR(dt.Rows[0]["AutoLogCan"]);
                    
                    return true;
                }
                else
                {
                    return false;
                }
               
            
            }
            catch
            {
                return false;
            }
       
       }

       /// <summary>
       /// Turns each argument into text, with null becoming "", so a missing field still takes its
       /// slot between the '~' separators.
       /// </summary>
       private static string[] myToArray(params object[] myms)
       {
           
           string[] ss = new string[myms.Length];
           for (int i = 0; i < ss.Length; i++)
           {
                ss[i] = myms[i] == null ? "" : myms[i].ToString();
           }
           return ss;
       
       }
       /// <summary>
       /// Writes a city in the order cid~name~posation~type; cityStr1 reads the parts back by the
       /// same positions.
       /// </summary>
       private static string cityStr(object mc)
       {
           return string.Join("~", myToArray(((rxcityi)mc).cid, ((rxcityi)mc).name, ((rxcityi)mc).posation, ((rxcityi)mc).type ));
       
       }
       /// <summary>
       /// A string that does not split into exactly four parts returns a fresh rxcityi with no
       /// fields set. The loader then skips it unless its cid is positive.
       /// </summary>
       private static rxcityi cityStr1(object mystr)
       {
           var sr = new rxcityi();
           var arrs = ((string)mystr).Split('~');
           if (arrs.Length == 4)
           {
               sr.cid = AP.INT(arrs[0]);
               sr.name = arrs[1];
               sr.posation = arrs[2];
               sr.type = AP.INT(arrs[3]);
           }
           return sr;
       }

       /// <summary>
       /// Saves the whole list as one text value: cities {12,"A","3,4",1} and {15,"B","5,6",2}
       /// become "12~A~3,4~1#15~B~5,6~2". An empty list stores "".
       /// </summary>
       public static bool gUsercitySet(object passport, object host, List<rxcityi> mycity)
       {
           try
           {
               var mystr = string.Join("#", mycity.Select(n => cityStr(n)).ToArray());
               // The existence check and the update or insert sit under one lock, so two saves for
               // the same account cannot both find no row and insert twice.
               lock (myLocak)
               {
                   var dt = DBHelper.GetDataSet("select * from tb_gg_city where host='" + sqlStr(host) + "' and passport='" + sqlStr(passport) + "'");
                   if (dt != null && dt.Rows.Count > 0)
                   {
                       DBHelper.ExecuteCommand("update tb_gg_city set cdata='" + sqlStr(mystr) + "' where host='" + sqlStr(host) + "' and passport='" + sqlStr(passport) + "'");
                   }
                   else
                   {
                       DBHelper.ExecuteCommand("insert into tb_gg_city(host,passport,cdata)values('" + sqlStr(host) + "','" + sqlStr(passport) + "','" + sqlStr(mystr) + "')");
                   }
               }
           }
           catch
           {
               return false;
           }
           return true;
       }
       /// <summary>
       /// Returns true when a row exists for this host and passport, even if it yields no cities.
       /// It returns false when there is no row or the query throws. In both cases mycity is a new
       /// list.
       /// </summary>
       public static bool gUsercity(object passport, object host, out List<rxcityi> mycity)
       {
           mycity = new List<rxcityi>();try
           {
               DataTable dt = null;
               lock (myLocak)
               {
                   dt = DBHelper.GetDataSet("select * from tb_gg_city where host='" + sqlStr(host) + "' and passport='" + sqlStr(passport) + "'");
               }
               
               if (dt != null && dt.Rows.Count > 0)
               {
                   // Takes column 1 of the selected row as the stored '#'-joined text.
                   string serverlist = AP.STR(dt.Rows[0][1]);
                   var sarrs = serverlist.Split('#');
                   foreach (var str in sarrs)
                   {
                       // Stored "" splits into one empty entry, which gives a blank city. The cid
                       // check drops it, so an empty save loads as an empty list.
                       var mcs = cityStr1(str);if (mcs.cid>0)
                       {
                           mycity.Add(mcs);
                       }
                   }
                   return true;
               }
               else
               {
                   return false;
               }}
           catch
           {
               return false;
           }
       }

       /// <summary>
       /// Writes 23 hero fields in a fixed order. heroStr1 reads them back by index 0 to 22, so
       /// both lists must change together.
       /// </summary>
       private static string heroStr(object ih)
       {
           return string.Join("~", myToArray(
               ((ItemHero)ih).cid,
                   ((ItemHero)ih).hid,
                   ((ItemHero)ih).hname,
                   ((ItemHero)ih).state,
                   ((ItemHero)ih).npcid,
                   ((ItemHero)ih).level,
                   ((ItemHero)ih).exp,
                   ((ItemHero)ih).cCommand,
                   ((ItemHero)ih).cAffairs,
                   ((ItemHero)ih).cBravery,
                   ((ItemHero)ih).cWisdom,
                   ((ItemHero)ih).force,
                   ((ItemHero)ih).herotype,
                   ((ItemHero)ih).loyalty,
                   ((ItemHero)ih).tCommand,
                   ((ItemHero)ih).tAffairs,
                   ((ItemHero)ih).tBravery,
                   ((ItemHero)ih).tWisdom,
                   ((ItemHero)ih).t1Affairs,
                   ((ItemHero)ih).t1Bravery,
                   ((ItemHero)ih).t1Wisdom,
                   ((ItemHero)ih).speed,
                   ((ItemHero)ih).forceMax
               ));
       }
       private static ItemHero heroStr1(object mystr)
       {
           var sr = new ItemHero();
           var arrs = ((string)mystr).Split('~');
           // Only an entry with exactly 23 parts is parsed. Any other entry stays a blank
           // ItemHero, which the loader drops by its cid.
           if (arrs.Length == 23)
           {
               sr.cid = AP.INT(arrs[0]);
               sr.hid = AP.INT(arrs[1]);
               sr.hname = AP.STR(arrs[2]);
               sr.state = AP.INT(arrs[3]);
               sr.npcid = AP.INT(arrs[4]);
               sr.level = AP.INT(arrs[5]);
               sr.exp = AP.INT(arrs[6]);
               sr.cCommand = AP.INT(arrs[7]);
               sr.cAffairs = AP.INT(arrs[8]);
               sr.cBravery = AP.INT(arrs[9]);
               sr.cWisdom = AP.INT(arrs[10]);
               sr.force = AP.INT(arrs[11]);
               sr.herotype = AP.INT(arrs[12]);
               sr.loyalty = AP.INT(arrs[13]);
               sr.tCommand = AP.INT(arrs[14]);
               sr.tAffairs = AP.INT(arrs[15]);
               sr.tBravery = AP.INT(arrs[16]);
               sr.tWisdom = AP.INT(arrs[17]);
               sr.t1Affairs = AP.INT(arrs[18]);
               sr.t1Bravery = AP.INT(arrs[19]);
               sr.t1Wisdom = AP.INT(arrs[20]);
               sr.speed = AP.INT(arrs[21]);
               sr.forceMax = AP.INT(arrs[22]);
           }
           return sr;
       }
       /// <summary>
       /// Same update-or-insert as gUsercitySet, but for tb_gg_hero. Despite its name, mycity holds
       /// heroes here.
       /// </summary>
       public static bool gUserheroSet(object passport, object host, List<ItemHero> mycity)
       {
           try
           {
               var mystr = string.Join("#", mycity.Select(n => heroStr(n)).ToArray());
               lock (myLocak)
               {
                   var dt = DBHelper.GetDataSet("select * from tb_gg_hero where host='" + sqlStr(host) + "' and passport='" + sqlStr(passport) + "'");
                   if (dt != null && dt.Rows.Count > 0)
                   {
                       DBHelper.ExecuteCommand("update tb_gg_hero set cdata='" + sqlStr(mystr) + "' where host='" + sqlStr(host) + "' and passport='" + sqlStr(passport) + "'");
                   }
                   else
                   {
                       DBHelper.ExecuteCommand("insert into tb_gg_hero(host,passport,cdata)values('" + sqlStr(host) + "','" + sqlStr(passport) + "','" + sqlStr(mystr) + "')");
                   }
               }
           }
           catch
           {
               return false;
           }
           return true;
       }
       /// <summary>
       /// Loads heroes the same way gUsercity loads cities: true means a row was found, and the
       /// list holds only heroes whose cid is positive.
       /// </summary>
       public static bool gUserhero(object passport, object host, out List<ItemHero> mycity)
       {
           mycity = new List<ItemHero>();
           try
           {
               DataTable dt = null;
               lock (myLocak)
               {
                   dt = DBHelper.GetDataSet("select * from tb_gg_hero where host='" + sqlStr(host) + "' and passport='" + sqlStr(passport) + "'");
               }
               
               if (dt != null && dt.Rows.Count > 0)
               {
                   // Column 1 of the row holds the '#'-joined hero records.
                   string serverlist = AP.STR(dt.Rows[0][1]);
                   var sarrs = serverlist.Split('#');
                   foreach (var str in sarrs)
                   {
                       var mcs = heroStr1(str);
                       if (mcs.cid > 0)
                       {
                           mycity.Add(mcs);
                       }
                   }
                   return true;
               }
               else
               {
                   return false;
               }
           }
           catch
           {
               return false;
           }
       }

       /// <summary>
       /// Writes an item as gid~count~name~inuse~group, for example "101~3~X~0~2"; goodsStr1 reads
       /// the same five positions.
       /// </summary>
       private static string goodsStr(object gs)
       {
           return string.Join("~", myToArray(
               ((goods)gs).gid,((goods)gs).count,((goods)gs).name,((goods)gs).inuse,((goods)gs).group));
       }
       /// <summary>
       /// An entry with any part count other than five returns a goods with no fields set.
       /// </summary>
       private static goods goodsStr1(object mystr)
       {
           var sr = new goods();
           var arrs = ((string)mystr).Split('~');
           if (arrs.Length == 5)
           {
               sr.gid = AP.INT(arrs[0]);
               sr.count = AP.INT(arrs[1]);
               sr.name = AP.STR(arrs[2]);
               sr.inuse = AP.INT(arrs[3]);
               sr.group = AP.INT(arrs[4]);
           }
           return sr;
       }
       /// <summary>
       /// Saves the item list into tb_gg_goods with the same update-or-insert under the shared
       /// lock. It returns false on any exception.
       /// </summary>
       public static bool gUserGoodsSet(object passport, object host, List<goods> mycity)
       {
           try
           {
               var mystr = string.Join("#", mycity.Select(n => goodsStr(n)).ToArray());
               lock (myLocak)
               {
                   var dt = DBHelper.GetDataSet("select * from tb_gg_goods where host='" + sqlStr(host) + "' and passport='" + sqlStr(passport) + "'");
                   if (dt != null && dt.Rows.Count > 0)
                   {
                       DBHelper.ExecuteCommand("update tb_gg_goods set cdata='" + sqlStr(mystr) + "' where host='" + sqlStr(host) + "' and passport='" + sqlStr(passport) + "'");
                   }
                   else
                   {
                       DBHelper.ExecuteCommand("insert into tb_gg_goods(host,passport,cdata)values('" + sqlStr(host) + "','" + sqlStr(passport) + "','" + sqlStr(mystr) + "')");
                   }
               }
           }
           catch
           {
               return false;
           }
           return true;
       }
       /// <summary>
       /// Like the city and hero loaders, except items are filtered by gid instead of cid.
       /// </summary>
       public static bool gUserGoods(object passport, object host, out List<goods> mygoods)
       {
           mygoods = new List<goods>();
           try
           {
               DataTable dt = null;
               lock (myLocak)
               {
                   dt =
                       DBHelper.GetDataSet("select * from tb_gg_goods where host='" + sqlStr(host) + "' and passport='" +
                                           sqlStr(passport) + "'");
               }
               if (dt != null && dt.Rows.Count > 0)
               {
                   string serverlist = AP.STR(dt.Rows[0][1]);
                   var sarrs = serverlist.Split('#');
                   foreach (var str in sarrs)
                   {
                       var mcs = goodsStr1(str);
                       // Entries that failed to parse, and the single empty entry from an empty
                       // save, do not pass this check and are left out.
                       if (mcs.gid > 0)
                       {
                           mygoods.Add(mcs);
                       }
                   }
                   return true;
               }
               else
               {
                   return false;
               }
           }
           catch
           {
               return false;
           }
       }
    }
}

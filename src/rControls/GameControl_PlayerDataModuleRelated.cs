/*
 * Asks the game server for the player's troops, cities, heroes and soldiers and turns each reply
 * of FluorineFx ASObject records into a list of typed objects. Field values are copied key by key
 * through AP.INT and AP.STR, and any failed or malformed reply yields an empty list rather than an
 * exception. getUserCities() and GetCityHeros put a local store (DBOpration, keyed by passport and
 * host) in front of the network calls. They refetch only when that store can't be read, is empty,
 * or AP.Timediff from the cityflash or heroflash timestamp exceeds 5. Those timestamps are the
 * only shared state, and each is reset only after a successful save. The hero cache is built from
 * the city list, so a hero refresh first goes through the city cache and then queries every city.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;
using FluorineFx;
using DraneTro.Command;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
    partial class GameControl
    {

        /// <summary>
        /// Sends GetStayTroops and expects an object array whose second element holds the troop
        /// records; the first element is never read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        List<StayTroop> getStayTroops()
        {
            List<StayTroop> list = new List<StayTroop>();
            Object retArgs = null;
            // A failed send returns the empty list, so a caller cannot tell a failed request from
            // having no stationed troops.
            if (!sendGlobalCommand1(("PlayerDataModule"), ("GetStayTroops"), out retArgs)) return list;
            Object[] argList = retArgs as Object[];
            // The Length > 1 test is required because the troops sit at index 1; a one-element
            // reply yields an empty list.
            if (argList != null && argList.Length > 1)
            {
                Object[] troops = argList[1] as Object[];
                if (troops != null && troops.Length > 0)
                {
                    foreach (Object data in troops)
                    {
                        // Entries that are not ASObject are skipped without notice.
                        ASObject asob = data as ASObject;
                        if (asob != null)
                        {
                            StayTroop troop = new StayTroop();
                            // ASObject is a Dictionary<string, object>, and its indexer throws
                            // KeyNotFoundException on an absent key, so every key read here
                            // without a Contains test must be present in each record.
                            troop.id = AP.INT(asob["id"]);
                            troop.uid = AP.INT(asob["uid"]);
                            troop.cid = AP.INT(asob["cid"]);
                            troop.hid = AP.INT(asob["hid"]);
                            troop.targetcid = AP.INT(asob["targetcid"]);
                            troop.task = AP.INT(asob["task"]);
                            troop.state = AP.INT(asob["state"]);
                            troop.starttime = AP.INT(asob["starttime"]);
                            troop.pathtime = AP.INT(asob["pathtime"]);
                            troop.endtime = AP.INT(asob["endtime"]);
                            troop.noback = AP.INT(asob["noback"]);
                            // soldiers and resource stay as raw strings and are not parsed here.
                            troop.soldiers = AP.STR(asob["soldiers"]);
                            troop.resource = AP.STR(asob["resource"]);
                            troop.battleid = AP.INT(asob["battleid"]);
                            troop.people = AP.INT(asob["people"]);
                            troop.fooduse = AP.INT(asob["fooduse"]);
                            troop.lastrun = AP.INT(asob["lastrun"]);
                            troop.lastlock = AP.INT(asob["lastlock"]);
                            troop.lastTempt = AP.INT(asob["lastTempt"]);
                            troop.lastacc = AP.INT(asob["lastacc"]);
                            troop.battlefieldid = AP.INT(asob["battlefieldid"]);
                            troop.startcid = AP.INT(asob["startcid"]);
                            troop.battleunionid = AP.INT(asob["battleunionid"]);
                            troop.targettroopid = AP.INT(asob["targettroopid"]);
                            troop.drop = AP.STR(asob["drop"]);
                            troop.rate = AP.INT(asob["rate"]);
                            troop.bid = AP.INT(asob["bid"]);
                            troop.arrive_time = AP.INT(asob["arrive_time"]);
                            troop.ulimit = AP.INT(asob["ulimit"]);
                            troop.origincity = AP.STR(asob["origincity"]);
                            troop.userid = AP.INT(asob["userid"]);
                            troop.soldier = AP.STR(asob["soldier"]);
                            list.Add(troop);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Unlike the stationed-troop reply, the GetEnemyTroops reply array is itself the list of
        /// troop records, with no leading element to skip.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        List<EnemyTroop> getEnemyTroops()
        {
            List<EnemyTroop> list = new List<EnemyTroop>();
            Object retArgs = null;
            if (!sendGlobalCommand1(("PlayerDataModule"), ("GetEnemyTroops"), out retArgs)) return list;
            Object[] argList = retArgs as Object[];
            if (argList != null && argList.Length > 0)
            {
                foreach (Object data in argList)
                {
                    ASObject asob = data as ASObject;
                    if (asob != null)
                    {
                        EnemyTroop troop = new EnemyTroop();
                        troop.id = AP.INT(asob["id"]);
                        troop.uid = AP.INT(asob["uid"]);
                        troop.cid = AP.INT(asob["cid"]);
                        troop.hid = AP.INT(asob["hid"]);
                        troop.targetcid = AP.INT(asob["targetcid"]);
                        troop.task = AP.INT(asob["task"]);
                        troop.state = AP.INT(asob["state"]);
                        troop.starttime = AP.INT(asob["starttime"]);
                        troop.pathtime = AP.INT(asob["pathtime"]);
                        troop.endtime = AP.INT(asob["endtime"]);
                        troop.noback = AP.INT(asob["noback"]);
                        troop.soldiers = AP.STR(asob["soldiers"]);
                        troop.resource = AP.STR(asob["resource"]);
                        troop.battleid = AP.INT(asob["battleid"]);
                        troop.people = AP.INT(asob["people"]);
                        troop.fooduse = AP.INT(asob["fooduse"]);
                        troop.lastrun = AP.INT(asob["lastrun"]);
                        troop.lastlock = AP.INT(asob["lastlock"]);
                        troop.lastTempt = AP.INT(asob["lastTempt"]);
                        troop.lastacc = AP.INT(asob["lastacc"]);
                        troop.battlefieldid = AP.INT(asob["battlefieldid"]);
                        troop.startcid = AP.INT(asob["startcid"]);
                        troop.battleunionid = AP.INT(asob["battleunionid"]);
                        troop.targettroopid = AP.INT(asob["targettroopid"]);
                        troop.drop = AP.STR(asob["drop"]);
                        troop.rate = AP.INT(asob["rate"]);
                        troop.bid = AP.INT(asob["bid"]);
                        troop.arrive_time = AP.INT(asob["arrive_time"]);
                        troop.ulimit = AP.INT(asob["ulimit"]);
                        troop.targetownercid = AP.INT(asob["targetownercid"]);
                        // towncid is optional and, when present, is stored as targetcity. When it
                        // is absent, targetcity keeps whatever default EnemyTroop gives it. The
                        // cast works because ASObject derives from Dictionary<string, object>.
                        if (((Dictionary<String, Object>)asob).Keys.Contains("towncid"))
                        {
                            troop.targetcity = AP.STR(asob["towncid"]);
                        }
                        troop.wtype = AP.INT(asob["wtype"]);
                        troop.userid = AP.INT(asob["userid"]);
                        troop.soldier = AP.STR(asob["soldier"]);
                        troop.viewLevel = AP.INT(asob["viewLevel"]);

                        // enemyuser and origincity are likewise read only when present, so records
                        // without them still parse.
                        if (((Dictionary<String, Object>)asob).Keys.Contains("enemyuser"))
                        {
                            troop.enemyuser = AP.STR(asob["enemyuser"]);
                        }
                        if (((Dictionary<String, Object>)asob).Keys.Contains("origincity"))
                        {
                            troop.origincity = AP.STR(asob["origincity"]);
                        }

                        list.Add(troop);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 取得当前玩家拥有的所有城市
        /// </summary>
        /// <param name="isFrount">是否发送前置命令，正常情况这个值都应该=True</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<rxcityi> getUserCities(Boolean isFrount)
        {
            List<rxcityi> list = new List<rxcityi>();
           
            Object result = null;
            string stateid;
            // With isFrount true the request goes through sendGlobalCommand2 with an empty
            // ArrayList, and the stateid it returns is discarded. With false, sendGlobalCommand1
            // is used, which is the path the cached overload takes.
            if (isFrount)
            {
                stateid = "";
                if (!sendGlobalCommand2(("PlayerDataModule"), ("GetUserCities"), out result, out stateid, new System.Collections.ArrayList())) return list;
            }
            else
            {
                if (!sendGlobalCommand1(("PlayerDataModule"), ("GetUserCities"), out result)) return list;
            }
                  // The reply is expected to be an array of city records; a non-array result
                  // leaves the list empty.
                  Object[] rs = result as Object[];
                  if (rs != null)
                  {
                      foreach (Object obj in rs)
                      {
                          ASObject jo = obj as ASObject;
                          rxcityi city = new rxcityi();
                          city.cid = AP.INT(jo["cid"]);
                          city.name = AP.STR(jo["name"]);
                          city.type = AP.INT(jo["type"]);
                          // posation is the name padded by PublicClass.PadRightEx to 8 with
                          // spaces, followed by AP.GetCityPosPad(cid) in 【】 brackets, which lines
                          // names and positions up in a column.
                          city.posation = string.Format("{0}【{1}】", PublicClass.PadRightEx(city.name, 8, ' '), AP.GetCityPosPad(city.cid));
                          list.Add(city);
                      }
                  }
                  // Cities are sorted by type, highest first; LINQ orderby is stable, so cities of
                  // equal type keep server order. For example, types 0, 2, 1 become 2, 1, 0.
                  list = (from s in list orderby s.type descending select s).ToList();
                  return list;
        }


        /// <summary>
        /// 从本地或网上获得用户城市列表的缓存
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<rxcityi> getUserCities()
        {
            List<rxcityi> list;

            // The left-to-right || means list.Count is read only after gUsercity has succeeded. A
            // refetch happens on a read failure, an empty cache or an age over 5.
            if (!DBOpration.gUsercity(passport,host,out list) || list.Count == 0
                 || AP.Timediff(cityflash, DateTime.Now) > 5)
            {
                list = getUserCities(false);
                // cityflash is updated only on a successful save, so a failed save does not
                // restart the refresh timer. The freshly fetched list is still returned either
                // way.
                if (!DBOpration.gUsercitySet(passport,host,list))
                {
                    threadShowErr("gUsercitySet有问题");
                }
                else
                {
                    cityflash = DateTime.Now;
                }
            }
            return list;          
        }


        /// <summary>
        /// 取得特定城市武将
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ItemHero> GetCityHeros(int vcid)
        {
            List<ItemHero> list;
            
            // The cache holds the heroes of all cities together, so a refresh for any one city
            // issues one HEROIVIEW command per city owned.
            if (!DraneTro.Command.DBOpration.gUserhero(passport, host, out list) || list.Count == 0 || AP.Timediff(heroflash, DateTime.Now) > 5)
            {
                // This call may itself refresh the city cache before the hero queries begin.
                List<rxcityi> cities = getUserCities();
                // The list from gUserhero is emptied and refilled, so stale cached heroes never
                // mix with the new results.
                list.Clear();
                foreach (rxcityi city in cities)
                {
                    List<ItemHero> herosnew  = GetCityHeros1(city.cid);
                    list.AddRange(herosnew);
                }
                if (!DraneTro.Command.DBOpration.gUserheroSet(passport,host,list))
                {
                    threadShowErr("gUserheroSet有问题");                  
                }
                else
                {
                    // heroflash is reset only when the save succeeds, just as cityflash is for
                    // cities.
                    heroflash = DateTime.Now; 
                }
               
            }

            // The filter uses each hero's cid field. For example, if city 101 has 3 heroes and
            // city 102 has 2, the cache holds 5 and GetCityHeros(102) returns 2. A cid the player
            // does not own returns an empty list.
            return list.Where(o => o.cid == vcid).ToList();;
        }


        /// <summary>
        /// Queries one city's heroes straight from the server with no caching; GetCityHeros uses it
        /// to rebuild the cache.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ItemHero> GetCityHeros1(int vcid)
        {
            List<ItemHero> list = new List<ItemHero>();
            Object ret = sendCityCommand((int)Rx_CityCommand.HEROIVIEW, vcid); //先进入该城市，获取武将列表
            Int32 rcode = 0; Object retArgs = null; String retTitle = "";
            // AP.IsCommandCity splits the city-command reply into code, arguments and title. Only
            // the arguments are used, and a false result yields an empty list.
            if (AP.IsCommandCity(ret, out rcode, out retArgs, out retTitle))
            {
                Object[] heros = retArgs as Object[];
                // Each argument element is one hero record; its name key is stored as hname.
                foreach (Object data in heros)
                {
                    ASObject asob = data as ASObject;
                    ItemHero hero = new ItemHero();
                    hero.cid = AP.INT(asob["cid"]);
                    hero.hid = AP.INT(asob["hid"]);
                    hero.hname = AP.STR(asob["name"]);
                    hero.state = AP.INT(asob["state"]);
                    hero.npcid = AP.INT(asob["npcid"]);
                    hero.level = AP.INT(asob["level"]);
                    hero.exp = AP.INT(asob["exp"]);
                    hero.cCommand = AP.INT(asob["cCommand"]);
                    hero.cAffairs = AP.INT(asob["cAffairs"]);
                    hero.cBravery = AP.INT(asob["cBravery"]);
                    hero.cWisdom = AP.INT(asob["cWisdom"]);
                    hero.force = AP.INT(asob["force"]);
                    hero.herotype = AP.INT(asob["herotype"]);
                    hero.loyalty = AP.INT(asob["loyalty"]);
                    hero.tCommand = AP.INT(asob["tCommand"]);
                    hero.tAffairs = AP.INT(asob["tAffairs"]);
                    hero.tBravery = AP.INT(asob["tBravery"]);
                    hero.tWisdom = AP.INT(asob["tWisdom"]);
                    hero.t1Affairs = AP.INT(asob["t1Affairs"]);
                    hero.t1Bravery = AP.INT(asob["t1Bravery"]);
                    hero.t1Wisdom = AP.INT(asob["t1Wisdom"]);
                    hero.speed = AP.INT(asob["speed"]);
                    hero.forceMax = AP.INT(asob["forceMax"]);
                    list.Add(hero);
                }               
            }
            return list;
        }


        /// <summary>
        /// Fetches one city's soldier counts with the ARMYINIT city command, bypassing any cache.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<ItemSoldier> GetCitySoldiers(int vcid)
        {
            List<ItemSoldier> list = new List<ItemSoldier>();
            Object ret = sendCityCommand((int)Rx_CityCommand.ARMYINIT, vcid);
            Int32 rcode = 0; Object retArgs = null; String retTitle = "";
            if (AP.IsCommandCity(ret, out rcode, out retArgs, out retTitle))
            {
                Object[] temp = (retArgs as Object[]);
                // An empty argument array returns the empty list before index 0 is read.
                if (temp == null || temp.Length == 0) return list;
                // The soldier records are nested one level down, in the first argument element.
                Object[] soldiers = (temp[0] as Object[]);
                foreach (Object data in soldiers)
                {
                    ASObject asob = data as ASObject;
                    // Non-ASObject entries are skipped, so each list item carries just city id,
                    // soldier id and count.
                    if (asob == null) continue;
                    ItemSoldier soldier = new ItemSoldier();
                    soldier.cid = AP.INT(asob["cid"]);
                    soldier.sid = AP.INT(asob["sid"]);
                    soldier.count = AP.INT(asob["count"]);
                    list.Add(soldier);
                }
            }
            return list;
        }

        /// <summary>
        /// 所有城池中兵种 sid 的总数 (每城一次 ARMYINIT)。
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int getSoilderCountById(int sid)
        {
            int count = 0;
            foreach (rxcityi city in getUserCities())
            {
                count += GetCitySoldiers(city.cid).Where(s => s.sid == sid).Sum(s => s.count);
            }
            return count;
        }
    }
}

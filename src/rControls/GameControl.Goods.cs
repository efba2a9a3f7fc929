/*
 * Fetches the account's backpack items through sendGlobalCommand1 and turns them into goods
 * objects. loadUserGoods1 wraps that fetch in a cache check and a retry loop, and stores fresh
 * lists through DBOpration along with the goodsflash time. The other methods each send one
 * command, and success means the command was sent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Web;
using FluorineFx;
using DraneTro;
using DraneTro.Command;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
 internal partial class GameControl : System.Windows.Forms.UserControl
 {
  #region

  bool loadUserGoods1(out List<goods> mylist, out string err)
  {
   int cnt = 3; // 页面加载时初始化数据。失败重试3次
   bool useCache = false;
   err = "";
   // The stored list is reused only when it is non-empty and AP.Timediff from goodsflash to now is
   // at most 10.
   if (DBOpration.gUserGoods(passport, host, out mylist) && mylist.Count != 0 && AP.Timediff(goodsflash, DateTime.Now) <= 10)
    useCache = true;
   if (!useCache)
   {
    // The fetch runs before cnt is tested, so up to four calls happen, at cnt 3, 2, 1 and 0; a
    // failure whose err differs from the success text stops the loop at once.
    while (!loadUserGoods(out mylist, out err) && cnt > 0) // 获取物品列表
    {
     cnt--;
     if (err != "加载成功")
      break;
    }
    // Only an empty err stores the list and refreshes goodsflash.
    if (err == "")
    {
     if (DBOpration.gUserGoodsSet(passport, host, mylist))
      goodsflash = DateTime.Now;
     else
      threadShowErr("存在风险");
    }
   }
   // Every path returns true, so callers must read mylist and err.
   return true;
  }

  bool loadUserGoods(out List<goods> goodsList, out string err)
  {
   object result;
   object[] ary;

   goodsList = new List<goods>();

   // 加载不到背包物品也可以进入游戏，让自己有机会操作。
   if (!sendGlobalCommand1("baseCmd", "GetUserBp", out result, out err, new object[] { }))
    return false;

   ary = result as object[];

   if (ary != null && ary.Length > 0)
   {
    int index = 0;
    // Items sit at position 0 of the response for rxsg and position 1 for xrxsg; any other type
    // reads position 0.
    if (gt == gameType.rxsg)
     index = 0;
    else if (gt == gameType.xrxsg)
     index = 1;
    object[] mary = ary[index] as object[];
    object bpobj;
    for (int i = 0; i < mary.Length; i++)
    {
     bpobj = (object)mary[i];
     ASObject bpobj1 = bpobj as ASObject;

     // Entries that are not ASObject are skipped.
     if (bpobj1 is ASObject)
     {
      goods thisgoods = new goods();
      Dictionary<string, object> dic = bpobj1;
      thisgoods.gid = AP.INT(dic["gid"]);
      thisgoods.name = AP.STR(dic["name"]);
      thisgoods.group = AP.INT(dic["group"]);
      thisgoods.count = AP.INT(dic["count"]);
      thisgoods.inuse = AP.INT(dic["inuse"]);
      goodsList.Add(thisgoods);

     }
    }
   }
   else
   {
    return false;
   }

   return true;
  }
  bool useGoods(int gid, out string err)
  {
   bool mybool = false;
   do
   {
    object result;
    // The response is not read.
    if (!sendGlobalCommand1("baseCmd", "UseBaoWu", out result, out err, new object[] { gid.ToString() }))
     break;
    mybool = true;
   } while (false);
   return mybool;
  }
  /// <summary>
  /// resetSkill
  /// </summary>
  bool resetHeroSkill(int vcid, int heroid, out string err, out rxHeroSkill result)
  {
   bool rs = false;
   object resultobj;
   object[] ary;
   ASObject dic;
   result = null;
   do
   {
    if (!sendGlobalCommand1("baseCmd", "GetAttrSkill", out resultobj, out err, new object[] { vcid, heroid }))
     break;
    // rs becomes true as soon as the command succeeds, so a badly shaped response still returns
    // true with result left null.
    rs = true;
    ary = resultobj as object[];
    if (ary == null)
     break;
    if (!(ary.Length >= 2))
     break;
    // The skill record is the first element of the array at position 1.
    ary = ary[1] as object[];
    if (ary == null || !(ary.Length >= 1))
     break;
    dic = ary[0] as ASObject;
    rxHeroSkill nrxHeroSkill = new rxHeroSkill();
    nrxHeroSkill.id = AP.STR(dic["skill_id"]);
    nrxHeroSkill.name = AP.STR(dic["name"]);
    nrxHeroSkill.description = AP.STR(dic["description"]);
    nrxHeroSkill.attr = AP.STR(dic["attr"]);
    nrxHeroSkill.attr_type = AP.STR(dic["attr_type"]);
    nrxHeroSkill.skill = AP.STR(dic["skill_name"]);
    nrxHeroSkill.level = AP.STR(dic["level"]);
    nrxHeroSkill.hid = AP.STR(dic["hero_id"]);
    result = nrxHeroSkill;
   } while (false);
   return rs;
  }

  public bool armorOpration(string opration, out string err, params object[] ss)
  {
   bool mybool = false;
   do
   {
    object result;
    if (!sendGlobalCommand1("armorCmd", opration, out result, out err, ss))
     break;
    object[] ary = result as object[];
    // On success, err carries the first response element as text.
    if (ary != null && ary.Length > 0)
     err = AP.STR(ary[0]);
    mybool = true;
   } while (false);
   return mybool;
  }
  #endregion
 }
}

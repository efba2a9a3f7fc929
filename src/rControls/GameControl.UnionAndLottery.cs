/*
 * Wraps remote calls to the game server's CrossbowService and IndexService for union rewards,
 * union membership and battle reports, lottery status and multi-draws, and the hero list. Each
 * method passes a service name, method name and arguments to sendGlobalCommand1. It then reads the
 * returned object array by fixed positions and pulls fields out of ASObject entries through the AP
 * converters. Each method reports success as a bool and passes text back through err, which on
 * some successful calls holds the result rather than an error. No state is shared between the
 * methods beyond the GameControl instance whose sendGlobalCommand1 they all use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Resources;
using System.Collections.Concurrent;
using FluorineFx;
using FluorineFx.AMF3;
using FluorineFx.Messaging.Messages;
using DraneTro.rObjects;
using DraneTro.rConfigs;
using System.Runtime.CompilerServices;
namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl // 主要引擎 自定义用户控件
    {
    #region unionInfo工会
    [MethodImpl(MethodImplOptions.NoInlining)] //工会奖励 getUnionReward
    bool getUnionReward(int unionid,out String err)
        {
            object res; object[] resArr;
            // The union id is sent as its decimal text rather than as a number. A successful reply
            // must be a two-element array, and its second element is returned through err, so err
            // carries the reward text when true is returned.
            if(sendGlobalCommand1("CrossbowService","getUnionReward",out res,out err,unionid.ToString()))
            {
                resArr = res as object[];
                if(resArr != null && resArr.Length == 2)
                {
                    err = AP.STR(resArr[1]);
                    return true;
                }
                // A reply of any other shape gives false, leaving err as sendGlobalCommand1 set
                // it.
                return false;
            }
            return false;
        }
    [MethodImpl(MethodImplOptions.NoInlining)] //工会 loadUnionInfo
        bool loadUnionInfo(out int unionid,out String unionname, out String err)
        {
            // The out values are set before the call, so callers get 0 and an empty name on every
            // false return.
            unionid = 0;
            unionname = "";
            object res = null;
            try
            {
                if (sendGlobalCommand1("CrossbowService", "getUserUnion", out res, out err))
                {
                    object[] resArr = res as object[];
                    // The union record sits at index 1. A one-element reply fails without touching
                    // err, while a present entry that is not an ASObject gets the not-found
                    // message.
                    if (resArr != null && resArr.Length > 1)
                    {
                        ASObject unionInfo = resArr[1] as ASObject;
                        if (unionInfo != null)
                        {
                            unionid = AP.INT(unionInfo["unionid"]);
                            unionname = AP.STR(unionInfo["name"]);
                            return true;
                        }
                        err = "未找到相关数据";
                        return false;
                    }
                    return false;
                }
            }
            catch (Exception err2)
            {
                // Exceptions from the call or from the AP conversions become a false result
                // carrying the exception message.
                err = err2.Message;
                return false;
            }
            return false;
        }
    [MethodImpl(MethodImplOptions.NoInlining)] //工会战报 getUnionReport
        bool getUnionReport(int indexNo, out List<unionEnemyReport> EnemyRs, out String err)
        {
            object res = null; object[] resArr; object[] enemyReports;
            unionEnemyReport rUr; ASObject erObj;
            // The list is created up front, so callers get an empty, non-null list on every false
            // return.
            EnemyRs = new List<unionEnemyReport>();
            try
            {
                if (sendGlobalCommand1("CrossbowService", "getUnionReport", out res, out err,indexNo,0))
                {
                    resArr = res as object[];
                    // Reports are read from index 3, so fewer than four elements is a failure.
                    // When index 3 is not an array, the method still returns true with an empty
                    // list.
                    if (resArr != null && resArr.Length >= 4)
                    {
                        enemyReports = resArr[3] as object[];
                        if (enemyReports != null)
                        {
                            for (int i = 0; i < enemyReports.Length; i++)
                            {
                                erObj = enemyReports[i] as ASObject;
                                // Entries that are not ASObject are skipped, so the list can be
                                // shorter than the reply array.
                                if (erObj == null) continue;
                                rUr = new unionEnemyReport();
                                rUr.enemy = AP.STR(erObj["name"]);
                                rUr.type = AP.INT(erObj["type"]);
                                rUr.id = AP.INT(erObj["unionid"]);
                                // The time field is read as a long, not an int.
                                rUr.time = AP.LONG(erObj["time"]);
                                rUr.description = AP.STR(erObj["description"]);
                                EnemyRs.Add(rUr);
                            }
                        }
                    }
                    else
                    {
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception err2) 
            {
                err = err2.Message;
                return false;
            }
            return false;
        }
        #endregion

    #region rDrama
    [MethodImpl(MethodImplOptions.NoInlining)] //剧情 getInitLotteryInfo
        bool getInitLotteryInfo(out String err, out int haveUsered)
        {
            bool res = sendGlobalCommand1("CrossbowService", "getLotteryInit", out object res2, out err);
            if(res)
            {
                object[] resArr = res2 as object[];
                // Only element 0 is read, but at least three elements are required. A short reply
                // replaces err with a retry message and sets haveUsered to 999.
                if(resArr != null && resArr.Length >= 3)
                {
                    haveUsered = AP.INT(resArr[0]);
                }
                else
                {
                    err = "遇到连接错误，请点击确定重试";
                    haveUsered = 999;
                    return false;
                }
            }
            else
            {
                // When the call itself fails, haveUsered is still assigned 999 because out
                // parameters must be set. In that case err keeps the text from sendGlobalCommand1.
                haveUsered = 999;
                return false;
            }
            return true;
        }


    [MethodImpl(MethodImplOptions.NoInlining)] //剧情 startLotteryMul
    bool startLotteryMul(int tcount, out String err)
        {
            object res;
            // tcount is the only call argument. The reply is walked as resArr[1][0][0], and only
            // that first item's name is handed back.
            if(sendGlobalCommand1("CrossbowService", "lotteryForTenWithPoint", out res, out err,tcount))
            {
                object[] resArr = res as object[];
                if (resArr != null && resArr.Length >= 2)
                {
                    object[] resArr2 = resArr[1] as object[];
                    // A missing or empty array at any of the three levels yields the same retry
                    // message in err.
                    if (resArr2 == null || resArr2.Length < 1)
                    {
                        err = "遇到连接错误，请点击确定重试";
                        return false;
                    }
                    else
                    {
                        object[] resArr3 = resArr2[0] as object[];
                        if (resArr3 == null || resArr3.Length < 1)
                        {
                            err = "遇到连接错误，请点击确定重试";
                            return false;
                        }
                        else
                        {
                            ASObject item2 = resArr3[0] as ASObject;
                            if (item2 != null)
                            {
                                // On success err holds the drawn item's name, not an error.
                                err = AP.STR(item2["name"]);
                                return true;
                            }
                            else
                            {
                                err = "未找到相关数据";
                                return false;
                            }
                        }
                    }
                }
                else
                {
                    err = "遇到连接错误，请点击确定重试";
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

    [MethodImpl(MethodImplOptions.NoInlining)] //获取 getAllHeroByUid
        bool getAllHeroByUid(string herdName,out List<rxHero1> list, out String err)
        {
            object res;
            list = new List<rxHero1>();
            err = "";
            // An empty ArrayList and 1 are the call arguments. Regular heroes are expected as an
            // array at index 0, and one extra hero at index 2.
            if (sendGlobalCommand1("IndexService", "getAllHeroByUid", out res, out err, new ArrayList(), 1))
            {
                object[] resArr = res as object[];
                object[] resArr2;
                if (resArr != null && resArr.Length > 0)
                {
                    resArr2 = resArr[0] as object[];
                    ASObject heroObj;
                    rxHero1 rHro1;
                    // A null or non-array index 0 just yields no regular heroes. Entries that are
                    // not ASObject are skipped.
                    for (int i = 0; resArr2 != null && i < resArr2.Length; i++)
                    {
                        heroObj = resArr2[i] as ASObject;
                        if (heroObj == null) continue;
                        rHro1 = new rxHero1();
                        rHro1.id = AP.INT(heroObj["id"]);
                        rHro1.hname = AP.STR(heroObj["name"]);
                        rHro1.level = AP.INT(heroObj["level"]);
                        rHro1.command_base = AP.INT(heroObj["command_base"]);
                        rHro1.command_add = AP.INT(heroObj["command_add"]);
                        rHro1.bravery_base = AP.INT(heroObj["bravery_base"]);
                        rHro1.bravery_add = AP.INT(heroObj["bravery_add"]);
                        rHro1.wisdom_add = AP.INT(heroObj["wisdom_add"]);
                        list.Add(rHro1);
                    }
                    // A reply of one or two elements still succeeds, carrying only the index 0
                    // heroes.
                    if (resArr.Length < 3) return true;
                    heroObj = resArr[2] as ASObject; // 君主
                    if (heroObj == null) return true;
                    rHro1 = new rxHero1();
                    rHro1.id = AP.INT(heroObj["id"]);
                    rHro1.hname = AP.STR(heroObj["name"]);
                    rHro1.level = AP.INT(heroObj["level"]);
                    rHro1.command_base = AP.INT(heroObj["command_base"]);
                    rHro1.command_add = AP.INT(heroObj["command_add"]);
                    rHro1.bravery_base = AP.INT(heroObj["bravery_base"]);
                    rHro1.bravery_add = AP.INT(heroObj["bravery_add"]);
                    rHro1.wisdom_add = AP.INT(heroObj["wisdom_add"]);
                    // The index 2 hero is appended last and marked with king = 1, which is the
                    // only field that sets it apart from the regular entries.
                    rHro1.king = 1;
                    list.Add(rHro1);
                    return true;
                }
                // An empty or non-array reply is a failure, and err keeps the text from
                // sendGlobalCommand1.
                return false;
            }
            else
            {
                return false;
            }
        }
        #endregion
    }
}

/*
 * Fixed value lists for the automation settings; a member with no explicit number takes the
 * previous member's value plus one.
 */
namespace DraneTro.rObjects
{
    enum AutoType
    {
        /// <summary>
        /// A dialog's job before it is told which one it edits.
        /// </summary>
        Unknow = 0,
        自动养兵 = 1, 自动出征, 自动内政, 自动科技, 自动建设, 招募兵将, 据点战场, 剧情战场, 自动历练,
        占领采集, 战斗指挥, 自动赤壁, 自动强化, 报警设置, 任务设置, 烽火征途, 快速过关
    }

    enum aWtype { 城池 = 0, 平地, 荒漠, 森林, 草原, 山地, 湖泊, 沼泽 }
    enum aPriority { 低 = 0, 中, 高 }
    enum aBuild
    {
        农田 = 1, 伐木场, 采石场, 铁矿, 民房, 官府, 书院, 校场, 军营, 客栈, 招贤馆, 鸿胪寺, 市场, 铁匠铺, 工匠作坊, 马厩, 仓库, 驿站, 烽火台, 城墙
    }
    enum aPacify { 赈灾 = 0, 祈福, 祭天, 增丁 }
    enum aTechnology
    {
        种植技术 = 1, 砍伐技术, 挖掘技术, 冶炼技术, 制造技术, 统帅能力, 侦察技巧, 练兵技巧, 战斗技巧, 防护技巧, 负重技术,
        行军技巧, 驾驭技巧, 抛射技巧, 储存技术, 医疗技巧, 建筑技术, 城防技术, 维修技术, 抢掠技巧, 打造技巧, 驯马技巧,
        合成技巧, 研究技巧, 商贾之利, 车轮技术, 攻城战法, 补给技巧
    }
    enum aSoldierAttack { 前进 = 1, 防御 = 2, 后退 }
    enum aSoldier
    {
        民夫 = 1, 义兵, 斥候, 长枪兵, 刀盾兵, 弓箭兵, 轻骑兵, 铁骑兵, 辎重车, 床弩, 冲车, 投石车,
        /// <summary>
        /// Numbering restarts at 45, so 南蛮象兵 is 46 and 藤甲兵 is 50, and values 13 to 44 match no
        /// member.
        /// </summary>
        西凉铁骑 = 45, 南蛮象兵, 青州兵, 虎豹骑, 突骑兵, 藤甲兵
    }
    /// <summary>
    /// 无 is -1 so that 黄金 keeps value 0 and its own name when printed.
    /// </summary>
    enum aLargess { 黄金 = 0, 珍珠, 珊瑚, 琉璃, 琥珀, 玛瑙, 水晶, 翡翠, 玉石, 夜明珠, 无 = -1 }
    enum aStayState { 驻军 = 4, 采集 }
    enum aGetOut { 运输 = 0, 派遣, 侦查, 掠夺, 占领, 征战, 进军 }
    enum gameType { rxsg, xrxsg, rxsg2, rxsgfast, rxsg1 }
    enum aTroopStartType { 运输 = 0, 派遣, 侦查, 掠夺, 占领 }
    /// <summary>
    /// 主将 jumps to 7 and 历练 to 10, so the values 6 and 9 have no name.
    /// </summary>
    enum aHeroState { 空闲 = 0, 城守, 出征, 战斗, 驻守, 俘虏, 主将 = 7, 军师, 历练 = 10 }

    /// <summary>
    /// How a troop's automatic target choice goes on (TroopDetail.autoWild): 0 keeps a fixed target
    /// list and switches the troop off when none is left, 1 scans again on a timer, 2 takes its
    /// targets from the task list.
    /// </summary>
    enum autoWildType { 出战后取消 = 0, 行军后30秒, 占领世界城池 }

    /// <summary>
    /// rxsWild.type of a map square; 0 is a city, as in aWtype.
    /// </summary>
    enum wildType { WORLD_CITY = 0 }

    /// <summary>
    /// A field's type as the server numbers it (ItemCityFiled.type); callers cast the numbers.
    /// </summary>
    enum FieldType { }

    /// <summary>
    /// Who holds a city's field; other holders are cast from their numbers.
    /// </summary>
    enum CityFiledType { Self = 0 }

    /// <summary>
    /// The city command index sent by sendCityCommand.
    /// </summary>
    enum Rx_CityCommand { HEROIVIEW = 1, ARMYINIT = 2 }

    /// <summary>
    /// A user city's rank (rxcityi.type); 0 is an ordinary city.
    /// </summary>
    enum aPosation { 普通 = 0 }
}

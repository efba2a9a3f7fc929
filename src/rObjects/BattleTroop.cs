/*
 * Holds the data for one marching troop: its owner, origin and target city, task and state,
 * timing, load, battle references, the names shown for it, and the flags that decide private chat
 * and whether it may be attacked.
 */
namespace DraneTro.rObjects
{
    class BattleTroop
    {
        public int id;
        public int uid;//用户id
        public int cid;//城池
        public int hid;
        public int targetcid;
        public int task;
        public int state;
        /// <summary>
        /// The three times are plain ints and are not related to each other here, so no check ties
        /// endtime to starttime plus pathtime.
        /// </summary>
        public int starttime;//出发时间
        public int pathtime;//路程时间
        public int endtime; //结束时间
        public int noback;//无返回次数
        /// <summary>
        /// The soldier count is kept as raw text, and this class never parses it.
        /// </summary>
        public string soldiers;//士兵数量
        public int resource;//资源数量
        public int battleid;//战绩id
        public int people;
        public int fooduse;
        public int lastrun;
        public int lastlock;
        public int lastTempt;
        public int lastacc;
        public int battlefieldid;//战场ID
        public int startcid;
        public int battleunionid;
        public int targettroopid;
        public string drop;
        public int rate;
        public int bid;
        public int arrive_time;
        public int ulimit;                  //用户等级限制
        public string name;                 //用户名
        public string union;                //用户部落
        public string hero;                 //将领名
        public int can_chat;                //双方都1时，才能私聊
        public int enable_chat;             //自己部队的私聊开关
        public int no_attack;               //不能攻击，粮草押运时，所有部队不能再攻击分配的部队
        public int level;                   //将领等级
    }
}

/*
 * Holds one hostile troop movement as public fields filled elsewhere, mostly integer ids, cities
 * and times, and turns it into a one-line text through ToString, which relies on AP helpers to
 * render city positions, the soldier string and timestamps.
 */
using System;

namespace DraneTro.rObjects
{
    class EnemyTroop
    {
        public int id;
        public int uid;
        public int cid;
        public int hid;
        public int targetcid;
        public int task;

        public int state;

        public int starttime;
        public int pathtime;
        public int endtime;
        public int noback;

        public string soldiers;
        public string resource;

        public int battleid;
        public int people;
        public int fooduse;

        public int lastrun;
        public int lastlock;
        public int lastTempt;

        public int lastacc;

        public int battlefieldid;
        public int startcid;

        public int battleunionid;
        public int targettroopid;

        public string drop;
        public int rate;

        public int bid;

        public int arrive_time;
        public int ulimit;
        public int targetownercid;
        public string targetcity;
        public int wtype;

        public int userid;
        public string soldier;


        public int viewLevel;
        public string enemyuser;
        public string origincity;

        public override string ToString()
        {
            // Task is cast to aGetOut first, so that type's own text is printed rather than the
            // bare number; the timing part prints the formatted endtime, a dash, then starttime,
            // and state 0 gives the departed label while any other value gives the returning
            // label. The start place is shown with the enemy's name, the target place with the
            // target city's name.
            String result = String.Format("任务：{0} 出发地：{1}<{3}> 目标地：{5}<{6}> 部队：{4} {7}-{8} 状态：{9}", (aGetOut)task,
                AP.GetCityPosPad(this.cid), this.origincity, this.enemyuser,
                AP.GetSoliderStr(this.soldiers),
                AP.GetCityPosPad(this.targetcid),
                this.targetcity,
                AP.getDateTime(this.endtime), AP.getDateTime(this.starttime),
                this.state == 0 ? "已出发" : "返程中"
             );
            return result;
        }
    }
}

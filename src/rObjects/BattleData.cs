/*
 * Battle replies: one fight's state, a battlefield's summary and its cities, a campaign stage's
 * result and a beacon-road battle's settings.
 */
namespace DraneTro.rObjects
{
    class BattleData
    {
        public int id;
        public int type;
        public int nexttime;
        public int round;
        public int attackcid;
        public int attackhid;
        public string attacksoldiers;
        public string attackpos;
        public int resistcid;
        public int resisthid;
        public string resistsoldiers;
        public string resistpos;
        public string resistdefence;
        public int wallhp;
        public int walllevel;
        public int fieldrange;
        public int state;
        public int level;
        public int attackstartcid;
        public int resiststartcid;
        public string attackname;
        public string resistname;
        public int attackuid;
        public int resistuid;
        public int attackSpeed;
        public int resistSpeed;
        public string attackhname;
        public string resisthname;

        /// <summary>
        /// One unit on the battle grid.
        /// </summary>
        internal class BattleSoilder
        {
            public int count;
            public int distance;
            public int ap;
        }
    }

    class BattleInfoState
    {
        public int bid;
        public string name;
        public int state;
        public int type;
        public int maxpeople;
        public int in_cross_battle;
        public int endtime;
        public int winner;
        public int honour;
        public int createuid;
        public int level;
        public int starttime;
        public int battlefieldid;
        public int unionid;
    }

    class BattleCity
    {
        public int cid;
        public string name;
        public int flag;
        public string flagchar;
        public int drop;
        public int uid;
        public int xy;
        public int rate;
        public int unionid;
        public int ownerunionid;
        public int winpoint;
        public int losepoint;
        public int image;
        public int battlefieldid;
        public string hasuser;
        public string nextxy;
        public string reinforce_soldiers;
        public int can_quest;
    }

    class campaignResult
    {
        public int winer;
        public int totalNum;
        public int endflag;
        public string reward;
        public int rewardcount;
        public int normal;
        public int special;
        public int toolCount;
    }

    class FenghuoBattleinfo
    {
        public int id;
        public string name;
        public int pCnt;
        public string guide;
        public string passReward;
        public int preGid;
        public int open;
    }
}

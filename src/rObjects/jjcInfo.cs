/*
 * The arena: the player's standing and one listed opponent.
 */
namespace DraneTro.rObjects
{
    class jjcInfo
    {
        public int maxwin;
        public int maxrank;
        public int next_challenge_time;
        public int next_refresh_time;
        public int count;
        public int uid;
        public int rank;
        public int leavingtime;
        public int curwin;
    }

    class jjcEnemy
    {
        public int rank;
        public int uid;
        public int rewardid;
        public int count;
        public int level;
        public int endtime;
        public int getRewardTime;
        public string username;
        public string rewardname;
        public int base1;
        public int kingLevel;
        public int canGetRewardCount;
        public int localUid;
        public int corssUid;
        public string servername;
    }
}

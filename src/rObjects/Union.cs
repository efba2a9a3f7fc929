/*
 * Alliance replies: a building of the alliance's chief city, a good of its store, and a report of
 * an enemy action against it.
 */
namespace DraneTro.rObjects
{
    class unionBuild
    {
        public int bid;
        public string name;
        public int level;
        public int num;
        public int nextnum;
        public int open;
        public int bao;
    }

    class unionGoods
    {
        public int gid;
        public string name;
        public int level;
        public string intro;
        public int price;
    }

    class unionEnemyReport
    {
        public string enemy;
        public int type;
        public int id;
        public long time;
        public string description;

        /// <summary>
        /// The enemy's name, cut from the front of description by the report filter.
        /// </summary>
        public string enemyUser;
    }
}

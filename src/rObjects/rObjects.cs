/*
 * Plain data holders for a game helper: troop movements, soldier counts, inventory goods, hero
 * formation slots and recruitment queue entries. The classes do not reference each other and have
 * no validation. Only goods adds behaviour, a ToString that builds a one-line inventory display.
 */
namespace DraneTro.rObjects
{
    /// <summary>
    /// Holds one troop movement as flat public fields that start at zero or null. The soldiers,
    /// resource and drop fields are kept as raw strings and are not parsed in this class.
    /// </summary>
    class rxTroop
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

        public string fromcity;
        public string soldier;
        public string targetcity;

        public int userid;

        public int inBattleNet;
    }

    /// <summary>
    /// Pairs a soldier type id with a count. The properties only read and write their backing
    /// fields, so nothing checks the range of count.
    /// </summary>
    class rxSoldier
    {
        public rxSoldier()
        {
        }
        private int sid_;
        public int sid
        {
            get { return sid_; }
            set { sid_ = value; }
        }
        private int count_;
        public int count
        {
            get { return count_; }
            set { count_ = value; }
        }
    }

    class goods
    {
        public int gid;
        public int count;
        public string name;
        public int inuse;
        public int group;

        /// <summary>
        /// Maps group to a category label, then formats name, label and count into one display
        /// line.
        /// </summary>
        public override string ToString()
        {
            string usage = "";
            switch (group)
            { 
                case 0:
                    usage = "战略";
                    break;
                case 1:
                    usage = "道具";
                    break;
                case 2:
                    usage = "材料";
                    break;
                case 3:
                    usage = "礼包";
                    break;
                case 4:
                    usage = "效能";
                    break;
                // Codes 5 and 127 share one label. Any other unlisted code, including negative
                // ones, falls to default and leaves the category blank.
                case 5:
                case 127:
                    usage = "特殊";
                    break;
                default:
                    usage = "";
                    break;
            }

            // Before formatting, name is passed to PublicClass.PadRightEx with width 10 and a
            // space character.
            string strTMP = string.Format("[名称:{0}]  分类:{1}  [数量:{2}]", PublicClass.PadRightEx(this.name, 10, ' '), usage, this.count);
            return strTMP;
        }
    }

	/// <summary>
	/// Records a hero's grid cell, posX and posY, inside a named formation of type phalanxType.
	/// </summary>
	class FenghuoArmHero
    {
		public int gid;
		public int pid;
		public int posX;
		public int posY;
		public string phalanxName;
		public int phalanxType;		
	}

    /// <summary>
    /// One recruitment queue entry holding soldier type, name, count, state and time_left, with no
    /// logic of its own.
    /// </summary>
    class ArmyDraftState
    {
        public int qid;
        public int sid;
        public string sname;
        public int count;
        public int state;
        public int time_left;
        public int accmark;
    }
}

/*
 * Holds planned troop operations, stationed troops, mail and map city fields. WarOpration is built
 * from text by Trypares and written back out in two ways: as an aligned display line, or as
 * comma-separated records that include distance only when it is nonzero.
 */
namespace DraneTro.rObjects
{
    partial class WarOpration
    {
        public int row; // 操作对象行号
        public int sid; // 操作对象 士兵
        public int type; //操作编号
        public int tsid; // 目标城池
        public int priority;
        public int distance=0;

        /// <summary>
        /// Reads the record ToFormatString and ToFormatString1 write: row, sid, type, tsid and
        /// priority, then distance when there is a sixth field. Padding spaces are ignored; any
        /// other count of fields, or a field that is not a number, throws.
        /// </summary>
        public WarOpration(string formatStr)
        {
            string[] parts = formatStr.Split(',');
            if (parts.Length != 5 && parts.Length != 6)
            {
                throw new System.FormatException(formatStr);
            }
            row = int.Parse(parts[0].Trim());
            sid = int.Parse(parts[1].Trim());
            type = int.Parse(parts[2].Trim());
            tsid = int.Parse(parts[3].Trim());
            priority = int.Parse(parts[4].Trim());
            if (parts.Length == 6)
            {
                distance = int.Parse(parts[5].Trim());
            }
        }
        /// <summary>
        /// Any exception is caught and reported as false with wo set to null. That covers the
        /// string cast of a non-string argument and anything thrown by the string constructor.
        /// </summary>
        public static bool Trypares(object formatStr, out WarOpration wo) 
        {
            try
            {
                wo = new WarOpration((string)formatStr);
                return true;
            }
            catch
            {
                wo = null;
                return false;
            }
        }

        public override string ToString()
        {
            string tsname = null;
            // Target ids 0, 15 and 18 get fixed labels, and 0 shows as a single space. Any other
            // id is shown as its aSoldier enum name, or as the plain number if the enum has no
            // such value.
            switch (tsid)
            {
                case 0: 
                    tsname =" ";
                    break;
                case 15: 
                    tsname = "丹红";
                    break;
                case 18: 
                    tsname = "鹏昊";
                    break;
                default:
                    tsname = ((aSoldier)tsid).ToString();
                    break;
            }

            tsname = PublicClass.PadRightEx(tsname, 8, ' ');

            // The columns are joined with no separators, so only padding keeps them lined up. For
            // example, row 3 becomes "3 ", and a distance of 120 adds "  距离:120" at the end.
            return string.Format("{0}{1}{2}{3}{4}{5}",
                row.ToString().PadRight(2, ' '),
                PublicClass.PadRightEx(((aSoldier)sid).ToString(), 8, ' '),
                (aSoldierAttack)type,
                tsname,
                (aPriority)priority,
                distance==0?"":"  距离:"+distance.ToString());
        }

        /// <summary>
        /// This is the compact record. Row 3, sid 5, type 2, tsid 15 and priority 1 give
        /// "3,5,2,15,1", and a distance of 40 adds ",40", so a reader must accept five or six
        /// fields.
        /// </summary>
        public string ToFormatString1()
        {
            return string.Format("{0},{1},{2},{3},{4}{5}",row,sid,type,tsid,priority,distance==0?"":","+distance.ToString());
        }

        public string ToFormatString()
        {
            // These are the same fields, with each of the first five padded on the right to two
            // characters, as in "3 ,5 ,2 ,15,1 ". Longer numbers are kept whole, not cut.
            return string.Format("{0},{1},{2},{3},{4}{5}", row.ToString().PadRight(2,' '), sid.ToString().PadRight(2,' '), type.ToString().PadRight(2,' '), tsid.ToString().PadRight(2,' '), priority.ToString().PadRight(2,' '),distance==0?"":","+distance.ToString());
        }
    }
    class StayTroop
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

        public string origincity;
        public int userid;

        public string soldier;

    }
    class Mail
    {
        public int mid;
         public string fromname;
        public int contentid;
         public string title;
        public int read;
      public int posttime;
    }
     class ItemCityFiled
    {

       public int wid;
  public int type;
 public int ownercid;
    public     int state;
 public    int level;
   public   int maxlevel;
    public   int updatetime;
    public   int province;

    public   int jun;
    public   int troopid;

        /// <summary>
        /// The field's type as a FieldType value.
        /// </summary>
        public FieldType fType
        {
            get { return (FieldType)type; }
        }

        public CityFiledType yType;

        public override string ToString()
        {
            return  string.Format("{0} {1}  {2}  {3}",AP.GetCityPos(AP.wid2cid( wid )),troopid,level,province);
        }

    }
}

/*
 * Map lookups: a world city with its owner (cx/cif), a map square with its owner (gai/gif), and a
 * square's coordinates.
 */
namespace DraneTro.rObjects
{
    class CityInfo
    {
        public int cid;
        public int citytype;
        public int is_special;
        public int provinceId;
        public string cityname;
        public int uid;
        public string username;
        public string passport;
        public string unionname;
        public string prestige;
        public int userstate;
        public int flag;

        public CityInfo()
        {
        }

        public CityInfo(int cid, string cityname)
        {
            this.cid = cid;
            this.cityname = cityname;
        }
    }

    class FieldInfo
    {
        public int wid;
        public int type;
        public int ownercid;
        public int province;
        public int level;
        public int uid;
        public string cityname;
        public string username;
        public int prestige;
        public int union_id;
        public string unionname;
    }

    class ItemWorldField
    {
        public int x;
        public int y;
    }
}

/*
 * Holds the settings for sending troops to help another player. CloneSelf builds a new instance
 * and copies every field from the source, so the copy can be edited without changing the original.
 */
using DraneTro.Command;
using System.Web;
using FluorineFx;
using System.Windows.Forms;

namespace DraneTro.rConfigs
{
    class OnKeyHelpUserTroop
    {
        /// <summary>
        /// Fields are copied one by one, so a field added to the class stays at its default in the
        /// copy unless it is also copied here.
        /// </summary>
        public static OnKeyHelpUserTroop CloneSelf(OnKeyHelpUserTroop src)
        {
            OnKeyHelpUserTroop dst = new OnKeyHelpUserTroop();

            dst.troopcid = src.troopcid;
            dst.troopPerCity = src.troopPerCity;
            dst.startTime = src.startTime;
            dst.totletroops = src.totletroops;
            dst.beforeScoend = src.beforeScoend;
            dst.sid = src.sid;

            dst.oneTroopPerDay = src.oneTroopPerDay;
            dst.allhoursUser = src.allhoursUser;
            dst.first20Troop = src.first20Troop;

            return dst;
        }
        public int troopcid;//兵营
        public int troopPerCity;       //每个城池捐的兵

        public int startTime;
        public int totletroops;   //总计要送的兵
        public int beforeScoend;  //提前送的时间
        public int sid;           //送2次兵

        public bool oneTroopPerDay = false;

        public bool allhoursUser = false;  //每轮次都送

        public bool first20Troop; //首号20万兵 
    }
}

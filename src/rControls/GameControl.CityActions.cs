/*
 * Drives a city's actions by sending named commands to the game server through sendDialogCommand
 * and sendGlobalCommand1, then checking the replies. Building work, troop recall and pacifying
 * each go out as a single global command. Troop dispatch and research first find a specific
 * building in the rxCity. They address it by its bid and a packed position. Research runs in
 * steps: startUpgradeTechnic reads the aBuild.书院 dialog, picks one technology and starts it
 * through upgradeTechnic, and may then pass the remaining time to fastTechnic, which spends goods
 * chosen by that time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FluorineFx;
using ICSharpCode.SharpZipLib.Zip;
using DraneTro;
using DraneTro.rConfigs;
using DraneTro.rObjects;
using SharpPcap;
using SharpPcap.Packets;
namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// Looks up the city's aBuild.校场 building and sends its dialog command with mylist as the
        /// arguments. Success needs a reply that passes AP.IsCommandDialog and a payload array of
        /// exactly one element. A missing building returns false with err set from AP.Enc(38646).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool StartTroop(rObjects.rxCity rxc, ArrayList mylist, out string err)
        {
            rObjects.rxBuild build;
            object data;
            object data2;
            object[] array;
            int x, y, cid, bid;
            err = "";
            build = rxc.GetBuild(rObjects.aBuild.校场);
            if (build == null)
            {
                err = AP.Enc(38646);
                return false;
            }
            // The position is packed as Y * 10 + X, so a building at X = 3, Y = 2 is sent as 23.
            data = sendDialogCommand(AP.Enc(38656), build.bid, build.Y * 10 + build.X, mylist, 6, true, rxc.cid);
            x = 0;
            y = 0;
            cid = 0;
            bid = 0;
            data2 = null;
            if (!AP.IsCommandDialog(data, out x, out y, out cid, out bid, out data2, out err))
                return false;
            array = data2 as object[];
            // A null or wrong-length payload fails without setting err here, so err holds whatever
            // AP.IsCommandDialog left in it.
            if (array == null || array.Length != 1)
                return false;
            return true;
        }

        /// <summary>
        /// Recalls one troop by id. The result is the command's own success flag, and no error text
        /// is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool callBackTroop(int troopid)
        {
            bool flag;
            flag = sendGlobalCommand1(AP.Enc(37060), AP.Enc(37674), troopid);
            return flag;
        }

        /// <summary>
        /// Starts a building at (x, y). bid &gt; 4 is sent as a bool, so bid 5 gives true and bid 4
        /// gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool startCreateBuilding(int x, int y, int cid, int bid, out string err)
        {
            object data;
            bool flag;
            data = null;
            flag = sendGlobalCommand1(AP.Enc(37846), AP.Enc(38680), out data, out err, cid, bid > 4, x, y, bid);
            return flag;
        }

        /// <summary>
        /// Sends the same command names and argument order as startCreateBuilding. err is cleared
        /// first, but the call's out parameter then overwrites it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool startUpgradeBuilding(int x, int y, int vcid, int vbid, out string err)
        {
            object data;
            bool flag2;
            err = "";
            data = null;
            flag2 = sendGlobalCommand1(AP.Enc(37846), AP.Enc(38680), out data, out err, vcid, vbid > 4, x, y, vbid);
            return flag2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool startDestroyBuilding(int x, int y, int cid, int bid, out string err)
        {
            bool flag;
            object data;
            data = null;
            // Unlike create and upgrade, the bid > 4 flag goes as an int (1 or 0), under a
            // different command name.
            flag = sendGlobalCommand1(AP.Enc(37846), AP.Enc(38724), out data, out err, cid, bid > 4 ? 1 : 0, x, y, bid);
            return flag;
        }

        /// <summary>
        /// Starts at most one research and returns true on the first technology the server accepts.
        /// It holds city.Synroot for the whole exchange, so other locked work on the same city
        /// waits until the dialog is read and the upgrade is sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool startUpgradeTechnic(rObjects.rxCity city, List<ConfigTechnology.ItemTechnology> teclist, bool autlfast)
        {
            if (city == null)
                return false;
            lock (city.Synroot)
            {
                rObjects.rxBuild build = city.GetBuild(DraneTro.rObjects.aBuild.书院);
                if (build == null)
                {
                    return false;
                }
                object data = sendDialogCommand(AP.Enc(38768), build.bid, build.Y * 10 + build.X, new ArrayList() { 1, build.X, build.Y, build.bid }, 0, false, city.cid);
                string err = "";
                int X = 0;
                int Y = 0;
                int cid = 0;
                int bid = 0;
                object data2 = null;
                if (!AP.IsCommandDialog(data, out X, out Y, out cid, out bid, out data2, out err))
                {
                    threadShow(Command.MessageType.Error, err);
                    return false;
                }
                object[] item = data2 as object[];
                // The payload must have exactly three parts. Its third part holds the technology
                // list at index 0 and, when it has more than two entries, an in-progress item at
                // index 2.
                if (item == null || item.Length != 3)
                {
                    return false;
                }
                object[] data3 = item[2] as object[];
                if (data3 == null || data3.Length < 2)
                {
                    return false;
                }
                object[] item2 = data3[0] as object[];
                List<rObjects.rxTechnology1> rteclist = new List<rObjects.rxTechnology1>();
                foreach (object item4 in item2)
                {
                    ASObject aSObject = item4 as ASObject;
                    if ((object)aSObject == null)
                    {
                        continue;
                    }
                    rObjects.rxTechnology1 item3 = new rObjects.rxTechnology1(AP.INT(aSObject[AP.Enc(31850)]), AP.STR(aSObject[AP.Enc(38802)]), AP.INT(aSObject[AP.Enc(33956)]), AP.INT(aSObject[AP.Enc(35996)]), AP.BIT(aSObject[AP.Enc(38816)]))
                    {
                        upgrade_time = AP.STR(aSObject[AP.Enc(38842)])
                    };
                    rteclist.Add(item3);
                }
                // Keeps the configured technologies that the server lists below their target
                // level. They are ordered by highest minlevel first, then by lowest current level,
                // so of two with equal minlevel at levels 2 and 5, level 2 is tried first. The
                // query is lazy and runs in the foreach below, after any xrxsg speed-up.
                var enumerable = from i in teclist
                                 where rteclist.Exists(v => v.tid == i.techid && v.alevel < i.level)
                                 orderby i.minlevel descending, rteclist.Find(v => v.tid == i.techid).alevel
                                 select i;
                // In xrxsg the speed-up uses the time and id fields of the first in-progress
                // entry, before anything new is tried.
                if (autlfast && gt == gameType.xrxsg && data3.Length > 2)
                {
                    object[] source = data3[2] as object[];
                    if (source.Length > 0)
                    {
                        ASObject aSObject2 = source[0] as ASObject;
                        fastTechnic(city.cid, new rObjects.rxTechnology1
                        {
                            tecName = AP.Enc(38890)
                        }, build, AP.STR(aSObject2[AP.Enc(38870)]), AP.INT(aSObject2[AP.Enc(6916)]));
                    }
                }
                foreach (ConfigTechnology.ItemTechnology t in enumerable)
                {
                    if (upgradeTechnic(build, t.techid))
                    {
                        rObjects.rxTechnology1 rxTechnology4 = rteclist.Find(delegate (rObjects.rxTechnology1 v)
                        {
                            return v.tid == t.techid;
                        });
                        if (rxTechnology4 != null)
                        {
                            threadShow(Command.MessageType.Success, string.Format(AP.Enc(38902), t.techname, rxTechnology4.alevel, rxTechnology4.alevel + 1));
                            // In rxsg the speed-up happens only after a new research starts, using
                            // the upgrade_time read before the upgrade.
                            if (autlfast && gt == gameType.rxsg)
                            {
                                fastTechnic(city.cid, rxTechnology4, build, rxTechnology4.upgrade_time, build.bid);
                            }
                        }
                        // Returns true even when the accepted technology is missing from rteclist;
                        // in that case no message or speed-up follows.
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Sends the upgrade for one technology id to building b and reports only whether the reply
        /// passes AP.IsCommandDialog. The error text is dropped.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool upgradeTechnic(rObjects.rxBuild b, int tid)
        {
            object data;
            bool flag;
            data = sendDialogCommand(AP.Enc(38962), b.bid, b.Y * 10 + b.X, new ArrayList { tid }, 0, false, b.cid);
            string err = "";
            int X = 0;
            int Y = 0;
            int cid = 0;
            int bid = 0;
            object data2 = null;
            flag = AP.IsCommandDialog(data, out X, out Y, out cid, out bid, out data2, out err);
            if (flag)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Spends goods on building b, choosing the item type by remaining time. timeleft is
        /// parsed, divided by 60 and rounded up. For example, "125" gives 3, which falls in the
        /// under-15 band and uses type 8. Unparseable or non-positive time does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fastTechnic(int citycid, rObjects.rxTechnology1 rxt, rObjects.rxBuild b, string timeleft, int fastobjectId)
        {
            string err = "";
            int time;
            double d;
            bool flag;
            if (gt == rObjects.gameType.rxsg)
            {
                // In rxsg the goods always target the building's bid, ignoring the id the caller
                // passed.
                fastobjectId = b.bid;
            }
            time = 0;
            if (!int.TryParse(timeleft, out time))
                return;
            d = time / 60d;
            time = (int)Math.Ceiling(d);
            if (time <= 0)
                return;
            if (time < 15)
            {
                flag = useTypeGoods(1, citycid, b.X, b.Y, fastobjectId, 8, out err);
                if (!flag)
                    threadShowErr(AP.Enc(39004) + rxt.tecName + AP.Enc(39020) + err);
                return;
            }
            if (time < 60)
            {
                flag = useTypeGoods(1, citycid, b.X, b.Y, fastobjectId, 65, out err);
                if (!flag)
                    threadShowErr(AP.Enc(39004) + rxt.tecName + AP.Enc(39040) + err);
                return;
            }
            if (time < 180)
            {
                flag = useTypeGoods(1, citycid, b.X, b.Y, fastobjectId, 9, out err);
                if (!flag)
                    threadShowErr(AP.Enc(39004) + rxt.tecName + AP.Enc(39060) + err);
                return;
            }
            if (time < 600)
            {
                flag = useTypeGoods(1, citycid, b.X, b.Y, fastobjectId, 66, out err);
                if (!flag)
                    threadShowErr(AP.Enc(39004) + rxt.tecName + AP.Enc(39080) + err);
                return;
            }
            // This is integer division, so 1500 becomes 25. The loop then uses one type-66 item
            // per step of 10 (at 25, 15 and 5), three in all, and stops at the first failure.
            d = time / 60;
            time = (int)Math.Floor(d);
            while (time > 0)
            {
                time -= 10;
                flag = useTypeGoods(1, citycid, b.X, b.Y, fastobjectId, 66, out err);
                if (!flag)
                {
                    threadShowErr(AP.Enc(39004) + rxt.tecName + AP.Enc(39080) + err);
                    return;
                }
            }
        }

        /// <summary>
        /// Sends the pacify command for city vcid with the aPacify value cast to int.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool pacifyPeople(int vcid, rObjects.aPacify pacity, out string err)
        {
            object data = null;
            return sendGlobalCommand1(AP.Enc(37846), AP.Enc(39102), out data, out err, vcid, (int)pacity);
        }

        /// <summary>
        /// Same as the overload above, with the error text discarded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool pacifyPeople(int vcid, rObjects.aPacify pacity)
        {
            string err = "";
            return pacifyPeople(vcid, pacity, out err);
        }

        /// <summary>
        /// Reads four production rates for city vcid. All four default to 100, so a reply that is
        /// not an array headed by an ASObject still returns true with all four at 100.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getCityProductRate(int vcid, out int a, out int b, out int c, out int d)
        {
            object data;
            bool flag;
            a = (b = (c = (d = 100)));
            data = null;
            flag = sendGlobalCommand1(AP.Enc(37846), AP.Enc(39130), out data, vcid);
            if (!flag)
                return false;
            try
            {
                object[] array = data as object[];
                if (array != null && array[0] is ASObject)
                {
                    ASObject aSObject = array[0] as ASObject;
                    a = AP.INT(aSObject[AP.Enc(39162)]);
                    b = AP.INT(aSObject[AP.Enc(39184)]);
                    c = AP.INT(aSObject[AP.Enc(39206)]);
                    d = AP.INT(aSObject[AP.Enc(39228)]);
                }
            }
            catch
            {
                // An empty array or a bad field ends here. Outputs already read keep their new
                // values, and the rest stay at 100.
                return false;
            }
            return true;
        }
    }
}

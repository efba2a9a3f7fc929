/*
 * Fetches the player's battlefield state from the game server and unpacks the reply into typed
 * objects. getUserBattleState sends one command through sendGlobalCommand1 and retries, up to
 * three calls, only while the error string equals one fixed code. It then reads slots 3 to 6 of
 * the reply array into a BattleInfoState and lists of BattleCity, BattleHeroState and BattleStart.
 * Every dictionary key is built at call time by UTF-7 decoding a short byte array. Results come
 * back through out parameters, and the method returns true only when every slot parses.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DraneTro.rObjects;
using FluorineFx;

namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// NoInlining keeps this method as its own stack frame under the JIT. Every out parameter
        /// is assigned before any return: bis starts null, the three lists start empty and err
        /// starts empty. A false result can still leave bis set and some lists partly filled, so
        /// callers should check the return value before using any of them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool getUserBattleState(out BattleInfoState bis, out List<BattleCity> citys, out List<BattleHeroState> bhs, out List<BattleStart> bss, out string err)
        {
            {
                bis = null;
            }
            citys = new List<BattleCity>();
            bss = new List<BattleStart>();
            bhs = new List<BattleHeroState>();
            err = "";
            {
                object data = null;
                // Counts down from 3, so the command is sent at most three times. If all three
                // calls fail with the retryable code, the loop ends with err still holding that
                // code, and parsing below runs on whatever data the last call set.
                for (int i = 3; i > 0; i--)
                {
                    if (sendGlobalCommand1(Encoding.UTF7.GetString(new byte[] { 0x61 }), Encoding.UTF7.GetString(new byte[] { 0x2F, 0x54, 0x64 }), out data, out err))
                    {
                        break;
                    }
                    else
                    {
                        // Any error other than the one retryable code ends the method at once,
                        // passing the sender's err through unchanged.
                        if (err != Encoding.UTF7.GetString(new byte[] { 0x2D, 0x30, 0x33, 0x44, 0x42 }))
                        {
                            return false;
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                // At least seven elements are required because slots up to index 6 are read below;
                // a null or shorter reply falls through to the final return false.
                object[] array = data as object[];
                if (array != null && array.Length >= 7)
                {
                    int cod = AP.INT(array[0]);
                    int code = AP.INT(array[1]);
                    // A zero status in slot 1 is treated as a failure and gets a fixed message at
                    // the else branch. Any nonzero value goes on to parsing.
                    if (code != 0)
                    {
                        ASObject infoobj = array[3] as ASObject;
                        // If slot 3 is not an ASObject, nothing is parsed and the method returns
                        // false with err left as the successful call set it.
                        if (infoobj != null)
                        {
                            // Each field is read by indexing the ASObject with a decoded key.
                            // ASObject is a FluorineFx string-keyed dictionary, so a key missing
                            // from the reply throws rather than yielding a default.
                            bis = new BattleInfoState();
                            bis.bid = AP.INT(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x4A, 0x34 })]);
                            bis.name = AP.STR(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x78 })]);
                            bis.state = AP.INT(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x35 })]);
                            bis.type = AP.INT(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x30 })]);
                            bis.maxpeople = AP.INT(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x4A, 0x6A })]);
                            bis.in_cross_battle = AP.INT(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x4F, 0x4E })]);
                            bis.endtime = AP.INT(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x2C })]);
                            bis.winner = AP.INT(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x6A })]);
                            bis.honour = AP.INT(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x4F, 0x2C })]);
                            bis.createuid = AP.INT(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x74 })]);
                            bis.level = AP.INT(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x42 })]);
                            bis.starttime = AP.INT(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x28 })]);
                            bis.battlefieldid = AP.INT(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x4F, 0x2A })]);
                            bis.unionid = AP.INT(infoobj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x4F, 0x64 })]);
                            // Returning false here leaves bis already filled while all three lists
                            // stay empty.
                            object[] citysarray = array[4] as object[];
                            if (citysarray == null)
                            {
                                return false;
                            }
                            // Elements that are not ASObject are skipped without error, so the
                            // city list can be shorter than the array.
                            foreach (object data1 in citysarray)
                            {
                                ASObject obj = data1 as ASObject;
                                if (obj != null)
                                {
                                    BattleCity ci = new BattleCity();
                                    // The same decoded key for unionid and battlefieldid is used
                                    // here as for the battlefield info above, so both objects
                                    // share those field names in the reply.
                                    ci.cid = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x52 })]);
                                    ci.name = AP.STR(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x78 })]);
                                    ci.flag = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x59 })]);
                                    ci.flagchar = AP.STR(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x4F, 0x30 })]);
                                    ci.drop = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x4A })]);
                                    ci.uid = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x3A })]);
                                    ci.xy = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x6C })]);
                                    ci.rate = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x5A })]);
                                    ci.unionid = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x4F, 0x64 })]);
                                    ci.ownerunionid = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x63 })]);
                                    ci.winpoint = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x70 })]);
                                    ci.losepoint = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x71 })]);
                                    ci.image = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x6D })]);
                                    ci.battlefieldid = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x4F, 0x2A })]);
                                    ci.hasuser = AP.STR(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x6A })]);
                                    ci.nextxy = AP.STR(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x69 })]);
                                    ci.reinforce_soldiers = AP.STR(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x6B })]);
                                    ci.can_quest = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x6C })]);
                                    citys.Add(ci);
                                }
                            }
                            // Slot 5 holds the heroes. A null here returns false after bis and the
                            // cities are already filled.
                            object[] herosarray = array[5] as object[];
                            if (herosarray == null)
                            {
                                return false;
                            }
                            foreach (object data1 in herosarray)
                            {
                                ASObject obj = data1 as ASObject;
                                if (obj != null)
                                {
                                    BattleHeroState bh = new BattleHeroState();
                                    bh.id = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x4B })]);
                                    bh.cid = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x52 })]);
                                    bh.state = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x35 })]);
                                    bh.targetcid = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x3C })]);
                                    bh.hid = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x6E })]);
                                    bh.soldiers = AP.STR(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x4C })]);
                                    // herotype is read only when gt is gameType.rxsg; for any
                                    // other game type it keeps the default value of
                                    // BattleHeroState.
                                    if (gt == gameType.rxsg)
                                    {
                                        bh.herotype = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x73 })]);
                                    }
                                    bh.heroname = AP.STR(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x48 })]);
                                    bh.level = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x42 })]);
                                    bh.face = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x64 })]);
                                    bh.sex = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x51, 0x32 })]);
                                    // This key is checked first because it may be absent from a
                                    // hero entry, and an unguarded dictionary index would throw.
                                    // When it is absent, ulimit keeps its default.
                                    if (obj.ContainsKey(Encoding.UTF7.GetString(new byte[] { 0x2F, 0x62 })))
                                    {
                                        bh.ulimit = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x62 })]);
                                    }
                                    bhs.Add(bh);
                                }
                            }
                            // Slot 6 fills the BattleStart list. A null here returns false with
                            // bis, the cities and the heroes already filled.
                            object[] bossarray = array[6] as object[];
                            if (bossarray == null)
                            {
                                return false;
                            }
                            foreach (object data1 in bossarray)
                            {
                                ASObject obj = data1 as ASObject;
                                if (obj != null)
                                {
                                    BattleStart bs = new BattleStart();
                                    bs.bid = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x4A, 0x34 })]);
                                    bs.name = AP.STR(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x78 })]);
                                    bs.xy = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x50, 0x6C })]);
                                    bs.unionid = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2B, 0x4F, 0x64 })]);
                                    bs.needhonour = AP.INT(obj[Encoding.UTF7.GetString(new byte[] { 0x2F, 0x6E })]);
                                    bss.Add(bs);
                                }
                            }
                            // The only success exit. It is reached once slots 3 to 6 have all been
                            // read, even if some of the lists are empty.
                            return true;
                        }
                    }
                    else
                    {
                        // Sets a fixed, decoded error message for the zero-status case so that the
                        // caller gets a non-empty err.
                        err = Encoding.UTF7.GetString(new byte[] { 0x2B, 0x4F, 0x58 });
                    }
                }
                // Reached when the reply is null or shorter than seven elements, when the status
                // is zero, or when slot 3 is not an ASObject.
                return false;
            }
        }
    }
}

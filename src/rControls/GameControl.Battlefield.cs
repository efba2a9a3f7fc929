/*
 * Wraps the battlefield requests to the game server. Every method sends a pvpBattle command
 * through sendGlobalCommand1, naming the server action after the method itself. Each one turns the
 * reply into a bool plus an out string. False means the send failed or the reply was not an object
 * array of the length that method expects. getBattleFieldState unpacks the troop list at reply
 * index 2 into BattleTroop objects. callArmy, battleAttack, battleTroopDispatch and chatWithHero
 * put a reply string into err even on success, and getQuitResult reads its result flag from reply
 * index 0.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using DraneTro.rObjects;
using System.Runtime.CompilerServices;

namespace DraneTro.rControls
{
    partial class GameControl:UserControl
    {
        /// <summary>
        /// 获取战役信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getBattleFieldState(int battleid,int level,int bcid,string bname,int tagbcid, out List<BattleTroop> bts, out string err)
        {
            object r;
            // bts is created before the send, so every false return still hands the caller an
            // empty list, never null.
            bts =new List<BattleTroop>();
            // The server action name comes from MethodBase.GetCurrentMethod().Name, so renaming
            // this method changes the request sent. NoInlining keeps that name from becoming the
            // caller's. battleid and level are sent as strings, the rest as given.
            bool rt = sendGlobalCommand1(global_commandEnum.pvpBattle, MethodBase.GetCurrentMethod().Name, out r, out err, battleid.ToString(),level.ToString(), bcid, bname, tagbcid);
            if (rt == false)
                return false;
            // The reply must be an object array with at least three items, because the troops sit
            // at index 2. Any other shape replaces err with a fixed message.
            if(!(r is object[]) || (r as object[]).Length < 3)
            {
                err = MyString.getStr(3);
                return false;
            }
            //获取基本信息
            object[] ros = r as object[];
            object[] os = ros[2] as object[];
            // If the third item is not an array, this returns false and leaves err as the send set
            // it.
            if (os == null)
                return false;
            for (int k = 0; k < os.Length; k++)
            {
                object p = os[k];
                FluorineFx.ASObject ao = p as FluorineFx.ASObject;
                // Entries that are not ASObject are skipped silently, so bts can be shorter than
                // os. For example, three entries with one null give two troops.
                if (ao == null)
                    continue;
                BattleTroop bp = new BattleTroop();
                // Each BattleTroop field is read from the server key with the same name. A field
                // added to BattleTroop needs a matching line here, or it keeps its default.
                bp.state = AP.INT(ao["state"]);
                bp.hid = AP.INT(ao["hid"]);
                bp.id = AP.INT(ao["id"]);
                bp.hero = AP.STR(ao["hero"]);
                bp.soldiers = AP.STR(ao["soldiers"]);
                bp.bid = AP.INT(ao["bid"]);
                bp.cid = AP.INT(ao["cid"]);
                bp.battlefieldid = AP.INT(ao["battlefieldid"]);
                bp.battleid = AP.INT(ao["battleid"]);
                bp.task = AP.INT(ao["task"]);
                bp.starttime = AP.INT(ao["starttime"]);
                bp.endtime = AP.INT(ao["endtime"]);
                bp.pathtime = AP.INT(ao["pathtime"]);
                bp.resource = AP.INT(ao["resource"]);
                bp.fooduse = AP.INT(ao["fooduse"]);
                bp.people = AP.INT(ao["people"]);
                bp.lastacc = AP.INT(ao["lastacc"]);
                bp.lastTempt= AP.INT(ao["lastTempt"]);
                bp.lastlock= AP.INT(ao["lastlock"]);
                bp.lastrun = AP.INT(ao["lastrun"]);
                bp.union = AP.STR(ao["union"]);
                bp.can_chat = AP.INT(ao["can_chat"]);
                bp.rate= AP.INT(ao["rate"]);
                bp.drop= AP.STR(ao["drop"]);
                bp.battleunionid= AP.INT(ao["battleunionid"]);
                bp.name = AP.STR(ao["name"]);
                bp.level = AP.INT(ao["level"]);
                bp.targettroopid = AP.INT(ao["targettroopid"]);
                bp.uid = AP.INT(ao["uid"]);
                bp.ulimit = AP.INT(ao["ulimit"]);
                bp.enable_chat = AP.INT(ao["enable_chat"]);
                bp.noback = AP.INT(ao["noback"]);
                bp.startcid = AP.INT(ao["startcid"]);
                bp.targetcid = AP.INT(ao["targetcid"]);
                bp.arrive_time= AP.INT(ao["arrive_time"]);
                bp.no_attack = AP.INT(ao["no_attack"]);
                bts.Add(bp);
            }
            // Returns true even when os is empty, leaving bts empty.
            return true;

        }
        //发送战场邀请
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool startBattleTroop(int cid,int hid, string troopsStr,int cidxy, out string err)
        {
            object r;
            // cidxy is sent as a string, and a literal false goes between troopsStr and it. The
            // reply r is never read, so success depends only on the send.
            bool isok = sendGlobalCommand1(global_commandEnum.pvpBattle, MethodBase.GetCurrentMethod().Name, out r, out err,cid,hid, troopsStr,false,cidxy.ToString());
            bool rt;
            if (isok == false)
                rt = false;//操作失败
            else
                rt=true ;
            return rt;
        }
        //参加战场
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool callArmy(int troopid, int bid, int bcount, out string err)
        {
            object r;
            bool isok = sendGlobalCommand1(global_commandEnum.pvpBattle, MethodBase.GetCurrentMethod().Name, out r, out err ,troopid,bid, bcount);
            bool rt = true;
            if (isok == false)
                rt = false;//操作失败
            else
            {
                // At least four items are required, though only index 2 is used. A shorter reply
                // returns false and keeps err from the send.
                if (!(r is object[]) || (r as object[]).Length < 4)
                {
                    rt = false;
                }
                else
                {
                    object[] os = r as object[];
                    // On success err holds text built from reply index 2, not an error. Callers
                    // must not treat a non-empty err as failure.
                    err = AP.GetSoliderStr(AP.STR(os[2]));
                }
            }
            return rt;
        }
        //战场发送广播
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool inviteBattleUser(int battid,string inviteUser,string senderUser, out string err)
        {
            object r;
            // battid is sent as a string. The result depends only on whether the send succeeded.
            bool isok = sendGlobalCommand1(global_commandEnum.pvpBattle, MethodBase.GetCurrentMethod().Name, out r, out err,battid.ToString(),inviteUser,senderUser);
            bool rt = true;
            if (isok == false)
                rt = false;
            return rt;
        }
        //发送部队进攻 struct
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool battleAttack(int mytroopid,int armytroopid,string myheroName,string armycity, out string err)
        {
            object r;
            bool rt = true;
            bool isok = sendGlobalCommand1(global_commandEnum.pvpBattle, MethodBase.GetCurrentMethod().Name,
                out r, out err, mytroopid, armytroopid, myheroName, armycity);

            if (isok == false)
                rt = false;//操作失败
            else
            {
                // Any non-empty array counts as success, and its first item becomes err as the
                // server's message.
                if (!(r is object[]) || (r as object[]).Length < 1)
                {
                    rt = false;
                }
                else
                {
                    object[] os = r as object[];
                    err = AP.STR(os[0]);
                }
            }
            return rt;
        }
       //发送战场查询路径
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool battleTroopDispatch(int mytroopid, int armytroopid, string myheroName, string armycity, out string err)
        {
            object r;
            bool rt = true;
            // The same arguments and reply handling as battleAttack. Only the action name taken
            // from this method's name differs.
            bool isok = sendGlobalCommand1(global_commandEnum.pvpBattle, MethodBase.GetCurrentMethod().Name,
                out r, out err, mytroopid,  armytroopid,myheroName,  armycity);

            if (isok == false)
                rt = false;//操作失败
            else
            {
                if (!(r is object[]) || (r as object[]).Length < 1)
                {
                    rt = false;
                }
                else
                {
                    object[] os = r as object[];
                    err = AP.STR(os[0]);
                }
            }
            return rt;
        }
        /// <summary>
        /// Sends the two troop ids. On success err holds the server's reply text from index 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool chatWithHero(int mytroopid, int armytroopid, out string err)
        {
            object r;
            bool rt = true;
            bool isok = sendGlobalCommand1(global_commandEnum.pvpBattle, MethodBase.GetCurrentMethod().Name,
                out r, out err, mytroopid, armytroopid);

            if (isok == false)
                rt = false;//操作失败
            else
            {
                // At least two items are required because the message is at index 1, not index 0
                // as in battleAttack.
                if (!(r is object[]) || (r as object[]).Length < 2)
                {
                    rt = false;
                }
                else
                {
                    object[] os = r as object[];
                    err = AP.STR(os[1]);
                }
            }
            return rt;
        }
        //获取战报
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getQuitResult(out int iswiner, out string err)
        {
            object r;
            bool rt = true;
            bool isok = sendGlobalCommand1(global_commandEnum.pvpBattle, MethodBase.GetCurrentMethod().Name, out r, out err);
            if (isok == false)
            {
                // iswiner must be set on every path because it is an out parameter. It is 0 on
                // failure, so a caller needs the bool to tell a failed call from a 0 result.
                iswiner = 0;
                rt = false;//操作失败
            }
            else
            {
                if (!(r is object[]) || (r as object[]).Length < 1)
                {
                    iswiner = 0;
                    rt = false;
                }
                else
                {
                    object[] os = r as object[];
                    // The first reply item is converted to an int unchanged. No meaning is given
                    // here to values other than 0.
                    iswiner = AP.INT(os[0]);
                }
            }
            return rt;
        }
    }
}

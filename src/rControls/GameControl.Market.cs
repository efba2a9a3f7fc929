/*
 * Sends building commands to the game server through sendDialogCommand, then checks each reply
 * with AP.IsCommandDialog before reading its payload. Drafting troops, putting resources up for
 * sale, recalling a sale and reading the market queue all name a building by its bid, its cell
 * index y*10+x and the owning city's cid. Each method returns false on failure, with err filled by
 * the reply check or set here.
 */
using System.Collections;
using System.Collections.Generic;
using SharpPcap;
using FluorineFx;
using System.Windows.Forms;
using System.Web.Script.Serialization;
using System.CodeDom.Compiler;
using DraneTro.rObjects;
using ICSharpCode.SharpZipLib.Zip;

namespace DraneTro.rControls
{
    partial class GameControl : System.Windows.Forms.UserControl
    {
        bool conscript(int cid, int bid, int x, int y, out string err)
        {
            err = "";

            // The cell index packs the building's grid position, so x=3, y=2 gives 23; no extra
            // arguments go with this command.
            object ret = sendDialogCommand("buildTask@conscript", bid, y * 10 + x, new ArrayList() { }, 4, false, cid);
            int type; int subtype; int dtype; int rmsgid; object rdata;
            if (!AP.IsCommandDialog(ret, out type, out subtype, out dtype, out rmsgid, out rdata, out err))
                return false;
            // Both branches return true, so success depends only on the reply check above.
            if (bid <= 4)
            {
                return true;
            }
            else
            {

                return true;
            }

        }


        public bool sellToUser(rxBuild b, int resindex, int count, int gold, int hours, bool unionSell, out string err)
        {
            object ret = null; object[] rdata;
            err = "";
            // unionSell is sent as 1 or 0 after the resource index, count, gold and hours, in that
            // order.
            ret = sendDialogCommand("buildTask@selltoUser", b.bid, b.Y * 10 + b.X, new ArrayList() { resindex, count, gold, hours, unionSell ? 1 : 0 }, 0,false, b.cid);
            int type; int subtype; int dtype; int rmsgid; object result;
            if (!AP.IsCommandDialog(ret, out type, out subtype, out dtype, out rmsgid, out result, out err))
                return false;
            rdata = result as object[];
            // Success only needs the reply payload to be an object array; its contents are not
            // read.
            if (rdata != null)
                return true;
            else return false;
        }
        public bool cancelSell(rxBuild b, int resQueueId, out string err)
        {
            object ret = null; object[] rdata;
            err = "";
            ret = sendDialogCommand("buildTask@sellrecall", b.bid, b.Y * 10 + b.X, new ArrayList() { resQueueId }, 0,false, b.cid);
            int type; int subtype; int dtype; int rmsgid; object result;
            if (!AP.IsCommandDialog(ret, out type, out subtype, out dtype, out rmsgid, out result, out err))
                return false;
            rdata = result as object[];
            // As with a sale, any object-array payload counts as success.
            if (rdata != null)
                return true;
            else return false;
        }

        bool getResultQueue(rxCity rxc, out rxBuild b, out List<IterResouce> irs, out int level, out string err)
        {

            object ret = null;
            object[] rdata;
            FluorineFx.ASObject afs; object[] dic;
            object objs;
            err = "";
            irs = null;
            level = 0;
            // b is set before the request, so callers get the market building even when a later
            // step returns false.
            b = rxc.GetBuild(aBuild.市场);
            if (b == null)
            {
                err = "market not found";
                return false;
            }
            // The argument list repeats the market's position and bid after a leading 1.
            ret = sendDialogCommand("buildTask@getResultQueue", b.bid, b.Y * 10 + b.X, new ArrayList() { 1, b.X, b.Y, b.bid }, 0,false, rxc.cid);
            int type; int subtype; int dtype; int rmsgid; object result;
            if (!AP.IsCommandDialog(ret, out type, out subtype, out dtype, out rmsgid, out result, out err))
                return false;
            rdata = result as object[];
            // Level comes from payload element 0 and offers from element 2; element 1 is not read,
            // and a shorter payload fails.
            if (rdata != null && rdata.Length >= 3)
            {
                afs = rdata[0] as FluorineFx.ASObject;
                if (afs == null)
                    return false;
                level = AP.INT(afs["level"]);
                irs = new List<IterResouce>();
                objs = rdata[2];
                dic = objs as object[];
                // Returning here leaves level set and irs an empty list.
                if (dic == null)
                    return false;
                for (int i = 0; i < dic.Length; i++)
                {
                    objs = dic[i];
                    afs = objs as FluorineFx.ASObject;
                    // Entries that are not ASObject are skipped without failing the call.
                    if (afs == null) continue;
                    IterResouce ir = new IterResouce();
                    ir.id = AP.INT(afs["id"]); ir.cid = AP.INT(afs["cityid"]); ir.restype = AP.INT(afs["restype"]);
                    // distance and price are kept as strings, while the other fields are read as
                    // integers.
                    ir.distance = AP.STR(afs["distance"]); ir.price = AP.STR(afs["price"]); ir.gold = AP.INT(afs["gold"]);
                    ir.count = AP.INT(afs["count"]); ir.limittime = AP.INT(afs["limittime"]); ir.endtime = AP.INT(afs["endtime"]);
                    ir.state = AP.INT(afs["state"]); ir.unionid = AP.INT(afs["unionid"]); ir.buycid = AP.INT(afs["buycid"]);
                    irs.Add(ir);
                }

                return true;
            }
            return false;

        }

    }


}

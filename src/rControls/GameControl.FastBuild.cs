/*
 * Sends a building dialog command for a city, then spends speed-up goods on that building,
 * choosing the goods id from the time value in the reply. fastbuild sends the command through
 * sendDialogCommand and checks the reply with AP.IsCommandDialog. It then reads a time field from
 * the second element of the reply data and maps it to one of four goods ids passed to
 * useTypeGoods. Failures of the command or of a goods use are shown through threadShowErr with the
 * caption and building. A malformed reply or an unparsable time ends silently.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using DraneTro.rObjects;
using FluorineFx;
using System.Resources;

namespace DraneTro.rControls
{
    partial class GameControl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void fastbuild(string caption, rxCity city, int bx, int by, int bbid, bool iscut)
        {
            // Only the rxsg game type is handled; any other type returns before anything is sent.
            if (gt != gameType.rxsg)
            {
                return;
            }
            int batchNum = 0;
            string msg = "";
            bool ok;
            string q = X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(38768);
            object w = bbid;
            // Packs the tile position as by*10+bx, so bx=3, by=2 gives 23; positions stay distinct
            // only while bx is 0 to 9.
            object r = (by * 10) + bx;
            ArrayList commandArg = new ArrayList();
            // The first argument is true only for building ids above 4.
            commandArg.Add(bbid > 4);
            commandArg.Add(bx);
            commandArg.Add(by);
            commandArg.Add(bbid);
            object res = sendDialogCommand(q, w, r, commandArg, 0, true, city.cid);
            int ctype;
            int qid;
            int state;
            int over;
            object data;
            if (!AP.IsCommandDialog(res, out ctype, out qid, out state, out over, out data, out msg))
            {
                threadShowErr(caption + (aBuild)bbid + msg);
                return;
            }
            object[] ddata = data as object[];
            // The time value comes from the second element, so a non-array reply or one with fewer
            // than two elements returns without any message.
            bool ok2 = (ddata != null) && (ddata.Length >= 2);
            if (!ok2)
            {
                return;
            }
            FluorineFx.ASObject AO = ddata[1] as FluorineFx.ASObject;
            if (AO == null)
            {
                return;
            }
            string upNum = AP.STR(AO[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(56086)]);
            if (!int.TryParse(upNum, out batchNum))
            {
                return;
            }
            // Divides by 60 rounding up, so 125 becomes 3 and any positive value gives at least 1;
            // zero or negative values return next.
            batchNum = (int)Math.Ceiling(batchNum / 60d);
            if (batchNum <= 0)
            {
                return;
            }
            // Bounds are tested in rising order, so the branches cover under 15, 15–59, 60–149 and
            // 150–479, each making a single use with its own goods id.
            if (batchNum < 15)
            {
                ok = useTypeGoods(0, city.cid, bx, by, bbid, 67, out msg);
                if (!ok)
                {
                    threadShowErr(caption + (aBuild)bbid + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(39020) + msg);
                }
                return;
            }
            if (batchNum < 60)
            {
                ok = useTypeGoods(0, city.cid, bx, by, bbid, 68, out msg);
                if (!ok)
                {
                    threadShowErr(caption + (aBuild)bbid + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(39040) + msg);
                }
                return;
            }
            if (batchNum < 150)
            {
                ok = useTypeGoods(0, city.cid, bx, by, bbid, 69, out msg);
                if (!ok)
                {
                    threadShowErr(caption + (aBuild)bbid + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(56112) + msg);
                }
                return;
            }
            if (batchNum < 480)
            {
                ok = useTypeGoods(0, city.cid, bx, by, bbid, 70, out msg);
                if (!ok)
                {
                    threadShowErr(caption + (aBuild)bbid + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(39080) + msg);
                }
                return;
            }
            // From 480 up, the value is divided by 60 again with truncation, and goods 70 is used
            // once per 10 units, rounded up: 1200 gives 20 and two uses, 500 gives 8 and one use.
            batchNum = batchNum / 60;
            while (batchNum > 0)
            {
                batchNum -= 10;
                ok = useTypeGoods(0, city.cid, bx, by, bbid, 70, out msg);
                if (!ok)
                {
                    threadShowErr(caption + (aBuild)bbid + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(39080) + msg);
                    // No further uses are tried after the first failure.
                    return;
                }
            }
        }
    }
}

/*
 * Automates alliance chores from the game control. One routine spends free alliance energy on the
 * most expensive store goods the store level allows, collects the alliance reward, then donates
 * whatever energy a chosen building still lacks. Each failure is reported through threadShow with
 * the server's message. A button handler runs online and VIP checks and then queues a bulk
 * item-opening job on the thread pool. A helper shows a modal picker dialog that returns the
 * chosen configuration.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using FluorineFx;
using FluorineFx.AMF3;
using DraneTro.rObjects;
using DraneTro.Command;
using DraneTro.Frm;
using System.Web;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;

namespace DraneTro.rControls
{
    partial class GameControl : UserControl
    {
        /// <summary>
        /// bao and build pick the building to donate to; the method returns early if the store info
        /// or the donation data cannot be loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnionExchange(int bao,int build)
        {
            string fopFont = F("E5b8aE69c8de51fd");
            String b = "";
            List<unionGoods> goods = null;
            int store_level = 0;
            int freeEnergy = 0;
            if (!getUnionStoreInfo(out store_level, out freeEnergy, out goods, out b))
            {
                threadShow(MessageType.Warning, fopFont + b);
                return;
            }
            if (freeEnergy > 0)
            {
                var order = from i in goods where i.level <= store_level select i;
                // Goods are tried from the highest price down, so the first successful exchange
                // spends the energy on the dearest item the store level permits.
                List<unionGoods> orders = order.OrderByDescending(n => n.price).ToList();
                foreach (var item in orders)
                {
                    if (exchangeUnionGoods(item.gid, freeEnergy, out b))
                        break;
                    threadShow(MessageType.Warning, fopFont + item.name + F("7f167034") + freeEnergy.ToString() + F("659666b9500c670d") + b);
                    // After a failed exchange, the loop moves on to the next item only while the
                    // failure message contains this text; any other failure stops it.
                    if (b.IndexOf(F("5b8c6333ff1a63a2")) < 0)
                        break;
                }
            }

            int buildLevel = 0;
            int nowEnergy = 0;
            int checkEnergy = 0;
            // freeEnergy is overwritten here, so the donation check uses the value reported after
            // the exchange step.
            if (!donateGoodsInitData(out buildLevel, out nowEnergy, out checkEnergy, out freeEnergy, out b))
            {
                threadShow(MessageType.Warning, fopFont + b);
                return;
            }
            if (!getUnionReward(buildLevel, out b))
                threadShow(MessageType.Warning, F("534da66a99c2a868") + b);

            List<unionBuild> buildS = null;
            // Donates only when the building still needs energy and free energy strictly exceeds
            // the shortfall. For example, check 500, now 300 and free 250 give a shortfall of 200,
            // and exactly 200 is donated.
            if (buildLevel > 0 && freeEnergy > checkEnergy - nowEnergy && checkEnergy > nowEnergy)
            {
                if (loadUnionChiefCityInfo(out buildS, out buildLevel, out b))
                {
                    var donates = from i in buildS where i.bao == bao && i.bid == build select i;
                    List<unionBuild> builds = donates.OrderByDescending(n => n.bid).ToList();
                    // Only the first building matching both bao and bid receives the donation;
                    // with no match, no donation is made.
                    if (builds.Count > 0 && donateGoods(builds[0].bid, checkEnergy - nowEnergy, out b))
                    {
                        threadShow(MessageType.Success, fopFont + string.Format(F("4fdd5b5870ba9879591769645b50f78c826f94386e90500970395b58537555ef{0:0000}540e{1:0}500b8ba684387387676152b2524d62015b5853e96489{2}547c{3}"), freeEnergy, checkEnergy - nowEnergy, builds[0].name, b));
                        return;
                    }
                }
            }
            if (!string.IsNullOrEmpty(b))
                threadShow(MessageType.Warning, fopFont + b);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void button41_Click(object sender, EventArgs e)
        {
            Button rBut;
            // Does nothing when offline, for non-VIP users, or when the sender is not a Button.
            if (IsOnLine)
            {
                if (!checkVIP())
                    return;
                rBut = sender as Button;
                if (null == rBut)
                    return;
                // OneKeyOpen runs on a pool thread and receives the button's Name and Text as a
                // two-element string array.
                ThreadPool.QueueUserWorkItem(new WaitCallback(OneKeyOpen),new string[2] { rBut.Name,rBut.Text});
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DraneTro.Frm.bOneKeyOpGoods.ConfigOpGoods getGid(List<goods> goods, int groupType, bool isLock,string opCaption)
        {
            // Multi-select is turned on and groupType sets the group opened first; the using block
            // disposes the dialog on every path.
            using (var frm = new DraneTro.Frm.bOneKeyOpGoods())
            {
                frm.savePath = gamePath;
                frm.rxp_GoodsCheck1.ismuti = true;
                frm.rxp_GoodsCheck1.IsLock = isLock;
                frm.rxp_GoodsCheck1.DefOpenIndex = groupType;
                frm.rxp_GoodsCheck1.SetItems(goods);
                if (frm.ShowDialog(this) == DialogResult.OK)
                    return frm.cts;
            }
            // Reached for any dialog result other than OK.
            return null;
        }

        /// <summary>The hidden string table under this name: the key itself is the placeholder.</summary>
        static string F(string key) => key;
    }
}

/*
 * Runs the background hero-training job for one automation thread and, before ordinary heroes
 * train, gives them a loyalty reward based on the 自动内政 thread's settings. On every pass trainingWorker
 * parses the thread's private command into a ConfigAutoUp, resolves the listed ids to cities, and
 * for each idle listed hero starts training and applies speed-ups. LargessHero is called from
 * inside that loop; it reads a second thread's ConfigInterior and gives at most one reward per
 * call.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System;

using System.Runtime.CompilerServices;
using DraneTro;
using DraneTro.Command;
using DraneTro.rConfigs;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
    partial class GameControl : UserControl
    {
        /// <summary>
        /// Thread body; state must be a MyAutoThread, since at.AT is read straight after the cast.
        /// A failed VIP check stops the thread before the start message is shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void trainingWorker(object state)
        {
            MyAutoThread at = default(MyAutoThread);
            string caption = default(string);

            at = state as MyAutoThread;

            if (!threadCheckVIP(at.AT))
            {
                gameThreadStop(at.AT);
                return;
            }

            threadShow(MessageType.Common, at.ToString() + org006.Distance(54102));

            gameThreadStart(at.AT);

            caption = at.ToString();

            // Repeats until DelayWaitSecend(at) returns true; the settings are re-read on every
            // pass, so edits take effect without a restart, and each continue just starts the next
            // pass.
            while (!DelayWaitSecend(at))
            {
                try
                {
                    string retCmdStr3 = getThreadPrivateCommand(at);

                    if (retCmdStr3 == "")
                    {
                        continue;
                    }

                    ConfigAutoUp cts = null;

                    if (!ConfigAutoUp.TryParse(retCmdStr3, out cts))
                    {
                        continue;
                    }

                    if (!(cts.enabled || cts.enabledspeek))
                    {
                        continue;
                    }

                    // Both id strings are parsed by AP.getCids; heroes listed in speekHeroStr are
                    // left out of the training below.
                    List<int> cids2 = AP.getCids(cts.cityStr);

                    List<int> quansuoheros = AP.getCids(cts.speekHeroStr);

                    // The items' city ids and the listed city ids are merged and de-duplicated;
                    // each is then looked up with getCityInfo, and ids that yield no city are skipped.
                    IEnumerable<int> cids3 = cts.items.Select(_bkmz => _bkmz.cid).ToList().Concat(cids2).Distinct();

                    string result3 = "";
                    foreach (int cid2 in cids3)
                    {
                        rObjects.rxCity city = getCityInfo(cid2);

                        if (city == null)
                        {
                            continue;
                        }

                        List<ItemHero> hs = GetCityHeros1(city.cid);

                        if (cts.enabled)
                        {
                            // A hero is trained only if its state is 0, it is not in the excluded
                            // list, and it has a matching enabled entry in cts.items.
                            foreach (ItemHero eh in hs.Where(ah => ah.state == 0 && !quansuoheros.Contains(ah.hid)))
                            {
                                ConfigAutoUp.AutoUpHero item2 = cts.items.Find(_bkmz => _bkmz.hid == eh.hid && _bkmz.enabled);

                                if (item2 == null)
                                {
                                    continue;
                                }

                                int xulian;

                                // herotype 1000 uses the beginKingExpr/fasterKingExpr pair, which
                                // takes no city; other heroes use the city-specific calls and get
                                // a loyalty reward first.
                                if (eh.herotype == 1000)
                                {
                                    //修炼
                                    if (beginKingExpr(eh.hid, item2.lilong, item2.takeyuanbao, out result3))
                                    {
                                        // Speed-ups are capped at 64: times 100 gives 64 attempts,
                                        // times 3 gives 3, and zero or a negative value gives
                                        // none.
                                        xulian = Math.Min(64, item2.times);

                                        while (xulian > 0)
                                        {
                                            xulian--;

                                            // A failed speed-up is logged, but the attempts go on
                                            // unless the error text contains a particular marker,
                                            // which ends them early.
                                            if (!fasterKingExpr(out result3))
                                            {
                                                threadShowErr(caption + city.name + item2.hname + result3);

                                                if (result3.IndexOf(org006.Distance(58160)) >= 0)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        threadShowErr(caption + city.name + result3);
                                    }
                                }
                                else
                                {
                                    // Runs before training starts; it catches its own exceptions,
                                    // so a failed reward never blocks the training that follows.
                                    LargessHero(caption, eh);

                                    if (beginExprHero(city, eh.hid, item2.type, item2.lilong, item2.takeyuanbao, out result3))
                                    {
                                        xulian = Math.Min(64, item2.times);

                                        while (xulian > 0)
                                        {
                                            xulian--;

                                            // Unlike the path above, the first failed speed-up
                                            // ends this hero's attempts.
                                            if (!fasterHeroExpr(city, eh.hid, out result3))
                                            {
                                                threadShowErr(caption + city.name + item2.hname + result3);
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        threadShow(MessageType.Error, caption + city.name + result3);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex7)
                {
                    // Any error in a pass is logged and the loop carries on with the next pass.
                    threadShow(MessageType.Error, at.ToString() + ex7.Message);
                }
            }
        }

        /// <summary>
        /// Gives one reward to a hero whose loyalty is under the limit, using the 自动内政 thread's
        /// config; it returns silently when that thread, its command or its config is missing or
        /// unparsable.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void LargessHero(string caption, ItemHero eh)
        {
            try
            {
                MyAutoThread mat = getMAT(AutoType.自动内政);

                if (mat == null)
                {
                    return;
                }

                string node_add = getThreadPrivateCommand(mat);

                if (node_add == "")
                {
                    return;
                }

                ConfigInterior za = null;

                if (!ConfigInterior.TryParse(node_add, out za))
                {
                    return;
                }

                // Heroes with npcid > 0 or herotype 10001 use za.maxloy as the limit; all others
                // use 100.
                int b1 = (eh.npcid > 0 || eh.herotype == 10001) ? za.maxloy : 100;

                if (eh.loyalty >= b1)
                {
                    return;
                }

                List<int> zxhids = AP.getCids(za.ZxHidString);

                // Past this point, only heroes listed in ZxHidString or with npcid > 0 are
                // rewarded.
                if (!zxhids.Exists(hid => hid == eh.hid) && eh.npcid <= 0)
                {
                    return;
                }

                // Converts the limit into the argument for getLargess: maxloy 90 with loyalty 70
                // gives 80, and a limit of 100 with loyalty 70 gives 70.
                b1 = 100 + eh.loyalty - b1;

                rObjects.aLargess bmzg = getLargess(eh.level, b1);

                // When getLargess yields the default value and the hero is level 100 or more, 珍珠
                // is used instead; below level 100 the default value is passed on unchanged.
                if (bmzg == default(rObjects.aLargess) && eh.level >= 100)
                {
                    bmzg = rObjects.aLargess.珍珠;
                }

                if (largessHero(eh.cid, eh.hid, bmzg))
                {
                    threadShowSuc(caption + string.Format(org006.Distance(58174), eh.hname, eh.level, eh.loyalty, bmzg));
                }
            }
            catch (Exception ex)
            {
                // Errors are logged with the caption and swallowed, so the training loop carries
                // on.
                threadShowErr(caption + org006.Distance(58246) + ex.Message);
            }
        }
    }
}

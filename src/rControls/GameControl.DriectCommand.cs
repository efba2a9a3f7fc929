/*
 * Runs one automated research loop as a background thread: it gates on a VIP check, then
 * repeatedly waits, reads this thread's saved technology configuration, and researches it in every
 * city the player owns. The configuration is read as a string and parsed into a technology list.
 * That list is sorted and handed to each city in turn. It is then filtered and written back only
 * if its serialized form changed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;            //编码类在此命名空间内
using System.Net;             //HttpWebRequest,HttpWebResponse类在此命名空间下
using System.IO;              //Stream类在此命名空间下
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;  //执行后台操作
using System.Runtime.CompilerServices;

using SharpPcap;
using FluorineFx;

using DraneTro.rObjects;
using DraneTro.rConfigs;
using DraneTro.rControls;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Web.UI;
using System.Security.Cryptography;

using DraneTro.Command;
using System.Security.Policy;

namespace DraneTro.rControls
{    
    //游戏线程单元
    partial class GameControl : System.Windows.Forms.UserControl
    {
        #region        

        /// <summary>
        /// Entry point for the worker thread; state must be a MyAutoThread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void technologyWorker(object state)
        {
            MyAutoThread AT = state as MyAutoThread;
            bool resultcheckVIP = threadCheckVIP(AT.AT);
            // A failed check stops the thread before any research runs.
            if (!resultcheckVIP)
            {
                gameThreadStop(AT.AT);
                return;
            }
            threadShow(MessageType.Common, AT.ToString() + X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(54102));
            gameThreadStart(AT.AT);

            bool result3;
            while (true)
            {
                // A true result from the wait ends the thread; otherwise one research pass
                // follows.
                result3 = DelayWaitSecend(AT);
                if (result3) return;
                try
                {
                    string tech = getThreadPrivateCommand(AT);
                    // An empty command means nothing is configured, so the pass is skipped until
                    // the next wait.
                    if (tech != "")
                    {
                        ConfigTechnology ct = null;
                        bool result = ConfigTechnology.TryParse(tech, out ct);
                        //检查配置是否正确
                        if (result && ct.TechnologyList.Count > 0)
                        {
                            // Items with the most levels remaining come first, and ties go to the
                            // shortest remaining time.
                            List<ConfigTechnology.ItemTechnology> itl = ct.TechnologyList.OrderByDescending(x => x.levelremain).
                                ThenBy(x => x.timeremain).ToList();

                            List<rxcityi> listc = getUserCities();
                            foreach (var c in listc)
                            {
                                DraneTro.rObjects.rxCity cityinfo = getCityInfo(c.cid);
                                if (cityinfo == null) continue;

                                // Every city gets the same sorted list object, so each city sees
                                // the items as the previous call left them.
                                startUpgradeTechnic(cityinfo, itl, ct.autofast);
                            }

                            //查找可研究的科技项目
                            List<ConfigTechnology.ItemTechnology> itll = itl.Where(x => x.timeremain <= 0 && x.levelremain > 0).ToList();
                            // Only items with timeremain at or below zero and levels still left
                            // are kept; for example, if 5 items go in and 2 fail the test, 3 are
                            // stored and the warning reads 3/5.
                            ct.TechnologyList = itll;
                            if (itll.Count != itl.Count) threadShow(MessageType.Warning,
                                string.Format("{0} Tech: {1}/{2}", DateTime.Now, itll.Count, itl.Count));
                            string str_new = ct.ToJsonString();
                            // The configuration is saved only when its JSON differs, which avoids
                            // rewriting it on every pass.
                            if (tech != str_new) saveThreadPrivateCommand(AT, str_new);
                        }
                    }

                }
                catch (System.Exception ee)
                {
                    // Errors are swallowed so the loop keeps running, and they are shown only in
                    // test mode.
                    if (BasePub.isTest) threadShow(MessageType.Error, Thread.CurrentThread.Name + ee.Message);
                }
            }
        }
        #endregion
    }
}

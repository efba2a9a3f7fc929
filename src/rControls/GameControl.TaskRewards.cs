/*
 * Wraps the game's task and reward requests for the control, each one going through
 * sendGlobalCommand1 with a command pair and positional arguments. The list-reading methods take
 * the reply as an object array whose records are ASObject entries, read named fields into
 * taskGroup, taskDetail or hero ids, and skip entries of any other type. Every method hands back
 * an empty list rather than null, even on failure. A caller would typically load groups with
 * getTaskTypeGroupList, list a group's tasks with getTaskList, choose heroes with getHerosByLevel,
 * then claim with getReward or getMultiReward.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using System.Web.Script.Serialization;
using DraneTro.rObjects;
using FluorineFx;
using DraneTro.rConfigs;
using SharpPcap;


namespace DraneTro.rControls
{
    partial class GameControl : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool doPilgrimage(out string err)
        {
            err = null;

            if (sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(41900), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(41938), out _, out err))
            {
                return (err.IndexOf(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(41966)) < 0);
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getTaskTypeGroupList(int taskIndex, out List<taskGroup> gourplist, out string err)
        {
            var num = 0;
            return getTaskTypeGroupList(taskIndex, out gourplist, out num, out err);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getTaskTypeGroupList(int taskIndex, out List<taskGroup> gourplist, out int refreshTime, out string err)
        {
            gourplist = new List<taskGroup>();
            object response = null;
            refreshTime = 0;
            if (!sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(37136), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(41988), out response, out err, taskIndex))
            {
                return false;
            }
            var source = response as object[];
            if (source == null || source.Length == 0)
            {
                return false;
            }
            var groups = source[0] as object[];
            if (groups == null)
            {
                return false;
            }
            foreach (var item in groups)
            {
                var obj = item as ASObject;
                if (obj != null)
                {
                    var group = new taskGroup
                    {
                        id = AP.INT(obj[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(6916)]),
                        name = AP.STR(obj[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33886)]),
                        priority = AP.INT(obj[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42032)]),
                        type = AP.INT(obj[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33944)]),
                        count = AP.INT(obj[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(36622)])
                    };
                    gourplist.Add(group);
                }
            }
            // The Length check comes first so that a one-element reply never reads source[1]. For
            // example, a two-element reply with taskIndex 3 still leaves refreshTime at 0.
            if (source.Length > 1 && taskIndex == 7)
            {
                refreshTime = AP.INT(source[1]);
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getTaskList(int taskGroupid, out List<taskDetail> detaillist, out string err)
        {
            detaillist = new List<taskDetail>();
            object response = null;
            if (!sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(37136), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42052), out response, out err, taskGroupid))
            {
                return false;
            }
            var source = response as object[];
            if (source == null || source.Length == 0)
            {
                return false;
            }
            var details = source[0] as object[];
            if (details == null)
            {
                return false;
            }
            foreach (var item in details)
            {
                var obj = item as ASObject;
                if (obj != null)
                {
                    var detail = new taskDetail
                    {
                        id = AP.INT(obj[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(6916)]),

                        name = AP.STR(obj[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(33886)]),

                        group = AP.INT(obj[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(41246)]),

                        inform = AP.INT(obj[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42078)]),

                        pretid = AP.INT(obj[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42094)]),

                        state = AP.BIT(obj[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(35996)])
                    };
                    detaillist.Add(detail);
                }
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getReward(int taskid, int groupid, out string err)
        {
            if (sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(37136), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42110), out _, out err, taskid, groupid))
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getHerosByLevel(int taskcid, int tasktype, int taskcout, out List<int> hid, out string err)
        {
            hid = new List<int>();
            object response = null;
            if (!sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(37136), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42132), out response, out err, taskcid, tasktype, taskcout))
            {
                return false;
            }
            var source = response as object[];
            if (source == null)
            {
                return false;
            }
            foreach (var item in source)
            {
                var obj = item as ASObject;
                if (obj != null)
                {
                    hid.Add(AP.INT(obj[X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(35960)]));
                }
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool getMultiReward(int taskid, int rewcount, out string err)
        {

            if (sendGlobalCommand1(X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(37136), X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(42166), out _, out err, taskid, rewcount))
            {
                return true;
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AutoTask(int taskIndex, List<string> list, int fType)
        {
            AutoTask(taskIndex, list, fType, null);
        }
    }
}

/*
 * Talks to the game server for the children feature: each method sends one service call through
 * sendGlobalCommand1 and turns the reply into a bool result plus an error message in the out
 * parameter. loadMarryChild reads the married children from element 1 of the reply array. Both
 * startCulture overloads send a child's hid and a training count, then read the updated child from
 * a nested array at element 2. zy_speedZhanYaoCool only reports whether its call went through. Any
 * reply of the wrong shape, including one that throws while being read, ends as the same format
 * error message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DraneTro.rObjects;
using System.Windows.Forms.VisualStyles;
using DraneTro.Command;
using System.Dynamic;

namespace DraneTro.rControls
{
    internal partial class GameControl : UserControl
    {
        /// <summary>
        /// Sends kickAllChilds to zhanYaoService with no arguments and returns true whenever the
        /// send succeeds. The reply in ret is never read, and on a failed send err keeps whatever
        /// sendGlobalCommand1 set.
        /// </summary>
        private bool zy_speedZhanYaoCool(out string err)
        {
            bool flag;
            err = null;
            if (sendGlobalCommand1("zhanYaoService", "kickAllChilds", out object ret, out err, new object[0]))
            {
                try
                {
                    flag = true;
                }
                catch (Exception e)
                {
                    err = "格式错误。";
                    flag = false;
                }
            }
            else
            {
                flag = false;
            }
            return flag;
        }

        // 婚嫁子女列表
        private bool loadMarryChild(out List<MarryChild> mcs, out string err)
        {
            // Both outs start null, so a failed send returns false with mcs null and err as
            // sendGlobalCommand1 left it.
            err = null;
            mcs = null;
            if (sendGlobalCommand1("childService", "loadMarryChild", out object ret, out err, new object[0]))
            {
                try
                {
                    // The list exists before the shape checks, so on a format error the caller
                    // gets an empty list rather than null. After an exception mid-loop, the caller
                    // gets the children already added.
                    mcs = new List<MarryChild>();
                    object[] r = ret as object[];
                    // The expected shape is an object array whose element 1 is an array of
                    // ASObject records; element 0 is not used here.
                    if (r != null && r.Length >= 2)
                    {
                        object[] list = r[1] as object[];
                        if (list != null)
                        {
                            for (int i = 0; i < list.Length; i++)
                            {
                                object item = list[i];
                                // Items that are not ASObject are skipped silently, so a list of
                                // three entries with one such item yields two children and still
                                // returns true.
                                if (item is FluorineFx.ASObject)
                                {
                                    FluorineFx.ASObject x = (FluorineFx.ASObject)item;
                                    MarryChild p = new MarryChild();
                                    // Any exception while reading a field, from the indexer or
                                    // from AP.INT and AP.STR, lands in the catch below as a format
                                    // error. A child is added only after all its fields are read.
                                    p.hid = AP.INT(x["hid"]);
                                    p.bravery_base = AP.INT(x["bravery_base"]);
                                    p.wisdom_base = AP.INT(x["wisdom_base"]);
                                    p.affairs_base = AP.INT(x["affairs_base"]);
                                    p.wisdom_add = AP.INT(x["wisdom_add"]);
                                    p.bravery_add = AP.INT(x["bravery_add"]);
                                    p.affairs_add = AP.INT(x["affairs_add"]);
                                    p.command_add = AP.INT(x["command_add"]);
                                    p.command_base = AP.INT(x["command_base"]);
                                    p.motherName = AP.STR(x["motherName"]);
                                    p.name = AP.STR(x["name"]);
                                    p.out_hid = AP.STR(x["out_hid"]);
                                    // The multiplier, flag, value and id fields from here on are
                                    // kept as strings, unlike the numeric stats above.
                                    p.qixin_multip = AP.STR(x["qixin_multip"]);
                                    p.is_change = AP.STR(x["is_change"]);
                                    p.upgrade_value = AP.STR(x["upgrade_value"]);
                                    p.wenpo_multip = AP.STR(x["wenpo_multip"]);
                                    p.motherHid = AP.STR(x["motherHid"]);
                                    p.state = AP.INT(x["state"]);                                    
                                    mcs.Add(p);
                                }
                            }
                            // An empty list counts as success.
                            return true;
                        }
                        else
                        {
                            err = "格式错误。";
                            return false;
                        }
                    }
                    else
                    {
                        err = "格式错误。";
                        return false;
                    }
                }
                catch (Exception e)
                {
                    err = "格式错误。";
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Sends hid and culCount to loadCultureInfo on the default command path and returns the
        /// child's updated stats in p. p is assigned only at the end, so it is null whenever the
        /// result is false.
        /// </summary>
        private bool startCulture(int hid, int culCount, out MarryChild p, out string err)
        {
            err = null;
            MarryChild child = null;
            bool ret = false;
            if (sendGlobalCommand1("childService", "loadCultureInfo", out object ret1, out err, new object[] { hid, culCount }))
            {
                try
                {
                    object[] rs = ret1 as object[];
                    // The child record sits two levels deep: rs[2] must be an array whose element
                    // 2 is the record, so the reply needs at least three entries at both levels.
                    if (rs != null && rs.Length >= 3 && rs[2] is object[])
                    {
                        object[] rs2 = rs[2] as object[];
                        if (rs2.Length >= 3)
                        {
                            // If rs2[2] is not an ASObject, o is null and the first indexer access
                            // throws, which the catch turns into a format error.
                            FluorineFx.ASObject o = rs2[2] as FluorineFx.ASObject;

                            // Only the stat, name, hid and is_change fields are read; the mother,
                            // state and multiplier fields stay at their defaults.
                            child = new MarryChild();
                            child.hid = AP.INT(o["hid"]);
                            child.wisdom_base = AP.INT(o["wisdom_base"]);
                            child.bravery_add = AP.INT(o["bravery_add"]);
                            child.name = AP.STR(o["name"]);
                            child.affairs_base = AP.INT(o["affairs_base"]);
                            child.command_add = AP.INT(o["command_add"]);
                            child.wisdom_add = AP.INT(o["wisdom_add"]);
                            child.bravery_add = AP.INT(o["bravery_add"]);
                            child.affairs_add = AP.INT(o["affairs_add"]);
                            child.bravery_base = AP.INT(o["bravery_base"]);
                            child.is_change = AP.STR(o["is_change"]);
                            child.command_base = AP.INT(o["command_base"]);
                            ret = true;
                        }
                        else
                        {
                            err = "格式错误。";
                            ret = false;
                        }
                    }
                    else
                    {
                        err = "格式错误。";
                        ret = false;
                    }
                }
                catch (Exception e)
                {
                    err = "格式错误。";
                    ret = false;
                }
            }
            p = child;
            return ret;
        }

        /// <summary>
        /// Uses the same request and parsing as the other overload, but sends it through the
        /// supplied Command1 instance.
        /// </summary>
        private bool startCulture(Command1 mycmd, int hid, int culCount, out MarryChild p, out string err)
        {
            err = null;
            bool ret = false;
            object ret1 = null;
            p = null;
            if (sendGlobalCommand1(mycmd, "childService", "loadCultureInfo", out ret1, out err, new object[] { hid, culCount }))
            {
                try
                {
                    object[] rs = ret1 as object[];
                    if (rs != null && rs.Length >= 3)
                    {
                        object[] rs2 = rs[2] as object[];
                        // Here the array check is the null test after the as cast, rather than the
                        // is test used by the other overload.
                        if (rs2 != null && rs2.Length >= 3)
                        {

                            FluorineFx.ASObject o = rs2[2] as FluorineFx.ASObject;
                            // p is created before its fields are read. If a read throws, p comes
                            // back non-null but incomplete while the method returns false, so
                            // callers should rely on p only when the result is true.
                            p = new MarryChild();
                            ///赋值
                            p.hid = AP.INT(o["hid"]);
                            p.wisdom_base = AP.INT(o["wisdom_base"]);
                            p.bravery_add = AP.INT(o["bravery_add"]);
                            p.name = AP.STR(o["name"]);
                            p.affairs_base = AP.INT(o["affairs_base"]);
                            p.command_add = AP.INT(o["command_add"]);
                            p.wisdom_add = AP.INT(o["wisdom_add"]);
                            p.bravery_add = AP.INT(o["bravery_add"]);
                            p.affairs_add = AP.INT(o["affairs_add"]);
                            p.bravery_base = AP.INT(o["bravery_base"]);
                            p.is_change = AP.STR(o["is_change"]);
                            p.command_base = AP.INT(o["command_base"]);
                            ret = true;
                        }
                        else
                        {
                            err = "格式错误。";
                            ret = false;
                        }
                    }
                    else
                    {
                        err = "格式错误。";
                        ret = false;
                    }
                }
                catch (Exception e)
                {
                    err = "格式错误。";
                    ret = false;
                }
            }
            // On a failed send this returns false with p null and err as sendGlobalCommand1 left
            // it.
            return ret;
        }
    }
}

/*
 * Describes scripted city actions, their steps, tasks and beacon-stage cities. A WarBookAction
 * groups ActionDetail steps. A step whose fcmd is "ccwin" is tied to a task by its fname;
 * TryAction looks that step up and IsTaskRelation checks whether any such step exists.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.rObjects
{
    class WarBookAction
    {
        public string cityName;
        public string cityCmd;
        public List<ActionDetail> items = null;

        /// <summary>
        /// One comma piece of a war-book line names the city; its steps are added later.
        /// </summary>
        public WarBookAction(string line)
        {
            cityName = line;
            items = new List<ActionDetail>();
        }
        /// <summary>
        /// Returns the first "ccwin" step whose fname equals taskName. Since items starts as null,
        /// it must be assigned before this is called.
        /// </summary>
        public bool TryAction(string taskName, out ActionDetail ad)
        {

            var i = items.FindIndex(n => n.fcmd == "ccwin" && n.fname == taskName);
            if (i < 0)
            {
                ad = null;
                return false;
            }
            else
            {
                ad = items[i];
                return true;
            }
        }

        /// <summary>
        /// A city counts as task-related if any of its steps is "ccwin" or its own command is
        /// "doorTaskRefresh". ToString marks such cities.
        /// </summary>
        public bool IsTaskRelation()
        {
            return items.Exists(n => n.fcmd == "ccwin")||cityCmd=="doorTaskRefresh";
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2} {3}",cityName,cityCmd,items.Count,IsTaskRelation()?"[任务相关]":"");
        }
    }
    class ActionDetail
    {
        public string fcmd;
        public string fname;
        public string cmd;
        public string name;

        public bool IsNext;

        public string exdcmd;


        public string exdcmdp;
    }
    class taskDetail
    {
        public int id;
        public int group;
        public string name;
        public int pretid;
        public int inform;
        public string todo;
        public bool state;
        /// <summary>
        /// state as a number: 1 for a finished task whose reward waits, 0 for one still to do.
        /// </summary>
        public int status
        {
            get { return state ? 1 : 0; }
        }
        public int isComplete
        {
            get { return state ? 1 : 0; }
        }
        public int costcount;
    }
    class FenghuoCity
    {
        public int gid ;
        public int pid;
        public string name;
        public int type;
        public int maxAttackCnt;
        public string preid;
        public string dropReward;
        public string reward;
        public int islast;
        public string dropRewardStr;
        public string firstPassRewardStr;
        public int leftAttackCnt;
        public int coolTimeInt;
    }
}

/*
 * GameControl members that the one-key jobs call and that are not written yet: the 瞭望 and 巡逻
 * workers (button50, button51) and the armour bag and deify calls of 一键装备 (OneKeyzbyl). They
 * are declared here so the panel builds; each answers that it is not available until the job's
 * own code replaces it.
 */
using System.Collections.Generic;
using DraneTro.Command;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
    internal partial class GameControl : System.Windows.Forms.UserControl
    {
        private const string NOT_WRITTEN = "此功能尚未完成";

        /// <summary>瞭望任务 (button50): worker not written yet.</summary>
        private void aoz(object state)
        {
            threadShow(MessageType.Warning, "[瞭望任务] " + NOT_WRITTEN);
        }

        /// <summary>巡逻任务 (button51): worker not written yet.</summary>
        private void apb(object state)
        {
            threadShow(MessageType.Warning, "[巡逻任务] " + NOT_WRITTEN);
        }

        /// <summary>The user's armour bag and its capacity: request not written yet.</summary>
        public bool loadUserArmor(out List<Armor> armorList, out int maxCount, out string err)
        {
            armorList = null;
            maxCount = 0;
            err = NOT_WRITTEN;
            return false;
        }

        /// <summary>One deify round on a hero's armour: request not written yet.</summary>
        private bool deifyArmor(int hid, out List<ArmorTmp> armors, out string err)
        {
            armors = null;
            err = NOT_WRITTEN;
            return false;
        }
    }
}

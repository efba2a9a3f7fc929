/*
 * The armour picker of the strengthening dialogs: a checked list of the armour handed to SetArmor.
 * CheckFilter lists it again, keeping the ticks of pieces already listed, and getResultArmors
 * returns the ticked pieces. The static tables describe the armour sets the enchanting job works
 * on: the parts of each set type and how many pieces a set has at a level.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DraneTro.rObjects;

namespace DraneTro.rControls
{
    internal class rxp_AmrorCheck : UserControl
    {
        /// <summary>
        /// Parts of the four set types (16, 8, 15 and 13 pieces). Which parts these are is game
        /// data that nothing in the program states, so the tables start empty.
        /// </summary>
        public static List<int> taoPart = new List<int>();
        public static List<int> taoPart1 = new List<int>();
        public static List<int> taoPart2 = new List<int>();
        public static List<int> taoPart3 = new List<int>();

        private readonly CheckedListBox armorList = new CheckedListBox();

        private List<Armor> armors = new List<Armor>();

        public rxp_AmrorCheck()
        {
            armorList.Dock = DockStyle.Fill;
            armorList.CheckOnClick = true;
            armorList.IntegralHeight = false;
            Controls.Add(armorList);
        }

        /// <summary>
        /// How many pieces of one level a set takes: the size of the set type made at that level.
        /// No level is known to make a set (see taoPart), so every level gives 0.
        /// </summary>
        public static int GetTaoNum(int level)
        {
            return 0;
        }

        public void SetArmor(List<Armor> als)
        {
            armors = als ?? new List<Armor>();
            CheckFilter();
        }

        public void CheckFilter()
        {
            List<int> ticked = new List<int>();
            foreach (Armor a in armorList.CheckedItems)
            {
                ticked.Add(a.sid);
            }
            armorList.BeginUpdate();
            armorList.Items.Clear();
            foreach (Armor a in armors)
            {
                armorList.Items.Add(a, ticked.Contains(a.sid));
            }
            armorList.EndUpdate();
        }

        public List<Armor> getResultArmors()
        {
            List<Armor> result = new List<Armor>();
            foreach (Armor a in armorList.CheckedItems)
            {
                result.Add(a);
            }
            return result;
        }
    }
}

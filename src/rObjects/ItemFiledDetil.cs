/*
 * Holds one occupied field's wid, troop, food use, level and start time.
 */
namespace DraneTro.rObjects
{
    internal class ItemFiledDetil
    {
        public int wid;

        public int troopid;

        public int fooduse;

        public int level;

        public int starttime;
    }
}

/*
 * Holds cid, sid and a count as three public integer fields.
 */
namespace DraneTro.rObjects
{
    internal class ItemSoldier
    {
        public int cid;

        public int sid;

        public int count;
    }
}

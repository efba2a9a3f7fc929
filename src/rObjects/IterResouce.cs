/*
 * Holds one resource trade offer in public fields. price and distance are strings, and all other
 * values are integers.
 */
namespace DraneTro.rObjects
{
    internal class IterResouce
    {
        public int id;

        public int cid;

        public int state;

        public int restype;

        public int count;

        public string price;

        public int gold;

        public string distance;

        public int endtime;

        public int buycid;

        public int unionid;

        public int limittime;

        /// <summary>
        /// Order in which the food relist cancels queued sales.
        /// </summary>
        public int z;
    }
}

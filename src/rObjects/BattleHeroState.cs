/*
 * Holds one hero's battle state in public fields, with soldiers kept as a single string.
 */
namespace DraneTro.rObjects
{
    internal class BattleHeroState
    {
        public int state;

        public int targetcid;

        public string soldiers;

        public int cid;

        public int id;

        public int ulimit;

        public int face;

        public int sex;

        public string heroname;

        public int level;

        public int hid;

        public int herotype;

        /// <summary>
        /// Prints only heroname, hid, cid and targetcid. A null heroname prints as empty.
        /// </summary>
        public override string ToString()
        {
            return string.Format("({0},{1},{2},{3})",
                this.heroname, this.hid, this.cid, this.targetcid);
        }
    }
}

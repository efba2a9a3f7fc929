/*
 * A technology as the academy dialog lists it: id, name, level reached, state, a flag, and the
 * time its upgrade takes.
 */
namespace DraneTro.rObjects
{
    class rxTechnology1
    {
        public int tid;
        public string tecName;
        public int alevel;
        public int state;
        public bool flag;
        public string upgrade_time;

        public rxTechnology1()
        {
        }

        public rxTechnology1(int tid, string tecName, int alevel, int state, bool flag)
        {
            this.tid = tid;
            this.tecName = tecName;
            this.alevel = alevel;
            this.state = state;
            this.flag = flag;
        }
    }
}

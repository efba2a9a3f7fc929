/*
 * Holds one wild land's map id, type, level, owner id, state and province as plain settable
 * properties, and formats most of them as a short summary.
 */
namespace DraneTro.rObjects
{
    internal class rxsWild
    {
        private int _wid;
        private int _type;
        private int _level;
        private int _ownnercid;
        private int _state;
        private int _provinceid;
        public int wid
        {
            get { return _wid; }
            set { _wid = value; }
        }
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        public int ownnercid
        {
            get { return _ownnercid; }
            set { _ownnercid = value; }
        }
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        public int provinceid
        {
            get { return _provinceid; }
            set { _provinceid = value; }
        }

        /// <summary>
        /// Builds "(pos,type,level,state,province)". The position comes from passing wid to
        /// AP.wid2cid and that result to AP.GetCityPos, and the province text from
        /// AD.provinceName(provinceid). Type, level and state print as raw integers, and ownnercid
        /// is not shown.
        /// </summary>
        public override string ToString()
        {
            string text = string.Format("({0},{1},{2},{3},{4})",
                AP.GetCityPos(AP.wid2cid(this.wid)), type, this.level, this.state, AD.provinceName(this.provinceid));
            return text;
        }
        public rxsWild() { }
    }
}

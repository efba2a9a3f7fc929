/*
 * Holds one hero's identity, owning city id, level, loyalty, gold need and stats as settable
 * properties with no logic of their own. Affairs, bravery, wisdom and command are each stored as a
 * base value and a separate added value, and nothing here combines the pair.
 */
namespace DraneTro.rObjects
{
    internal class rxHero1
    {
        private int _id;
        /// <summary>
        /// Reference-typed, so hname stays null until assigned.
        /// </summary>
        private string _hname;
        private int _sex;
        private int _face;
        private int _cid;
        private int _level;
        private int _affairsBase;
        private int _braveryBase;
        private int _wisdomBase;
        private int _affairsAdd;
        private int _braveryAdd;
        private int _wisdomAdd;
        private int _loyalty;
        private int _goldNeed;
        /// <summary>
        /// king, speed_add_on and extName are public fields rather than properties, so code that
        /// enumerates only this class's properties does not see them.
        /// </summary>
        public int king;
        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        private bool _isActHero;
        private int _commandBase;
        private int _commandAdd;
        public int speed_add_on;
        /// <summary>
        /// Defaults to null until assigned.
        /// </summary>
        public string extName;
        /// <summary>
        /// Non-zero keeps the hero out of recruiting.
        /// </summary>
        public int isDispatch;

        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        public string hname
        {
            get { return _hname; }
            set { _hname = value; }
        }
        public int sex
        {
            get { return _sex; }
            set { _sex = value; }
        }
        public int face
        {
            get { return _face; }
            set { _face = value; }
        }
        public int cid
        {
            get { return _cid; }
            set { _cid = value; }
        }
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        /// <summary>
        /// Property names use snake_case while backing fields use camelCase, so callers must match
        /// the property name, not the field name.
        /// </summary>
        public int affairs_base
        {
            get { return _affairsBase; }
            set { _affairsBase = value; }
        }
        public int bravery_base
        {
            get { return _braveryBase; }
            set { _braveryBase = value; }
        }
        public int wisdom_base
        {
            get { return _wisdomBase; }
            set { _wisdomBase = value; }
        }
        public int affairs_add
        {
            get { return _affairsAdd; }
            set { _affairsAdd = value; }
        }
        public int bravery_add
        {
            get { return _braveryAdd; }
            set { _braveryAdd = value; }
        }
        public int wisdom_add
        {
            get { return _wisdomAdd; }
            set { _wisdomAdd = value; }
        }
        public int loyalty
        {
            get { return _loyalty; }
            set { _loyalty = value; }
        }
        /// <summary>
        /// No range check is made, so any integer, including a negative one, is stored as given.
        /// </summary>
        public int gold_need
        {
            get { return _goldNeed; }
            set { _goldNeed = value; }
        }
        public bool isActHero
        {
            get { return _isActHero; }
            set { _isActHero = value; }
        }
        public int command_base
        {
            get { return _commandBase; }
            set { _commandBase = value; }
        }
        public int command_add
        {
            get { return _commandAdd; }
            set { _commandAdd = value; }
        }
    }
}

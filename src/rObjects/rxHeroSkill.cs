/*
 * A hero's skill as GetAttrSkill returns it; every value is kept as text.
 */
namespace DraneTro.rObjects
{
    class rxHeroSkill
    {
        public string id;
        public string name;
        public string description;
        public string attr;
        public string attr_type;
        public string skill;
        public string level;
        public string hid;
    }
}

/*
 * Holds a reduced item record with only an sid, a value and a name.
 */
namespace DraneTro.rObjects
{
    class ArmorTmp
    {
        public int sid; //Sid	bigint		20001	0

        public int value;

        public string name;//Name	varchar	150		神将十星阿斗秘银丝网甲

    }
}

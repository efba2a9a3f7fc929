/*
 * Holds one battle invitation as plain public fields: sender and recipient ids and names,
 * battlefield, time, level, state.
 */
namespace DraneTro.rObjects
{
    class BattleInvite
    {
         public int id;
         public int fromuid;
         public string battlename;
         public int battlefieldid;
         public int time;
         public int touid;
         public int level;
         public int state;
         public string fromname;
         public string toname;
    }
}

/*
 * Troop records read into rxTroop's fields: rxTroopInfo is a troop on a field, ArmyTroop one of the
 * player's marching troops, which also carries its map square type and a status.
 */
namespace DraneTro.rObjects
{
    class rxTroopInfo : rxTroop
    {
    }

    class ArmyTroop : rxTroop
    {
        public int wtype;

        /// <summary>
        /// Not in the server's record; 0 marks a troop the tricks may still target.
        /// </summary>
        public int tostatus;
    }
}

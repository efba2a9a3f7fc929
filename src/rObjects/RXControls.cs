/*
 * Value lists the troop worker (GameControl.TroopStartWorker.cs) names bare through `using static RXControls`.
 */
namespace DraneTro.rObjects
{
    static class RXControls
    {
        /// <summary>
        /// Owner modes of a wild scan (AutowildFilter.userType) that target players' cities, so
        /// their scans are kept at least 30 seconds apart. They follow modes 0 to 7, which pick
        /// cities by owner and alliance name.
        /// </summary>
        internal enum WildType { 好友玩家 = 8, 好友盟军, 精制, 宝石, 装备, 战绩, 战绩不为零 }

        /// <summary>
        /// A stationed troop's state (StayTroop.state), the same numbers as aStayState: Defense
        /// holds the field, Attack gathers on it.
        /// </summary>
        internal enum AorD { Defense = 4, Attack = 5 }
    }
}

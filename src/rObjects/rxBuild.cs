/*
 * One building of a city as the server lists it. The position number is split into inner, X and Y
 * by the reader (GameControl.CityLists.cs); ids 4 and below are resource fields outside the walls.
 */
using System;

namespace DraneTro.rObjects
{
    class rxBuild : IComparable<rxBuild>
    {
        public int id;
        public int bid;
        public int cid;
        public int level;
        public int state;
        public int inner;
        public int X;
        public int Y;
        public string state_starttime;
        public string state_endtime;
        public string state_timeleft;

        /// <summary>
        /// 1 sends a barracks' drafts as soldier type 12 instead of the configured one.
        /// </summary>
        public int tsflag;

        /// <summary>
        /// The level as text, for the training worker's level filter.
        /// </summary>
        public string bLevel
        {
            get { return level.ToString(); }
        }

        /// <summary>
        /// The building itself, as the dialog commands take it; ordering by it orders by id.
        /// </summary>
        public rxBuild bToken
        {
            get { return this; }
        }

        public int CompareTo(rxBuild other)
        {
            return other == null ? 1 : id.CompareTo(other.id);
        }
    }
}

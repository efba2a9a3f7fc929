/*
 * A hero ranking entry with public fields, shown on one line by ToString. rank, hid and uid are
 * not shown.
 */
using DraneTro.Command;

namespace DraneTro.rObjects
{
	internal class RankHero
	{
		public int rank;
		public int hid;
		public string name;
		public string user;
		public int level;
		public int affairs;
		public int bravery;
		public int wisdom;
		public int uid;
		public int command;

		public override string ToString()
		{
			// Prints stats in the order level, affairs, bravery, wisdom, command. That order
			// differs from ItemHero's, where command comes first.
			return string.Format("{0} {1} {2} {3} {4} {5}  {6}", new object[] { PublicClass.PadRightEx(this.name, 8, ' '), this.level, this.affairs, this.bravery, this.wisdom, this.command, this.user });
		}
	}
}

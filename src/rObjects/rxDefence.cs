/*
 * Holds one defence entry: an id in did and how many of it the city has in count.
 */
namespace DraneTro.rObjects
{
	class rxDefence
	{
		private int defenceId;

		private int defenceCount;

		public int did
		{
			get
			{
				return defenceId;
			}
			set
			{
				defenceId = value;
			}
		}

		public int count
		{
			get
			{
				return defenceCount;
			}
			set
			{
				defenceCount = value;
			}
		}
	}
}

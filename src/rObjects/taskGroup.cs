/*
 * Plain public fields, set directly with no checks, describe one task group.
 */
namespace DraneTro.rObjects
{
	internal class taskGroup
	{
		public int id;

		public string name;

		public int type;

		public int priority;

		public int count;
	}
}

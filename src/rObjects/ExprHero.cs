/*
 * Records a hired hero by hid and hname, with hours and endtime.
 */
namespace DraneTro.rObjects
{
	class ExprHero
	{
		public int hid;

		public string hname;

		public int hours;

		public int endtime;
	}
}

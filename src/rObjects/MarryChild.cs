/*
 * Describes one hero child: base and added values for four stats, growth and change fields kept as
 * strings, a state, and the mother's id and name.
 */
namespace DraneTro.rObjects
{
	class MarryChild
	{
		public int hid;

		public string name;

		public int command_base;

		public int affairs_base;

		public int bravery_base;

		public int wisdom_base;

		public int command_add;

		public int affairs_add;

		public int bravery_add;

		public int wisdom_add;

		public string qixin_multip;

		public string wenpo_multip;

		public string upgrade_value;

		public string is_change;

		public string out_hid;

		public string chengzd_add;

		public string chengzd_times;

		public string gjchengzd_add;

		public string gjchengzd_times;

		public int chengzhangdan;

		public string motherHid;

		public int state;

		public string motherName;

		/// <summary>
		/// stateText starts as one looked-up label and switches to another when state is 0; the
		/// format then receives the name, each stat as base plus added, and that label.
		/// </summary>
		public override string ToString()
		{
			string stateText = DraneTro.rObjects.X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80562);
			if (state == 0)
			{
				stateText = DraneTro.rObjects.X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80574);
			}
			return string.Format(DraneTro.rObjects.X4vckRISblwYfhcLu1.yMs8kGHnxK8u8PsnAJ.D75ygOBQH(80584), name, command_base + command_add, affairs_add + affairs_base, bravery_add + bravery_base, wisdom_add + wisdom_base, stateText);
		}
	}
}

using System.Runtime.CompilerServices;

namespace DraneTro.rObjects
{
	// Token: 0x020002D1 RID: 721
	internal class BattleStart
	{
		// Token: 0x04005552 RID: 21842
		public int bid;

		// Token: 0x04005553 RID: 21843
		public int xy;

		// Token: 0x04005554 RID: 21844
		public string name;

		// Token: 0x04005555 RID: 21845
		public int unionid;

		// Token: 0x04005556 RID: 21846
		public int needhonour;
	}
}

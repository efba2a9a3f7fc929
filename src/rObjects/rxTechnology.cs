/*
 * Pairs a technology id with its level, each kept in a private field behind a property.
 */
using System.Runtime.CompilerServices;

namespace DraneTro.rObjects
{
	internal class rxTechnology
	{
		private int tidValue;

		private int levelValue;

		public int tid
		{
			// NoInlining stops the JIT from inlining these accessors, so each one stays a real
			// method call.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return tidValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				tidValue = value;
			}
		}

		/// <summary>
		/// Any int is accepted; no range is enforced.
		/// </summary>
		public int level
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return levelValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				levelValue = value;
			}
		}
	}
}

using System.Runtime.CompilerServices;

namespace DraneTro.rControls
{
	// Token: 0x0200026B RID: 619
	internal class rxcityi
	{
		// Token: 0x17000CCC RID: 3276
		// (get) Token: 0x06000FE4 RID: 4068 RVA: 0x00325335 File Offset: 0x00323535
		// (set) Token: 0x06000FE5 RID: 4069 RVA: 0x0032533D File Offset: 0x0032353D
		public int cid
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._cid;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._cid = value;
			}
		}

		// Token: 0x17000CCD RID: 3277
		// (get) Token: 0x06000FE7 RID: 4071 RVA: 0x00325348 File Offset: 0x00323548
		// (set) Token: 0x06000FE8 RID: 4072 RVA: 0x00325350 File Offset: 0x00323550
		public string name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._name = value;
			}
		}

		// Token: 0x17000CCE RID: 3278
		// (get) Token: 0x06000FEA RID: 4074 RVA: 0x0032535B File Offset: 0x0032355B
		// (set) Token: 0x06000FEB RID: 4075 RVA: 0x00325363 File Offset: 0x00323563
		public int type
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._type;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._type = value;
			}
		}

		// Token: 0x17000CCF RID: 3279
		// (get) Token: 0x06000FED RID: 4077 RVA: 0x0032536E File Offset: 0x0032356E
		// (set) Token: 0x06000FEE RID: 4078 RVA: 0x00325376 File Offset: 0x00323576
		public string posation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._posation;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this._posation = value;
			}
		}

		/// <summary>
		/// The city's rank as an aPosation value: its type.
		/// </summary>
		public int cityPosation
		{
			get
			{
				return this._type;
			}
		}

		// Token: 0x06000FF0 RID: 4080 RVA: 0x00325380 File Offset: 0x00323580
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			bool flag = this.posation == "";
			string result;
			if (flag)
			{
				this.posation = "无";
			}
			result = this.posation;
			return result;
		}

		// Token: 0x04004ADA RID: 19162
		private int _cid;

		// Token: 0x04004ADB RID: 19163
		private string _name;

		// Token: 0x04004ADC RID: 19164
		private int _type;

		// Token: 0x04004ADD RID: 19165
		private string _posation;
	}
}

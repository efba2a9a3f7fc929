using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using ICSharpCode.SharpZipLib.GZip;
using SharpPcap.Packets;

namespace NetViewTool
{
	// Token: 0x02000412 RID: 1042
	internal class RealBaseTcpPack
	{
		// Token: 0x17000EE1 RID: 3809
		// (get) Token: 0x06001DBB RID: 7611 RVA: 0x0035C8D3 File Offset: 0x0035AAD3
		public string caption
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.capStr;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.capStr = value;
			}
		}

		// Token: 0x17000EE5 RID: 3813
		// (get) Token: 0x06001DBF RID: 7615 RVA: 0x0035C8E6 File Offset: 0x0035AAE6
		public string Path
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.path;
			}
		}

		// Token: 0x17000EE6 RID: 3814
		// (get) Token: 0x06001DC0 RID: 7616 RVA: 0x0035C8EE File Offset: 0x0035AAEE
		public int SourcePort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._SourcePort;
			}
		}

		// Token: 0x17000EE7 RID: 3815
		// (get) Token: 0x06001DC1 RID: 7617 RVA: 0x0035C8F6 File Offset: 0x0035AAF6
		public string SourceIP
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._SourceIP;
			}
		}

		// Token: 0x17000EE8 RID: 3816
		// (get) Token: 0x06001DC2 RID: 7618 RVA: 0x0035C8FE File Offset: 0x0035AAFE
		public int DestinationPort
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._DestinationPort;
			}
		}

		// Token: 0x17000EE9 RID: 3817
		// (get) Token: 0x06001DC3 RID: 7619 RVA: 0x0035C906 File Offset: 0x0035AB06
		public string DestinationIP
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this._DestinationIP;
			}
		}

		// Token: 0x17000EEA RID: 3818
		// (get) Token: 0x06001DC4 RID: 7620 RVA: 0x0035C90E File Offset: 0x0035AB0E
		public string Error
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.error;
			}
		}

		// Token: 0x17000EEE RID: 3822
		// (get) Token: 0x06001DC7 RID: 7623 RVA: 0x0035C931 File Offset: 0x0035AB31
		public long RequestDataSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.requestDataSize;
			}
		}

		// Token: 0x17000EEF RID: 3823
		// (get) Token: 0x06001DC8 RID: 7624 RVA: 0x0035C939 File Offset: 0x0035AB39
		public object RequestData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.requestData;
			}
		}

		// Token: 0x17000EF0 RID: 3824
		// (get) Token: 0x06001DC9 RID: 7625 RVA: 0x0035C941 File Offset: 0x0035AB41
		public long ResponeDataSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.responeDataSize;
			}
		}

		// Token: 0x17000EF1 RID: 3825
		// (get) Token: 0x06001DCA RID: 7626 RVA: 0x0035C949 File Offset: 0x0035AB49
		public object ResponeData
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.responeData;
			}
		}

		// Token: 0x06001DD3 RID: 7635 RVA: 0x0035C988 File Offset: 0x0035AB88
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InsertSteram(WinCapHelper.RealTcpStack tcpStk, Stream stream, out long datalen)
		{
			IOrderedEnumerable<TCPPacket> orderedEnumerable = from n in tcpStk.TcpPacks
			orderby n.SequenceNumber
			select n;
			datalen = 0L;
			foreach (TCPPacket tcpPacket in orderedEnumerable)
			{
				stream.Write(tcpPacket.TCPData, 0, tcpPacket.PayloadDataLength);
				datalen += (long)tcpPacket.PayloadDataLength;
			}
		}

		// Token: 0x06001DD4 RID: 7636 RVA: 0x0035C9F0 File Offset: 0x0035ABF0
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void BodyProcess(bool isrequest, Stream bodyProcess, long startPos, long endPos, ref object bodyObj)
		{
		}

		// Token: 0x06001DD5 RID: 7637 RVA: 0x0035C9F2 File Offset: 0x0035ABF2
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void RequestHeadMark()
		{
		}

		// Token: 0x06001DD6 RID: 7638 RVA: 0x0035C9F4 File Offset: 0x0035ABF4
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void ResponeHeadMark()
		{
		}

		// Token: 0x06001DD7 RID: 7639 RVA: 0x0035C9F8 File Offset: 0x0035ABF8
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void DataFormatProcess(ref Stream vms, long curpos, long httpBodysize, out long startIndex, out long Lastsize)
		{
			startIndex = vms.Position;
			Lastsize = curpos + httpBodysize;
		}

		// Token: 0x040064FA RID: 25850
		public byte[] copyData;

		// Token: 0x040064FB RID: 25851
		public int copySize;

		// Token: 0x040064FC RID: 25852
		public byte[] ckdata;

		// Token: 0x040064FD RID: 25853
		public int ckSize;

		// Token: 0x040064FE RID: 25854
		private string capStr;

		// Token: 0x040064FF RID: 25855
		private string path;

		// Token: 0x04006500 RID: 25856
		private string error;

		// Token: 0x04006501 RID: 25857
		private object requestData;

		// Token: 0x04006502 RID: 25858
		private object responeData;

		// Token: 0x04006503 RID: 25859
		private long requestDataSize;

		// Token: 0x04006504 RID: 25860
		private long responeDataSize;

		// Token: 0x04006505 RID: 25861
		private List<string> requestHead;

		// Token: 0x04006506 RID: 25862
		private List<string> responeHead;

		// Token: 0x04006507 RID: 25863
		private string _SourceIP;

		// Token: 0x04006508 RID: 25864
		private int _SourcePort;

		// Token: 0x04006509 RID: 25865
		private string _DestinationIP;

		// Token: 0x0400650A RID: 25866
		private int _DestinationPort;
	}
}

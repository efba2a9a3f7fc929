using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using FluorineFx.IO;
using ICSharpCode.SharpZipLib.GZip;
using SharpPcap.Packets;

namespace NetViewTool
{
	// Token: 0x02000412 RID: 1042
	internal class RealBaseTcpPack
	{
		/// <summary>
		/// Reads one captured exchange into Node: the request stream, then the response stream when
		/// there is one, each as its head lines and its body. A failure is kept in Error.
		/// </summary>
		public RealBaseTcpPack(WinCapHelper.RealHttpStack httpStk)
		{
			WinCapHelper.RealTcpStack stx = httpStk.PackStx;
			this._SourceIP = stx.SourceIP;
			this._SourcePort = stx.SourcePort;
			this._DestinationIP = stx.DestinationIP;
			this._DestinationPort = stx.DestinationPort;
			this.node = new HttpNode
			{
				SourceIP = stx.SourceIP,
				SourcePort = stx.SourcePort,
				DestinationIP = stx.DestinationIP,
				DestinationPort = stx.DestinationPort
			};
			try
			{
				this.ReadPack(true, stx, ref this.requestData, out this.requestDataSize);
				if (httpStk.PackRtx != null)
				{
					this.ReadPack(false, httpStk.PackRtx, ref this.responeData, out this.responeDataSize);
				}
			}
			catch (Exception e)
			{
				this.error = e.Message;
			}
		}

		public HttpNode Node
		{
			get
			{
				return this.node;
			}
		}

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

		/// <summary>
		/// One stream: its payload in sequence order, the head lines up to the empty line, then the
		/// body, which is Content-Length bytes when that is given and otherwise the rest.
		/// </summary>
		private void ReadPack(bool isrequest, WinCapHelper.RealTcpStack tcpStk, ref object bodyObj, out long bodySize)
		{
			Stream vms = new MemoryStream();
			long datalen;
			this.InsertSteram(tcpStk, vms, out datalen);
			vms.Position = 0L;
			List<string> head = new List<string>();
			for (string line = ReadLine(vms); line != null && line != ""; line = ReadLine(vms))
			{
				head.Add(line);
			}
			if (isrequest)
			{
				this.requestHead = head;
				this.RequestHeadMark();
			}
			else
			{
				this.responeHead = head;
				this.ResponeHeadMark();
			}
			long httpBodysize = datalen - vms.Position;
			if (this.contentLength >= 0L && this.contentLength < httpBodysize)
			{
				httpBodysize = this.contentLength;
			}
			long startIndex;
			long Lastsize;
			this.DataFormatProcess(ref vms, vms.Position, httpBodysize, out startIndex, out Lastsize);
			this.BodyProcess(isrequest, vms, startIndex, Lastsize, ref bodyObj);
			bodySize = this.copySize;
		}

		/// <summary>
		/// The body between startPos and endPos without its chunk framing (ckdata) and gzip
		/// (copyData). An AMF body becomes its AMFMessage, any other body stays bytes; the result
		/// goes to the node's send or received side.
		/// </summary>
		protected virtual void BodyProcess(bool isrequest, Stream bodyProcess, long startPos, long endPos, ref object bodyObj)
		{
			byte[] body = new byte[endPos - startPos];
			bodyProcess.Position = startPos;
			bodyProcess.Read(body, 0, body.Length);
			if (this.isChunked)
			{
				MemoryStream chunks = new MemoryStream(body);
				MemoryStream data = new MemoryStream();
				int size;
				while ((size = Convert.ToInt32((ReadLine(chunks) ?? "0").Split(';')[0].Trim(), 16)) > 0)
				{
					byte[] chunk = new byte[size];
					data.Write(chunk, 0, chunks.Read(chunk, 0, size));
					ReadLine(chunks);
				}
				this.ckdata = data.ToArray();
				this.ckSize = this.ckdata.Length;
				body = this.ckdata;
			}
			if (this.isGzip && body.Length > 0)
			{
				using (GZipInputStream gzip = new GZipInputStream(new MemoryStream(body)))
				using (MemoryStream data = new MemoryStream())
				{
					gzip.CopyTo(data);
					body = data.ToArray();
				}
			}
			this.copyData = body;
			this.copySize = body.Length;
			bodyObj = body;
			AMFMessage amf = this.isAmf ? AmfDeBuffer.GetAMFMessage(new MemoryStream(body)) : null;
			if (amf != null)
			{
				bodyObj = amf;
			}
			if (isrequest)
			{
				this.node.sendContentSize = this.copySize;
				this.node.sendObject = bodyObj;
				this.node.sendisAmf = amf != null;
			}
			else
			{
				this.node.receContentSize = this.copySize;
				this.node.receviedObjcet = bodyObj;
				this.node.receviedisAmf = amf != null;
			}
		}

		/// <summary>
		/// The request line gives the path ("POST /gateway HTTP/1.1" gives "/gateway"); the head
		/// lines go to the node.
		/// </summary>
		protected virtual void RequestHeadMark()
		{
			string[] line = this.requestHead.Count > 0 ? this.requestHead[0].Split(' ') : new string[0];
			this.path = line.Length > 1 ? line[1] : "";
			this.HeadMark(this.requestHead);
			this.node.Path = this.path;
			this.node.sendHttpHead = this.requestHead;
		}

		protected virtual void ResponeHeadMark()
		{
			this.HeadMark(this.responeHead);
			this.node.receviedHttpHead = this.responeHead;
		}

		/// <summary>
		/// Notes from the header lines how the body is framed and coded: Content-Length (-1 when
		/// absent), chunked transfer, gzip content and an AMF content type.
		/// </summary>
		private void HeadMark(List<string> head)
		{
			this.contentLength = -1L;
			this.isChunked = false;
			this.isGzip = false;
			this.isAmf = false;
			foreach (string line in head.Skip(1))
			{
				int i = line.IndexOf(':');
				if (i < 0)
				{
					continue;
				}
				string name = line.Substring(0, i).Trim().ToLowerInvariant();
				string value = line.Substring(i + 1).Trim().ToLowerInvariant();
				if (name == "content-length")
				{
					long.TryParse(value, out this.contentLength);
				}
				else if (name == "transfer-encoding")
				{
					this.isChunked = value.Contains("chunked");
				}
				else if (name == "content-encoding")
				{
					this.isGzip = value.Contains("gzip");
				}
				else if (name == "content-type")
				{
					this.isAmf = value.StartsWith("application/x-amf");
				}
			}
		}

		/// <summary>
		/// One line up to CRLF (or LF), without it; null at the end of the stream.
		/// </summary>
		private static string ReadLine(Stream stream)
		{
			MemoryStream line = new MemoryStream();
			int b;
			while ((b = stream.ReadByte()) >= 0 && b != '\n')
			{
				line.WriteByte((byte)b);
			}
			if (b < 0 && line.Length == 0L)
			{
				return null;
			}
			return Encoding.UTF8.GetString(line.ToArray()).TrimEnd('\r');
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

		private HttpNode node;

		private long contentLength;

		private bool isChunked;

		private bool isGzip;

		private bool isAmf;
	}
}

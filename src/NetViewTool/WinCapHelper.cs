/*
 * Turns captured packets into TCP conversation records and, optionally, pairs those records into
 * request/response exchanges. Listen builds a capture filter from the endpoints given to
 * setIPEndPoints and starts Run on a background thread, which hooks device_OnPacketArrival to
 * every adapter that has addresses. Each packet is checked against the watched endpoints and
 * offered to the open RealTcpStack entries in TSK, or starts a new one. Finished streams go to
 * TcpPackCreated, which either raises OnTcpPackDataed or pairs them in HSK and raises
 * OnHttpPackDataed. All packet handling is serialized by semaphore_1 and the static syncObj lock.
 */
using System;
using System.Collections.Generic;
using SharpPcap;
using SharpPcap.Packets;
using System.Net;
using System.Threading;
using System.Linq;
using System.IO;


namespace NetViewTool
{
    partial class WinCapHelper
    {
        /// <summary>
        /// Created by Listen with a count of one, so packet callbacks from several adapters run the
        /// handler one at a time; the handler waits on it, so Listen must run before capture
        /// starts.
        /// </summary>
        Semaphore semaphore_1;
        PcapDeviceList pdlist;
        /// <summary>
        /// Age limit in seconds for both stack types: a stream or exchange older than 90 seconds is
        /// marked timed out and over, and is then dropped without an event.
        /// </summary>
        private static   int outSecoends = 90;
        private bool _isdispose; public bool IsDispose { get { return _isdispose; } }
        private Thread _thread;
        private static object syncObj = new object();
        private static WinCapHelper _capInstance; public static WinCapHelper WinCapInstance
        {
            get
            {
                // Double-checked locking: the unlocked test skips the lock once the instance
                // exists, and the second test inside the lock stops two threads that both saw null
                // from each building one.
                if (null == _capInstance)
                {
                    // syncObj is also the lock the packet handler takes around TSK and HSK.
                    lock (syncObj)
                    {
                        if (null == _capInstance)
                        {
                            _capInstance = new WinCapHelper();
                        }
                    }
                }
                return _capInstance;
            }
        }

        /// <summary>
        /// Takes every capture device, and the hardware addresses of those that have one as the
        /// local list.
        /// </summary>
        private WinCapHelper()
        {
            pdlist = Pcap.GetAllDevices();
            localEndpoints = pdlist.Where(n => n.MacAddress != null).Select(n => n.MacAddress.ToString()).ToList();
        }

        public static int OutSecoends
        {
            get
            {
                return WinCapHelper.outSecoends;
            }
           
        }

        private string _filter; public string Filter { get { return _filter; } set { _filter = value; } }
        private List<IPEndPoint> endpoints;
        private List<string> localEndpoints;

        private int outPackType;
        public int OutPackType { get { return outPackType; } set { outPackType = value; } }

        /// <summary>
        /// Call setIPEndPoints first, because SetFilter walks the endpoint list. A second call
        /// while the capture thread is still alive returns without starting another one.
        /// </summary>
        public   void Listen()
        {
            semaphore_1 = new Semaphore(1, 1);
            _isdispose = false;
            if (_thread != null && _thread.IsAlive)
                return;
            SetFilter();
            _thread = new Thread(new ThreadStart(Run)); _thread.IsBackground = true;
            _thread.Start();
        }

        /// <summary>
        /// Detaches the handler and stops capture on every adapter that has addresses, the same set
        /// Run attached to. A failure on one adapter is traced and the loop goes on to the next.
        /// </summary>
        public   void StopAll()
        {
            _err = "";
            try
            {
                foreach (PcapDevice dev in pdlist)
                {
                    if (dev.Addresses.Count > 0)
                    {
                        try
                        {
                            dev.OnPacketArrival -= new Pcap.PacketArrivalEvent(device_OnPacketArrival);
                            if (dev.Opened)
                                dev.StopCapture();
                        }
                        catch (Exception e)
                        {
                            System.Diagnostics.Trace.WriteLine(string.Format("{0}:{1}", DateTime.Now, e.Message));
                        }
                    }
                }
                if (_thread != null && _thread.IsAlive)
                {
                    _thread.Abort();
                    _thread = null;
                }
                // Drops every open stream and exchange, so nothing half-built is reported when
                // capture starts again.
                ClearList();
            }
            catch { }
            _isdispose = true;
        }

        public void ClearList()
        {
            if (TSK != null)
            {
                lock (TSK)
                {
                    TSK.Clear();
                }
            }
            if (HSK != null)
            {
                lock (HSK)
                {
                    HSK.Clear();
                }
            }
        }

        /// <summary>
        /// Each string is parsed by func, and func2 then removes the entries that came back null,
        /// so bad entries are skipped rather than failing the call.
        /// </summary>
        public void setIPEndPoints(List<string> mylist)
        {
            endpoints = mylist.Select<string, IPEndPoint>(func).Where(func2).ToList();
        }

        public List<IPEndPoint> Endpoints { get { return endpoints; } }

        /// <summary>
        /// One line per open stream in TSK, in the format of RealTcpStack.ToString.
        /// </summary>
        public string PrintTSK()
        {
            string ret = "";
            foreach (var v in TSK)
            {
                ret = ret + v.ToString() + "\r\n";
            }
            return ret;
        }

        
        string _err; public string Err { get { return _err; } }
        /// <summary>
        /// Runs once per captured packet. It turns the packet into a TCPPacket, drops it unless it
        /// touches a watched endpoint and carries payload, then feeds it into the open streams.
        /// </summary>
        private void device_OnPacketArrival(object sender, PcapCaptureEventArgs e)
        {
            TCPPacket tcpPack = null;
            if (e.Packet is TCPPacket)
            {
                tcpPack = e.Packet as TCPPacket;
            }
            else
            {
                if (!(e.Packet is EthernetPacket)) return;
                try
                {
                    // A packet that is not already parsed as TCP is rebuilt: the first eight
                    // payload bytes (two uint sizes) are removed and the rest is placed after the
                    // original header. For example, a 60-byte payload becomes 52 bytes. Payloads
                    // shorter than eight bytes are ignored.
                    if (e.Packet.Data.Length < ((sizeof(uint) + sizeof(uint)))) return;
                    byte[] tmp = new byte[e.Packet.Data.Length - (sizeof(uint) + sizeof(uint))];
                    Array.Copy(e.Packet.Data, (sizeof(uint) + sizeof(uint)), tmp, 0, tmp.Length);
                    using (var ms = new MemoryStream())
                    {
                        ms.Write(e.Packet.Header, 0, e.Packet.Header.Length);
                        ms.Write(tmp, 0, tmp.Length);
                        tcpPack = new TCPPacket(e.Packet.Header.Length, ms.ToArray());
                    }
                }
                catch (Exception er)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("{0}:{1}", DateTime.Now, er.Message));
                    return;
                }
            }
            semaphore_1.WaitOne();
            try
            {
                bool isWatched = Endpoints.Count == 0 ? true : Endpoints.Exists(n =>
                    (n.Address.Equals(tcpPack.SourceAddress) && (n.Port == 0 || n.Port == tcpPack.SourcePort)) ||
                    (n.Address.Equals(tcpPack.DestinationAddress) && (n.Port == 0 || n.Port == tcpPack.DestinationPort)));
                if (!isWatched) return;
                // When the hardware-address list is empty every packet passes. Otherwise a packet
                // passes if some entry equals its source or its destination hardware address.
                bool isLocal = localEndpoints.Count > 0 ? localEndpoints.Exists(n => tcpPack.SourceHwAddress.ToString() == n || tcpPack.DestinationHwAddress.ToString() == n) : true;
                if (!isLocal) return;
                // Pure acknowledgements and other packets with no payload never open or extend a
                // stream.
                if (tcpPack.Data.Length == 0) return;
                lock (syncObj)
                {
                    // Count() runs IsRightPack on every open stream, not just until the first
                    // match. So every stream sees the packet and updates its own timeout and
                    // finished flags, and a matching stream takes the packet in.
                    var tsk = TSK.Where(n => n.IsRightPack(tcpPack)); //符合包条件
                    bool haveone = tsk.Count() != 0;
                    if (haveone)
                    {
                        int i = 0;
                        // Finished streams are removed only on this pass, which runs only when the
                        // packet matched an existing stream. The index steps back after each
                        // RemoveAt so the next entry is not skipped.
                        while (i < TSK.Count)
                        {
                            if (TSK[i].IsOver)
                            {
                                RealTcpStack tsk1 = TSK[i];
                                TSK.RemoveAt(i);
                                i--;
                                if (!tsk1.IsTimeOut)
                                    TcpPackCreated(tsk1);
                            }
                            i++;
                        }
                    }
                    else if (tcpPack.Data.Length > 0)
                    {
                        // A new stream is a request when its destination is a watched endpoint.
                        // With no endpoints configured, it is a request when its source hardware
                        // address is in the hardware-address list.
                        bool isRequest = Endpoints.Count != 0
                            ? Endpoints.Exists(n => n.Address.Equals(tcpPack.DestinationAddress) && (n.Port == 0 || n.Port == tcpPack.DestinationPort))
                            : localEndpoints.Exists(n => n == tcpPack.SourceHwAddress.ToString());
                        TSK.Add(new RealTcpStack(tcpPack, isRequest));
                    }
                }
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}:{1}", DateTime.Now, er.Message));
            }
            finally
            {
                semaphore_1.Release();
            }
        }
        /// <summary>
        /// OutPackType 0 reports each finished stream as it is. Any other value pairs streams into
        /// exchanges in HSK, which are reported only for types 1 and 2. HSK is changed here without
        /// its own lock, since the only caller holds syncObj.
        /// </summary>
        private void TcpPackCreated(RealTcpStack OtcpStk)
        {
            if (OtcpStk.IsTimeOut)
                return;
            if (OutPackType == 0)
            {
                WinCapTcpEventHandler erh = this.OnTcpPackDataed;
                if (erh != null)
                {
                    erh(this, OtcpStk);
                }
                return;
            }
            // Every open exchange gets to test the stream. A request stream that no exchange
            // claims starts a new exchange, while an unclaimed response stream is dropped.
            var sk4 = HSK.Where(n => n.IsRightPack(OtcpStk));
            if (sk4.Count() == 0 && OtcpStk.IsRequest)
            {
                HSK.Add(new RealHttpStack(OtcpStk));
            }
            int k = 0;
            // Same sweep as over TSK: finished exchanges leave HSK, and the ones that did not time
            // out are reported.
            while (k < HSK.Count)
            {
                if (HSK[k].IsOver)
                {
                    RealHttpStack hunter = HSK[k];
                    HSK.RemoveAt(k);
                    k--;
                    if (!hunter.IsTimeOut && (OutPackType == 1 || OutPackType == 2))
                        HttpPackCreated(hunter);
                }
                k++;
            }
        }
        private void HttpPackCreated(RealHttpStack OhttpStk)
        {
            // The handler is read into a local first, so an unsubscribe between the null test and
            // the call cannot make it null.
            WinCapHttpEventHandler erh = this.OnHttpPackDataed;
            if (erh != null)
            {
                erh(this, OhttpStk);
                return;
            }
        }
        /// <summary>
        /// Builds a labelled line from text1. For example, with only Inpack set and text1 "abc" the
        /// result is "Request: abc\r\n", with both set it is "Request: abc != abc\r\n", and with
        /// neither set it is empty.
        /// </summary>
        public string GetFileString(bool Inpack, bool outpack, string text1)
        {
            string result;
            if (Inpack && outpack)
            {
                result = "Request: " + text1 + " != " + text1 + "\r\n";
            }
            else
            {
                if (Inpack)
                {
                    result = "Request: " + text1 + "\r\n";
                }
                else
                {
                    if (outpack)
                    {
                        result = "Response: " + text1 + "\r\n";
                    }
                    else
                    {
                        result = "";
                    }
                }
            }
            return result;
        }
        public event WinCapTcpEventHandler OnTcpPackDataed;

        private string PrintTcpStack()
        {
            string ret = "";
            lock (TSK)
            {
            }
            return ret;
        }
        List<RealTcpStack> TSK = new List<RealTcpStack>();
        List<RealHttpStack> HSK = new List<RealHttpStack>();

        public event WinCapHttpEventHandler OnHttpPackDataed;
        /// <summary>
        /// Formats at most sixteen bytes as space-separated hex. When isRightToleft is true it
        /// takes the first sixteen, otherwise the last sixteen. For example, a 20-byte array with
        /// false gives indices 4 to 19. Arrays shorter than sixteen bytes are formatted whole.
        /// </summary>
        public static void PrintStr(object data, bool isRightToleft)
        {
            string res = "";
            int p = 16; //每根 16   0x10
            if (((Array)data).Length >= p)
            {
                if (isRightToleft)
                {
                    res = "";
                    for (int i = 0; i < p; i++)
                    {
                        res += " " + ((byte[])data)[i].ToString("X2");
                    }
                }
                else
                {
                    res = "";
                    for (int i = ((Array)data).Length - p; i < ((Array)data).Length; i++)
                    {
                        res += " " + ((byte[])data)[i].ToString("X2");
                    }
                }
            }
            else
            {
                res = "";
                for (int i = 0; i < ((Array)data).Length; i++)
                {
                    res += " " + ((byte[])data)[i].ToString("X2");
                }
            }
        }

        /// <summary>
        /// An exception on one adapter is traced and stops setup for the adapters after it.
        /// Adapters without addresses are skipped, matching StopAll. Then, once a second until
        /// StopAll aborts the thread, streams that have aged or gone quiet are closed and handed
        /// on, since the packet handler only looks at them when another packet comes in.
        /// </summary>
        private void Run()
        {
            try
            {
                foreach (PcapDevice dev in pdlist)
                {
                    if (dev.Addresses.Count == 0) continue;
                    dev.OnPacketArrival +=
                        new Pcap.PacketArrivalEvent(device_OnPacketArrival);
                    if (!dev.Opened) dev.Open(false, 1000);

                    dev.SetFilter(_filter.Trim());
                    if (!dev.Started)
                        dev.StartCapture();
                }
            }
            catch (Exception er)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0}:{1}", DateTime.Now, er.Message));
            }
            while (true)
            {
                Thread.Sleep(1000);
                Semaphore sem = semaphore_1;
                sem.WaitOne();
                try
                {
                    lock (syncObj)
                    {
                        TSK.ForEach(n => n.CheckOver());
                        foreach (RealTcpStack tsk1 in TSK.Where(n => n.IsOver).ToList())
                        {
                            TSK.Remove(tsk1);
                            if (!tsk1.IsTimeOut)
                                TcpPackCreated(tsk1);
                        }
                    }
                }
                catch (Exception er)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format("{0}:{1}", DateTime.Now, er.Message));
                }
                finally
                {
                    sem.Release();
                }
            }
        }
      
        /// <summary>
        /// "ip:port" gives that endpoint, and a bare "ip" gives port 0, which the filters treat as
        /// any port. Any other number of colon-separated parts, or a parse failure, gives null.
        /// </summary>
        private static IPEndPoint func(object n)
        {
            try
            {
                IPEndPoint iPEndPoint = null;
                string[] mystr = ((string)n).Split(':');
                if (mystr.Length == 2)
                {
                    iPEndPoint = new IPEndPoint(IPAddress.Parse((string)mystr[0]), int.Parse((string)mystr[1]));
                }
                else
                {
                    if (mystr.Length == 1)
                    {
                        iPEndPoint = new IPEndPoint(IPAddress.Parse((string)mystr[0]), 0);
                    }
                }
                return iPEndPoint;
            }
            catch
            {
                return null;
            }
        }

        private static bool func2(object n)
        {
            return (n != null);
        }
        /// <summary>
        /// Joins one "host" clause per endpoint address with " or " behind "tcp and", for example
        /// "tcp and ( host 1.2.3.4 or host 5.6.7.8 )"; with no endpoints it is just "tcp". Run
        /// trims the result and hands it to each adapter.
        /// </summary>
        private void SetFilter()
        {
            _filter = "";
            foreach (IPEndPoint lep in endpoints)
            {
                _filter += (_filter == "" ? "host " : " or host ") + lep.Address.ToString();
            }
            _filter = _filter == "" ? "tcp" : "tcp and ( " + _filter + " )";
        }

        internal partial class RealTcpStack
        {
            /// <summary>
            /// Fixed when the stream is created: true when the first packet went towards the
            /// watched side.
            /// </summary>
            public readonly bool IsRequest;
            private List<TCPPacket> tcpPacks;
            private DateTime tflag;
            private Int64 sequenceNumber;
            private bool _timeOut; public bool IsTimeOut { get { return _timeOut; } }
            private bool _isOver; public bool IsOver { get { return _isOver; } }
            private int _SourcePort; public int SourcePort { get { return _SourcePort; } }
            private int _DestinationPort; public int DestinationPort { get { return _DestinationPort; } }
            private string _SourceIP; public string SourceIP { get { return _SourceIP; } }
            private string _DestinationIP; public string DestinationIP { get { return _DestinationIP; } }
            public List<TCPPacket> TcpPacks { get { return tcpPacks; } }
            public Int64 SequenceNumber { get { return sequenceNumber; } }
            /// <summary>
            /// One past the highest payload byte stored so far, that is the highest sequence number
            /// plus payload length. The reverse side acknowledging this value closes the stream.
            /// </summary>
            private Int64 cursqnNumber; public Int64 CurrSQN { get { return cursqnNumber; } }
            private Int64 ackNumber; public Int64 ACKN { get { return ackNumber; } }
            private DateTime lastPsh;

            /// <summary>
            /// Opens the stream with its first packet, which fixes the two ends and the
            /// acknowledgement number the rest of the send carries.
            /// </summary>
            public RealTcpStack(TCPPacket pack, bool isRequest)
            {
                IsRequest = isRequest;
                _SourceIP = pack.SourceAddress.ToString();
                _SourcePort = pack.SourcePort;
                _DestinationIP = pack.DestinationAddress.ToString();
                _DestinationPort = pack.DestinationPort;
                sequenceNumber = pack.SequenceNumber;
                ackNumber = pack.AcknowledgmentNumber;
                tflag = DateTime.Now;
                lastPsh = tflag;
                tcpPacks = new List<TCPPacket>();
                packEnter(pack);
            }

            /// <summary>
            /// The age and push checks of IsRightPack, for when no packet comes.
            /// </summary>
            public void CheckOver()
            {
                if (DateTime.Now.Subtract(tflag).TotalSeconds > OutSecoends)
                {
                    _timeOut = true;
                    _isOver = true;
                }
                if (DateTime.Now.Subtract(lastPsh).TotalSeconds > 3)
                    _isOver = true;
            }

            /// <summary>
            /// Returns true only when the packet is taken into this stream. Along the way it may
            /// mark the stream over: on the age limit, on new data in the same direction carrying a
            /// different acknowledgement number, on the other side acknowledging everything sent,
            /// or after three seconds with no push.
            /// </summary>
            public bool IsRightPack(TCPPacket pack)
            {
                bool ret = false;
                DateTime dtnow = DateTime.Now;
                TimeSpan ts = dtnow.Subtract(tflag);

                if (ts.TotalSeconds > OutSecoends && !_timeOut)
                {
                    _timeOut = true;
                    _isOver = true;
                }

                if (DestinationIP == pack.DestinationAddress.ToString() && DestinationPort == pack.DestinationPort &&
                    SourceIP == pack.SourceAddress.ToString() && SourcePort == pack.SourcePort)
                {
                    // Packets in one send carry the same acknowledgement number, so a match means
                    // this packet continues the stream. For example, if a stream's packets all
                    // carry ack 5000, another data packet with ack 5000 is added.
                    if (pack.AcknowledgmentNumber == ACKN)
                    {
                        if (pack.Psh)
                            lastPsh = DateTime.Now;
                        packEnter(pack);
                        ret = true;
                        return ret;
                    }
                    if (pack.Data.Length > 0 && pack.SequenceNumber == CurrSQN)
                    {
                        _isOver = true;
                    }
                }
                else if (DestinationIP == pack.SourceAddress.ToString() && DestinationPort == pack.SourcePort &&
                    SourceIP == pack.DestinationAddress.ToString() && SourcePort == pack.DestinationPort)//响应对立网格
                {
                    // For example, after stored data with sequence 1000 and 200 bytes, CurrSQN is
                    // 1200. A reply carrying data and ack 1200 shows the peer got everything and
                    // has started answering.
                    if (pack.Data.Length > 0 && pack.AcknowledgmentNumber == CurrSQN)
                    {
                        _isOver = true;
                    }
                }

                DateTime dt = DateTime.Now;
                TimeSpan ts1 = dt.Subtract(lastPsh);
                if (ts1.TotalSeconds > 3)
                {
                    _isOver = true;
                }
                return ret;
            }

            /// <summary>
            /// Empty packets and packets whose sequence number is already stored are ignored, so
            /// retransmissions add no duplicate data.
            /// </summary>
            private void packEnter(TCPPacket pack)
            {
                if (pack.Data.Length <= 0)
                {
                    return;
                }
                if (tcpPacks.Exists(n => n.SequenceNumber == pack.SequenceNumber))
                {
                    return;
                }
                if (cursqnNumber < pack.SequenceNumber + pack.PayloadDataLength)
                {
                    cursqnNumber = pack.SequenceNumber + pack.PayloadDataLength;
                }
                tcpPacks.Add(pack);
            }
            public override string ToString()
            {
                return string.Format("From {0} {1} To {2} {3} CSQN {4} SQN {5} ACKN {6} Dlen {7} Plen {8} IsTcp{9} ",
                    SourceIP,SourcePort,DestinationIP,DestinationPort,ackNumber,sequenceNumber,cursqnNumber, 
                    tcpPacks.Sum(n => n.Data.Length),"",tcpPacks.Count,this.IsRequest?1:0);
            }
        }
        internal partial class RealHttpStack
        {
            /// <summary>
            /// packStx is the request stream the exchange was opened with, and packRtx is the
            /// matching response, which stays null until paired.
            /// </summary>
            RealTcpStack packStx;
            RealTcpStack packRtx;
            private bool isOver; public bool IsOver { get { return isOver; } }
            private bool _timeOut; public bool IsTimeOut { get { return _timeOut; } }
            private DateTime tflag;

            public RealHttpStack(RealTcpStack stx)
            {
                packStx = stx;
                tflag = DateTime.Now;
            }

            public RealTcpStack PackStx
            {
                get
                {
                    return packStx;
                }
            }

            public RealTcpStack PackRtx
            {
                get
                {
                    return packRtx;
                }
            }

            /// <summary>
            /// The stream must run towards the request's source address and port. Any such stream
            /// ends the exchange: it becomes the response when its sequence number equals the
            /// request's acknowledgement number, and otherwise the exchange is marked timed out and
            /// is dropped without an event.
            /// </summary>
            public bool IsRightPack(RealTcpStack tcpPack)//新包
            {
                bool ret = false;

                DateTime dtnow = DateTime.Now;
                TimeSpan ts = dtnow.Subtract(tflag);

                if (ts.TotalSeconds > OutSecoends && !_timeOut)
                {
                    _timeOut = true;
                    isOver = true;
                }
                if (packStx.SourceIP != tcpPack.DestinationIP)
                    return ret;
                if (packStx.SourcePort != tcpPack.DestinationPort)
                {
                    return ret;
                }
                isOver = true;
                if (PackStx.ACKN == tcpPack.SequenceNumber)
                {
                    packRtx = tcpPack;
                    ret = true;
                }
                else
                {
                    _timeOut = true;
                }
                return ret;
            }


            /// <summary>
            /// A side that is still null prints as "Null", so an exchange without a response can
            /// still be shown.
            /// </summary>
            public override string ToString()
            {
                string PackResultStx,PackResultRtx,ret;
                if (packStx == null) PackResultStx = "Null";
                else PackResultStx = packStx.ToString();

                if (packRtx == null) PackResultRtx = "Null";
                else PackResultRtx = packRtx.ToString();

                ret = String.Format("Request\r\n {0} \r\n Response \r\n {1} \r\n",PackResultStx, PackResultRtx);
                return ret;
            }
           
        }
    }
}

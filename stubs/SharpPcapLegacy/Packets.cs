// Stand-in for the old SharpPcap API (SharpPcap.Packets: Packet, EthernetPacket, TCPPacket): only the
// members the capture code calls; PacketDotNet does the parsing.
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace SharpPcap.Packets
{
    public class Packet
    {
        protected readonly byte[] bytes;
        protected readonly int headerLength;

        protected Packet(byte[] bytes, int headerLength)
        {
            this.bytes = bytes;
            this.headerLength = headerLength;
        }

        /// <summary>
        /// The link-layer header.
        /// </summary>
        public virtual byte[] Header { get { return bytes.Take(headerLength).ToArray(); } }

        /// <summary>
        /// What follows the link-layer header.
        /// </summary>
        public virtual byte[] Data { get { return bytes.Skip(headerLength).ToArray(); } }

        /// <summary>
        /// A TCPPacket when the frame carries TCP over IP, an EthernetPacket for other Ethernet
        /// frames, else a plain Packet.
        /// </summary>
        internal static Packet Parse(PacketDotNet.LinkLayers linkLayer, byte[] bytes)
        {
            PacketDotNet.Packet p = PacketDotNet.Packet.ParsePacket(linkLayer, bytes);
            int headerLength = p.HeaderData.Length;
            PacketDotNet.TcpPacket tcp = p.Extract<PacketDotNet.TcpPacket>();
            if (tcp != null && tcp.ParentPacket is PacketDotNet.IPPacket)
                return new TCPPacket(bytes, headerLength, tcp);
            if (p is PacketDotNet.EthernetPacket)
                return new EthernetPacket(bytes, headerLength);
            return new Packet(bytes, headerLength);
        }
    }

    public class EthernetPacket : Packet
    {
        internal EthernetPacket(byte[] bytes, int headerLength)
            : base(bytes, headerLength)
        {
        }

        /// <summary>
        /// The frame's destination and source addresses (its first twelve bytes), or None when the
        /// link header is shorter.
        /// </summary>
        public PhysicalAddress DestinationHwAddress { get { return HwAddress(0); } }

        public PhysicalAddress SourceHwAddress { get { return HwAddress(6); } }

        private PhysicalAddress HwAddress(int offset)
        {
            if (headerLength < 12)
                return PhysicalAddress.None;
            byte[] mac = new byte[6];
            Array.Copy(bytes, offset, mac, 0, 6);
            return new PhysicalAddress(mac);
        }
    }

    public class TCPPacket : EthernetPacket
    {
        private PacketDotNet.IPPacket ip;
        private PacketDotNet.TcpPacket tcp;
        private byte[] payload;

        internal TCPPacket(byte[] bytes, int headerLength, PacketDotNet.TcpPacket tcp)
            : base(bytes, headerLength)
        {
            SetTcp(tcp);
        }

        /// <summary>
        /// Reads the IP packet that starts at lLen, whatever the link header before it says.
        /// </summary>
        public TCPPacket(int lLen, byte[] bytes)
            : base(bytes, lLen)
        {
            PacketDotNet.Packet p = PacketDotNet.Packet.ParsePacket(PacketDotNet.LinkLayers.Raw, bytes.Skip(lLen).ToArray());
            PacketDotNet.TcpPacket t = p.Extract<PacketDotNet.TcpPacket>();
            if (t == null || !(t.ParentPacket is PacketDotNet.IPPacket))
                throw new ArgumentException("not a TCP/IP packet");
            SetTcp(t);
        }

        private void SetTcp(PacketDotNet.TcpPacket t)
        {
            tcp = t;
            ip = (PacketDotNet.IPPacket)t.ParentPacket;
            payload = t.PayloadData ?? new byte[0];
        }

        public IPAddress SourceAddress { get { return ip.SourceAddress; } }

        public IPAddress DestinationAddress { get { return ip.DestinationAddress; } }

        public int SourcePort { get { return tcp.SourcePort; } }

        public int DestinationPort { get { return tcp.DestinationPort; } }

        public long SequenceNumber { get { return tcp.SequenceNumber; } }

        public long AcknowledgmentNumber { get { return tcp.AcknowledgmentNumber; } }

        public bool Psh { get { return tcp.Push; } }

        /// <summary>
        /// The TCP payload.
        /// </summary>
        public override byte[] Data { get { return payload; } }

        public byte[] TCPData { get { return payload; } }

        public int PayloadDataLength { get { return payload.Length; } }
    }
}

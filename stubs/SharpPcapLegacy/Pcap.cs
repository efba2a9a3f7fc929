// Stand-in for the old SharpPcap API (Pcap, PcapCaptureEventArgs): only the members the capture code
// calls, handing on to SharpPcap 6 and PacketDotNet for the real capture.
extern alias pcap6;
using System;
using SharpPcap.Packets;

namespace SharpPcap
{
    public static class Pcap
    {
        public delegate void PacketArrivalEvent(object sender, PcapCaptureEventArgs e);

        /// <summary>
        /// Every capture device libpcap reports.
        /// </summary>
        public static PcapDeviceList GetAllDevices()
        {
            return new PcapDeviceList();
        }
    }

    public class PcapCaptureEventArgs : EventArgs
    {
        private readonly Packet packet;

        public PcapCaptureEventArgs(Packet packet)
        {
            this.packet = packet;
        }

        public Packet Packet { get { return packet; } }
    }
}

// Stand-in for the old SharpPcap API (PcapDeviceList, PcapDevice): only the members the capture code
// calls, handing on to SharpPcap 6 (LibPcapLiveDevice) for the real capture.
extern alias pcap6;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using Pcap6 = pcap6::SharpPcap;
using LibPcap6 = pcap6::SharpPcap.LibPcap;

namespace SharpPcap
{
    public class PcapDeviceList : IEnumerable<PcapDevice>
    {
        private readonly List<PcapDevice> devices;

        public PcapDeviceList()
        {
            devices = LibPcap6.LibPcapLiveDeviceList.Instance.Select(n => new PcapDevice(n)).ToList();
        }

        public IEnumerator<PcapDevice> GetEnumerator()
        {
            return devices.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class PcapDevice
    {
        private readonly LibPcap6.LibPcapLiveDevice device;

        public PcapDevice(LibPcap6.LibPcapLiveDevice device)
        {
            this.device = device;
        }

        public event Pcap.PacketArrivalEvent OnPacketArrival;

        /// <summary>
        /// The device's IP addresses (SharpPcap 6 also lists the hardware address here).
        /// </summary>
        public ICollection Addresses { get { return device.Addresses.Where(n => n.Addr != null && n.Addr.ipAddress != null).ToList(); } }

        public PhysicalAddress MacAddress { get { return device.MacAddress; } }

        public bool Opened { get { return device.Opened; } }

        public bool Started { get { return device.Started; } }

        public void Open(bool promiscuousMode, int readTimeoutMilliseconds)
        {
            // Closing drops the device's handlers, so each opening attaches this one again.
            device.OnPacketArrival -= Device_OnPacketArrival;
            device.OnPacketArrival += Device_OnPacketArrival;
            device.Open(new Pcap6.DeviceConfiguration
            {
                Mode = promiscuousMode ? Pcap6.DeviceModes.Promiscuous : Pcap6.DeviceModes.None,
                ReadTimeout = readTimeoutMilliseconds
            });
        }

        public void SetFilter(string filter)
        {
            device.Filter = filter;
        }

        public void StartCapture()
        {
            device.StartCapture();
        }

        public void StopCapture()
        {
            device.StopCapture();
            // A device stopped and started again delivers nothing unless it is closed in between.
            device.Close();
        }

        private void Device_OnPacketArrival(object sender, Pcap6.PacketCapture e)
        {
            Pcap.PacketArrivalEvent handler = OnPacketArrival;
            if (handler == null)
                return;
            Pcap6.RawCapture raw = e.GetPacket();
            handler(this, new PcapCaptureEventArgs(Packets.Packet.Parse(raw.LinkLayerType, raw.Data)));
        }
    }
}

using System;
using System.IO;

namespace NetViewTool
{
    /// <summary>
    /// OnHttpPackDataed: one request stream with its response stream.
    /// </summary>
    delegate void WinCapHttpEventHandler(object sender, WinCapHelper.RealHttpStack e);
    /// <summary>
    /// OnTcpPackDataed: one finished stream.
    /// </summary>
    delegate void WinCapTcpEventHandler(object sender, WinCapHelper.RealTcpStack e);

    class WinCapHttpDataEventArgs : EventArgs
    {
        private string _SourceIP;
        private int _SourcePort;
        private string _DestinationIP;
        private int _DestinationPort;
        private Stream _Stream;

        public int SourcePort
        {
            get
            {
                return _SourcePort; 
            }
        }
        public int DestinationPort
        {
            get
            {
                return _DestinationPort; 
            }
        }
        public string SourceIP
        {
            get
            {
                return _SourceIP; 
            }
        }
        public string DestinationIP
        {
            get
            {
                return _DestinationIP; 
            }
        }

        public Stream Stream
        {
            get
            {
                return _Stream;
            }
            set
            {
                _Stream = value;
            }
        }
    }
    class WinCapHttpNodeEventArgs : EventArgs
    {
        private HttpNode _Node;

        public HttpNode Node
        {
            get
            {
                return _Node;
            }
        }
    }
}

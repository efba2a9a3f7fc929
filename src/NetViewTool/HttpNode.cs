using System.Collections.Generic;

namespace NetViewTool
{
    class HttpNode
    {
        private string _Path;
        public string Path
        {
            get
            {
                return this._Path;
            }
            set
            {
                this._Path = value;
            }
        }
        private int _SourcePort;
        public int SourcePort
        {
            get {
                return this._SourcePort;
            }
            set
            {
                this._SourcePort = value;
            }
        }
        private string _SourceIP;
        public string SourceIP
        {
            get {
                return this._SourceIP;
            }
            set
            {
                this._SourceIP = value;
            }
        }
        private int _DestinationPort;
        public int DestinationPort
        {
            get {
                return this._DestinationPort;
            }
            set
            {
                this._DestinationPort = value;
            }
        }
        private string _DestinationIP;
        public string DestinationIP
        {
            get {
                return this._DestinationIP;
            }
            set
            {
                this._DestinationIP = value;
            }
        }
        private string _caption;
        public string caption
        {
            get {
                return this._caption;
            }
            set
            {
                this._caption = value;
            }
        }

        private List<string> _sendHttpHead;
        public List<string> sendHttpHead
        {
            get {
                return this._sendHttpHead;
            }
            set
            {
                this._sendHttpHead = value;
            }
        }
        private List<string> _receviedHttpHead;
        public List<string> receviedHttpHead
        {
            get {
                return this._receviedHttpHead;
            }
            set
            {
                this._receviedHttpHead = value;
            }
        }
        private long _sendContentSize = 0;

        public long sendContentSize
        {
            get {
                return _sendContentSize;
            }
            set {
                this._sendContentSize = value;
            }
        }
        private object _sendObject = null;

        public object sendObject
        {
            get {
                return _sendObject;
            }
            set
            {
                this._sendObject = value;
            }
        }

        public bool sendisAmf = false;
        private long _receContentSize = 0;

        public long receContentSize
        {
            get {
                return _receContentSize;
            }
            set {
                this._receContentSize = value;
            }
        }
        private object _receviedObjcet = null;

        public object receviedObjcet
        {
            get {
                return _receviedObjcet;
            }
            set
            {
                this._receviedObjcet = value;
            }
        }

        public bool receviedisAmf = false;
    }
}

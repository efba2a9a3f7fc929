/*
 * Carries a browser navigation's URL and frame along with the inherited Cancel flag; Url and Frame
 * only expose their values for reading.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace DraneTro.rControls
{
    internal class WebBrowserExtendedNavigatingEventArgs : CancelEventArgs
    {
        #region Fileds
        private string _Url;
        private string _Frame;
        #endregion

        public WebBrowserExtendedNavigatingEventArgs(string url, string frame)
        {
            _Url = url;
            _Frame = frame;
        }

        #region Public methods
        public string Url
        {
            get { return _Url; }
        }

        public string Frame
        {
            get { return _Frame; }
        }
        #endregion 
    }
}

/*
 * The game tab's browser: a WebBrowser that also raises BeforeNewWindow, with the address, when a
 * page asks for a new window; a handler that sets Cancel keeps the window from opening. The
 * address comes from the browser's NewWindow3 event, heard through a connection point on the
 * ActiveX control (Windows). Mono's WebBrowser has no engine here: it shows nothing, navigates
 * nowhere and never asks for a window, so this adds nothing there.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DraneTro.rControls
{
    internal class ExtendedWebBrowser : WebBrowser
    {
        AxHost.ConnectionPointCookie cookie;

        public event EventHandler<WebBrowserExtendedNavigatingEventArgs> BeforeNewWindow;

        protected override void CreateSink()
        {
            base.CreateSink();
            try
            {
                cookie = new AxHost.ConnectionPointCookie(this.ActiveXInstance, new NewWindowSink(this), typeof(DWebBrowserEvents2));
            }
            catch
            {
                cookie = null;
            }
        }

        protected override void DetachSink()
        {
            if (cookie != null)
            {
                cookie.Disconnect();
                cookie = null;
            }
            base.DetachSink();
        }

        bool OnBeforeNewWindow(string url)
        {
            WebBrowserExtendedNavigatingEventArgs e = new WebBrowserExtendedNavigatingEventArgs(url, null);
            if (BeforeNewWindow != null) BeforeNewWindow(this, e);
            return e.Cancel;
        }

        [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface DWebBrowserEvents2
        {
            [DispId(273)]
            void NewWindow3([In, Out, MarshalAs(UnmanagedType.IDispatch)] ref object ppDisp, [In, Out] ref bool Cancel, [In] uint dwFlags, [In, MarshalAs(UnmanagedType.BStr)] string bstrUrlContext, [In, MarshalAs(UnmanagedType.BStr)] string bstrUrl);
        }

        [ClassInterface(ClassInterfaceType.None)]
        class NewWindowSink : DWebBrowserEvents2
        {
            readonly ExtendedWebBrowser owner;

            public NewWindowSink(ExtendedWebBrowser owner)
            {
                this.owner = owner;
            }

            public void NewWindow3(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl)
            {
                Cancel = owner.OnBeforeNewWindow(bstrUrl);
            }
        }
    }
}

/*
 * The boss key, registered system-wide so that it works while the program is hidden. On Windows
 * user32 RegisterHotKey posts WM_HOTKEY, which the message filter turns into OnHotkey. Under Mono
 * on Linux the key is grabbed on the X root window through a display connection of its own, read
 * by a background thread, which raises OnHotkey on the UI thread of the window handed in.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace DraneTro
{
    internal delegate void HotkeyEventHandler(int HotKeyID);

    internal class Hotkey : IMessageFilter
    {
        [Flags]
        public enum KeyFlags
        {
            NONE = 0, ALT = 1, CONTROL = 2, SHIFT = 4
        }

        const int WM_HOTKEY = 0x0312;
        const int KeyPress = 2;
        static readonly bool x11 = Environment.OSVersion.Platform == PlatformID.Unix;

        readonly IntPtr hWnd;
        readonly Control owner;
        /// <summary>id -> X keycode | X modifier mask &lt;&lt; 8 (0 on Windows)</summary>
        readonly Dictionary<int, int> keys = new Dictionary<int, int>();
        int lastId;
        /// <summary>X11: the connection holding the grabs; Zero when none</summary>
        IntPtr display;

        public event HotkeyEventHandler OnHotkey;

        /// <param name="hWnd">the main window; WM_HOTKEY goes to it, OnHotkey runs on its thread</param>
        public Hotkey(IntPtr hWnd)
        {
            this.hWnd = hWnd;
            owner = Control.FromHandle(hWnd);
        }

        public int RegisterHotkey(Keys key, KeyFlags flags)
        {
            lock (keys)
            {
                if (!x11)
                {
                    if (keys.Count == 0) Application.AddMessageFilter(this);
                    RegisterHotKey(hWnd, ++lastId, (int)flags, (int)key);
                    keys.Add(lastId, 0);
                    return lastId;
                }
                if (display == IntPtr.Zero)
                {
                    display = XOpenDisplay(IntPtr.Zero);
                    new Thread(Listen) { IsBackground = true }.Start(display);
                }
                //ALT, CONTROL, SHIFT -> Mod1, Control, Shift; grabbed also with CapsLock (2) and NumLock (16)
                int mods = ((flags & KeyFlags.ALT) != 0 ? 8 : 0) | ((flags & KeyFlags.CONTROL) != 0 ? 4 : 0) | ((flags & KeyFlags.SHIFT) != 0 ? 1 : 0);
                int code = XKeysymToKeycode(display, (IntPtr)Keysym(key));
                if (code != 0) foreach (int l in new[] { 0, 2, 16, 18 }) XGrabKey(display, code, mods | l, XDefaultRootWindow(display), false, 1, 1);
                XFlush(display);
                keys.Add(++lastId, code | mods << 8);
                return lastId;
            }
        }

        public void UnregisterHotkeys()
        {
            lock (keys)
            {
                if (display != IntPtr.Zero) XCloseDisplay(display);
                display = IntPtr.Zero;
                if (!x11) foreach (int id in keys.Keys) UnregisterHotKey(hWnd, id);
                if (!x11 && keys.Count > 0) Application.RemoveMessageFilter(this);
                keys.Clear();
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WM_HOTKEY || !keys.ContainsKey((int)m.WParam)) return false;
            if (OnHotkey != null) OnHotkey((int)m.WParam);
            return true;
        }

        /// <summary>
        /// X11: reads the key presses of the grabs on connection d until it is closed.
        /// </summary>
        void Listen(object d)
        {
            IntPtr ev = Marshal.AllocHGlobal(192);
            while (true)
            {
                lock (keys)
                {
                    if (display != (IntPtr)d) break;
                    while (XPending(display) > 0)
                    {
                        XNextEvent(display, ev);
                        if (Marshal.ReadInt32(ev) != KeyPress) continue;
                        //XKeyEvent: state and keycode follow type, serial, send_event, display, 4 windows/time and 4 ints
                        int k = Marshal.ReadInt32(ev, 8 * IntPtr.Size + 20) | (Marshal.ReadInt32(ev, 8 * IntPtr.Size + 16) & 13) << 8;
                        foreach (KeyValuePair<int, int> p in keys)
                        {
                            if (p.Value == k) owner.BeginInvoke(new HotkeyEventHandler(Raise), p.Key);
                        }
                    }
                }
                Thread.Sleep(50);
            }
            Marshal.FreeHGlobal(ev);
        }

        void Raise(int id)
        {
            if (OnHotkey != null) OnHotkey(id);
        }

        /// <summary>
        /// The X keysym of a key: letters, digits and space keep their code; F-keys, the number pad
        /// digits and PageUp..Delete map to theirs; Back, Tab, Return, Pause, Escape are 0xFF00 + code.
        /// Other keys give 0 (no keycode, not grabbed).
        /// </summary>
        static int Keysym(Keys key)
        {
            int vk = (int)key;
            if (key >= Keys.F1 && key <= Keys.F24) return 0xFFBE + vk - (int)Keys.F1;
            if (key >= Keys.NumPad0 && key <= Keys.NumPad9) return 0xFF50 + vk;
            if (key >= Keys.PageUp && key <= Keys.Delete) return new[] { 0xFF55, 0xFF56, 0xFF57, 0xFF50, 0xFF51, 0xFF52, 0xFF53, 0xFF54, 0xFF60, 0xFF61, 0xFF62, 0xFF61, 0xFF63, 0xFFFF }[vk - (int)Keys.PageUp];
            if (key == Keys.Back || key == Keys.Tab || key == Keys.Return || key == Keys.Pause || key == Keys.Escape) return 0xFF00 + vk;
            return key == Keys.Space || (key >= Keys.D0 && key <= Keys.Z) ? vk : 0;
        }

        [DllImport("user32")] static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);
        [DllImport("user32")] static extern bool UnregisterHotKey(IntPtr hWnd, int id);
        [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] static extern int XCloseDisplay(IntPtr display);
        [DllImport("libX11")] static extern IntPtr XDefaultRootWindow(IntPtr display);
        [DllImport("libX11")] static extern int XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [DllImport("libX11")] static extern int XGrabKey(IntPtr display, int keycode, int modifiers, IntPtr window, bool owner_events, int pointer_mode, int keyboard_mode);
        [DllImport("libX11")] static extern int XFlush(IntPtr display);
        [DllImport("libX11")] static extern int XPending(IntPtr display);
        [DllImport("libX11")] static extern int XNextEvent(IntPtr display, IntPtr ev);
    }
}

/*
 * The boss key. A message filter over the program's own windows watches key presses and raises
 * OnHotkey with the id RegisterHotkey gave the key; the press is then swallowed. It needs no
 * user32, so it works the same under Mono, but only while one of the program's windows has the
 * keyboard.
 */
using System;
using System.Collections.Generic;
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

        const int WM_KEYDOWN = 0x0100;
        const int WM_SYSKEYDOWN = 0x0104;

        /// <summary>id -> key with its modifiers</summary>
        readonly Dictionary<int, Keys> keys = new Dictionary<int, Keys>();
        int lastId;

        public event HotkeyEventHandler OnHotkey;

        /// <param name="hWnd">the main window; the filter covers every window of the program</param>
        public Hotkey(IntPtr hWnd)
        {
        }

        public int RegisterHotkey(Keys key, KeyFlags flags)
        {
            if ((flags & KeyFlags.ALT) != 0) key |= Keys.Alt;
            if ((flags & KeyFlags.CONTROL) != 0) key |= Keys.Control;
            if ((flags & KeyFlags.SHIFT) != 0) key |= Keys.Shift;
            if (keys.Count == 0) Application.AddMessageFilter(this);
            keys.Add(++lastId, key);
            return lastId;
        }

        public void UnregisterHotkeys()
        {
            if (keys.Count > 0) Application.RemoveMessageFilter(this);
            keys.Clear();
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != WM_KEYDOWN && m.Msg != WM_SYSKEYDOWN) return false;
            Keys pressed = ((Keys)(int)(long)m.WParam & Keys.KeyCode) | Control.ModifierKeys;
            foreach (KeyValuePair<int, Keys> k in keys)
            {
                if (k.Value != pressed) continue;
                if (OnHotkey != null) OnHotkey(k.Key);
                return true;
            }
            return false;
        }
    }
}

/*
 * Uses a Form's window handle to receive Windows clipboard-change messages: the constructor
 * registers the handle as a clipboard format listener, WndProc raises EvClipboardUpdated on each
 * WM_CLIPBOARDUPDATE, and Dispose unregisters before base disposal.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class ClipboardServiceUpdateChecker : Form
    {
        private const int WM_CLIPBOARDUPDATE = 0x31D; // 797

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool AddClipboardFormatListener(IntPtr hwnd);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RemoveClipboardFormatListener(IntPtr hwnd);

        /// <summary>
        /// The event starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event Action EvClipboardUpdated = () => { };

        public ClipboardServiceUpdateChecker()
        {
            AddClipboardFormatListener(this.Handle);
        }

        protected override void Dispose(bool disposing)
        {
            RemoveClipboardFormatListener(this.Handle);
            base.Dispose(disposing);
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_CLIPBOARDUPDATE)
            {
                EvClipboardUpdated();
            }

            // Every message, clipboard updates included, still goes to the base handler.
            base.WndProc(ref m);
        }
    }
}

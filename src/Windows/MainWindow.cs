/*
 * The main form. It registers its handle as a clipboard format listener, raises EvClipboardChanged
 * for each WM_CLIPBOARDUPDATE message, and unregisters on disposal. On load it initializes GLPaint
 * if needed and marks itself loaded, then activates itself on the first idle of the message loop.
 */
using SpriteEditor.Infrastructure;
using System.Runtime.InteropServices;

namespace SpriteEditor.Windows
{
    class MainWindow : AdvancedForm, IWindowsClipboardObserverForm
    {
        public event Action? EvClipboardChanged;
        public bool IsLoaded { get; private set; } = false;

        // The first GL control becomes the main context that GLPaint.Init needs; zero size keeps
        // it out of sight and out of the layout.
        private AdvancedGLControlForCanvas mainGlDummy = new() { Size = Size.Empty };

        /// <summary>
        /// Windows sends this message to registered listener windows whenever the clipboard content
        /// changes.
        /// </summary>
        private const int WM_CLIPBOARDUPDATE = 0x031D;
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool AddClipboardFormatListener(IntPtr hwnd);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RemoveClipboardFormatListener(IntPtr hwnd);

        public MainWindow()
        {
            this.DoubleBuffered = true;
            this.Icon = WindowsGUI.Resources.GetIcon();

            // Reading Handle forces the window handle to be created inside the constructor, before
            // the form is shown.
            AddClipboardFormatListener(Handle);
            Controls.Add(mainGlDummy);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The IsInitialized check keeps Init from running again if GLPaint is already
            // initialized.
            if(!GLPaint.IsInitialized) {
                GLPaint.Init();
            }

            System.Windows.Forms.Application.Idle += onApplicationIdle;
            IsLoaded = true;
        }
        protected override void Dispose(bool disposing)
        {
            // Reading Handle would create a window if none existed, so unregistering is done only
            // when one was created.
            if(IsHandleCreated) {
                RemoveClipboardFormatListener(Handle);
            }
            base.Dispose(disposing);
        }

        private void onApplicationIdle(object? sender, EventArgs e)
        {
            // Unsubscribes first, so the activation happens only on the first idle after loading.
            System.Windows.Forms.Application.Idle -= onApplicationIdle;
            Activate();
        }

        protected override void WndProc(ref Message m)
        {
            if(m.Msg == WM_CLIPBOARDUPDATE) {
                EvClipboardChanged?.Invoke();
            }

            base.WndProc(ref m);
        }
    }
}

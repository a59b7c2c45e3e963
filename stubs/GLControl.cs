// Stand-in for the OpenTK.GLControl 4 package (the WinForms control that hosts an OpenGL context),
// which is not served for net48. Built on the real OpenTK 2.0 package; it offers only what the
// program uses: MakeCurrent(), SwapBuffers(), SharedContext, plus what Control gives.
using System;
using System.Reflection;
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Platform;

namespace OpenTK.GLControl
{
    public class GLControl : UserControl
    {
        private GraphicsContext? context;
        private IWindowInfo? windowInfo;
        private IntPtr windowInfoHandle;

        public GLControl()
        {
            // GL draws the whole client area itself, so WinForms must not erase or paint it.
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = false;
        }

        /// <summary>
        /// The control whose context shares its objects (textures, buffers, programs) with this one.
        /// Set it before this control's context is first used.
        /// </summary>
        public GLControl? SharedContext { get; set; }

        /// <summary>
        /// Makes this control's context current on the calling thread. The context is created on the
        /// first call, which also creates the window handle.
        /// </summary>
        public void MakeCurrent()
        {
            ensureContext();
            context!.MakeCurrent(windowInfo);
        }

        public void SwapBuffers()
        {
            ensureContext();
            context!.SwapBuffers();
            // Mesa's software GLX takes up a new window size only at a swap, so the first frame
            // drawn at a new size is drawn once more.
            if (swappedSize != ClientSize)
            {
                swappedSize = ClientSize;
                Invalidate();
            }
        }

        private System.Drawing.Size swappedSize;

        private void ensureContext()
        {
            // A recreated window handle needs new window info; the context itself is kept.
            if (windowInfo == null || windowInfoHandle != Handle)
            {
                windowInfo?.Dispose();
                windowInfo = createWindowInfo();
                windowInfoHandle = Handle;
            }
            if (context != null)
            {
                return;
            }
            // OpenTK shares new contexts with the existing ones (GraphicsContext.ShareContexts), so
            // the shared control's context has to exist first.
            if (SharedContext != null && SharedContext != this)
            {
                SharedContext.ensureContext();
            }
            context = new GraphicsContext(GraphicsMode.Default, windowInfo);
            context.MakeCurrent(windowInfo);
            ((IGraphicsContextInternal)context).LoadAll();
        }

        private IWindowInfo createWindowInfo()
        {
            if (Configuration.RunningOnWindows)
            {
                return Utilities.CreateWindowsWindowInfo(Handle);
            }
            // Mono's WinForms keeps its X11 connection in static fields of XplatUIX11.
            var xplatui = Type.GetType("System.Windows.Forms.XplatUIX11, System.Windows.Forms");
            if (xplatui == null)
            {
                throw new PlatformNotSupportedException("GLControl needs Windows or Mono's X11 WinForms.");
            }
            var flags = BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public;
            var display = (IntPtr)xplatui.GetField("DisplayHandle", flags)!.GetValue(null)!;
            var screen = (int)xplatui.GetField("ScreenNo", flags)!.GetValue(null)!;
            var root = (IntPtr)xplatui.GetField("RootWindow", flags)!.GetValue(null)!;
            return Utilities.CreateX11WindowInfo(display, screen, Handle, root, IntPtr.Zero);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                context?.Dispose();
                context = null;
                windowInfo?.Dispose();
                windowInfo = null;
            }
            base.Dispose(disposing);
        }
    }
}

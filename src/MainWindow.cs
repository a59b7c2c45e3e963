/*
 * Hosts the editor's main form. A manager hands in the header, body panel and footer, and
 * setLayout stacks them top to bottom, including on every resize. Moves and resizes send the
 * window bounds and the maximized flag to the view model, and closing asks the view model whether
 * quitting may go ahead. GL setup depends on order: if the dummy control exists before load,
 * OnLoad initializes painting; otherwise InitGL does it later.
 */
using System.Drawing;
using System.Runtime.InteropServices;
using Drawing = System.Drawing;

namespace SpriteEditor;

internal class MainWindow : AdvancedForm
{
    private MainWindowViewModel vm;
    /// <summary>
    /// Zero-sized control made by CreateGLDummy; until then it is null despite the null-forgiving
    /// initializer, which OnLoad tests.
    /// </summary>
    private AdvancedGLControlForCanvas mainGlDummy = null!;

    private MainWindowHeader header = null!;
    private MainWindowBody body = null!;
    private MainWindowFooter footer = null!;
    /// <summary>
    /// Set by OnLoad; InitGL does nothing until it becomes true.
    /// </summary>
    private bool isLoaded = false;

    // Win32 API constants and methods
    private const int GWL_EXSTYLE = -20;
    private const int WS_EX_TOOLWINDOW = 0x80;
    private const int WS_EX_APPWINDOW = 0x40000;
    private const uint SWP_NOMOVE = 0x0002;
    private const uint SWP_NOSIZE = 0x0001;
    private const uint SWP_NOZORDER = 0x0004;
    private const uint SWP_FRAMECHANGED = 0x0020;

    [DllImport("user32.dll")]
    private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

    [DllImport("user32.dll")]
    private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

    [DllImport("user32.dll")]
    private static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

    public MainWindow(MainWindowViewModel vm, MainWindowComponentManager components)
    {
        this.vm = vm;

        vm.EvRequestToQuitApplication += onRequestToQuitApplication;

        this.DoubleBuffered = true;

        Icon = WindowsGUI.Resources.GetIcon();

        vm.MainWindowLanguage.TitleText.Bind(x => Text = x);
        vm.Theme.Bind(x => BackColor = x.MainWindow.Body.Body.Back.ToColor());
    }

    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        // Initializes here only when CreateGLDummy ran before the form loaded; a window shown
        // before the dummy exists leaves this to InitGL.
        if (mainGlDummy is not null &&
            !GLPaint.IsInitialized)
        {
            GLPaint.Init();
        }

        isLoaded = true;
        System.Windows.Forms.Application.Idle += onApplicationIdle;
    }

    private void onApplicationIdle(object? sender, EventArgs e)
    {
        // Unsubscribes first so the window activates just once, on the first idle after loading.
        System.Windows.Forms.Application.Idle -= onApplicationIdle;
        Activate();
    }

    public void SetWindowSettings(MainWindowSettings settings)
    {
        // A width or height of -1 means no saved size, so three quarters of the screen is used;
        // e.g. a 1920x1080 screen gives 1440x810.
        int width = (settings.Bounds.Width == -1) ? (Screen.GetBounds(this).Width * 3 / 4) : (settings.Bounds.Width);
        int height = (settings.Bounds.Height == -1) ? (Screen.GetBounds(this).Height * 3 / 4) : (settings.Bounds.Height);
        Size = new Size(width, height);
        // (-1,-1) likewise means no saved position, so the form is centered.
        if (settings.Bounds.Location == new Point(-1, -1))
        {
            StartPosition = FormStartPosition.CenterScreen;
        }
        else
        {
            StartPosition = FormStartPosition.Manual;
            Location = settings.Bounds.Location;
        }
        WindowState = (settings.Maximized) ? (FormWindowState.Maximized) : (FormWindowState.Normal);
    }

    public void CreateGLDummy()
    {
        mainGlDummy = new AdvancedGLControlForCanvas();
        mainGlDummy.Size = Size.Empty;
    }

    public void AddGLDummy()
    {
        Controls.Add(mainGlDummy);
    }

    public void InitGL()
    {
        if (isLoaded)
        {
            GLPaint.Init();
        }
    }

    public void SetHeader(MainWindowHeader header)
    {
        this.header = header;
        header.EvDefocus += onReceiveDefocus;
        Controls.Add(header);
    }

    public void SetBody(MainWindowBody body)
    {
        this.body = body;
        Controls.Add(body.Panel);
    }

    public void SetFooter(MainWindowFooter footer)
    {
        this.footer = footer;
        footer.DefocusAgent.EvDefocus += onReceiveDefocus;
        Controls.Add(footer);
    }

    public void SetLayout()
    {
        setLayout();
    }

    public void SuperActivate()
    {
        // Restores from minimized using the saved maximized flag, which OnResize leaves untouched
        // while minimized, so the window returns to its state before minimizing.
        if (WindowState == FormWindowState.Minimized)
        {
            if (vm.GetSettings().Maximized)
            {
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                WindowState = FormWindowState.Normal;
            }
        }
        Activate();
    }

    private void setLayout()
    {
        // Layout is skipped until all three parts are set, since OnResize can fire before then.
        if (header is null ||
            body is null ||
            footer is null)
        {
            return;
        }

        int mw = ClientSize.Width;
        int mh = ClientSize.Height;
        int gap = DpiRound(4f);

        header.Width = mw - gap * 2;
        footer.Width = mw - gap * 2;

        // The body takes all height left between header and footer; e.g. client 800x600, gap 4,
        // header 30 and footer 24 high gives header and footer 792 wide, body 792x546 at (4,30)
        // and footer at (4,576).
        body.Panel.Size = new Size(mw - gap * 2, mh - (header.Height + footer.Height));

        header.Location = new Point(gap, 0);
        body.Panel.Location = new Point(gap, header.Bottom);
        footer.Location = new Point(gap, body.Panel.Bottom);
    }

    private void onRequestToQuitApplication()
    {
        Close();
    }

    private void onReceiveDefocus()
    {
        body?.Panel.Focus();
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        base.OnFormClosing(e);

        // QuitEditor decides whether the close goes ahead; false cancels it, including closes
        // started by the quit request.
        e.Cancel = !vm.QuitEditor();
    }

    protected override void OnResize(EventArgs e)
    {
        // Bounds are stored only in the normal state, so a maximized or minimized size never
        // replaces the restorable one.
        if (WindowState == FormWindowState.Normal)
        {
            vm.SetWindowBounds(DesktopBounds);
        }
        if (WindowState != FormWindowState.Minimized)
        {
            vm.SetWindowMaximized(WindowState == FormWindowState.Maximized);
        }
        setLayout();
    }

    protected override void OnLocationChanged(EventArgs e)
    {
        if (WindowState == FormWindowState.Normal)
        {
            vm.SetWindowBounds(DesktopBounds);
        }
    }


    public void SetTaskbarVisibility(bool showInTaskbar)
    {
        // Reading Handle creates the window handle if it does not exist yet.
        IntPtr handle = this.Handle;
        int exStyle = GetWindowLong(handle, GWL_EXSTYLE);

        if (showInTaskbar)
        {
            // Remove WS_EX_TOOLWINDOW and add WS_EX_APPWINDOW
            exStyle &= ~WS_EX_TOOLWINDOW;
            exStyle |= WS_EX_APPWINDOW;
        }
        else
        {
            // Add WS_EX_TOOLWINDOW and remove WS_EX_APPWINDOW
            exStyle |= WS_EX_TOOLWINDOW;
            exStyle &= ~WS_EX_APPWINDOW;
        }

        // The style change takes effect only after SetWindowPos with SWP_FRAMECHANGED; the other
        // flags keep position, size and Z-order.
        SetWindowLong(handle, GWL_EXSTYLE, exStyle);
        SetWindowPos(handle, IntPtr.Zero, 0, 0, 0, 0,
            SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED);
    }
}

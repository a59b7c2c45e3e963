/*
 * Provides a borderless floating window that hosts one editor panel, with a self-drawn title bar,
 * drag-to-move and resize borders. The constructor builds a SubWindowPanelContainerBody for the
 * layout entry and re-raises its key events through this form's events. InnerRect is derived from
 * the padding and title bar metrics, and it decides both where the body sits and which points
 * count as client area during hit testing. Moving or resizing reports the body's screen rectangle
 * through EvBoundsChanged, and dragging the title bar moves the window by the cursor's
 * screen-space delta.
 */
using System.Runtime.InteropServices;
using SpriteEditor.DataTransferObject;

namespace SpriteEditor;


internal class SubWindowPanelContainer : AdvancedForm
{
    /// <summary>
    /// Set once at construction and sent with every bounds report, so listeners can tell which
    /// panel moved.
    /// </summary>
    public readonly EditorPanelType PanelType;
    private SqThemeContentPanelWindow style;
    private int padding;
    private SubWindowPanelContainerBody body;
    private int titleBarBottomMargin;
    private int titleBarHeight;
    private string titleBarText;
    private MouseEventAgent mouseEvent;
    /// <summary>
    /// Stores the screen position of the previous drag step; because the form moves under the
    /// cursor, client coordinates would not give a stable delta.
    /// </summary>
    private Point lastCursorLocation;
    private bool isActivated = false;

    const int WM_NCHITTEST = 0x84;
    const nint HTCLIENT = 1;
    const nint HTLEFT = 10, HTRIGHT = 11, HTTOP = 12, HTTOPLEFT = 13, HTTOPRIGHT = 14, HTBOTTOM = 15, HTBOTTOMLEFT = 16, HTBOTTOMRIGHT = 17;
    const int HTCAPTION = 0x2;
    [DllImport("user32.dll")]
    static extern bool ReleaseCapture();
    [DllImport("user32.dll")]
    static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

    /// <summary>
    /// This is the area left for the body inside the padding, the title bar and its bottom margin.
    /// For example, padding 7, a title bar of 16, a margin of 5 and a 200x300 window give (7, 28,
    /// 186, 265), so InnerRect.Right is 193 and Bottom is 293.
    /// </summary>
    public Rectangle InnerRect => new(
        padding,
        padding + titleBarHeight + titleBarBottomMargin,
        Width - (padding * 2),
        Height - (padding * 2) - titleBarHeight - titleBarBottomMargin);

    public event Action<EditorKeyEventArgs>? EvNavigationKeyDown;
    public event Action<EditorKeyEventArgs>? EvNavigationKeyUp;
    public event Action<EditorKeyEventArgs>? EvShortcutKeyDown;
    public event Action<EditorKeyEventArgs>? EvShortcutKeyUp;
    public event Action<EditorPanelType, Rectangle>? EvBoundsChanged;

    public SqThemeContentPanelWindow Style
    {
        get => style;
        set
        {
            style = value;
            BackColor = style.Body.Back.ToColor();
            Invalidate();
        }
    }
    public SqThemeContentContainer ContainerStyle
    {
        get => body.ContainerStyle;
        set => body.ContainerStyle = value;
    }
    public SubWindowPanelContainer(EditorLayoutSubWindowContainerData layoutData, MainPanelManager mainPanelGenerator)
    {
        style = new();
        PanelType = layoutData.Type;
        StartPosition = FormStartPosition.Manual;
        mouseEvent = new MouseEventAgent(this);
        mouseEvent.EvMouseEnter += onMouseEnter;
        mouseEvent.EvMouseLeave += onMouseLeave;
        mouseEvent.EvDragStart += onDragStart;
        mouseEvent.EvDragMove += onDragMove;
        mouseEvent.EvDragEnd += onDragEnd;
        // These metrics must be set before Bounds below, because InnerRect reads them.
        padding = DpiRound(7);
        titleBarBottomMargin = DpiRound(6) - 1;
        titleBarHeight = DpiRound(16);
        // Each listed panel type gets a fixed caption for the title bar.
        switch (layoutData.Type)
        {
            case EditorPanelType.ColorPicker:
                titleBarText = "カラー選択";
                break;
            case EditorPanelType.Palette:
                titleBarText = "パレット";
                break;
            case EditorPanelType.ToolMenu:
                titleBarText = "ツール";
                break;
            case EditorPanelType.ToolOption:
                titleBarText = "ツールオプション";
                break;
            case EditorPanelType.LayerList:
                titleBarText = "レイヤー";
                break;
            case EditorPanelType.FrameAnimation:
                titleBarText = "フレームアニメ";
                break;
            case EditorPanelType.SpriteAnimation:
                titleBarText = "スプライトアニメ";
                break;
            case EditorPanelType.SpritePlayer:
                titleBarText = "スプライトプレイヤー";
                break;
            case EditorPanelType.Preview:
                titleBarText = "プレビュー";
                break;
        };
        body = new SubWindowPanelContainerBody(layoutData, mainPanelGenerator);
        // Body key events are re-raised here, so owners subscribe to the window alone.
        body.EvNavigationKeyDown += (x) => EvNavigationKeyDown?.Invoke(x);
        body.EvNavigationKeyUp += (x) => EvNavigationKeyUp?.Invoke(x);
        body.EvShortcutKeyDown += (x) => EvShortcutKeyDown?.Invoke(x);
        body.EvShortcutKeyUp += (x) => EvShortcutKeyUp?.Invoke(x);
        Controls.Add(body);
        // The minimum width fits a DpiRound(24) body plus padding on both sides.
        MinimumSize = new Size(DpiRound(24) + padding * 2, DpiRound(128));
        MaximizeBox = false;
        MinimizeBox = false;
        ShowInTaskbar = false;
        FormBorderStyle = FormBorderStyle.None;
        StartPosition = FormStartPosition.Manual;
        DoubleBuffered = true;
        Icon = WindowsGUI.Resources.GetIcon();
        // The saved bounds describe the body, so the window origin is moved back by the body
        // offset and clamped at zero; the width and height are scaled by DPI and grown by padding,
        // title bar height and title bar bottom margin.
        Bounds = new Rectangle(
            Brabenia.Max(0, layoutData.Bounds.X - InnerRect.X),
            Brabenia.Max(0, layoutData.Bounds.Y - InnerRect.Y),
            DpiRound(layoutData.Bounds.Width) + padding * 2,
            DpiRound(layoutData.Bounds.Height) + padding * 2 + titleBarHeight + titleBarBottomMargin);
    }
    // フォームが表示された後に呼ばれるメソッド
    protected override void OnShown(EventArgs e)
    {
        base.OnShown(e);
        // Focus goes to the body so key input reaches the hosted panel as soon as the window
        // appears.
        body.Focus();
    }
    protected override void Dispose(bool disposing)
    {
        // The body is removed from Controls before it is disposed explicitly; the base then
        // disposes the form.
        Controls.Clear();
        body.Dispose();
        base.Dispose(disposing);
    }
    private void setLayout()
    {
        body.Bounds = new(InnerRect.X, InnerRect.Y, InnerRect.Width, InnerRect.Height);
    }
    private void onDragStart(MouseEventArgs e)
    {
        lastCursorLocation = PointToScreen(e.Location);
        Invalidate();
    }
    private void onDragMove(MouseEventArgs e)
    {
        var newCursorLocation = PointToScreen(e.Location);
        // The window moves by the cursor's screen delta; for example, last (500, 300) and new
        // (510, 305) shift Location by (10, 5). Equal points skip the move.
        if (newCursorLocation != lastCursorLocation)
        {
            Location = new Point(
            Location.X + newCursorLocation.X - lastCursorLocation.X,
            Location.Y + newCursorLocation.Y - lastCursorLocation.Y);
            lastCursorLocation = newCursorLocation;
        }
        Invalidate();
    }
    private void onDragEnd(MouseEventArgs e)
    {
        Invalidate();
    }
    private void onMouseEnter()
    {
        Invalidate();
    }
    private void onMouseLeave()
    {
        Invalidate();
    }
    protected override void OnActivated(EventArgs e)
    {
        base.OnActivated(e);
        // The flag is set only when this form is the application's active form, and it selects the
        // active title bar colors.
        isActivated = Form.ActiveForm == this;
        Invalidate();
    }
    protected override void OnDeactivate(EventArgs e)
    {
        base.OnDeactivate(e);
        isActivated = false;
        Invalidate();
    }
    protected override void OnLocationChanged(EventArgs e)
    {
        base.OnLocationChanged(e);
        // Moving alone changes the body's screen position, so bounds are reported here as well as
        // on resize.
        emitBoundsChanged();
    }
    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        // The body is repositioned before the bounds report, so the size sent matches the new
        // layout.
        setLayout();
        Invalidate();
        emitBoundsChanged();
    }
    private void emitBoundsChanged()
    {
        // The reported rectangle is the body's, in screen coordinates, not the form's own bounds.
        EvBoundsChanged?.Invoke(PanelType, new Rectangle(body.PointToScreen(Point.Empty), body.Size));
    }
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        var graphics = e.Graphics;
        // The title bar band also covers the top padding, so it is titleBarHeight + padding tall.
        using (var titlebar = new SolidBrush(style.TitleBar.Get(mouseEvent.IsHovered, mouseEvent.IsPressed, isActivated, false).Back.ToColor()))
        {
            graphics.FillRectangle(
                titlebar,
                0,
                0,
                Width,
                titleBarHeight + padding);
        };
        using (var titlebar = new SolidBrush(style.TitleBar.Get(mouseEvent.IsHovered, mouseEvent.IsPressed, isActivated, false).Text.ToColor()))
        using (var sf = new StringFormat())
        {
            sf.LineAlignment = StringAlignment.Center;
            // Text starts at the padding and is vertically centered in that band.
            graphics.DrawString(titleBarText, Font, titlebar, new PointF(padding, (titleBarHeight + padding) / 2f), sf);
        }
        using (var panelBodyBorder = new Pen(style.Body.Border.ToColor()))
        {
            // Width - 1 and Height - 1 keep the one-pixel border inside the form, because
            // DrawRectangle also paints the right and bottom edges.
            graphics.DrawRectangle(panelBodyBorder, 0, 0, Width - 1, Height - 1);
        }
    }
    protected override void WndProc(ref Message m)
    {
        // The base result is computed first and then replaced, so the resize zones come from this
        // method's own geometry.
        base.WndProc(ref m);
        if (m.Msg == WM_NCHITTEST)
        {
            var edge = PointToClient(Cursor.Position);
            // Points in the body are client area. Points in the title bar band also end as client
            // below, which lets the MouseEventAgent receive the drag that moves the window.
            if (InnerRect.Contains(edge))
            {
                m.Result = HTCLIENT;
                return;
            }
            // This is the left strip; with the sample numbers, (3, 295) lies left of 7 and below
            // 293, so it gives HTBOTTOMLEFT.
            if (edge.X < padding)
            {
                if (edge.Y < padding)
                {
                    m.Result = HTTOPLEFT;
                    return;
                }
                if (edge.Y > InnerRect.Bottom)
                {
                    m.Result = HTBOTTOMLEFT;
                    return;
                }
                m.Result = HTLEFT;
                return;
            }
            if (edge.X > InnerRect.Right)
            {
                if (edge.Y < padding)
                {
                    m.Result = HTTOPRIGHT;
                    return;
                }
                if (edge.Y > InnerRect.Bottom)
                {
                    m.Result = HTBOTTOMRIGHT;
                    return;
                }
                m.Result = HTRIGHT;
                return;
            }
            if (edge.Y < padding)
            {
                m.Result = HTTOP;
                return;
            }
            if (edge.Y > InnerRect.Bottom)
            {
                m.Result = HTBOTTOM;
                return;
            }
            // Whatever remains is client area, such as (100, 15) in the title bar with the sample
            // numbers.
            m.Result = HTCLIENT;
        }
    }

    public struct NCCALCSIZE_PARAMS
    {
        public RECT rgrc0;
        public RECT rgrc1;
        public RECT rgrc2;
        public IntPtr lppos;
    }

    /// <summary>
    /// The field order matches the Win32 RECT layout of left, top, right and bottom edges.
    /// </summary>
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}

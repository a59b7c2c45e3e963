/*
 * Draws one tab: a background, a border and the file-name text, all in the style box chosen by
 * hover, press, current and in-current-group state. It also hosts a close button. Mouse input
 * comes from a MouseEventAgent; left and right presses are split, and drag steps are raised again
 * as item events that carry this item. setLayout decides the text area and whether the close
 * button shows, and it runs again when the size, the enabled state or the info changes. Every
 * invalidation also sets the close button's back color to the tab body's color. CreateGhost draws
 * the same background and text onto a fixed-size bitmap.
 */
using SpriteEditor.DataTransferObject;
using SpriteEditor.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SpriteEditor;

internal class CanvasEditGroupTabListItem : AdvancedPanel, IDefocusablePanel
{
    public CanvasId Id
    {
        get
        {
            return info.Id;
        }
    }
    public CanvasTabInfo Info
    {
        get
        {
            return info;
        }
    }
    public SqThemeContentCanvasTab Style
    {
        get
        {
            return style;
        }
        set
        {
            style = value;
            closeButton.Style = value.CloseButton;
            setCloseButtonBackColor();
            Invalidate();
        }
    }
    public SqStyleBox ToolTipStyle
    {
        get
        {
            return toolTip.Style;
        }
        set
        {
            toolTip.Style = value;
        }
    }
    public Color BaseColor
    {
        set
        {
            baseColor = value;
        }
    }
    public DefocusAgent DefocusAgent { get; } = new(false);

    /// <summary>
    /// The events start with empty handlers, so they can be raised without a null check.
    /// </summary>
    public event Action<CanvasEditGroupTabListItem> EvMouseDown = x => { };
    public event Action<CanvasEditGroupTabListItem> EvMouseDownRight = x => { };
    public event Action<CanvasEditGroupTabListItem> EvCloseButtonClicked = x => { };
    public event Action<CanvasEditGroupTabListItem, IReadOnlyDragAndDrop> EvDragStart = (a, b) => { };
    public event Action<CanvasEditGroupTabListItem, IReadOnlyDragAndDrop> EvDragMove = (a, b) => { };
    public event Action<CanvasEditGroupTabListItem, IReadOnlyDragAndDrop> EvDragEnd = (a, b) => { };
    public event Action<CanvasEditGroupTabListItem> EvDragCancel = x => { };


    private CanvasTabInfo info;
    private CanvasEditGroupTablistItemCloseButton closeButton;
    private MouseEventAgent mouseEvent;
    /// <summary>
    /// A default style is used until the collection assigns the shared one on Add or Insert.
    /// </summary>
    private SqThemeContentCanvasTab style = new();
    private RectangleF textRect;
    private bool isHovered = false;
    private Color baseColor = Color.White;
    private AdvancedToolTip toolTip;


    public CanvasEditGroupTabListItem(CanvasTabInfo info)
    {
        DoubleBuffered = true;

        mouseEvent = new MouseEventAgent(this);
        mouseEvent.EvMouseDown += onMouseDown;
        mouseEvent.EvMouseUp += onMouseUp;
        mouseEvent.EvDragStart += onDragStart;
        mouseEvent.EvDragMove += onDragMove;
        mouseEvent.EvDragEnd += onDragEnd;
        mouseEvent.EvDragCancel += onDragCancel;
        mouseEvent.EvMouseEnter += onMouseEnter;
        mouseEvent.EvMouseLeave += onMouseLeave;
        // The drag threshold scales with DPI: with DpiScale 1.5, the pointer must move 6 pixels
        // before a drag starts.
        mouseEvent.DragStartDistance = 4 * DpiScale;

        closeButton = new();
        closeButton.EvClicked += () =>
        {
            EvCloseButtonClicked(this);
        };

        Controls.Add(closeButton);
        Controls.Add(DefocusAgent);

        toolTip = new(Font);
        // The tooltip text comes only from the info passed to the constructor; SetInfo does not
        // change it.
        toolTip.SetToolTip(this, info.FilePath.FullPath);

        SetInfo(info);
    }

    private void setLayout()
    {
        // The close button shows only when the tab is enabled and either is current or is at least
        // 64 scaled pixels wide. For example, a 50-pixel tab that is not current hides it, and its
        // text gets the whole width minus 8.
        if (Enabled && (info.IsCurrent || Width >= DpiRound(64.0F)))
        {
            // The text stops 24 pixels from the right edge, which leaves room for the 16-pixel
            // button placed 20 pixels from that edge.
            textRect = new RectangleF(DpiRound(4.0F), DpiRound(4.0F), Width - DpiRound(24.0F), Height - DpiRound(8.0F));
            // Reaching this point needs a width of 64 or more, or a current tab, so the else
            // branch runs only for a current tab under 24 pixels. For a 20-pixel tab, the button
            // is centred at x = 10 - 8 = 2.
            if (Width >= DpiRound(24.0F))
            {
                closeButton.Bounds = new Rectangle(Width - DpiRound(20.0F), DpiRound(4.0F), DpiRound(16.0F), DpiRound(16.0F));
            }
            else
            {
                closeButton.Bounds = new Rectangle(Width / 2 - DpiRound(8.0F), DpiRound(4.0F), DpiRound(16.0F), DpiRound(16.0F));
            }
            closeButton.Visible = true;
        }
        else
        {
            closeButton.Visible = false;
            textRect = new RectangleF(DpiRound(4.0F), DpiRound(4.0F), Width - DpiRound(8.0F), Height - DpiRound(8.0F));
        }
    }

    private void setCloseButtonBackColor()
    {
        // Uses the same state lookup as paintBackground, so the button face matches the tab body
        // behind it.
        closeButton.BackColor = style.Body.Body.Get(isHovered, mouseEvent.IsPressed, info.IsCurrent, info.IsInCurrentGroup).Back.ToColor();
    }

    public void SetInfo(CanvasTabInfo info)
    {
        this.info = info;

        setLayout();
        Invalidate();
    }

    public Bitmap CreateGhost()
    {
        Bitmap bmp = new(DpiRound(128.0F), DpiRound(24.0F));
        using Graphics g = Graphics.FromImage(bmp);
        paintBackground(g, new(0, 0, bmp.Width, bmp.Height));
        // The text box uses the control's own Width and Height, not the bitmap's. An 80-pixel tab
        // gives a 72-pixel text width even on the 128-pixel ghost.
        paintText(g, new(DpiRound(4.0F), DpiRound(4.0F), Width - DpiRound(8.0F), Height - DpiRound(8.0F)));
        return bmp;
    }

    private void onMouseDown(MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            EvMouseDown(this);
        }
        else if (e.Button == MouseButtons.Right)
        {
            EvMouseDownRight(this);
        }
    }

    private void onMouseUp(MouseEventArgs e)
    {
        // Repaints on release because mouseEvent.IsPressed is part of the style lookup.
        Invalidate();
    }

    private void onDragStart(MouseEventArgs e)
    {
        EvDragStart(this, mouseEvent.Drag);
    }

    private void onDragMove(MouseEventArgs e)
    {
        EvDragMove(this, mouseEvent.Drag);
    }

    private void onDragEnd(MouseEventArgs e)
    {
        EvDragEnd(this, mouseEvent.Drag);
    }

    private void onDragCancel(MouseButtons button)
    {
        EvDragCancel(this);
    }

    private void onMouseEnter()
    {
        isHovered = true;
        Invalidate();
    }

    private void onMouseLeave()
    {
        isHovered = false;
        Invalidate();
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        setLayout();
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        paintBackground(e.Graphics, new(0, 0, Width, Height));
        paintText(e.Graphics, textRect);
        // When disabled, the tab is covered with the base color. Its alpha is 255 minus
        // DisabledOpacity, so 55 gives an alpha of 200.
        if (!Enabled)
        {
            using SolidBrush brush = new(Color.FromArgb(255 - Style.Body.DisabledOpacity, baseColor.R, baseColor.G, baseColor.B));
            e.Graphics.FillRectangle(brush, 0, 0, Width, Height);
        }
    }

    private void paintBackground(Graphics g, Rectangle rect)
    {
        SqStyleBox style = this.style.Body.Body.Get(isHovered, mouseEvent.IsPressed, info.IsCurrent, info.IsInCurrentGroup);

        using SolidBrush brush = new(style.Back.ToColor());
        g.FillRectangle(brush, rect);

        using Pen pen = new(style.Border.ToColor());
        // Width and height are reduced by 1 because DrawRectangle draws on the right and bottom
        // edge pixels, which would otherwise fall outside the area.
        g.DrawRectangle(pen, new(rect.X, rect.Y, rect.Width - 1, rect.Height - 1));
    }

    private void paintText(Graphics g, RectangleF rect)
    {
        SqStyleBox style = this.style.Body.Body.Get(isHovered, mouseEvent.IsPressed, info.IsCurrent, info.IsInCurrentGroup);

        // The text box can be zero or negative: a 20-pixel current tab gives 20 - 24 = -4, and
        // then no text is drawn.
        if (rect.Width > 0.0F)
        {
            using SolidBrush brush = new(style.Text.ToColor());

            // The asterisk marks a modified file and is trimmed with the rest of the name.
            string text = info.FilePath.FileName + (info.IsModified ? "*" : "");
            StringFormat format = new()
            {
                LineAlignment = StringAlignment.Center,
                FormatFlags = StringFormatFlags.NoWrap,
                Trimming = StringTrimming.EllipsisCharacter,
            };
            g.DrawString(text, Font, brush, rect, format);
        }
    }

    protected override void OnInvalidated(InvalidateEventArgs e)
    {
        base.OnInvalidated(e);
        // Any repaint request, such as a hover, press or info change, also recolors the close
        // button, because its color depends on the same state.
        setCloseButtonBackColor();
    }

    protected override void OnEnabledChanged(EventArgs e)
    {
        base.OnEnabledChanged(e);
        // The enabled state is part of the close button rule, so the layout runs again when it
        // changes.
        setLayout();
    }
}

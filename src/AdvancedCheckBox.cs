/*
 * Implements a custom-painted checkbox. OnPaint draws the box and label from Style: the box style
 * comes from hover, pressed, checked and focus flags, and the label colour comes from hover and
 * pressed only. The framework AutoSize stays off and is replaced by a property of its own, which
 * sets Width from the measured text when turned on or when the text changes. Mouse handlers keep
 * the hover and pressed flags current and invalidate, and a non-focusable instance raises
 * EvDefocus on mouse down.
 */
namespace SpriteEditor;

using System;
using System.Drawing;
using System.Windows.Forms;


/// <summary>
/// サイズ変更に対応し、DPIスケーリングもうまくいく改造チェックボックスです。
/// </summary>
internal class AdvancedCheckBox : CheckBox, IDefocusable, IGroupableComponent
{

    /// <summary>
    /// Box side in unscaled pixels; paint multiplies it by DpiScale.
    /// </summary>
    private const int BOX_SIZE = 16;
    private const float BASIC_DPI = 96;
    
    private bool autoSize; // 本来のAutoSizeはほとんど常にfalseになる
    /// <summary>
    /// The setter acts only on a change, and turning it on resizes at once; turning it off leaves
    /// the current width.
    /// </summary>
    public new bool AutoSize {
        get => autoSize;
        set
        {
            if (value != autoSize)
            {
                autoSize = value;
                autoSizing();
            }
        }
    }
    
    /// <summary>コンポーネントのピクセル単位を変更するDPIスケール値。</summary>
    public float DpiScale => WindowsGUI.GetDpiScale();
    /// <summary>スケーリングして整数値にします。</summary>
    public int DpiRound(float value) => Nztk.RoundI(value * DpiScale);
    
    //==============================================================
    //  Visible
    
    private SqThemeComponentCheckBox style = new();    
    public SqThemeComponentCheckBox Style { get => style; set
    {
        style = value;
        Invalidate();
    }}
    public event Action EvDefocus = () => {};
    public event Action EvCheckedChanged = () => {};
    
    //==============================================================
    //  Interface
    
    private bool isHovered = false;
    private bool isPressed = false;
    
    //==============================================================
    
    /// <summary>コンストラクタ</summary>
    public AdvancedCheckBox(bool focusable = true) : base()
    {
        // Keeps the base control from resizing itself, so width is set only by autoSizing or the
        // caller.
        base.AutoSize = false;
        SetStyle(ControlStyles.Selectable, focusable);
        // 16 pixels scaled; at DpiScale 1.25 the height is 20.
        Height = DpiRound(16);
        Font = new System.Drawing.Font(Font.FontFamily, 9.5f);
    }
    
    // Dispose
    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }

    // EventDelegate
    //==============================================================
    
    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);
        isHovered = true;
        Invalidate();
    }
    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);
        isHovered = false;
        Invalidate();
    }
    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        // A non-focusable checkbox raises EvDefocus here, before the pressed flag is set.
        if (!GetStyle(ControlStyles.Selectable))
            EvDefocus();
        isPressed = true;
        Invalidate();
    }
    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        isPressed = false;
        Invalidate();
    }
    
    protected override void OnPaint(PaintEventArgs e)
    {
        // Checked fills the selected slot of the state lookup.
        var normalizedStyle = Style.Box.Get(isHovered, isPressed, Checked, Focused);
        // The label colour ignores checked and focus state and reacts only to hover and press.
        var normalizedTextColor = Style.Text.Get(isHovered, isPressed, false, false);
        
        Graphics g = e.Graphics;
        g.Clear(BackColor);

        // The box sits at the left edge, centred vertically, with side (16 - 1) * DpiScale; at
        // Height 20 and scale 1.25 the top is round(10 - 10) = 0 and the side is round(18.75).
        var box = new Rectangle(0, Nztk.RoundI(Height / 2f - BOX_SIZE * DpiScale / 2), Nztk.RoundI((BOX_SIZE - 1) * DpiScale), Nztk.RoundI((BOX_SIZE - 1) * DpiScale));
        var boxPath = GraphicsPathGenerator.RoundedRectangle(box, new CornerRadius(4));
        
        using (var brush = new SolidBrush(normalizedStyle.Back.ToColor()))
        {
            g.FillPath(brush, boxPath);
        }

        // The smoothing mode changes only after the fill, so the fill uses the Graphics object's
        // current mode and only the border is anti-aliased.
        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

        using (var pen = new Pen(normalizedStyle.Border.ToColor()))
        {
            g.DrawPath(pen, boxPath);
        }
        
        if (Checked)
        {
            // The check mark is drawn inside the box in the box style's Text colour.
            GeneralPainter.InnerCheck(g, box, normalizedStyle.Text.ToColor());
        }
        
        // The label starts 2 px right of the box; with box.Right 19 it spans x 21 to Width.
        var textBox = new Rectangle(box.Right + 2, 0, Width - box.Right - 2, Height);
        TextRenderer.DrawText(e.Graphics, Text, Font, textBox, normalizedTextColor.ToColor(), TextFormatFlags.VerticalCenter);

        if (!Enabled)
        {
            // The veil uses the checkbox's own BackColor, with alpha 255 -
            // Style.Box.DisabledOpacity, over the whole control.
            using (var frost = new SolidBrush(Color.FromArgb(255 - Style.Box.DisabledOpacity, BackColor.R, BackColor.G, BackColor.B)))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
                g.FillRectangle(frost, 0, 0, Width, Height);
            }
        }
        
    }
    
    protected override void OnCheckedChanged(EventArgs e)
    {
        base.OnCheckedChanged(e);
        // Raised after base handling, so CheckedChanged handlers have already run.
        EvCheckedChanged();
    }

    protected override void OnTextChanged(EventArgs e)
    {
        base.OnTextChanged(e);
        // A new text re-measures the width whenever AutoSize is on.
        autoSizing();
    }
    
    /// <summary>AutoSizeが有効な時、テキストに合わせて幅を調整します。</summary>
    private void autoSizing()
    {
        if (AutoSize)
        {
            // No CreateGraphics here: it made the handle at the first width, and under Mono a late
            // move message of that handle brought the first width back.
            Size sz = TextRenderer.MeasureText(Text, Font);
            // Width is the measured text width plus 18 scaled pixels; text 60 px wide at scale 1.5
            // gives 60 + 27 = 87.
            Width = sz.Width +DpiRound(18);
        }
    } 
    
    //==============================================================
    //  IGroupableComponent (Interface Implements)
    
    Point IGroupableComponent.Location
    {
        // Each explicit interface member forwards to the base Control property, so group layout
        // acts on the real checkbox.
        get => base.Location;
        set => base.Location = value;
    }
    Size IGroupableComponent.Size
    {
        get => base.Size;
        set => base.Size = value;
    }
    int IGroupableComponent.Width
    {
        get => base.Width;
        set => base.Width = value;
    }
    int IGroupableComponent.Height
    {
        get => base.Height;
        set => base.Height = value;
    }
    int IGroupableComponent.Left => base.Left;
    int IGroupableComponent.Right => base.Right;
    int IGroupableComponent.Top => base.Top;
    int IGroupableComponent.Bottom => base.Bottom;
    Padding IGroupableComponent.Margin
    {
        get => base.Margin;
        set => base.Margin = value;
    }
    
}

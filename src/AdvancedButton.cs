/*
 * Implements a custom-painted button. Mouse and focus events keep hover, pressed, selected and
 * focus flags, and each paint resolves those flags through Style.Body into one box style. It then
 * builds one rounded path and passes both to a chain of virtual paint steps (background, text,
 * image, border, disabled veil) that subclasses override. Changing Style, CornerRadius or Selected
 * invalidates, so the next paint uses the new values. A click raises EvDefocus and then EvClicked
 * when the button was built non-focusable, and image and size helpers scale by the system DPI
 * factor.
 */
namespace SpriteEditor;

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


/// <summary>
/// Bundles the resolved style and the rounded path so every paint step in one OnPaint call draws
/// from the same values.
/// </summary>
internal struct AdvancedButtonPaintArgs
{

    public readonly SqStyleBox Style;
    public readonly GraphicsPath Path;
    
    public AdvancedButtonPaintArgs(SqStyleBox style, GraphicsPath path)
    {
        Style = style;
        Path = path;
    }
}


/// <summary>
/// サイズ変更に対応し、DPIスケーリングもうまくいく改造ボタンです。
/// 枠線の描画を行います。
/// </summary>
internal class AdvancedButton : Button, IDefocusable, IGroupableComponent
{
    
    //==============================================================
    //  Visible

    public IReadOnlyGuiImage32? Image;
    /// <summary>
    /// When true, OnClick raises EvDefocus before EvClicked; the constructor sets it to the
    /// opposite of focusable.
    /// </summary>
    public bool ClickDefocus;

    /// <summary>
    /// These flags, together with Focused, are the four inputs Style.Body.Get uses to choose the
    /// box style on each paint.
    /// </summary>
    protected bool isHovered = false;
    protected bool isPressed = false;
    protected bool isSelected = false;

    //==============================================================

    /// <summary>コンポーネントのピクセル単位を変更するDPIスケール値。</summary>
    public float DpiScale => WindowsGUI.GetDpiScale();
    /// <summary>スケーリングして整数値にします。</summary>
    public int DpiRound(float value) => Nztk.RoundI(value * DpiScale);
    /// <summary>スケーリングを行って返します。</summary>
    public Point DpiPoint(float x, float y) => new(Nztk.RoundI(x * DpiScale), Nztk.RoundI(y * DpiScale));
    /// <summary>スケーリングを行って返します。</summary>
    public Size DpiSize(float w, float h) => new(Nztk.RoundI(w * DpiScale), Nztk.RoundI(h * DpiScale));

    private SqThemeComponentButton style = new();    
    public SqThemeComponentButton Style { get => style; set
    {
        style = value;
        Invalidate();
    }}

    public SqStyleReactiveBox oldStyle { get; set; }
    
    private CornerRadius cornerRadius = new(4);
    public CornerRadius CornerRadius { get => cornerRadius; set
    {
        cornerRadius = value;
        Invalidate();
    }}
    
    //==============================================================

    public event Action EvDefocus = () => {};
    public event Action EvClicked = () => {};
    public event Action EvSelectedChanged = () => {};
    
    /// <summary>
    /// The setter acts only on a real change, so assigning the current value neither repaints nor
    /// raises EvSelectedChanged.
    /// </summary>
    public bool Selected
    {
        get => isSelected;
        set
        {
            if (value != isSelected)
            {
                isSelected = value;
                Invalidate();
                EvSelectedChanged();
            }
        }
    }
    
    //==============================================================
    //  Methods
    //--------------------------------------------------------------
    //  Constructors
    
    /// <summary>コンストラクタ</summary>
    public AdvancedButton(bool focusable = true) : base()
    {
        // With Selectable off, clicking the button does not move focus to it.
        SetStyle(ControlStyles.Selectable, focusable);
        Margin = new Padding(0);

        ClickDefocus = !focusable;
    }
    
    /// <summary>
    /// Measures Text with GDI+, rounds the width, and adds padding on both sides; for example, text
    /// 40.6 px wide with padding 5 gives 41 + 10 = 51. Empty text leaves Width unchanged.
    /// </summary>
    public void AutoSizingOnlyWidth(int padding = 0)
    {
        if (Text != "")
        {
            using (Graphics g = CreateGraphics())
            {
                SizeF sz = g.MeasureString(Text, Font);
                Width = Nztk.RoundI(sz.Width) + padding * 2;
            }
        }
    }    
    
    //--------------------------------------------------------------
    //  Overrided Methods - Events

    protected override void OnMouseDown(MouseEventArgs mevent)
    {
        base.OnMouseDown(mevent);
        isPressed = true;
        // Each state flag change invalidates, so the pressed or hover style appears on the next
        // paint.
        Invalidate();
    }
    protected override void OnMouseUp(MouseEventArgs mevent)
    {
        base.OnMouseUp(mevent);
        isPressed = false;
        Invalidate();
    }
    protected override void OnMouseEnter(System.EventArgs e)
    {
        base.OnMouseEnter(e);
        isHovered = true;
        Invalidate();
    }
    protected override void OnMouseLeave(System.EventArgs e)
    {
        base.OnMouseLeave(e);
        isHovered = false;
        Invalidate();
    }
    protected override void OnClick(EventArgs e)
    {
        base.OnClick(e);
        // Defocus is raised before the click event, so EvClicked handlers run after focus
        // handling.
        if (ClickDefocus) EvDefocus();
        EvClicked();
    }

    //--------------------------------------------------------------
    //  Overrided Methods - Painting

    protected override void OnPaint(PaintEventArgs e)
    {
        // Arguments are hover, pressed, selected and focus, in that order.
        var normalizedStyle = Style.Body.Get(isHovered, isPressed, isSelected, Focused);
        // Width - 1 and Height - 1 keep the border stroke on the right and bottom edges inside the
        // client area; an 80x24 button gives a 79x23 path.
        var path = GraphicsPathGenerator.RoundedRectangle(new RectangleF(0, 0, Width - 1, Height - 1), cornerRadius);
        var args = new AdvancedButtonPaintArgs(normalizedStyle, path);
        
        using (var brush = new SolidBrush(BackColor))
        {
            // Filling the clip with BackColor first makes the corners outside the rounded path
            // show the control background.
            e.Graphics.FillRectangle(brush, e.ClipRectangle);
        }
        
        // The steps run in a fixed order: text over the fill, the image over the text, the border
        // on top, and the disabled veil last, over everything.
        OnPaintBackground(e, args);
        OnPaintText(e, args);
        OnPaintImage(e, args);
        OnPaintBorder(e, args);
        
        // The veil takes its colour from Parent.BackColor, so it is drawn only when a parent
        // exists.
        if (Parent != null && !Enabled) OnPaintDisabled(e, args);
        
    }

    protected virtual void OnPaintBackground(PaintEventArgs e, AdvancedButtonPaintArgs args)
    {
        var g = e.Graphics;
        g.SmoothingMode = SmoothingMode.AntiAlias;
        
        var background = NztkColor.FromColor(BackColor);
        
        using (var brush = new SolidBrush(args.Style.Back.ToColor()))
        {
            g.FillPath(brush, args.Path);
        }
        
    }
    
    protected virtual void OnPaintText(PaintEventArgs e, AdvancedButtonPaintArgs args)
    {
        using (var brush = new SolidBrush(args.Style.Text.ToColor()))
        using (var center = new StringFormat())
        {
            center.Alignment = StringAlignment.Center;
            center.LineAlignment = StringAlignment.Center;
            e.Graphics.DrawString(Text, Font, brush, Width / 2f, Height / 2f, center);
        }
        
    }
    
    protected virtual void OnPaintImage(PaintEventArgs e, AdvancedButtonPaintArgs args)
    {
        if (Image != null && !Image.IsDisposed)
        {
            // Centres the image and scales it by DpiScale. For a 16x16 image at scale 1.5 on an
            // 80x24 button, the destination is 24x24 at (28, 0).
            Rectangle destinationRect = new(
                Nztk.RoundI(Width / 2f - Image.Width * DpiScale / 2),
                Nztk.RoundI(Height / 2f - Image.Height * DpiScale / 2),
                Nztk.RoundI(Image.Width * DpiScale),
                Nztk.RoundI(Image.Height * DpiScale)
            );
            RectangleF sourceRect = new(0, 0,
                Image.Width, Image.Height
            );
            e.Graphics.DrawImage(Image.Bitmap, destinationRect, sourceRect, GraphicsUnit.Pixel);
        }
        
    }
    
    protected virtual void OnPaintBorder(PaintEventArgs e, AdvancedButtonPaintArgs args)
    {
        var g = e.Graphics;
        g.SmoothingMode = SmoothingMode.AntiAlias;

        using (var pen = new Pen(args.Style.Border.ToColor()))
        {
            g.DrawPath(pen, args.Path);
        }
        
    }
    
    protected virtual void OnPaintDisabled(PaintEventArgs e, AdvancedButtonPaintArgs args)
    {
        // The veil alpha is 255 - DisabledOpacity; for example, DisabledOpacity 100 gives alpha
        // 155 of the parent colour, so a larger value lets more of the button show through.
        using (var frost = new SolidBrush(
            Color.FromArgb(255 - Style.DisabledOpacity, Parent.BackColor.R, Parent.BackColor.G, Parent.BackColor.B)
        ))
        {
            e.Graphics.SmoothingMode = SmoothingMode.None;
            e.Graphics.FillRectangle(frost, e.ClipRectangle);
        }
        
    }
    
    //==============================================================
    //  IGroupableComponent (Interface Implements)
    
    Point IGroupableComponent.Location
    {
        // Each explicit interface member forwards to the base Control property, so group layout
        // moves and resizes the real button.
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

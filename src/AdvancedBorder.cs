/*
 * Draws a straight line through the middle of its bounds in ForeColor, horizontal or vertical as
 * fixed by the constructor, and exposes its geometry through IGroupableComponent so it can be laid
 * out with other components. Style reads and writes the same ForeColor that OnPaint uses.
 */
namespace SpriteEditor;

using System.Drawing;
using System.Windows.Forms;

internal class AdvancedBorder : AdvancedPanel, IGroupableComponent
{
    
    //==============================================================
    //  Internals
    
    private System.Windows.Forms.Orientation orientation;
    
    //==============================================================
    //  Properties
    
    public NztkColor Style
    {
        get => NztkColor.FromColor(ForeColor);
        set => ForeColor = value.ToColor();
    }
    
    //==============================================================
    //  Methods

    /// <summary>コンストラクタ</summary>
    public AdvancedBorder(Orientation orientation) : base()
    {
        this.orientation = orientation;
        // Starts at 1x1; callers resize it, and the line stays centred along the other axis.
        Size = new Size(1, 1);
    }

    //--------------------------------------------------------------
    //  Overrided Methods
    
    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        using (var pen = new Pen(ForeColor))
        {
            if (orientation == Orientation.Horizontal)
            {
                // Integer division centres the line; for example, Height 5 gives y = 2, and Height
                // 1 gives y = 0.
                e.Graphics.DrawLine(pen, 0, Height / 2, Width, Height / 2);
            }
            else
            {
                // Same centring across the width; Width 4 gives x = 2.
                e.Graphics.DrawLine(pen, Width / 2, 0, Width / 2, Height);
            }
        }
        
    }
    
    //==============================================================
    //  IGroupableComponent (Interface Implements)

    Point IGroupableComponent.Location
    {
        // Each explicit interface member forwards straight to the matching Control property, so a
        // group moving or resizing this border changes the real control.
        get => Location;
        set => Location = value;
    }
    Size IGroupableComponent.Size
    {
        get => Size;
        set => Size = value;
    }
    int IGroupableComponent.Width
    {
        get => Width;
        set => Width = value;
    }
    int IGroupableComponent.Height
    {
        get => Height;
        set => Height = value;
    }
    int IGroupableComponent.Left => Left;
    int IGroupableComponent.Right => Right;
    int IGroupableComponent.Top => Top;
    int IGroupableComponent.Bottom => Bottom;
    Padding IGroupableComponent.Margin
    {
        get => Margin;
        set => Margin = value;
    }
    
}

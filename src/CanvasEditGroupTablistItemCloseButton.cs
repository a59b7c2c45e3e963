/*
 * Draws its own face in a 16 by 16 button scaled for DPI: a fill in the style's back color, a
 * one-pixel border, then an anti-aliased X in the text color. The style box is chosen only by
 * hover and press; the other two flags are passed as false.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SpriteEditor;

internal class CanvasEditGroupTablistItemCloseButton : AdvancedButton
{
    public CanvasEditGroupTablistItemCloseButton() : base(false)
    {
        Size = DpiSize(16.0F, 16.0F);
    }

    protected override void OnPaintText(PaintEventArgs e, AdvancedButtonPaintArgs args)
    {
        Graphics g = e.Graphics;
        SqStyleBox style = Style.Body.Get(isHovered, isPressed, false, false);

        using (SolidBrush brush = new(style.Back.ToColor()))
        {
            g.FillRectangle(brush, e.ClipRectangle);
        }
        using (Pen pen = new(style.Border.ToColor()))
        {
            g.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }
        // The X spans the middle half of the button. At 16 pixels, that is 3.5 to 11.5; the -0.5
        // lines the strokes up with pixel centres.
        float x1 = Width * 0.25F - 0.5F, x2 = Width * 0.75F - 0.5F;
        float y1 = Height * 0.25F - 0.5F, y2 = Height * 0.75F - 0.5F;

        // Anti-aliasing is turned on after the rectangles, so only the diagonal strokes are
        // smoothed.
        g.SmoothingMode = SmoothingMode.AntiAlias;

        using (Pen pen = new(style.Text.ToColor(), 1.5F))
        {
            g.DrawLine(pen, x1, y1, x2, y2);
            g.DrawLine(pen, x2, y1, x1, y2);
        }
    }
}

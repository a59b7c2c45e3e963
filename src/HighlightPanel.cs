/*
 * Paints one side of a highlight frame. The panel background is the style's back color, and the
 * border color is filled inset by one pixel. The top and bottom pieces carry square end caps that
 * reach their inner edge to meet the side pieces.
 */
using System.Drawing;
using System.Windows.Forms;

#nullable disable

namespace SpriteEditor
{
    internal class HighlightPanel : AdvancedPanel
    {
        public Directions Direction;

        private SqStyleBox style = new();
        public SqStyleBox Style
        {
            get => style;
            set
            {
                style = value;
                BackColor = style.Back.ToColor();
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using SolidBrush brush = new SolidBrush(style.Border.ToColor());

            if (Direction == Directions.Top)
            {
                e.Graphics.FillRectangle(brush, new Rectangle(1, 1, Width - 2, Height - 2));
                // Example with Width 100 and Height 4: the strip covers y 1 to 2, and the end caps
                // at x 1 to 2 and x 97 to 98 reach y 3, joining the side panels below.
                e.Graphics.FillRectangle(brush, new Rectangle(1, 1, Height - 2, Height - 1));
                e.Graphics.FillRectangle(brush, new Rectangle(Width - Height + 1, 1, Height - 2, Height - 1));
            }
            else if (Direction == Directions.Bottom)
            {
                e.Graphics.FillRectangle(brush, new Rectangle(1, 1, Width - 2, Height - 2));
                e.Graphics.FillRectangle(brush, new Rectangle(1, 0, Height - 2, Height - 1));
                e.Graphics.FillRectangle(brush, new Rectangle(Width - Height + 1, 0, Height - 2, Height - 1));
            }
            else
            {
                e.Graphics.FillRectangle(brush, new Rectangle(1, 0, Width - 2, Height));
            }
        }
    }
}

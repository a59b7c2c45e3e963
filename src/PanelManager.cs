/*
 * Two small state holders for a scrolled panel: a content size in pixels, and a scroll position
 * stored as a fraction from 0 to 1 on each axis. Each raises its change event only when the stored
 * value really differs. The scroll manager converts between fraction and pixels against the
 * overflow, which is content size minus panel size, with both sizes passed in by the caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class PanelContentManager
    {
        public event Action EvSizeChanged = () => { };
        private Size size;
        public Size Size { get => size; set => sizeSetter(value); }
        public int Width { get => size.Width; set => sizeSetter(new Size(value, size.Height)); }
        public int Height { get => size.Height; set => sizeSetter(new Size(size.Width, value)); }

        private void sizeSetter (Size value)
        {
            if (value != size)
            {
                size = value;
                EvSizeChanged();
            }
        }
    }
    internal class PanelScrollManager
    {
        public event Action EvPositionChanged = () => { };
        private PointF position;
        public PointF Position
        {
            get => position;
            // The public setters clamp to 0..1; positionSetter itself does not clamp.
            set => positionSetter(new PointF(
                Nztk.Clamp(value.X, 0f, 1f),
                Nztk.Clamp(value.Y, 0f, 1f)));
        }
        public float X
        {
            get => position.X;
            set => positionSetter(new PointF(
                Nztk.Clamp(value, 0f, 1f),
                position.Y));
        }
        public float Y
        {
            get => position.Y;
            set => positionSetter(new PointF(
                position.X,
                Nztk.Clamp(value, 0f, 1f)));
        }
        private void positionSetter (PointF value)
        {
            if (value != position)
            {
                position = value;
                EvPositionChanged();
            }
        }

        public Point GetPositionPx(Size panelSize, Size contentSize)
        {
            // Example: content height 1000, panel height 400 and Y 0.25 give 0.25 × 600 = 150 px.
            int x = Nztk.RoundI(
                position.X * (contentSize.Width - panelSize.Width)
            );
            int y = Nztk.RoundI(
                position.Y * (contentSize.Height - panelSize.Height)
            );
            return new Point(x, y);
        }

        public void SetPositionByPx(Point px, Size panelSize, Size contentSize)
        {
            // Overflow is floored at 0, and with no overflow the fraction becomes 0. Example: 700
            // px over an overflow of 600 gives 1.17, which Position clamps to 1.
            float wBorder = Nztk.Max(0,contentSize.Width - panelSize.Width);
            float hBorder = Nztk.Max(0,contentSize.Height - panelSize.Height);
            float x = wBorder > 0 ? ((float)px.X / wBorder) : 0;
            float y = hBorder > 0 ? ((float)px.Y / hBorder) : 0;
            Position = new PointF(x, y);
        }
        public void IncreasePositionByPx(Point px, Size panelSize, Size contentSize)
        {
            // Round trip through whole pixels: a zero delta snaps the fraction to a pixel step and
            // re-clamps it against the current sizes.
            Point presentPx = GetPositionPx(panelSize, contentSize);
            SetPositionByPx(
                new Point(presentPx.X + px.X, presentPx.Y + px.Y),
                panelSize,
                contentSize
            );
        }
    }
}

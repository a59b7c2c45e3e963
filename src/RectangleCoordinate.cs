/*
 * Holds a float rectangle and raises EvLocationChanged or EvSizeChanged only when the location or
 * size actually changes. The X, Y, Width and Height setters build a whole new point or size and go
 * through the same checks.
 */
using System;

namespace SpriteEditor
{
    internal class RectangleCoordinate : IRectangleCoordinate, IRectangleCoordinateSizeOnly
    {
        public event Action EvLocationChanged = () => { };
        public event Action EvSizeChanged = () => { };
        private System.Drawing.PointF location;
        public System.Drawing.PointF Location { 
            get => location; 
            set => setLocation(value); 
        }
        private System.Drawing.SizeF size;
        public System.Drawing.SizeF Size { 
            get => size; 
            set => setSize(value); 
        }
        public float X { 
            get => location.X; 
            set => setLocation(new System.Drawing.PointF(value, location.Y));
        }
        public float Y { 
            get => location.Y; 
            set => setLocation(new System.Drawing.PointF(location.X, value));
        }
        public float Width {
            get => size.Width; 
            set => setSize(new System.Drawing.SizeF(value, size.Height));
        }
        public float Height {
            get => size.Height; 
            set => setSize(new System.Drawing.SizeF(size.Width, value));
        }
        /// <summary>
        /// Example: location (10, 20) and size (30, 40) give Right 40 and Bottom 60.
        /// </summary>
        public float Right => location.X + size.Width;
        public float Bottom => location.Y + size.Height;

        private void setLocation(System.Drawing.PointF value)
        {
            // Exact float comparison. Setting the same value raises nothing, so a listener that
            // writes the value back stops there.
            if (value != location) { 
                location = value; 
                EvLocationChanged(); 
            }
        }

        private void setSize(System.Drawing.SizeF value)
        {
            if (value != size) {
                size = value; 
                EvSizeChanged(); 
            }
        }
    }
}

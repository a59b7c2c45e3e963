/*
 * Tracks one pointer drag in float coordinates: where it began, where it is now, where it was one
 * update before, and where it finished. Begin must be called first to set the start point. Update
 * and Finish each move the previous current point into LastLocation. GetRectangleF derives the box
 * spanned between the start and the current point.
 */
namespace SpriteEditor.Common
{
    using Drawing = System.Drawing;

    internal class DragAndDropF
    {
        private bool isDragging;
        private Drawing.PointF location;
        private Drawing.PointF beginLocation;
        private Drawing.PointF finishLocation;
        private Drawing.PointF lastLocation;

        public bool IsDragging => isDragging;
        public Drawing.PointF Location => location;
        public Drawing.PointF BeginLocation => beginLocation;
        public Drawing.PointF FinishLocation => finishLocation;
        public Drawing.PointF LastLocation => lastLocation;
        /// <summary>
        /// This is the step between the last two recorded points: after updates to (4,9) and then
        /// (7,9), it is (3,0).
        /// </summary>
        public Drawing.PointF LastMotion => new Drawing.PointF(location.X - lastLocation.X, location.Y - lastLocation.Y);

        public DragAndDropF()
        {
            isDragging = false;
            location = Drawing.PointF.Empty;
            beginLocation = Drawing.PointF.Empty;
            finishLocation = Drawing.PointF.Empty;
            lastLocation = Drawing.PointF.Empty;
        }

        /// <summary>
        /// All four points start equal, so LastMotion is zero and the rectangle is empty right
        /// after a drag begins.
        /// </summary>
        public void Begin(Drawing.PointF location)
        {
            isDragging = true;
            this.location = location;
            beginLocation = location;
            finishLocation = location;
            lastLocation = location;
        }

        public void Update(Drawing.PointF location)
        {
            lastLocation = this.location;
            this.location = location;
            finishLocation = location;
        }

        /// <summary>
        /// Finish records the final point like Update does and clears the dragging flag.
        /// </summary>
        public void Finish(Drawing.PointF location)
        {
            lastLocation = this.location;
            isDragging = false;
            this.location = location;
            finishLocation = location;
        }

        /// <summary>
        /// Orders each axis so that the width and height are never negative. With a start of (10,5)
        /// and a current point of (4,9), the result is x 4, width 6, y 5, height 4.
        /// </summary>
        public Drawing.RectangleF GetRectangleF()
        {
            float x, y, w, h;
            if (beginLocation.X < location.X)
            {
                x = beginLocation.X;
                w = location.X - beginLocation.X;
            }
            else
            {
                x = location.X;
                w = beginLocation.X - location.X;
            }
            if (beginLocation.Y < location.Y)
            {
                y = beginLocation.Y;
                h = location.Y - beginLocation.Y;
            }
            else
            {
                y = location.Y;
                h = beginLocation.Y - location.Y;
            }
            return new Drawing.RectangleF(x, y, w, h);
        }

        public override string ToString()
        {
            return
                $"isDragging:{isDragging}" +
                $" location:{location}" +
                $" begin:{beginLocation}" +
                $" finish:{finishLocation}" +
                $" last:{lastLocation}" +
                $" last_motion:{LastMotion}";
        }
    }
}

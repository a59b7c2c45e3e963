/*
 * Draws a thin splitter bar between docked containers or at their edges. Mouse events arrive
 * through a MouseEventAgent: a press resets the drag total and raises EvDefocus, and each drag
 * move on an adjustable handle raises EvSizeAdjusted with the cursor's offset from the handle
 * center along the handle's axis. A cancelled drag raises a single event with the negated total,
 * so listeners can undo the resize. Edge handles show only their back color, while inner ones
 * paint a center line and, when adjustable, a rounded grip whose colors follow hover and press.
 */
namespace SpriteEditor
{
    internal class PanelContainerHandle : AdvancedPanel, IDefocusable
    {
        /// <summary>
        /// This is half the thickness of an inner handle before DPI scaling; an edge handle is
        /// exactly one such half.
        /// </summary>
        private const int BODY_HEIGHT_RADIUS = 6;
        private const int GRIP_WIDTH = 24;
        private const int GRIP_HEIGHT_RADIUS = 1;
        private const int GRIP_MARGIN = 6;
        private MouseEventAgent mouseEvent;
        private Orientation orientation;
        private bool isEdge;
        private bool adjustable;
        /// <summary>
        /// Holds the sum of all offsets reported since the last mouse down, so a cancelled drag can
        /// be reversed in one event.
        /// </summary>
        private int totalDelta = 0;
        public event Action? EvDefocus;
        public event Action<PanelContainerHandle, Point>? EvSizeAdjusted;
        private SqStyleReactiveBox style = new();
        public SqStyleReactiveBox Style
        {
            get => style;
            set
            {
                style = value;
                // Only the normal back color is applied here; hover and press colors are looked up
                // at paint time.
                BackColor = style.Normal.Back.ToColor();
            }
        }
        public PanelContainerHandle(Orientation orientation, bool isEdge, bool adjustable)
        {
            this.orientation = orientation;
            this.isEdge = isEdge;
            this.adjustable = adjustable;
            DoubleBuffered = true;
            setCursor();
            setSize();
            mouseEvent = new MouseEventAgent(this);
            mouseEvent.EvMouseDown += onMouseDown;
            mouseEvent.EvMouseUp += onMouseUp;
            mouseEvent.EvDragMove += onDragMove;
            mouseEvent.EvDragCancel += onDragCancel;
            mouseEvent.EvMouseEnter += onMouseEnter;
            mouseEvent.EvMouseLeave += onMouseLeave;
        }
        private void setCursor()
        {
            // Handles that are not adjustable keep the default cursor; horizontal bars resize
            // vertically, hence SizeNS.
            if (adjustable)
            {
                if (orientation == Orientation.Horizontal)
                {
                    Cursor = Cursors.SizeNS;
                }
                else
                {
                    Cursor = Cursors.SizeWE;
                }
            }
        }
        private void setSize()
        {
            if (orientation == Orientation.Horizontal)
            {
                // An inner handle is two halves plus one pixel, so the line at Height / 2 has
                // equal space on both sides. With DpiRound(6)=6 the height is 13 and the line sits
                // on row 6.
                Height = isEdge
                    ? DpiRound(BODY_HEIGHT_RADIUS)
                    : 1 + DpiRound(BODY_HEIGHT_RADIUS) * 2;
            }
            else
            {
                Width = isEdge
                    ? DpiRound(BODY_HEIGHT_RADIUS)
                    : 1 + DpiRound(BODY_HEIGHT_RADIUS) * 2;
            }
        }
        private void onMouseDown(MouseEventArgs e)
        {
            EvDefocus?.Invoke();
            // Each press starts a fresh total, so a cancel only reverses the current drag.
            totalDelta = 0;
            Invalidate();
        }
        private void onMouseUp(MouseEventArgs e)
        {
            Invalidate();
        }
        private void onDragMove(MouseEventArgs e)
        {
            if (adjustable)
            {
                if (orientation == Orientation.Horizontal)
                {
                    // The offset is measured from the handle's current center. For example, a
                    // cursor at Y=9 on a 13-pixel bar reports 9 - 6 = 3.
                    totalDelta += e.Y - Height / 2;
                    EvSizeAdjusted?.Invoke(this, new Point(0, e.Y - Height / 2));
                }
                else
                {
                    totalDelta += e.X - Width / 2;
                    EvSizeAdjusted?.Invoke(this, new Point(e.X - Width / 2, 0));
                }
            }
        }
        private void onDragCancel(MouseButtons button)
        {
            // When the handle is not adjustable the total stays at zero, so this reports a zero
            // offset.
            if (orientation == Orientation.Horizontal)
            {
                EvSizeAdjusted?.Invoke(this, new Point(0, -totalDelta));
            }
            else
            {
                EvSizeAdjusted?.Invoke(this, new Point(-totalDelta, 0));
            }
        }
        private void onMouseEnter()
        {
            // Edge handles draw no hover state, so repainting them on enter or leave is skipped.
            if (!isEdge)
            {
                Invalidate();
            }
        }
        private void onMouseLeave()
        {
            if (!isEdge)
            {
                Invalidate();
            }
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The line and grip positions depend on the size, so a resize needs a full repaint.
            Invalidate();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (isEdge)
            {
                return;
            }
            var graphics = e.Graphics;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // The line, grip back and grip colors all come from this one box, chosen by the
            // agent's hover and press state.
            var box = style.Get(mouseEvent.IsHovered, mouseEvent.IsPressed, false, false);
            using (var closeButtonBorder = new Pen(box.Border.ToColor()))
            {
                if (orientation == Orientation.Horizontal)
                {
                    graphics.DrawLine(closeButtonBorder, 0, Height / 2, Width, Height / 2);
                }
                else
                {
                    graphics.DrawLine(closeButtonBorder, Width / 2, 0, Width / 2, Height);
                }
            }
            if (adjustable)
            {
                using (var closeButtonBack = new SolidBrush(box.Back.ToColor()))
                {
                    if (orientation == Orientation.Horizontal)
                    {
                        // The grip back extends GRIP_MARGIN unscaled pixels past each end of the
                        // grip. For example, Width 400 and DpiRound(24)=24 give x = 200 - 12 - 6 =
                        // 182 and a width of 36.
                        graphics.FillRectangle(
                            closeButtonBack,
                            Width / 2 - DpiRound(GRIP_WIDTH) / 2 - GRIP_MARGIN,
                            0,
                            DpiRound(GRIP_WIDTH) + GRIP_MARGIN * 2,
                            Height);
                    }
                    else
                    {
                        graphics.FillRectangle(
                            closeButtonBack,
                            0,
                            Height / 2 - DpiRound(GRIP_WIDTH) / 2 - GRIP_MARGIN,
                            Width,
                            DpiRound(GRIP_WIDTH) + GRIP_MARGIN * 2);
                    }
                }
                using (var closeButtonFore = new SolidBrush(box.Border.ToColor()))
                {
                    RectangleF rect;
                    CornerRadius radius;
                    if (orientation == Orientation.Horizontal)
                    {
                        // The pill is centered on the center line, with an odd thickness of 2 *
                        // DpiRound(1) + 1 and half-pixel shifts. A radius of half the thickness
                        // makes both ends fully round.
                        rect = new RectangleF(
                            Width / 2 - DpiRound(GRIP_WIDTH) / 2 + 0.5f,
                            Height / 2 - DpiRound(GRIP_HEIGHT_RADIUS) - 0.5f,
                            DpiRound(GRIP_WIDTH),
                            DpiRound(GRIP_HEIGHT_RADIUS) * 2 + 1);
                        radius = new CornerRadius(rect.Height / 2);
                    }
                    else
                    {
                        rect = new RectangleF(
                            Width / 2 - DpiRound(GRIP_HEIGHT_RADIUS) - 0.5f,
                            Height / 2 - DpiRound(GRIP_WIDTH) / 2 + 0.5f,
                            DpiRound(GRIP_HEIGHT_RADIUS) * 2 + 1,
                            DpiRound(GRIP_WIDTH));
                        radius = new CornerRadius(rect.Width / 2);
                    }
                    var rectGraphicsPath = GraphicsPathGenerator.RoundedRectangle(rect, radius);
                    graphics.FillPath(closeButtonFore, rectGraphicsPath);
                }
            }
        }
    }
}

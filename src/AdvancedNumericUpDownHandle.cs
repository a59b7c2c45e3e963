/*
 * Turns left-button presses on a small panel into signed step counts raised through EvHandled, and
 * paints itself from a button style. OnMouseDown resets the per-press state, OnMouseMove reports
 * only the difference between the steps reached and those already reported, and OnMouseUp falls
 * back to a single click step when no drag step was reported. The look properties, hover, press,
 * focus and enabled state only invalidate, and OnPaint reads them all to choose colours and the
 * disabled overlay.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SpriteEditor
{
    /// <summary>
    /// Side handle of a numeric field. Dragging it up or down reports one step for every
    /// pixelsPerStep pixels (DPI scaled) moved, up being positive; a click without a drag reports
    /// +1 on the upper half and -1 on the lower half.
    /// </summary>
    internal class AdvancedNumericUpDownHandle : AdvancedPanel
    {
        public SqThemeComponentButton Style
        {
            get => style;
            set
            {
                style = value;
                Invalidate();
            }
        }

        public IReadOnlyGuiImage32? Icon
        {
            get => icon;
            set
            {
                icon = value;
                Invalidate();
            }
        }

        public CornerRadius CornerRadius
        {
            get => cornerRadius;
            set
            {
                cornerRadius = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Draws the handle with the focused look, while the field next to it has the focus.
        /// </summary>
        public bool IsVisuallyFocused
        {
            get => isVisuallyFocused;
            set
            {
                if (value != isVisuallyFocused)
                {
                    isVisuallyFocused = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// A drag may report more than one step at once when the pointer moves fast; the empty
        /// default lets it be raised without a null check.
        /// </summary>
        public event Action<int> EvHandled = x => { };

        private SqThemeComponentButton style = new SqThemeComponentButton();
        private IReadOnlyGuiImage32? icon;
        private CornerRadius cornerRadius = new CornerRadius(4);
        private bool isVisuallyFocused;
        private bool isHovered;
        private bool isPressed;

        /// <summary>
        /// Unscaled pixels per step, multiplied by DpiScale at use so the same hand motion gives
        /// about the same steps at any DPI.
        /// </summary>
        private float pixelsPerStep;
        private DragAndDrop drag = new DragAndDrop();
        /// <summary>
        /// Steps already reported during the current press, counted from the press point.
        /// </summary>
        private int reportedSteps;
        /// <summary>
        /// Set once any drag step has been reported during the press, which suppresses the click
        /// step on release.
        /// </summary>
        private bool isDragged;

        public AdvancedNumericUpDownHandle(float pixelsPerStep)
        {
            this.pixelsPerStep = pixelsPerStep;
            DoubleBuffered = true;
            Cursor = Cursors.SizeNS;
            Size = DpiSize(16, 24);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left) return;
            drag.Start(e.Location);
            reportedSteps = 0;
            isDragged = false;
            isPressed = true;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (drag.IsDragging)
            {
                drag.Update(e.Location);
                // Upward motion counts positive. Steps are counted from the press point so
                // rounding does not add up over many moves.
                int steps = (int)((drag.BeginLocation.Y - e.Y) / (pixelsPerStep * DpiScale));
                // Example: pixelsPerStep 8 at DpiScale 1.5 gives 12 px per step; moving 30 px up
                // yields 2 (the cast truncates 2.5) and reports +2, and coming back to 20 px up
                // yields 1 and reports -1. Within 12 px of the press point either way the count
                // stays 0, so small jitter is still a click.
                if (steps != reportedSteps)
                {
                    isDragged = true;
                    EvHandled(steps - reportedSteps);
                    reportedSteps = steps;
                }
            }
            else if (!isHovered)
            {
                isHovered = true;
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (!drag.IsDragging) return;
            drag.End(e.Location);
            // A release outside the panel with no drag step reports nothing, so the press can be
            // abandoned by moving off the panel.
            if (!isDragged && ClientRectangle.Contains(e.Location))
            {
                // Integer halving: with Height 24, Y 0 to 11 gives +1 and Y 12 and below gives -1.
                EvHandled(e.Y < Height / 2 ? 1 : -1);
            }
            isPressed = false;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            isHovered = false;
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Fill and border colours are picked from the hover, press and focus flags.
            var box = style.Body.Get(isHovered, isPressed, false, isVisuallyFocused);
            // One pixel less in each direction keeps the right and bottom border strokes inside
            // the client area.
            using (var path = GraphicsPathGenerator.RoundedRectangle(new RectangleF(0, 0, Width - 1, Height - 1), cornerRadius))
            {
                using (var brush = new SolidBrush(box.Back.ToColor()))
                {
                    g.FillPath(brush, path);
                }
                using (var pen = new Pen(box.Border.ToColor()))
                {
                    g.DrawPath(pen, path);
                }
            }

            if (icon != null && !icon.IsDisposed)
            {
                // The icon is centred and scaled by DPI.
                int w = Nztk.RoundI(icon.Width * DpiScale);
                int h = Nztk.RoundI(icon.Height * DpiScale);
                // Example: an icon 10 px wide at DpiScale 1 on a 16 px handle is drawn from x 3.
                g.DrawImage(icon.Bitmap, new Rectangle(Width / 2 - w / 2, Height / 2 - h / 2, w, h));
            }

            if (!Enabled)
            {
                g.SmoothingMode = SmoothingMode.None;
                // The overlay is the background colour with alpha 255 minus DisabledOpacity, so
                // DisabledOpacity 100 paints it at alpha 155 over the handle.
                using (var frost = new SolidBrush(Color.FromArgb(255 - style.DisabledOpacity, BackColor.R, BackColor.G, BackColor.B)))
                {
                    g.FillRectangle(frost, e.ClipRectangle);
                }
            }
        }
    }
}

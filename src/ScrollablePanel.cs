/*
 * Places a ScrollablePanelBody beside a vertical AdvancedScrollBarV, which appears only while the
 * body's content is taller than the panel's client area. The body's fractional vertical scroll and
 * the scrollbar thumb mirror each other through event handlers. Any change to the body's size or
 * content size recomputes the layout, thumb size and wheel step. The mouse wheel on the body
 * scrolls by a fixed pixel amount, converted into the body's fraction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class ScrollablePanel : AdvancedPanel
    {
        private ScrollablePanelBody body;
        public ScrollablePanelBody Body
        {
            get => body;
            set
            {
                // The old body's handlers are detached before it is dropped, so it no longer
                // drives this panel.
                if (body is not null)
                {
                    removeBodyEvent(body);
                    Controls.Remove(body);
                }
                body = value;
                setBodyEvent(body);
                Controls.Add(body);
                setLayout();
                setScrollBarWheelMovement();
                // The scrollbar takes the body's back color so the strip beside the body matches
                // it.
                scrollbar.BackColor = body.BackColor;
            }
        }
        private AdvancedScrollBarV scrollbar;
        public AdvancedScrollBarV ScrollBar => scrollbar;
        public event Action EvStyleChanged = () => { };
        private ISqThemeComponentScrollablePanel style = new SqThemeComponentScrollablePanel();
        public ISqThemeComponentScrollablePanel Style
        {
            get => style;
            set
            {
                if (value != style)
                {
                    style = value;
                    BackColor = style.Body.Back.ToColor();
                    scrollbar.Style = style.ScrollBar;
                    EvStyleChanged();
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Changing the step fires EvChanged, which the constructor hooks to recompute the
        /// scrollbar's per-wheel fraction.
        /// </summary>
        private EmittingObject<int> wheelScrollMovement = new EmittingObject<int>(40);
        public int WheelScrollMovement
        {
            get => wheelScrollMovement.Value;
            set => wheelScrollMovement.Value = value;
        }

        public ScrollablePanel()
        {
            wheelScrollMovement.EvChanged += setScrollBarWheelMovement;
            scrollbar = new AdvancedScrollBarV();
            // Hidden until setLayout finds content taller than the panel.
            scrollbar.Visible = false;
            scrollbar.EvThumbPositionChanged += onScrollBarThumbPositionChanged;
            Controls.Add(scrollbar);
        }
        /// <summary>
        /// Guards setLayout: setting body.Bounds raises the body's ClientSizeChanged, whose handler
        /// calls setLayout again.
        /// </summary>
        private bool isSuspending;

        private void setLayout()
        {
            if (isSuspending) return;
            isSuspending = true;
            if (body is null)
            {
                scrollbar.Visible = false;
            }
            else
            {
                // コンテンツが見えている範囲より高いなら、スクロールバーを出す
                if (body.Content.Height > ClientSize.Height)
                {
                    // The scrollbar sits 1 px in from the right, top and bottom, so the 1 px
                    // border drawn in OnPaint stays visible. The body shrinks by the bar width
                    // plus that pixel.
                    scrollbar.Bounds = new Rectangle(
                        Width - scrollbar.Width - 1,
                        1,
                        scrollbar.Width,
                        Height - 2
                    );
                    scrollbar.Visible = true;
                    body.Bounds = new Rectangle(
                        0,
                        0,
                        Width - scrollbar.Width - 1,
                        Height
                    );
                }
                else
                {
                    scrollbar.Visible = false;
                    body.Bounds = new Rectangle(
                        0,
                        0,
                        Width,
                        Height
                    );
                }
            }
            isSuspending = false;
            // Runs after the guard is cleared. A zero move re-snaps the scroll fraction to the new
            // body size and drops it to 0 when the content no longer overflows.
            body?.Scroll.IncreasePositionByPx(
                new Point(0, 0),
                body.ClientSize,
                body.Content.Size
            );
        }

        private void setBodyEvent(ScrollablePanelBody body)
        {
            body.MouseWheel += onBodyMouseWheel;
            body.ClientSizeChanged += onBodyClientSizeChanged;
            body.Content.EvSizeChanged += onBodyContentSizeChanged;
            body.Scroll.EvPositionChanged += onBodyScrollPositionChanged;
        }
        private void removeBodyEvent(ScrollablePanelBody body)
        {
            body.MouseWheel -= onBodyMouseWheel;
            body.ClientSizeChanged -= onBodyClientSizeChanged;
            body.Content.EvSizeChanged -= onBodyContentSizeChanged;
            body.Scroll.EvPositionChanged -= onBodyScrollPositionChanged;
        }

        private void setScrollBarWheelMovement()
        {
            if (this.body is null) return;
            float borderH = Math.Max(0, this.body.Content.Height - this.body.ClientSize.Height);
            // The wheel step as a fraction of the scroll range. Example: content 1000, body 400
            // and step 40 give 40 / 600 ≈ 0.067.
            this.ScrollBar.WheelMovement = borderH > 0 ? WheelScrollMovement / borderH : 0;
        }

        protected override void OnClientSizeChanged (EventArgs e)
        {
            base.OnClientSizeChanged(e);
            setLayout();
        }

        protected override void OnPaint (PaintEventArgs e)
        {
            base.OnPaint(e);

            using (Pen borderPen = new Pen(style.Body.Border.ToColor()))
                e.Graphics.DrawRectangle(borderPen, 0, 0, Width-1, Height-1);
            if (Parent != null && !Enabled) { 
                // Overlay in the parent's back color with alpha 255 minus DisabledOpacity;
                // Color.FromArgb needs that alpha within 0..255. Example: DisabledOpacity 55 gives
                // alpha 200.
                using (SolidBrush disabledBrush = new SolidBrush(Color.FromArgb((255 - style.Body.DisabledOpacity),Parent.BackColor.R,Parent.BackColor.G,Parent.BackColor.B)))
                    e.Graphics.FillRectangle(disabledBrush, e.ClipRectangle);
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (Body != null) Body.Enabled = Enabled;
            ScrollBar.Enabled = Enabled;
        }

        private void onBodyMouseWheel(object? sender, MouseEventArgs e)
        {
            // A negative Delta (wheel turned toward the user) scrolls down by WheelScrollMovement
            // pixels; a positive one scrolls up.
            Point moveInfo = new Point(0, WheelScrollMovement * (e.Delta < 0 ? 1 : -1));
            body.Scroll.IncreasePositionByPx(moveInfo, Size, body.Content.Size);
        }

        private void onBodyClientSizeChanged(object? sender, EventArgs e)
        {
            // Thumb size is the visible share of the content. Example: a body 400 high over
            // content 1000 gives 0.4.
            if (body.Height > 0) scrollbar.ThumbSize = (float)body.Height / (float)body.Content.Height;
            setLayout();
            setScrollBarWheelMovement();
        }

        private void onBodyContentSizeChanged()
        {
            if (body.Height > 0) scrollbar.ThumbSize = (float)body.Height / (float)body.Content.Height;
            setLayout();
            setScrollBarWheelMovement();
        }
        private void onBodyScrollPositionChanged()
        {
            // If setting the thumb raises EvThumbPositionChanged, the echo writes the same Y back
            // and PanelScrollManager raises nothing, which ends the round trip.
            scrollbar.ThumbPosition = body.Scroll.Position.Y;
        }

        private void onScrollBarThumbPositionChanged(float pos)
        {
            if (body is null) return;
            body.Scroll.Y = pos;
        }
    }

    internal class ScrollablePanelBody : InteractivePanel
    {
        public PanelContentManager Content { get; }
        public PanelScrollManager Scroll { get; }

        public ScrollablePanelBody()
        {
            Content = new PanelContentManager();
            Scroll = new PanelScrollManager();
            // Every change of scroll position repaints the body.
            Scroll.EvPositionChanged += Invalidate;
        }
    }
}

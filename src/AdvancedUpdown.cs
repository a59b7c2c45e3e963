/*
 * A spin control split into an upper and a lower half, each drawn as an arrow. Pressing a half
 * fires its click event at once, then pressTimer repeats it after 500 ms and every 100 ms after
 * that until the button is released. Hover highlighting is suppressed while either half is
 * pressed. Arrow colours come from Style for each half's state and are blended toward the back
 * colour when disabled. Strokes thicken to 2 scaled pixels when hovered or pressed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Timer = System.Windows.Forms.Timer;

namespace SpriteEditor
{
    internal class AdvancedUpdown : AdvancedPanel
    {
        public SqStyleReactiveColor Style
        {
            get => style;
            set
            {
                style = value;
                Invalidate();
            }
        }
        private SqStyleReactiveColor style;



        public event Action EvUpClicked = () => { };
        public event Action EvDownClicked = () => { };
        private const float DISABLED_ALPHA = 0.3f;

        private Rectangle upRect;
        private Rectangle downRect;
        private Timer pressTimer = new Timer();

        public AdvancedUpdown() : base()
        {
            DoubleBuffered = true;
            Size = DpiSize(16f, 24f);

            pressTimer.Interval = 500;
            // The first tick switches to the faster interval, so holding for 800 ms fires clicks
            // at 0, 500, 600, 700 and 800 ms.
            pressTimer.Tick += (x, y) =>
            {
                pressTimer.Interval = 100;
                doClick();
            };
        }

        private void setLayout()
        {
            // Height 24 splits into rows 0-11 and 12-23. An odd Height of 25 gives the lower half
            // the extra row.
            upRect = new Rectangle(0, 0, Width, Height / 2);
            downRect = new Rectangle(0, upRect.Bottom, Width, Height - upRect.Bottom);
            Invalidate();
        }

        private bool upHovered;
        private bool upPressed;
        private bool downHovered;
        private bool downPressed;
        private void setHovered(bool up, bool down)
        {
            // While either half is pressed, neither counts as hovered, so only the pressed look
            // shows.
            up &= (!upPressed && !downPressed);
            down &= (!upPressed && !downPressed);

            if (up != upHovered || down != downHovered)
            {
                upHovered = up;
                downHovered = down;
                Invalidate();
            }
        }
        private void setPressed(bool up, bool down)
        {
            // Acts only on a change, so the timer is started once per press.
            if (up != upPressed || down != downPressed)
            {
                upPressed = up;
                downPressed = down;

                if (up || down)
                {
                    doClick();
                    pressTimer.Start();
                }
                else
                {
                    pressTimer.Stop();
                    // Restores the initial delay for the next press.
                    pressTimer.Interval = 500;
                }

                Invalidate();
            }
        }
        private void doClick()
        {
            // The halves do not overlap, so at most one of these flags is set.
            if (upPressed)
            {
                EvUpClicked.Invoke();
                return;
            }
            if (downPressed)
            {
                EvDownClicked.Invoke();
                return;
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            setPressed(upRect.Contains(e.Location), downRect.Contains(e.Location));
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            setPressed(false, false);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            setHovered(upRect.Contains(e.Location), downRect.Contains(e.Location));
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            setHovered(false, false);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            setLayout();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            g.SmoothingMode = SmoothingMode.AntiAlias;

            // When disabled, 0.3 is passed to NztkColor.Mix with the back colour, so the arrows
            // are drawn in a blend of the back and state colours.
            float opacRate = Enabled ? 1 : DISABLED_ALPHA;

            NztkColor back = NztkColor.FromColor(BackColor);
            NztkColor fore;
            float foreWidth;

            fore = style.Get(upHovered, upPressed, false, false);
            foreWidth = (upHovered || upPressed ? 2 : 1) * DpiScale;
            // The up arrow sits 5 scaled pixels above the upper half's bottom and the down arrow 5
            // below the lower half's top, so both sit near the middle. At Height 24 and scale 1
            // their anchor points are at y = 7 and y = 17.
            GraphicsPath gpUp = GraphicsPathGenerator.UpArrow(new PointF(upRect.Location.X + upRect.Width / 2f, upRect.Bottom - 5 * DpiScale), new SizeF(8 * DpiScale, 4 * DpiScale));
            using (Pen penUp = new Pen(NztkColor.Mix(back, fore, opacRate).ToColor(), foreWidth))
            {
                g.DrawPath(penUp, gpUp);
            }

            fore = style.Get(downHovered, downPressed, false, false);
            foreWidth = (downHovered || downPressed ? 2 : 1) * DpiScale;
            GraphicsPath gpDown = GraphicsPathGenerator.DownArrow(new PointF(downRect.Location.X + downRect.Width / 2f, downRect.Top + 5 * DpiScale), new SizeF(8 * DpiScale, 4 * DpiScale));
            using (Pen penDown = new Pen(NztkColor.Mix(back, fore, opacRate).ToColor(), foreWidth))
            {
                g.DrawPath(penDown, gpDown);
            }
        }
    }
}

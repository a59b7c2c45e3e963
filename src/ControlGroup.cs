/*
 * Base for layout groups that stand in for a set of controls. It stores its own bounds and margin
 * in EmittingObject wrappers and turns their changes into the virtual hooks and public events.
 * Subclasses supply DpiScale, the flat control list and UpdateLayout, and must call SetBounds from
 * UpdateLayout so the stored bounds match what was laid out. The Dpi helpers scale design-time
 * sizes by DpiScale before rounding.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    // 複数の部品を1つの部品に集約する部品
    internal abstract class ControlGroup : IGroupableComponent, IControlGroup
    {
        /// <summary>
        /// Example: a value of 4 at DpiScale 1.5 gives 6.
        /// </summary>
        public int DpiRound(float value) => Nztk.RoundI(value * DpiScale);
        public Point DpiPoint(float x, float y) => new Point(Nztk.RoundI(x * DpiScale), Nztk.RoundI(y * DpiScale));
        public Size DpiSize(float w, float h) => new Size(Nztk.RoundI(w * DpiScale), Nztk.RoundI(h * DpiScale));

        public abstract float DpiScale { get; }
        public abstract Control[] Controls { get; }
        public abstract void UpdateLayout(Rectangle bounds);

        public Rectangle Bounds => bounds.Value;
        public Point Location
        {
            get => bounds.Value.Location;
            // Each setter writes a whole new Rectangle, so changing Location, Size, Width or
            // Height goes through the bounds wrapper and raises its change handlers; nothing here
            // moves the member controls.
            set { bounds.Value = new Rectangle(value, bounds.Value.Size); }
        }
        public Size Size
        {
            get => bounds.Value.Size;
            set { bounds.Value = new Rectangle(bounds.Value.Location, value); }
        }
        public int Width
        {
            get => bounds.Value.Width;
            set { bounds.Value = new Rectangle(bounds.Value.X, bounds.Value.Y, value, bounds.Value.Height); }
        }
        public int Height
        {
            get => bounds.Value.Height;
            set { bounds.Value = new Rectangle(bounds.Value.X, bounds.Value.Y, bounds.Value.Width, value); }
        }
        public int Left => bounds.Value.Left;
        public int Right => bounds.Value.Right;
        public int Top => bounds.Value.Top;
        public int Bottom => bounds.Value.Bottom;
        public Padding Margin { get => margin.Value; set => margin.Value = value; }
        public event Action EvBoundsChanged = () => { };
        public event Action EvMarginChanged = () => { };

        private EmittingObject<Rectangle> bounds = new EmittingObject<Rectangle>(new Rectangle(0, 0, 0, 0));
        private EmittingObject<Padding> margin = new EmittingObject<Padding>(new Padding());

        public ControlGroup()
        {
            // The protected hook runs before the public event, so subclasses have updated their
            // state before outside listeners react.
            bounds.EvChanged += () =>
            {
                OnBoundsChanged();
                EvBoundsChanged();
            };
            margin.EvChanged += () =>
            {
                OnMarginChanged();
                EvMarginChanged();
            };
        }

        // 継承先でのUpdateLayoutから呼び出す必要がある
        protected void SetBounds(Rectangle bounds)
        {
            this.bounds.Value = bounds;
        }

        // boundsの変更を継承先で扱いやすいように
        protected virtual void OnBoundsChanged() { }
        // marginを扱いやすいように
        protected virtual void OnMarginChanged() { }
    }
}

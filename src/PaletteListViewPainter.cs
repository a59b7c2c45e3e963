/*
 * Draws the palette list in this order: the frame, the chips, a highlight around the chip flagged
 * by StateMainColor, an animated dashed marquee around selected chips, and a translucent overlay
 * when the body is disabled. Chip positions come from the layout, shifted by the scroll offset.
 * The marquee bitmap is built lazily from the DPI-scaled chip size and discarded when SetChipSize
 * sees a new size. A TimerAgent running at 8 FPS advances animationCount and raises EvRefreshed so
 * the owner repaints. The marquee is drawn only while that timer runs, so StartBorderAnimation and
 * StopBorderAnimation turn it on and off.
 */
namespace SpriteEditor
{
    internal class PaletteListViewPainter : IAdvancedListViewPainter
    {
        public event Action EvRefreshed = delegate { };

        private Size chipSize = Size.Empty;
        private PaletteListViewItemCollection collection;
        private PaletteListViewLayout layout;
        private PaletteListViewPainterBorder? border;
        private TimerAgent timer;
        private int animationCount;
        public bool IsMarqueeFloating;

        public BrabeniaColor BaseColor { get; set; }

        public PaletteListViewPainter(PaletteListViewItemCollection collection, PaletteListViewLayout layout)
        {
            this.collection = collection;
            this.layout = layout;
            timer = new();
            timer.FPS = 8;
            timer.EvTick += onTimerTick;
        }

        public void SetChipSize(Size chipSize)
        {
            // The bitmap is dropped only on a real change, and the next paintMarquee builds a new
            // one at the new size.
            if (this.chipSize != chipSize)
            {
                this.chipSize = chipSize;
                border?.Dispose();
                border = null;
            }
        }

        public void StartBorderAnimation()
        {
            timer.Start();
        }

        public void StopBorderAnimation()
        {
            timer.Stop();
        }

        public void Paint(AdvancedListViewPaintEventArgs e, Point scroll)
        {
            paintBorder(e, scroll);
            paintItems(e, scroll);
            paintBorder(e, scroll);
            paintColorIndicators(e, scroll);
            paintMarquee(e, scroll);
            if (!e.BodyEnabled) paintDisabled(e, scroll);
        }

        private void paintBorder(AdvancedListViewPaintEventArgs e, Point scroll)
        {
            using Pen pen = new(e.BodyStyle.Border.ToColor());

            if (e.IsScrollBarShown)
            {
                e.Graphics.DrawRectangle(pen, 0, 0, e.BodySize.Width, e.BodySize.Height - 1);
                return;
            }

            e.Graphics.DrawRectangle(pen, 0, 0, e.BodySize.Width - 1, e.BodySize.Height - 1);
        }

        private void paintItems(AdvancedListViewPaintEventArgs e, Point scroll)
        {
            // Item bounds are shifted by the negative scroll before each item paints itself.
            BasedRectangle view = new(-scroll.X, -scroll.Y);

            foreach (PaletteListViewItem item in collection.ToArray())
                item.Paint(e, view.Rect(item.StateBase.Bounds));
        }

        private void paintColorIndicators(AdvancedListViewPaintEventArgs e, Point scroll)
        {
            Graphics g = e.Graphics;

            foreach (PaletteListViewItem item in collection.ToArray())
            {
                // Only the first chip found with StateMainColor.Selected gets outlined, because
                // the loop stops there.
                if (item.StateMainColor.Selected)
                {
                    BasedRectangle rect = new(
                        item.StateBase.X - scroll.X,
                        item.StateBase.Y - scroll.Y,
                        item.StateBase.Width,
                        item.StateBase.Height);

                    using (Pen pen = new Pen(Color.FromArgb(128, 255, 255, 255)))
                        g.DrawRectangle(pen, rect.Rect(-2, -2, 2 + 1, 2 + 1));

                    using (Pen pen = new Pen(Color.White))
                        g.DrawRectangle(pen, rect.Rect(0, 0, -1, -1));

                    using (Pen pen = new Pen(Color.Black))
                    {
                        g.DrawRectangle(pen, rect.Rect(-1, -1, 1, 1));
                        g.DrawRectangle(pen, rect.Rect(1, 1, -2 - 1, -2 - 1));
                    }
                    break;
                }
            }
        }

        private void paintMarquee(AdvancedListViewPaintEventArgs e, Point scroll)
        {
            if (border == null)
            {
                // Until a chip size is set there is nothing to size the bitmap by, so nothing is
                // drawn.
                if (chipSize == Size.Empty) return;
                border = new PaletteListViewPainterBorder(new Size(e.DpiRound(chipSize.Width), e.DpiRound(chipSize.Height)));
            }

            if (layout.ColumnCount <= 0) return;
            // The bitmap is still created while the timer is stopped; only the drawing waits for
            // it.
            if (!timer.IsRunning) return;

            Graphics g = e.Graphics;
            bool[,] map = createMarqueeMap();

            for (int i = 0; i < collection.Count; i++)
            {
                PaletteListViewItem item = collection[i];
                if (item.StateMarquee.Selected)
                {
                    // Map coordinates are shifted by one because the map has a one-cell border.
                    // This way the neighbors of an edge chip read false instead of falling outside
                    // the array.
                    int mapX = item.StatePalette.X + 1;
                    int mapY = item.StatePalette.Y + 1;
                    // Each selected neighbor sets one bit: 1 for above, 2 for left, 4 for right
                    // and 8 for below. The border bitmap leaves out the edge for each set bit, so
                    // adjacent selected chips merge into one outline. For example, if the
                    // neighbors above and to the right are selected, the mask is 0b0101 = 5.
                    int select = 0b0000;
                    if (map[mapX, mapY - 1]) select += 0b0001;
                    if (map[mapX - 1, mapY]) select += 0b0010;
                    if (map[mapX + 1, mapY]) select += 0b0100;
                    if (map[mapX, mapY + 1]) select += 0b1000;

                    g.DrawImage(
                        border.Bitmap,
                        item.StateBase.X - scroll.X,
                        item.StateBase.Y - scroll.Y,
                        border.GetSrcRect(item.StatePalette.X, item.StatePalette.Y, select, animationCount),
                        GraphicsUnit.Pixel);
                }
            }
        }

        private void paintDisabled(AdvancedListViewPaintEventArgs e, Point scroll)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
            using SolidBrush brush = new(Color.FromArgb(255 - e.BodyStyle.DisabledOpacity,
                BaseColor.R, BaseColor.G, BaseColor.B));
            e.Graphics.FillRectangle(brush, e.ClipRectangle);
        }

        private bool[,] createMarqueeMap()
        {
            // The map has the column count plus two columns and enough rows for 256 chips plus
            // two. For example, 16 columns gives an 18 × 18 map.
            bool[,] result = new bool[layout.ColumnCount + 2, Brabenia.Ceiling(256f / layout.ColumnCount) + 2];

            for (int i = 0; i < collection.Count; i++)
            {
                int mapX = collection[i].StatePalette.X + 1;
                int mapY = collection[i].StatePalette.Y + 1;
                // Cells for unselected chips and the border cells stay false.
                result[mapX, mapY] = collection[i].StateMarquee.Selected;
            }

            return result;
        }

        private void onTimerTick(float delta)
        {
            // Each tick moves the dash phase by one step.
            animationCount++;
            EvRefreshed();
        }
    }
}

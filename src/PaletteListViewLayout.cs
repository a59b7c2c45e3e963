/*
 * Arranges palette chips in a grid, filling left to right and then top to bottom, and reports the
 * resulting size. Layout writes each chip's pixel location into StateBase and its column and row
 * into StatePalette, which the painter reads for the marquee. The column field holds the column
 * count in Width and the row count in Height. GetItemIndex reuses that field, so it answers from
 * the most recent Layout call.
 */
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class PaletteListViewLayout : IAdvancedListViewLayout
    {
        private PaletteListViewItemCollection collection;
        private Size column;

        public event Action EvRefreshed = delegate { };
        public event Action? EvColumnCountChanged;
        public event Action EvContentSizeChanged = delegate { };

        public Padding Padding { get; set; } = new Padding(1, 1, 1, 2);
        public Size ContentSize { get; private set; }
        public int ColumnCount { get; private set; }

        public PaletteListViewLayout(PaletteListViewItemCollection collection)
        {
            this.collection = collection;
        }

        public void Layout(Size panelSize)
        {
            PaletteListViewItem[] items = collection.ToArray();
            layout(panelSize, items);
        }

        private void layout(Size panelSize, PaletteListViewItem[] items)
        {
            Size contentSize;
            if (collection.Count == 0)
            {
                contentSize = new Size(0, 0);
            }
            else
            {
                // Every cell uses the first chip's size plus its margins, so the code assumes all
                // chips share one size.
                Size chip = new(
                    collection[0].StateBase.Width + collection[0].StateBase.Margin.Horizontal,
                    collection[0].StateBase.Height + collection[0].StateBase.Margin.Vertical);

                // For example, a panel 300 wide with horizontal padding 1 + 1 and cells 18 wide
                // gives 298 / 18 = 16 columns, because integer division drops the remainder.
                column.Width = (panelSize.Width - Padding.Horizontal) / chip.Width;

                int j = 0;
                int k = 0;
                for (int m = 0; m < items.Length; m++)
                {
                    if (j >= column.Width)
                    {
                        j = 0;
                        k++;
                    }

                    items[m].StateBase.Location = new Point(
                        Padding.Left + j * chip.Width,
                        Padding.Top + k * chip.Height);

                    items[m].StatePalette.X = j;
                    items[m].StatePalette.Y = k;

                    j++;
                }

                // k is the index of the last row, so the row count is k + 1. With 16 columns and
                // 256 chips, k ends at 15 and the grid has 16 rows.
                column.Height = k + 1;

                contentSize = new Size(
                    Padding.Horizontal + column.Width * chip.Width,
                    Padding.Vertical + column.Height * chip.Height);
            }

            // Content size and column count raise their events only when they change, but
            // EvRefreshed fires after every layout.
            if (contentSize != ContentSize)
            {
                ContentSize = contentSize;
                EvContentSizeChanged();
            }

            if (column.Width != ColumnCount)
            {
                ColumnCount = column.Width;
                EvColumnCountChanged?.Invoke();
            }

            EvRefreshed();
        }

        public int GetItemIndex(Point location)
        {
            if (collection.Count == 0) return -1;

            int chipWidth = collection[0].StateBase.Width + collection[0].StateBase.Margin.Horizontal;
            int chipHeight = collection[0].StateBase.Height + collection[0].StateBase.Margin.Vertical;

            // Integer division turns the pixel position into a column and row, each bounded to the
            // grid from the last layout. For example, x 40 with left padding 1 and cells 18 wide
            // gives column 39 / 18 = 2.
            int x = Brabenia.Clamp((location.X - Padding.Left) / chipWidth, 0, column.Width - 1);
            int y = Brabenia.Clamp((location.Y - Padding.Top) / chipHeight, 0, column.Height - 1);

            return Brabenia.Clamp(x + y * column.Width, 1, collection.Count - 1);
        }
    }
}

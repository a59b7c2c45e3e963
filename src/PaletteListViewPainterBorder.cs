/*
 * Pre-renders every marquee edge combination as a sprite sheet. It has 15 columns indexed by the
 * neighbor mask and 8 rows for the animation phases, and each cell is two pixels larger than a
 * chip in both directions. Each drawn edge is a black line with short white dashes every 8 pixels.
 * The dashes are offset by the row index, so stepping through the rows makes them march.
 * GetSrcRect picks the cell for a chip, and Dispose releases the bitmap.
 */
namespace SpriteEditor
{
    internal class PaletteListViewPainterBorder : IDisposable
    {
        private Size borderChipSize;

        public Bitmap Bitmap { get; private set; }

        public PaletteListViewPainterBorder(Size chipSize)
        {
            borderChipSize = new Size(chipSize.Width + 2, chipSize.Height + 2);
            Bitmap = new Bitmap(borderChipSize.Width * 15, borderChipSize.Height * 8);
            Graphics g = Graphics.FromImage(Bitmap);
            Pen pen1 = new Pen(Color.Black);
            Pen pen2 = new Pen(Color.White);
            int chipWidth = borderChipSize.Width;
            int chipHeight = borderChipSize.Height;

            for (int j = 0; j < 8; j++)
            {
                for (int i = 0; i < 15; i++)
                {
                    // A set bit means that neighbor is selected, so that edge is left blank.
                    if ((i & 0b0001) == 0) drawHorizontalLine(g, pen1, pen2, i * chipWidth, j * chipHeight, j);
                    if ((i & 0b0010) == 0) drawVerticalLine(g, pen1, pen2, i * chipWidth, j * chipHeight, j);
                    // The top and left edges start at phase j from the top-left corner. The right
                    // edge starts where the top edge ends and the bottom edge where the left edge
                    // ends, so the dashes stay continuous around each corner.
                    if ((i & 0b0100) == 0) drawVerticalLine(g, pen1, pen2, i * chipWidth + chipWidth - 1, j * chipHeight, j + chipWidth - 1);
                    if ((i & 0b1000) == 0) drawHorizontalLine(g, pen1, pen2, i * chipWidth, j * chipHeight + chipHeight - 1, j + chipHeight - 1);
                }
            }

            g.Dispose();
            pen1.Dispose();
            pen2.Dispose();
        }

        public void Dispose()
        {
            Bitmap.Dispose();
        }

        public Rectangle GetSrcRect(int x, int y, int surround, int animationCount)
        {
            // The phase row combines the chip's column, its row and the animation count. For
            // example, with cells 18 wide and 18 tall, x 1, y 0 and count 3, the row is (19 + 0 +
            // 3) % 8 = 6.
            int yIndex = (x * (borderChipSize.Width + 1) + y * (borderChipSize.Height + 1) + animationCount) % 8;
            return new Rectangle(surround * borderChipSize.Width, yIndex * borderChipSize.Height, borderChipSize.Width, borderChipSize.Height);
        }

        private void drawHorizontalLine(Graphics g, Pen pen1, Pen pen2, int x, int y, int cnt)
        {
            g.DrawLine(pen1, x, y, x + borderChipSize.Width - 1, y);

            // Reducing cnt to 0..7 and then subtracting 8 makes the first dash start before the
            // line. A dash cut by the edge is therefore still partly drawn. For example, cnt 10
            // becomes -6, and dashes start at -6, 2, 10 and so on.
            cnt %= 8;
            cnt -= 8;

            for (; cnt < borderChipSize.Width; cnt += 8)
            {
                int start = Brabenia.Clamp(x + cnt, x, x + borderChipSize.Width - 1);
                int end = Brabenia.Clamp(x + cnt + 3, x, x + borderChipSize.Width - 1);
                g.DrawLine(pen2, start, y, end, y);
            }
        }

        private void drawVerticalLine(Graphics g, Pen pen1, Pen pen2, int x, int y, int cnt)
        {
            g.DrawLine(pen1, x, y, x, y + borderChipSize.Height - 1);

            cnt %= 8;
            cnt -= 8;

            for (; cnt < borderChipSize.Height; cnt += 8)
            {
                int start = Brabenia.Clamp(y + cnt, y, y + borderChipSize.Height - 1);
                int end = Brabenia.Clamp(y + cnt + 3, y, y + borderChipSize.Height - 1);
                g.DrawLine(pen2, x, start, x, end);
            }
        }
    }
}

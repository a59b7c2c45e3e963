
/*
 * Paints a row of footer contents into a rectangle, packed either from the left edge or from the
 * right edge. A vertical line in the border color separates neighbouring contents. Each content
 * gets a rectangle of its own width and the full row height.
 */
namespace SpriteEditor.Windows
{
    class FooterDrawer
    {
        private IReadOnlyList<FooterDrawerContent> contents;

        public FooterDrawer(IReadOnlyList<FooterDrawerContent> contents)
        {
            this.contents = contents;
        }

        public void PaintLeft(Graphics g, Rectangle rect, BrabeniaColor borderColor)
        {
            using(var pen = new Pen(borderColor.ToColor())) {
                int x = rect.X;
                // Each gap between contents is 8 pixels, a line, then 8 more pixels. E.g. widths
                // 50 and 30 starting at x=0 paint at 0 and 66, with the line at 58.
                for(int i = 0; i < contents.Count; i++) {
                    var width = contents[i].Width;
                    contents[i].Paint(g, new Rectangle(x, rect.Y, width, rect.Height));
                    x += width;
                    if(i < contents.Count - 1) {
                        x += 8;
                        g.DrawLine(pen, x, rect.Top, x, rect.Bottom);
                        x += 8;
                    }
                }
            }
        }
        public void PaintRight(Graphics g, Rectangle rect, BrabeniaColor borderColor)
        {
            using(var pen = new Pen(borderColor.ToColor())) {
                int x = rect.Right;
                // Walks backwards so the last content sits against the right edge while the order
                // still reads left to right. E.g. widths 50 and 30 with Right=200 paint at 104 and
                // 170, with the line at 162.
                for(int i = contents.Count - 1; i >= 0; i--) {
                    if(i < contents.Count - 1) {
                        x -= 8;
                        g.DrawLine(pen, x, rect.Top, x, rect.Bottom);
                        x -= 8;
                    }
                    var width = contents[i].Width;
                    x -= width;
                    contents[i].Paint(g, new Rectangle(x, rect.Y, width, rect.Height));
                }
            }
        }
    }
}


/*
 * A footer element that shows one string of text. Its width is the measured text width, rounded up
 * with Brabenia.Ceiling. Paint draws the text from the left edge of its rectangle, centered
 * vertically.
 */
namespace SpriteEditor.Windows
{
    class FooterDrawerElementText : IFooterDrawerElement
    {
        /// <summary>
        /// Measured again on every read, so FooterDrawerContent.Width triggers a new measurement
        /// each time. The Graphics stored at construction must still be usable at that point.
        /// </summary>
        public int Width => Brabenia.Ceiling(g.MeasureString(text, font).Width);
        public int Margin { get; }
        private string text;
        private Font font;
        private BrabeniaColor color;
        private Graphics g;

        public FooterDrawerElementText(string text, int margin, Font font, BrabeniaColor color, Graphics g)
        {
            this.text = text;
            this.font = font;
            this.color = color;
            this.g = g;
            Margin = margin;
        }

        public void Paint(Graphics g, Rectangle rect)
        {
            using var brush = new SolidBrush(color.ToColor());
            using var format = new StringFormat();
            format.Alignment = StringAlignment.Near;
            format.LineAlignment = StringAlignment.Center;
            g.DrawString(text, font, brush, rect, format);
        }
    }
}

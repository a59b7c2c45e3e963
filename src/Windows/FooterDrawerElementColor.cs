/*
 * A footer element that shows a color swatch of fixed width. GeneralPainter.ColorSample fills the
 * rectangle from the color, the optional background style and the rgbVisible flag, and a gray
 * outline is drawn over it.
 */
using SpriteEditor.DataTransferObject;

namespace SpriteEditor.Windows
{
    class FooterDrawerElementColor : IFooterDrawerElement
    {
        public int Width { get; }
        public int Margin { get; }
        private BrabeniaColor color;
        
        private SqStyleDuoColor? bg;
        private bool rgbVisible;

        public FooterDrawerElementColor(BrabeniaColor color, int margin, bool rgbVisible, int width, SqStyleDuoColor? bg)
        {
            this.color = color;
            this.bg = bg;
            this.rgbVisible = rgbVisible;
            Width = width;
            Margin = margin;
        }

        public void Paint(Graphics g, Rectangle rect)
        {
            GeneralPainter.ColorSample(g, rect, bg, color, rgbVisible);
            using(var pen = new Pen(Color.FromArgb(128, 128, 128))) {
                // With a one-pixel pen, DrawRectangle covers one pixel beyond the given width and
                // height, so the outline's right and bottom edges fall just outside rect.
                g.DrawRectangle(pen, rect);
            }
        }
    }
}


/*
 * A footer element that draws an image, with a width fixed by the icon type at construction. The
 * cursor icon gets 18 scaled by DPI and every other type gets 20, e.g. 27 or 30 at a scale of 1.5.
 */
namespace SpriteEditor.Windows
{
    class FooterDrawerElementIcon : IFooterDrawerElement
    {
        public int Width { get; }
        public int Margin { get; }
        private IReadOnlyGuiImage32 img;

        public FooterDrawerElementIcon(IReadOnlyGuiImage32 img, int margin, StatusDisplayIconType iconType, float dpiScale)
        {
            this.img = img;
            Margin = margin;

            if(iconType == StatusDisplayIconType.Cursor) {
                Width = Brabenia.RoundI(18 * dpiScale);
            }
            else {
                Width = Brabenia.RoundI(20 * dpiScale);
            }
        }

        public void Paint(Graphics g, Rectangle rect)
        {
            g.DrawImage(img.Bitmap, rect.X + rect.Width / 2 - Width / 2, rect.Y + rect.Height / 2 - img.Height / 2);
        }
    }
}

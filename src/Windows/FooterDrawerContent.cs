
/*
 * Groups footer elements painted side by side with no separator. Each element gets its own width
 * followed by its margin. Width sums both over all elements, so it matches the space Paint uses.
 */
namespace SpriteEditor.Windows
{
    class FooterDrawerContent
    {
        public int Width => elements.Sum(x => x.Width + x.Margin);

        private IReadOnlyList<IFooterDrawerElement> elements;

        public FooterDrawerContent(IReadOnlyList<IFooterDrawerElement> elements)
        {
            this.elements = elements;
        }

        public void Paint(Graphics g, Rectangle rect)
        {
            int x = rect.X;
            foreach(var e in elements) {
                int width = e.Width;
                e.Paint(g, new Rectangle(x, rect.Y, width, rect.Height));
                x += width + e.Margin;
            }
        }
    }
}

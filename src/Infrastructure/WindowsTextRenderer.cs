
/*
 * Turns a string into a GLTexture32. The text is measured with a shared Graphics backed by a 1x1
 * bitmap, drawn in the given color on a transparent bitmap of the measured size, and that bitmap
 * is wrapped as a texture. SetForm must be called first, since the font name is taken from the
 * form.
 */
namespace SpriteEditor.Infrastructure
{
    /// <summary>
    /// 文字列をテクスチャ化するクラス。
    /// </summary>
    class WindowsTextRenderer : ITextRenderer
    {
        private Form? form;

        private Bitmap? dummyBmp;
        private Graphics? graphics;

        public void SetForm(Form form)
        {
            this.form = form;
        }

        public GLTexture32 RenderUiText(string text, BrabeniaColor color)
        {
            // Without a form there is no font name to use, so a texture built only from a 16x16
            // size is returned.
            if(form is null) {
                return new GLTexture32(new Size(16, 16));
            }

            createGraphics();
            
            Font font = new Font(form.Font.Name, 11);
            var size = graphics!.MeasureString(text, font);
            // Brabenia.Ceiling turns the float measurements into the integer bitmap size.
            using var bmp = new Bitmap(Brabenia.Ceiling(size.Width), Brabenia.Ceiling(size.Height));
            using(var g = Graphics.FromImage(bmp)) {
                g.Clear(Color.Transparent);
                using var brush = new SolidBrush(color.ToColor());
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                g.DrawString(text, font, brush, 0, 0);
            }
            return new GLTexture32(bmp);
        }

        private void createGraphics()
        {
            // The measuring Graphics is created on first use and reused by every later call.
            if(graphics is null) {
                dummyBmp = new Bitmap(1, 1);
                graphics = Graphics.FromImage(dummyBmp);
            }
        }
    }
}

/*
 * Reads a bitmap from the Windows clipboard, copies it into a new Bitmap wrapped in GuiImage32,
 * and returns null when the clipboard holds no image.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class ClipboardServiceImageCopy
    {
        public bool Contains()
        {
            return Clipboard.ContainsImage();
        }

        public GuiImage32? Get()
        {
            var image = Clipboard.GetImage();
            if (null != image)
            {
                return new GuiImage32(new Bitmap(image));
            }
            else
            {
                return null;
            }
        }
    }
}

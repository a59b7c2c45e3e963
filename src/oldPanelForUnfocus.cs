/*
 * Declares an AdvancedPanel that starts at zero width and height.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SpriteEditor
{
    internal class oldPanelForUnfocus : AdvancedPanel
    {
        public oldPanelForUnfocus ()
        {
            Size = System.Drawing.Size.Empty;
        }
    }
}

/*
 * Shows a bitmap in a borderless, partly transparent window that stays on top without taking
 * focus, and that callers move through SetLocation. The form sizes itself to the bitmap and
 * disposes the bitmap along with itself, so the caller hands over ownership.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class DragGhost : Form
    {
        private Bitmap bitmap;
        private const int WS_EX_NOACTIVATE = 0x08000000;
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const int WS_EX_TOPMOST = 0x00000008;

        /// <summary>
        /// Pixels matching transparentKey show through; the back color is set to the same key so
        /// unpainted areas vanish too.
        /// </summary>
        public DragGhost (Bitmap bitmap, Color transparentKey, float alpha = 0.6f)
        {
            this.bitmap = bitmap;
            this.BackColor = transparentKey;
            this.TransparencyKey = transparentKey;
            this.Opacity = alpha;
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            // MinimumSize matches the bitmap so the window cannot shrink below the image.
            this.MinimumSize = new Size(bitmap.Width, bitmap.Height);
            this.Size = new Size(bitmap.Width, bitmap.Height);
        }

        public DragGhost (Bitmap bitmap, float alpha = 0.6f)
        {
            this.bitmap = bitmap;
            this.Opacity = alpha;
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.MinimumSize = new Size(bitmap.Width, bitmap.Height);
            this.Size = new Size(bitmap.Width, bitmap.Height);
        }

        protected override void Dispose (bool disposing)
        {
            base.Dispose(disposing);
            bitmap.Dispose();
        }

        public void SetLocation (Point location)
        {
            this.Location = location;
        }

        protected override void OnPaint (PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawImage(bitmap, 0, 0);
        }

        /// <summary>
        /// Show would otherwise activate the window and pull focus from the active window.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // Tool window keeps it off the taskbar, top-most keeps it above other windows, and
                // no-activate keeps clicks from focusing it.
                cp.ExStyle |= 0x00000080;    // WS_EX_TOOLWINDOW
                cp.ExStyle |= 0x00000008;    // WS_EX_TOPMOST
                cp.ExStyle |= 0x08000000;    // WS_EX_NOACTIVATE
                return cp;
            }
        }
    }
}

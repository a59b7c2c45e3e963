using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    // ウィンドウ下端の区切り線とボタン1つ
    internal class ControlGroupFooter1Button : ControlGroup
    {
        public AdvancedBorder Border { get; }
        public AdvancedButton Button { get; }

        public override float DpiScale => Button.DpiScale;
        public override Control[] Controls { get; }

        private bool buttonRight;

        /// <summary>
        /// buttonRight puts the button at the right end; otherwise it is centred.
        /// </summary>
        public ControlGroupFooter1Button(bool buttonRight)
        {
            this.buttonRight = buttonRight;

            Border = new AdvancedBorder(Orientation.Horizontal);
            Button = new AdvancedButton();
            Button.Size = DpiSize(80, 24);
            Controls = new Control[] { Border, Button };

            // The line, an 8 px (scaled) gap, then the button row.
            Height = 1 + DpiRound(8) + Button.Height;
        }

        public override void UpdateLayout(Rectangle bounds)
        {
            SetBounds(bounds);
            Border.Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, 1);
            int x = buttonRight ? bounds.Right - Button.Width : bounds.X + (bounds.Width - Button.Width) / 2;
            Button.Location = new Point(x, bounds.Bottom - Button.Height);
        }
    }
}

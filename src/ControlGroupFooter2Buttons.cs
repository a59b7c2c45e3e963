/*
 * Draws a one-pixel separator line across the top of the bounds and puts two buttons along the
 * bottom edge, 8 px (scaled) apart. The pair sits either flush right or centred. The layout runs
 * only when UpdateLayout is called, because no size change of the buttons triggers it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    // ウィンドウ下端の区切り線とボタン2つ（Button0が左、Button1が右）
    internal class ControlGroupFooter2Buttons : ControlGroup
    {
        public AdvancedBorder Border { get; }
        public AdvancedButton Button0 { get; }
        public AdvancedButton Button1 { get; }

        public override float DpiScale => Button0.DpiScale;
        public override Control[] Controls { get; }

        private bool buttonRight;

        /// <summary>
        /// buttonRight puts the buttons at the right end; otherwise the pair is centred.
        /// </summary>
        public ControlGroupFooter2Buttons(bool buttonRight)
        {
            this.buttonRight = buttonRight;

            Border = new AdvancedBorder(Orientation.Horizontal);
            Button0 = new AdvancedButton();
            Button0.Size = DpiSize(80, 24);
            Button1 = new AdvancedButton();
            Button1.Size = DpiSize(80, 24);
            Controls = new Control[] { Border, Button0, Button1 };

            // Line, scaled gap, then the button row; only Button0's height is counted, so both
            // buttons are assumed to be the same height.
            Height = 1 + DpiRound(8) + Button0.Height;
        }

        public override void UpdateLayout(Rectangle bounds)
        {
            SetBounds(bounds);
            Border.Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, 1);

            int gap = DpiRound(8);
            // Width of the pair. For example, two 80 px buttons with an 8 px gap give 168, which
            // is then placed flush right or centred.
            int w = Button0.Width + gap + Button1.Width;
            int x = buttonRight ? bounds.Right - w : bounds.X + (bounds.Width - w) / 2;
            Button0.Location = new Point(x, bounds.Bottom - Button0.Height);
            Button1.Location = new Point(Button0.Right + gap, bounds.Bottom - Button1.Height);
        }
    }
}

/*
 * Uses a check box as a section heading and runs a horizontal line from 4 px (scaled) after the
 * check box to the right edge, at half the bounds' height. A size change of the check box runs the
 * layout again.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    // 見出しをチェックボックスにしたもの。右に区切り線が続く
    internal class ControlGroupHeadlineCheckBox : ControlGroup
    {
        public AdvancedCheckBox CheckBox { get; }
        public AdvancedBorder Border { get; }

        public override float DpiScale => CheckBox.DpiScale;
        public override Control[] Controls { get; }

        public ControlGroupHeadlineCheckBox()
        {
            CheckBox = new AdvancedCheckBox(true);
            CheckBox.AutoSize = true;
            CheckBox.SizeChanged += (x, y) => UpdateLayout(Bounds);
            Border = new AdvancedBorder(Orientation.Horizontal);
            Controls = new Control[] { CheckBox, Border };

            // The group is at least 20 px (scaled) tall, and taller if the check box needs more.
            Height = Nztk.Max(CheckBox.Height, DpiRound(20));
        }

        public override void UpdateLayout(Rectangle bounds)
        {
            SetBounds(bounds);
            CheckBox.Location = new Point(bounds.X, bounds.Y + (bounds.Height - CheckBox.Height) / 2);
            int x = CheckBox.Right + DpiRound(4);
            // The line's width stops at 0 when the check box reaches past the right edge.
            Border.Bounds = new Rectangle(x, bounds.Y + bounds.Height / 2, Nztk.Max(bounds.Right - x, 0), 1);
        }
    }
}

/*
 * Lays a label and a combo box out in one row. The combo box starts 8 px (scaled) after the
 * label's right edge, and both are centred vertically in the group's bounds. A size change of
 * either control runs the layout again with the current bounds.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    // ラベルとコンボボックスを横に並べたもの
    internal class ControlGroupComboBox : ControlGroup
    {
        public AdvancedLabel Label { get; }
        public AdvancedComboBox ComboBox { get; }

        public override float DpiScale => ComboBox.DpiScale;
        public override Control[] Controls { get; }

        public ControlGroupComboBox()
        {
            Label = new AdvancedLabel();
            Label.SizeChanged += (x, y) => UpdateLayout(Bounds);
            ComboBox = new AdvancedComboBox();
            ComboBox.SizeChanged += (x, y) => UpdateLayout(Bounds);
            Controls = new Control[] { Label, ComboBox };

            // The starting size is the label width plus the gap plus the combo box width, and as
            // tall as the combo box.
            Size = new Size(Label.Width + DpiRound(8) + ComboBox.Width, ComboBox.Height);
        }

        public override void UpdateLayout(Rectangle bounds)
        {
            SetBounds(bounds);
            Label.Location = new Point(bounds.X, bounds.Y + (bounds.Height - Label.Height) / 2);
            ComboBox.Location = new Point(Label.Right + DpiRound(8), bounds.Y + (bounds.Height - ComboBox.Height) / 2);
        }
    }
}

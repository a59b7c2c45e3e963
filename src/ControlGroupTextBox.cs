/*
 * Puts a label and a text box in one row. The text box starts 8 px (scaled) after the label, and
 * both are centred vertically in the bounds. A size change of either control runs the layout again
 * with the current bounds.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    // ラベルとテキストボックスを横に並べたもの
    internal class ControlGroupTextBox : ControlGroup
    {
        public AdvancedLabel Label { get; }
        public AdvancedTextBox TextBox { get; }

        public override float DpiScale => TextBox.DpiScale;
        public override Control[] Controls { get; }

        public ControlGroupTextBox()
        {
            Label = new AdvancedLabel();
            Label.SizeChanged += (x, y) => UpdateLayout(Bounds);
            TextBox = new AdvancedTextBox();
            TextBox.SizeChanged += (x, y) => UpdateLayout(Bounds);
            Controls = new Control[] { Label, TextBox };

            // The starting size fits both controls and the gap between them, at the text box's
            // height.
            Size = new Size(Label.Width + DpiRound(8) + TextBox.Width, TextBox.Height);
        }

        public override void UpdateLayout(Rectangle bounds)
        {
            SetBounds(bounds);
            Label.Location = new Point(bounds.X, bounds.Y + (bounds.Height - Label.Height) / 2);
            TextBox.Location = new Point(Label.Right + DpiRound(8), bounds.Y + (bounds.Height - TextBox.Height) / 2);
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    // ラベルと数値入力欄を横に並べたもの
    internal class ControlGroupNumericInputBox : ControlGroup
    {
        public AdvancedLabel Label { get; }
        public AdvancedHandleNumericUpDown InputBox { get; }

        /// <summary>
        /// When set, the group takes the width of its content at every layout.
        /// </summary>
        public bool AutoSize { get; set; }

        public override float DpiScale => InputBox.DpiScale;
        public override Control[] Controls { get; }

        public ControlGroupNumericInputBox()
        {
            Label = new AdvancedLabel();
            Label.SizeChanged += (x, y) => UpdateLayout(Bounds);
            InputBox = new AdvancedHandleNumericUpDown();
            InputBox.SizeChanged += (x, y) => UpdateLayout(Bounds);
            Controls = new Control[] { Label, InputBox };

            Size = new Size(Label.Width + DpiRound(8) + InputBox.Width, InputBox.Height);
        }

        /// <summary>
        /// The label is at the left, centred vertically, and the field follows 8 px (scaled)
        /// after it.
        /// </summary>
        public override void UpdateLayout(Rectangle bounds)
        {
            if (AutoSize)
            {
                bounds.Width = Label.Width + DpiRound(8) + InputBox.Width;
            }
            SetBounds(bounds);
            Label.Location = new Point(bounds.X, bounds.Y + (bounds.Height - Label.Height) / 2);
            InputBox.Location = new Point(Label.Right + DpiRound(8), bounds.Y + (bounds.Height - InputBox.Height) / 2);
        }
    }
}

using System.Drawing;
using System.Windows.Forms;

namespace SpriteEditor
{
    // 見出しのラベルと、その右に続く区切り線の組
    internal class ControlGroupHeadline : ControlGroup
    {
        public AdvancedLabel Label { get; }
        public AdvancedBorder Border { get; }

        /// <summary>
        /// Text colour goes to the label and border colour to the line.
        /// </summary>
        public SqStylePlainBox Style
        {
            set
            {
                Label.Style = value.Text;
                Border.Style = value.Border;
            }
        }

        public override float DpiScale => Label.DpiScale;
        public override Control[] Controls { get; }

        public ControlGroupHeadline()
        {
            Label = new AdvancedLabel();
            Label.AutoSize = true;
            Label.SizeChanged += (x, y) => UpdateLayout(Bounds);
            Border = new AdvancedBorder(Orientation.Horizontal);
            Controls = new Control[] { Label, Border };

            Height = DpiRound(16);
        }

        /// <summary>
        /// The label sits at the left, centred vertically; the line runs from 4 px (scaled) after
        /// the label to the right edge.
        /// </summary>
        public override void UpdateLayout(Rectangle bounds)
        {
            SetBounds(bounds);
            Label.Location = new Point(bounds.X, bounds.Y + (bounds.Height - Label.Height) / 2);
            int x = Label.Right + DpiRound(4);
            Border.Bounds = new Rectangle(x, bounds.Y + bounds.Height / 2, Nztk.Max(bounds.Right - x, 0), 1);
        }
    }
}

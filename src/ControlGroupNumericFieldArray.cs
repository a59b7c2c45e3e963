/*
 * Stacks count rows of a label and a numeric input from the top of the bounds, 4 px (scaled)
 * apart. Every input starts at the same x, 8 px (scaled) past the widest label, so the fields form
 * one column. A size change of any label runs the layout again.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor
{
    // ラベルと数値入力欄の行を縦に並べたもの。入力欄はラベルの列の右にそろう
    internal class ControlGroupNumericFieldArray : ControlGroup
    {
        public AdvancedLabel[] Labels { get; }
        public AdvancedHandleNumericUpDown[] Inputs { get; }

        /// <summary>
        /// count must be at least 1: this reads Inputs[0], and the Max calls in labelColumnWidth
        /// and ContentsWidth throw on an empty array.
        /// </summary>
        public override float DpiScale => Inputs[0].DpiScale;
        public override Control[] Controls { get; }

        /// <summary>
        /// Width of the widest label, the gap and an input field.
        /// </summary>
        public int ContentsWidth => labelColumnWidth() + DpiRound(8) + Inputs.Max(x => x.Width);

        public ControlGroupNumericFieldArray(int count)
        {
            Labels = new AdvancedLabel[count];
            Inputs = new AdvancedHandleNumericUpDown[count];
            for (int i = 0; i < count; i++)
            {
                Labels[i] = new AdvancedLabel();
                Labels[i].AutoSize = true;
                Labels[i].SizeChanged += (x, y) => UpdateLayout(Bounds);
                Inputs[i] = new AdvancedHandleNumericUpDown();
            }
            Controls = Labels.Cast<Control>().Concat(Inputs).ToArray();

            // Rows are 4 px (scaled) apart.
            Height = Inputs.Sum(x => x.Height) + DpiRound(4) * (count - 1);
        }

        private int labelColumnWidth() => Labels.Max(x => x.Width);

        public override void UpdateLayout(Rectangle bounds)
        {
            SetBounds(bounds);
            int inputX = bounds.X + labelColumnWidth() + DpiRound(8);
            int y = bounds.Y;
            for (int i = 0; i < Inputs.Length; i++)
            {
                // Each label is centred vertically on the height of its own row's input.
                Labels[i].Location = new Point(bounds.X, y + (Inputs[i].Height - Labels[i].Height) / 2);
                Inputs[i].Location = new Point(inputX, y);
                // The next row starts below this input plus the gap. For example, inputs 20 tall
                // give rows at 0, 24 and 48.
                y += Inputs[i].Height + DpiRound(4);
            }
        }
    }
}

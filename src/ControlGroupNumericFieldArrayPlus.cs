/*
 * Extends the rows of label and numeric input with an up-down control and a trailing text label on
 * each row. Rows stack 4 px (scaled) apart, and the inputs line up 8 px (scaled) past the widest
 * label. A size change of any label or text runs the layout again. The constructor sets only the
 * height, so the width comes from the bounds given.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor
{
    // ラベルと数値入力欄の行に、上下ボタンと補足の文字列を加えたもの
    internal class ControlGroupNumericFieldArrayPlus : ControlGroup
    {
        public AdvancedLabel[] Labels { get; }
        public AdvancedHandleNumericUpDown[] Inputs { get; }
        public AdvancedUpdown[] UpDowns { get; }
        public AdvancedLabel[] Texts { get; }

        public override float DpiScale => Inputs[0].DpiScale;
        public override Control[] Controls { get; }

        /// <summary>
        /// count must be at least 1: DpiScale reads Inputs[0], and the layout uses Labels.Max,
        /// which throws on an empty array.
        /// </summary>
        public ControlGroupNumericFieldArrayPlus(int count)
        {
            Labels = new AdvancedLabel[count];
            Inputs = new AdvancedHandleNumericUpDown[count];
            UpDowns = new AdvancedUpdown[count];
            Texts = new AdvancedLabel[count];
            for (int i = 0; i < count; i++)
            {
                Labels[i] = new AdvancedLabel();
                Labels[i].AutoSize = true;
                Labels[i].SizeChanged += (x, y) => UpdateLayout(Bounds);
                Inputs[i] = new AdvancedHandleNumericUpDown();
                UpDowns[i] = new AdvancedUpdown();
                Texts[i] = new AdvancedLabel();
                Texts[i].AutoSize = true;
                Texts[i].SizeChanged += (x, y) => UpdateLayout(Bounds);
            }
            Controls = Labels.Cast<Control>().Concat(Inputs).Concat(UpDowns).Concat(Texts).ToArray();

            // Sum of the row heights plus one gap between each pair of rows. For example, three
            // rows of 20 give 68.
            Height = Inputs.Sum(x => x.Height) + DpiRound(4) * (count - 1);
        }

        /// <summary>
        /// Each row: label, input field, then the up-down buttons after an 8 px (scaled) gap and
        /// the text after a 4 px one; the inputs line up after the widest label.
        /// </summary>
        public override void UpdateLayout(Rectangle bounds)
        {
            SetBounds(bounds);
            int gap = DpiRound(8);
            int inputX = bounds.X + Labels.Max(x => x.Width) + gap;
            int y = bounds.Y;
            for (int i = 0; i < Inputs.Length; i++)
            {
                int h = Inputs[i].Height;
                Labels[i].Location = new Point(bounds.X, y + (h - Labels[i].Height) / 2);
                Inputs[i].Location = new Point(inputX, y);
                // The up-down keeps its own width but takes the row height, so it spans the same
                // height as its input.
                UpDowns[i].Bounds = new Rectangle(Inputs[i].Right + gap, y, UpDowns[i].Width, h);
                Texts[i].Location = new Point(UpDowns[i].Right + DpiRound(4), y + (h - Texts[i].Height) / 2);
                y += h + DpiRound(4);
            }
        }
    }
}

using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor
{
    // ウィンドウ下端の区切り線とボタン3つ。非表示にしたボタンは詰めて並べる
    internal class ControlGroupFooter3Buttons : ControlGroup
    {
        public AdvancedBorder Border { get; }
        public AdvancedButton Button0 => buttons[0];
        public AdvancedButton Button1 => buttons[1];
        public AdvancedButton Button2 => buttons[2];

        public override float DpiScale => Button0.DpiScale;
        public override Control[] Controls { get; }

        private bool buttonRight;
        private FooterButton[] buttons;

        /// <summary>
        /// buttonRight puts the buttons at the right end; otherwise the row is centred.
        /// </summary>
        public ControlGroupFooter3Buttons(bool buttonRight)
        {
            this.buttonRight = buttonRight;

            Border = new AdvancedBorder(Orientation.Horizontal);
            buttons = new FooterButton[] { new FooterButton(), new FooterButton(), new FooterButton() };
            foreach (var b in buttons)
            {
                b.Size = DpiSize(80, 24);
                b.EvShownChanged += () => UpdateLayout(Bounds);
            }
            Controls = new Control[] { Border, buttons[0], buttons[1], buttons[2] };

            Height = 1 + DpiRound(8) + Button0.Height;
        }

        public override void UpdateLayout(Rectangle bounds)
        {
            SetBounds(bounds);
            Border.Bounds = new Rectangle(bounds.X, bounds.Y, bounds.Width, 1);

            // Control.Visible reads false while the form is not shown yet, so the visibility each
            // button was given is used to decide which take part.
            var shown = buttons.Where(b => b.IsShown).ToArray();
            int gap = DpiRound(8);
            int w = shown.Sum(b => b.Width) + gap * Nztk.Max(shown.Length - 1, 0);
            int x = buttonRight ? bounds.Right - w : bounds.X + (bounds.Width - w) / 2;
            foreach (var b in shown)
            {
                b.Location = new Point(x, bounds.Bottom - b.Height);
                x += b.Width + gap;
            }
        }

        /// <summary>
        /// Remembers the visibility last given to the button.
        /// </summary>
        private class FooterButton : AdvancedButton
        {
            public bool IsShown { get; private set; } = true;
            public event System.Action EvShownChanged = () => { };

            protected override void SetVisibleCore(bool value)
            {
                base.SetVisibleCore(value);
                if (value != IsShown)
                {
                    IsShown = value;
                    EvShownChanged();
                }
            }
        }
    }
}

/*
 * A Label with DPI scaling helpers, a FontSize property, an EvDefocus event raised on every mouse
 * down, and a translucent back-colour mask painted over it when disabled. FontSize and
 * OnFontChanged keep each other in step: assigning Font from anywhere writes its size back into
 * FontSize, whose equality check ends the loop. The IGroupableComponent members are explicit
 * implementations that forward to the matching Control properties.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class AdvancedLabel : Label, IDefocusable, IGroupableComponent
    {
        public float DpiScale => WindowsGUI.GetDpiScale();
        /// <summary>
        /// Scales by the current DPI factor and rounds with Nztk.RoundI; at scale 1.5, 9.5 becomes
        /// 14.25 before rounding.
        /// </summary>
        public int DpiRound(float value) => Nztk.RoundI(value * DpiScale);
        public Point DpiPoint(float x, float y) => new Point(Nztk.RoundI(x * DpiScale), Nztk.RoundI(y * DpiScale));
        public Size DpiSize(float w, float h) => new Size(Nztk.RoundI(w * DpiScale), Nztk.RoundI(h * DpiScale));

        public event Action EvDefocus = () => { };


        /// <summary>
        /// 文字のスタイルです。
        /// </summary>
        public NztkColor Style
        {
            get => NztkColor.FromColor(ForeColor);
            set => ForeColor = value.ToColor();
        }

        /// <summary>
        /// Kept even when oldStyle is never set, because OnPaint reads its DisabledOpacity.
        /// </summary>
        private SqStylePlainBox _oldstyle = new SqStylePlainBox();

        /// <summary>
        /// ※使用しないでください
        /// </summary>
        public SqStylePlainBox oldStyle
        {
            get => _oldstyle;
            set
            {
                _oldstyle = value;
                BackColor = _oldstyle.Back.ToColor();
                ForeColor = _oldstyle.Text.ToColor();
            }
        }

        private float fontSize = 9.5f;
        public float FontSize
        {
            get => fontSize;
            set
            {
                // This check stops the recursion: setting Font raises OnFontChanged, which assigns
                // the same size back here and returns.
                if (value == fontSize) { return; }
                fontSize = value;
                Font = new Font(Font.FontFamily, fontSize);
            }
        }

        public AdvancedLabel()
        {
            // Raises OnFontChanged, which writes 9.5 back into FontSize and stops at its equality
            // check.
            Font = new Font(Font.Name, fontSize);
        }


        /// <summary>
        /// Mono measures an auto-size label with no width, so its height counted the hard line breaks
        /// only; the width cap is handed on, so the height counts the wrapped lines too.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize) =>
            base.GetPreferredSize(proposedSize.Width == 0 ? new Size(MaximumSize.Width, proposedSize.Height) : proposedSize);

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            EvDefocus.Invoke();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            if (!Enabled)
            {
                // Alpha is 255 minus DisabledOpacity, so a DisabledOpacity of 55 paints the back
                // colour at alpha 200 over the text and leaves it faint, while a DisabledOpacity
                // of 0 covers it fully.
                using (SolidBrush bmask = new SolidBrush(Color.FromArgb(255 - _oldstyle.DisabledOpacity, BackColor.R, BackColor.G, BackColor.B)))
                {
                    e.Graphics.SmoothingMode = SmoothingMode.None;
                    e.Graphics.FillRectangle(bmask, 0, 0, Width, Height);
                }
            }
        }
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FontSize = Font.Size;
        }


        Point IGroupableComponent.Location
        {
            get => Location;
            set => Location = value;
        }
        Size IGroupableComponent.Size
        {
            get => Size;
            set => Size = value;
        }
        int IGroupableComponent.Width
        {
            get => Width;
            set => Width = value;
        }
        int IGroupableComponent.Height
        {
            get => Height;
            set => Height = value;
        }
        int IGroupableComponent.Left => Left;
        int IGroupableComponent.Right => Right;
        int IGroupableComponent.Top => Top;
        int IGroupableComponent.Bottom => Bottom;
        Padding IGroupableComponent.Margin
        {
            get => Margin;
            set => Margin = value;
        }
    }
}

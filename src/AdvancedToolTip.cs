/*
 * An owner-drawn tooltip that splits its text at line breaks and stacks one row per line, with
 * padding and gaps scaled by DPI. Popup sizes the window from calcBounds and Draw lays out text
 * with the same calcBounds, so both agree. Draw relies on the dpiScale captured by the Popup
 * before it. Colours come from Style, and the font is the one passed to the constructor.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpriteEditor
{
    internal class AdvancedToolTip : ToolTip
    {
        private const int PADDING_H = 4;
        private const int PADDING_V = 6;
        private const int GAP = 4;


        private Font font;

        public SqStyleBox Style
        {
            get => style;
            set => style = value;
        }
        private SqStyleBox style = new SqStyleBox();


        private float dpiScale = 1;


        public AdvancedToolTip(Font font)
        {
            this.font = font;
            // Delays are in milliseconds: half a second before showing, 32 seconds before hiding,
            // 200 between controls.
            InitialDelay = 500;
            AutoPopDelay = 32000;
            ReshowDelay = 200;
            ShowAlways = true;
            // Without OwnerDraw the Draw event is not raised.
            OwnerDraw = true;
            Draw += onDraw;
            Popup += onPopup;
        }


        /// <summary>
        /// Appends the shortcut in parentheses: caption "Save" and shortcut "Ctrl+S" give "Save
        /// (Ctrl+S)". A null shortcut leaves the caption alone.
        /// </summary>
        public void SetToolTip(Control control, string caption, string shortcut)
        {
            if (shortcut == null)
            {
                SetToolTip(control, caption);
            }
            else
            {
                SetToolTip(control, caption + " (" + shortcut + ")");
            }
        }

        private void onPopup(object sender, PopupEventArgs e)
        {
            if (e.AssociatedControl != null)
            {
                dpiScale = WindowsGUI.GetDpiScale();
                string text = GetToolTip(e.AssociatedControl);
                // With no text for the control, the default size is kept.
                if (text != null)
                {
                    e.ToolTipSize = calcPopupSize(text);
                }
            }
        }

        private void onDraw(object sender, DrawToolTipEventArgs e)
        {
            using (SolidBrush backBrush = new SolidBrush(style.Back.ToColor()))
            using (SolidBrush textBrush = new SolidBrush(style.Text.ToColor()))
            using (Pen borderPen = new Pen(style.Border.ToColor()))
            using (StringFormat sf = new StringFormat())
            {
                e.Graphics.FillRectangle(backBrush, e.Bounds);
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;

                string[] texts = splitText(e.ToolTipText);
                Rectangle[] bounds = calcBounds(texts);
                Color textColor = style.Text.ToColor();
                TextFormatFlags flags = TextFormatFlags.VerticalCenter;
                for (int i = 0; i < bounds.Length; i++)
                {
                    // Each line is drawn left-aligned in its own rectangle and vertically centred
                    // by the flags.
                    TextRenderer.DrawText(e.Graphics, texts[i], font, bounds[i], textColor, flags);
                }

                e.Graphics.DrawRectangle(borderPen, 0, 0, e.Bounds.Width - 1, e.Bounds.Height - 1);
            }
        }

        private string[] splitText(string text)
        {
            // "\r\n" comes first so a CRLF pair counts as one break, not two. Empty entries are
            // kept, so a blank line still takes a row.
            return text.Split(new string[] { "\r\n", "\n", "\r" }, StringSplitOptions.None);
        }

        private Size[] calcSizes(string[] texts)
        {
            Size[] sizes = new Size[texts.Length];
            for (int i = 0; i < texts.Length; i++)
            {
                sizes[i] = TextRenderer.MeasureText(texts[i], font);
            }
            return sizes;
        }

        private Rectangle[] calcBounds(string[] texts)
        {
            Size[] sizes = calcSizes(texts);
            Rectangle[] bounds = new Rectangle[sizes.Length];

            int paddingH = Nztk.RoundI(PADDING_H * dpiScale);
            int paddingV = Nztk.RoundI(PADDING_V * dpiScale);
            int gap = Nztk.RoundI(GAP * dpiScale);

            int x = paddingH;
            int y = paddingV;
            for (int i = 0; i < sizes.Length; i++)
            {
                bounds[i] = new Rectangle(x, y, sizes[i].Width, sizes[i].Height);
                y += sizes[i].Height + gap;
            }

            return bounds;
        }

        private Size calcPopupSize(string text)
        {
            string[] texts = splitText(text);
            Rectangle[] bounds = calcBounds(texts);

            int paddingH = Nztk.RoundI(PADDING_H * dpiScale);
            int paddingV = Nztk.RoundI(PADDING_V * dpiScale);
            int gap = Nztk.RoundI(GAP * dpiScale);

            int w = bounds.Max(x => x.Width);
            // For those two lines h = 15 + 15 + 4 = 34, so the window is the widest line plus 8
            // wide and 46 high.
            int h = bounds.Sum(y => y.Height) + gap * (bounds.Length - 1);
            return new Size(w + paddingH * 2, h + paddingV * 2);
        }
    }
}

/*
 * Shows read-only wrapped text inside a scrollable body with a one-pixel border. The label
 * auto-sizes with its width capped at the body's width, so long text wraps and grows downward.
 * Every label size change is copied to Content.Size, which the base scroll logic reads. Scrolling
 * moves the label up inside the inner panel by the vertical pixel offset that Scroll reports.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

#nullable disable

namespace SpriteEditor
{
    internal class AdvancedTextViewerBody : ScrollablePanelBody
    {
        public string Text
        {
            get { return label.Text; }
            set { label.Text = value; }
        }
        public SqStylePlainBox Style
        {
            get { return style; }
            set
            {
                style = value;
                // The body's back color is the border color, so the one-pixel gap around the inner
                // panel shows as a frame.
                BackColor = style.Border.ToColor();
                panel.BackColor = style.Back.ToColor();
                label.ForeColor = style.Text.ToColor();
            }
        }
        private SqStylePlainBox style = new();

        private AdvancedPanel panel = new();
        private AdvancedLabel label = new AdvancedLabel();

        public AdvancedTextViewerBody()
        {
            Scroll.EvPositionChanged += onScrollPositionChanged;
            label.SizeChanged += onLabelSizeChanged;
            label.AutoSize = true;
            // A width cap with unbounded height makes AutoSize wrap lines instead of widening the
            // label.
            label.MaximumSize = new Size(Width, int.MaxValue);
            panel.Controls.Add(label);
            Controls.Add(panel);
            Content.Size = label.Size;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using Pen pen = new Pen(Style.Border.ToColor());
            e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if(Width > 0)
            {
                if(Content.Height > panel.Height)
                {
                    // 縦スクロールが表示されるため
                    panel.Bounds = new Rectangle(1, 1, Width - 1, Height - 2);
                }
                else
                {
                    // The panel sits at (1,1), inset by one pixel on each side; for example, a
                    // 200×100 body gives a 198×98 panel.
                    panel.Bounds = new Rectangle(1, 1, Width - 2, Height - 2);
                }
                label.MaximumSize = new Size(Width, int.MaxValue);
            }
        }

        private void onScrollPositionChanged()
        {
            // The offset is negative: a scroll position of 40 px places the label at y = -40,
            // hiding its first 40 rows above the panel.
            label.Location = new Point(0, -Scroll.GetPositionPx(panel.Size, Content.Size).Y);
        }
        private void onLabelSizeChanged(object sender, EventArgs e)
        {
            Content.Size = label.Size;
        }
    }
}

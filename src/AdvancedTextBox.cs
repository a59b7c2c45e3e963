/*
 * A rounded text box: the panel paints the fill and border chosen by a SqStyleReactiveBox and
 * hosts a borderless TextBox, the body, inset 4 scaled pixels and centred vertically. The panel
 * re-raises the body's text, Enter and focus events as its own, and hover, enablement and focus
 * changes go to setStyle, which recolours the body and repaints. While disabled, the body is
 * hidden and a bitmap snapshot of it is painted in its place under a translucent mask. Presses on
 * the panel's margin focus the body and place its caret at the nearest character.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SpriteEditor
{
    internal class AdvancedTextBox : AdvancedPanel
    {
        private const float DISABLED_ALPHA = 0.3f;

        public SqStyleReactiveBox Style
        {
            get => style;
            set
            {
                style = value;
                setStyle();
            }
        }
        /// <summary>
        /// Hides Control.Enabled, so the panel itself keeps receiving mouse events and each handler
        /// checks this field. The snapshot is taken before body.Visible changes, so on disabling it
        /// is captured while the body is still shown.
        /// </summary>
        public bool Enabled
        {
            get => enabled;
            set
            {
                if (value != enabled)
                {
                    enabled = value;
                    Cursor = enabled ? Cursors.IBeam : Cursors.Default;
                    setDisabledBodyBmp();
                    body.Visible = enabled;
                    Invalidate();
                }
            }
        }
        public CornerRadius CornerRadius
        {
            get => cornerRadius;
            set
            {
                cornerRadius = value;
                Invalidate();
            }
        }
        public string Text
        {
            get => body.Text;
            set => body.Text = value;
        }
        public int MaxLength
        {
            get => body.MaxLength;
            set => body.MaxLength = value;
        }
        public bool ReadOnly
        {
            get => body.ReadOnly;
            set => body.ReadOnly = value;
        }
        public AdvancedTextBoxBody Body => body;



        public event Action EvBodyGotFocus = () => { };
        public event Action EvBodyLostFocus = () => { };
        public event Action EvTextChanged = () => { };
        public event Action EvEnterKeyPressed = () => { };

        private SqStyleReactiveBox style = new SqStyleReactiveBox();
        private bool enabled = true;
        private CornerRadius cornerRadius = new CornerRadius(4);
        private AdvancedTextBoxBody body = new AdvancedTextBoxBody();
        private bool isHovered;
        private Bitmap disabledBodyBmp;

        public AdvancedTextBox() : base()
        {
            DoubleBuffered = true;

            body.TextChanged += (x, y) => EvTextChanged.Invoke();
            body.EvEnterKeyPressed += () => EvEnterKeyPressed.Invoke();
            body.EvIsHoveredChanged += setStyle;
            body.EnabledChanged += (x, y) => setStyle();
            body.GotFocus += (x, y) =>
            {
                EvBodyGotFocus();
                setStyle();
            };
            body.LostFocus += (x, y) =>
            {
                EvBodyLostFocus();
                setStyle();
            };
            Controls.Add(body);

            Cursor = Cursors.IBeam;
            Size = DpiSize(88, 24);
        }

        private void setLayout()
        {
            // At scale 1 a panel 88 by 24 gives a body 80 wide at x = 4. A body 17 high lands at y
            // = 12 - 8 = 4 by integer division.
            body.Width = Nztk.RoundI(Width - 8 * DpiScale);
            body.Location = new Point(
                Nztk.RoundI(4 * DpiScale),
                Height / 2 - body.Height / 2
            );
            setDisabledBodyBmp();
        }

        private void setStyle()
        {
            if (enabled)
            {
                // Either hover flag counts, since the pointer can be over the panel's margin or
                // over the body itself.
                SqStyleBox thisStyle = style.Get(isHovered || body.IsHovered, false, false, body.Focused);
                body.ForeColor = thisStyle.Text.ToColor();
                body.BackColor = thisStyle.Back.ToColor();
            }
            else
            {
                SqStyleBox thisStyle = style.Get(false, false, false, false);
                body.ForeColor = thisStyle.Text.ToColor();
                body.BackColor = thisStyle.Back.ToColor();
            }
            // Re-taken after recolouring so the disabled image shows the current colours.
            setDisabledBodyBmp();
            Invalidate();
        }

        private void setDisabledBodyBmp()
        {
            // The bitmap is replaced only when the body's size changed, and it is at least 1 by 1
            // since a Bitmap cannot have a zero dimension.
            if (disabledBodyBmp == null || disabledBodyBmp.Width != body.Width || disabledBodyBmp.Height != body.Height)
            {
                disabledBodyBmp?.Dispose();
                disabledBodyBmp = new Bitmap(Nztk.Max(body.Width, 1), Nztk.Max(body.Height, 1));
            }
            if (body.Visible && body.Width > 0)
            {
                body.DrawToBitmap(disabledBodyBmp, new Rectangle(Point.Empty, disabledBodyBmp.Size));
            }
        }

        public void FocusWithSelectAll()
        {
            body.Focus();
            body.SelectAll();
        }


        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!enabled) { return; }
            base.OnMouseDown(e);

            body.Focus();
            // Clamps the press into the body's area, so a press in the left margin maps to x = 0
            // and the first character.
            int x = Nztk.Clamp(e.X - body.Location.X, 0, body.Width - 1);
            int y = Nztk.Clamp(e.Y - body.Location.Y, 0, body.Height - 1);
            int ci = body.GetCharIndexFromPosition(new Point(x, y));

            //クリック位置が一番右にある文字だった場合、半分右までクリックしていたら右隣の文字にカーソルを置く
            if (body.TextLength > 0 && ci == body.TextLength - 1)
            {
                // If the last character starts at x = 50 and is 8 wide, a press at x = 56 is 6
                // from its left edge and 2 from its right, so the caret moves past it to the end
                // of the text.
                int w = TextRenderer.MeasureText(Text.Substring(Text.Length - 1), body.Font, body.Size, TextFormatFlags.NoPadding).Width;
                int right = body.GetPositionFromCharIndex(ci).X;
                if (Math.Abs(right - x) >= Math.Abs(right + w - x))
                {
                    ci++;
                }
            }

            body.Select(ci, 0);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!enabled) { return; }
            base.OnMouseUp(e);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!enabled) { return; }
            base.OnMouseMove(e);
            // Hover is not taken up while a mouse button is held.
            if (e.Button != MouseButtons.None) { return; }
            if (!isHovered)
            {
                isHovered = true;
                setStyle();
            }
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            if (!enabled) { return; }
            base.OnMouseLeave(e);
            isHovered = false;
            setStyle();
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            setLayout();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            g.SmoothingMode = SmoothingMode.AntiAlias;

            SqStyleBox thisStyle = style.Get(isHovered || body.IsHovered, false, false, body.Focused);
            // Width - 1 and Height - 1 keep the one-pixel border inside the control.
            GraphicsPath gp = GraphicsPathGenerator.RoundedRectangle(new Rectangle(0, 0, Width - 1, Height - 1), cornerRadius);

            using (SolidBrush bb = new SolidBrush(thisStyle.Back.ToColor()))
            {
                g.FillPath(bb, gp);
            }
            using (Pen pen = new Pen(thisStyle.Border.ToColor()))
            {
                g.DrawPath(pen, gp);
            }

            // True while disabled: the snapshot is redrawn from the body, then painted where the
            // body would sit.
            if (!body.Visible)
            {
                body.DrawToBitmap(disabledBodyBmp, new Rectangle(Point.Empty, disabledBodyBmp.Size));
                g.DrawImage(disabledBodyBmp, body.Location);
            }

            if (!enabled)
            {
                g.SmoothingMode = SmoothingMode.None;
                // 255 × 0.3 = 76.5, rounded by Nztk.RoundI, is the mask's alpha. Only the clip
                // rectangle being repainted is covered.
                using (SolidBrush bmask = new SolidBrush(Color.FromArgb(Nztk.RoundI(255 * DISABLED_ALPHA), BackColor.R, BackColor.G, BackColor.B)))
                {
                    g.FillRectangle(bmask, e.ClipRectangle);
                }
            }
        }
    }

    /// <summary>
    /// Borderless TextBox that reports pointer enter and leave through IsHovered and
    /// EvIsHoveredChanged, and Enter through EvEnterKeyPressed.
    /// </summary>
    internal class AdvancedTextBoxBody : TextBox
    {
        public bool IsHovered { get; private set; }


        public event Action EvEnterKeyPressed = () => { };
        public event Action EvIsHoveredChanged = () => { };

        public AdvancedTextBoxBody()
        {
            DoubleBuffered = true;
            BorderStyle = BorderStyle.None;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            IsHovered = true;
            EvIsHoveredChanged();
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            IsHovered = false;
            EvIsHoveredChanged();
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.KeyChar == '\r')
            {
                EvEnterKeyPressed();
                // Marks the carriage return handled so the TextBox does not process it further.
                e.Handled = true;
            }
        }
    }
}
